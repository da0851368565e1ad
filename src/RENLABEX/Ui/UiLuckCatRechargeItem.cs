/*
 * Shows one recharge-reward tier: its title, recharge progress against the needed amount, an
 * optional VIP corner badge, the reward item, and either a claim/go button or a claimed mark.
 * SetData chooses these from the tier's rewardState. A button click on an unreached tier opens the
 * shop; in the other states it sends a claim request with the tier's rewardId. RefreshState lets
 * the window show the claimed look without new data.
 */
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLuckCatRechargeItem : NGUIPanelBase
    {
        [SerializeField, Header("title")]
        private UILabel title = null;

        [SerializeField, Header("充值进度")]
        private UILabel desc = null;

        [SerializeField, Header("按钮角标节点")]
        private GameObject cornerObj;

        [SerializeField, Header("按钮角标")]
        private UILabel corner = null;

        [SerializeField, Header("领取按钮")]
        private GameObject getBtn = null;

        [SerializeField, Header("按钮文字")]
        private UILabel btnText = null;

        [SerializeField, Header("按钮图片")]
        private RenlabexUISprite m_uiBtnSprite = null;

        [SerializeField, Header("物品")]
        private UiCommonSmallItemPanel item = null;

        [SerializeField, Header("已领取")]
        private GameObject haveGot = null;

        private UiLuckCatRechargeLogic mLogic = null;

        /// <summary>
        /// Read by the recharge window to find the item for a claimed reward id.
        /// </summary>
        public message.PlutusCatRewardItem itemInfo { private set; get; }

        /// <summary>
        /// A null info keeps the previous display and itemInfo. The logic is cast from UiLogic
        /// here, so UiLogic must be set before this call.
        /// </summary>
        public void SetData(message.PlutusCatRewardItem info)
        {
            if (info == null)
            {
                return;
            }
            itemInfo = info;
            mLogic = UiLogic as UiLuckCatRechargeLogic;

            ToolsForUI.AddClickEvent(getBtn, OnClickGetBtn);

            if (desc)
            {
                desc.text = "[c][24ff71]" + itemInfo.currRechargeJade + "[-]/" + itemInfo.needLimit;
            }
            // The badge shows only for tiers with a positive VIP requirement.
            ToolsForUI.FastSetActive(cornerObj, itemInfo.needVipLevel > 0);
            if (corner != null && itemInfo.needVipLevel > 0)
            {
                corner.text = "VIP" + itemInfo.needVipLevel;
            }

            // In the claimed state only the claimed mark shows; in every other state only the
            // button shows.
            ToolsForUI.FastSetActive(haveGot, info.rewardState == (int)E_LUCK_CAT_REWARD_SATAE.GOT);
            ToolsForUI.FastSetActive(getBtn, info.rewardState != (int)E_LUCK_CAT_REWARD_SATAE.GOT);

            if (btnText)
            {
                // The button text and sprite are set only for the unreached and claimable states;
                // other states keep what was set before.
                if (itemInfo.rewardState == (int)E_LUCK_CAT_REWARD_SATAE.NOT_REACH)
                {
                    btnText.text = CTools.GetTextByStrID(90175340);
                    SetIcon(m_uiBtnSprite, 91206269, null, false);
                }
                else if (itemInfo.rewardState == (int)E_LUCK_CAT_REWARD_SATAE.CAN_GOT)
                {
                    btnText.text = CTools.GetTextByStrID(90175339);
                    SetIcon(m_uiBtnSprite, 91206268, null, false);
                }
            }


            // The reward item shows only when the tier has a cost item whose id is in the item
            // table.
            if (item && itemInfo.costItem != null && AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(itemInfo.costItem.itemModelId))
            {
                item.UiLogic = UiLogic;
                item.AddClickEvent(mLogic.m_iMoudlePlay, UiLogic, null, false);
                item.SetData(AData<RENLABEX.Data.ItemBaseData>.Dict[itemInfo.costItem.itemModelId]);
            }

            if (title)
            {
                title.text = itemInfo.rewardDes;
            }
        }

        void OnClickGetBtn(GameObject go)
        {
            // An unreached tier opens the shop instead of sending a claim.
            if (itemInfo.rewardState == (int)E_LUCK_CAT_REWARD_SATAE.NOT_REACH)
            {
                mLogic.m_iMoudlePlay.OpenUiForType(E_UIForType.E_PANNEL_SHOP_NEW);
                return;
            }

            message.CRewardPlutusCatMsg2435 req = new message.CRewardPlutusCatMsg2435();
            req.rewardId = itemInfo.rewardId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(req, mLogic.m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Changes only the visuals; itemInfo.rewardState keeps its old value until SetData runs
        /// again.
        /// </summary>
        public void RefreshState()
        {
            ToolsForUI.FastSetActive(haveGot, true);
            ToolsForUI.FastSetActive(getBtn, false);
        }
    }
}
