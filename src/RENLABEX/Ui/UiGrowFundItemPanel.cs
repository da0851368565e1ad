/*
 * Fills one row of the growth fund list from a CFundItem and sends the claim request when the
 * row's button is pressed. Init must run first: it stores the welfare logic and item for the click
 * handlers, then branches on iId. An iId of 0 is the purchase entry, priced from one ThePayData
 * record; a positive id is a level reward looked up in RechargeExtrenData. Which of the get, buy,
 * not-yet and done objects shows depends on the item's bDone flag, the shared nFundState of the
 * grow fund and, for level rewards, the role's level or peak level. Reward slots are filled
 * through SetItemUI, which resolves each id in ItemBaseData.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using UnityEngine;
using message;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiGrowFundItemPanel : NGUIPanelBase
    {
        //购买说明节点
        [SerializeField, Header("购买说明的节点")]
        private GameObject obj_buyDes;

        //购买说明的标题
        [SerializeField, Header("购买说明标题")]
        private UILabel ul_buytitle;

        //购买说明的内容
        [SerializeField, Header("购买说明内容")]
        private UILabel ul_buydes;

        //等级条件说明
        [SerializeField, Header("等级条件说明")]
        private UILabel ul_leveltip;

        //物品根节点
        [SerializeField, Header("物品根节点")]
        private Transform root_items;

        //物品数组
        [SerializeField, Header("物品列表")]
        private UiCommonSmallItemPanel[] arrItems;

        //领取按钮
        [SerializeField, Header("领取按钮")]
        private GameObject obj_Get;

        //购买按钮
        [SerializeField, Header("购买按钮")]
        private GameObject obj_Buy;

        //购买文字
        [SerializeField, Header("购买文字")]
        private UILabel ul_buy;

        //不可领取按钮
        [SerializeField, Header("条件不足按钮")]
        private GameObject obj_NotCan;

        //已领取
        [SerializeField, Header("已领取")]
        private GameObject obj_Done;

        /// <summary>
        /// Set only in Init, which also attaches the click handlers, so both are present whenever a
        /// handler runs.
        /// </summary>
        private UiWelfareLogic mlogic;
        private CFundItem mItemInfo;

        public override void Release()
        {
        }

        public void Init(UiWelfareLogic _logic, CFundItem _item)
        {
            mlogic = _logic;
            mItemInfo = _item;
            // Handlers are assigned with = rather than +=, so calling Init again on a reused row
            // replaces them instead of stacking extra requests.
            UIEventListener.Get(obj_Get).onClick = ClickGetBtn;
            if (obj_Buy != null)
            {
                UIEventListener.Get(obj_Buy).onClick = ClickBuyBtn;
            }
            // The purchase description shows only for id 0 and the level tip only for positive
            // ids; a negative id would hide both.
            CTools.SetActive(obj_buyDes, _item.iId == 0);
            if (ul_leveltip != null)
            {
                CTools.SetActive(ul_leveltip.gameObject, _item.iId > 0);
            }
            if (_item.iId == 0)
            {
                //购买
                if (ul_buytitle != null)
                {
                    ul_buytitle.text = CTools.GetTextByStrID(90098406);
                }
                // buyData stays null when the pay table lacks this entry. In that case the
                // description and slots are not updated and the get and buy buttons stay hidden,
                // so only obj_Done can appear.
                ThePayData buyData = null;
                if (AData<ThePayData>.Dict.ContainsKey(96000210))
                {
                    buyData = AData<ThePayData>.Dict[96000210];
                }
                if (ul_buydes != null && buyData != null)
                {
                    CTools.SetActive(ul_buydes.gameObject, true);
                    ul_buydes.text = CTools.GetTextByStrID(90098407, buyData.rmb_show_counts);
                    if (arrItems != null)
                    {
                        // The purchase entry uses only the first slot, showing the jade amount
                        // from the pay record against a fixed item id; every other slot is hidden.
                        for (int i = 0; i < arrItems.Length; ++i)
                        {
                            if (i == 0)
                            {
                                ToolsForUI.FastSetActive(arrItems[i].gameObject, true);
                                SetItemUI(arrItems[i], 50000003, buyData.gain_jade);
                            }
                            else
                            {
                                ToolsForUI.FastSetActive(arrItems[i].gameObject, false);
                            }
                        }
                    }
                }
                // All four action objects are reset before the one that applies is turned back on,
                // so a recycled row does not keep an old button.
                CTools.SetActive(obj_NotCan, false);
                CTools.SetActive(obj_Done, _item.bDone);
                CTools.SetActive(obj_Get, false);
                CTools.SetActive(obj_Buy, false);
                //按钮文字状态
                if (ul_buy != null && buyData != null && !_item.bDone)
                {
                    // With the fund in state 1 the row shows the get button; in any other state it
                    // shows buy with the displayed price. The click handlers check the state
                    // again, so the buy click only starts a charge when the state is 0.
                    if (mlogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund.nFundState == 1)
                    {
                        CTools.SetActive(obj_Get, true);
                    }
                    else
                    {
                        CTools.SetActive(obj_Buy, true);
                        ul_buy.text = CTools.GetTextByStrID(90098403, buyData.rmb_show_counts);
                    }
                }
            }
            else
            {
                //达到等级可领取
                CTools.SetActive(obj_Buy, false);
                if (ul_buydes != null)
                {
                    CTools.SetActive(ul_buydes.gameObject, false);
                }
                // fundInfo stays null unless the id is in RechargeExtrenData, its paramType is 3
                // and GetFundInfo succeeds; otherwise the level tip and reward slots are not
                // updated.
                RechargeExtrenData redata;
                RechargeExtrenData.CLevelFundInfo fundInfo = null;
                if (AData<RechargeExtrenData>.Dict.TryGetValue(_item.iId, out redata))
                {
                    //这是一个等级奖励
                    if (redata.paramType == 3)
                    {
                        if (redata.GetFundInfo(ref fundInfo))
                        {
                            if (ul_leveltip != null)
                            {
                                //描述等级条件
                                string slevel = string.Empty;
                                // Levels of 10000 and up are peak levels stored with a 10000
                                // offset. A fund_level of 10050 is shown as peak level 50 through
                                // the peak text template, while 45 is shown as plain 45.
                                if (fundInfo.fund_level >= 10000)
                                {
                                    //描述的是巅峰等级
                                    slevel = CTools.GetTextByStrID(90161068, fundInfo.fund_level - 10000);
                                }
                                else
                                {
                                    //描述普通等级
                                    slevel = fundInfo.fund_level.ToString();
                                }
                                ul_leveltip.text = CTools.GetTextByStrID(90098408, slevel);
                            }
                            //奖励列表
                            SetItems(fundInfo.countdown);
                        }
                    }
                }
                //可领取的状态
                CTools.SetActive(obj_Done, _item.bDone);
                // A claimed entry hides both get and not-yet; obj_Done was already turned on
                // above, so the done marker alone remains.
                if (_item.bDone)
                {
                    CTools.SetActive(obj_Get, false);
                    CTools.SetActive(obj_NotCan, false);
                }
                else
                {
                    // Without fundInfo neither get nor not-yet is changed here, so both keep the
                    // visibility they already had.
                    if (fundInfo != null)
                    {
                        int rolelevel = mlogic.MoudlePlay.RoleInfo.RoleLevel;
                        int rolepklevel = mlogic.MoudlePlay.RoleInfo.RolePeakLevel;
                        // The reward can be claimed only when the fund state is not 0 and the role
                        // has reached the level. For example, fund_level 30 with RoleLevel 35
                        // passes the first test, and fund_level 10050 with RolePeakLevel 60 passes
                        // the second because 50 <= 60. When the check fails, the not-yet object
                        // shows in place of get.
                        bool bcan = ((fundInfo.fund_level <= rolelevel) || 
                            (fundInfo.fund_level >= 10000 &&
                            fundInfo.fund_level - 10000 <= rolepklevel)) &&
                            mlogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund.nFundState != 0;
                        CTools.SetActive(obj_Get, bcan);
                        CTools.SetActive(obj_NotCan, !bcan);
                    }
                }
            }
        }

        /// <summary>
        /// Refused with a notice while the role is on the battle server. Otherwise only the id 0
        /// entry in fund state 0 starts a payment, for the same pay entry Init used to price the
        /// button.
        /// </summary>
        private void ClickBuyBtn(GameObject go)
        {
            //判断是否在战斗场景中
            if (mlogic.MoudlePlay.bInBattleServer)
            {
                mlogic.MoudlePlay.ShowNotice(90098954);
                return;
            }
            if (mItemInfo.iId == 0)
            {
                if (mlogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund.nFundState == 0)
                {
                    //发起网络请求购买
                    mlogic.MoudlePlay.ChargePay(96000210, 0, E_RechargeType.GOODS);
                }
            }
        }

        /// <summary>
        /// Picks the award type from the row: 1 for the id 0 entry, and only while the fund state
        /// is 1; 2 for a level entry not yet claimed. The level requirement is tested only in Init,
        /// through which button it makes visible.
        /// </summary>
        private void ClickGetBtn(GameObject go)
        {
            if (mItemInfo.iId == 0)
            {
                if (mlogic.MoudlePlay.LogicWelfare.WelfareState.mGrowFund.nFundState == 1)
                {
                    //领取固定奖励
                    AskForGetAward(1);
                }
            }
            else
            {
                if (!mItemInfo.bDone)
                {
                    //领取等级奖励
                    AskForGetAward(2);
                }
            }
        }

        //领取
        private void AskForGetAward(int _type)
        {
            // Sends the entry id with the chosen type; this method does not update the row, which
            // changes only when Init runs again.
            if (mItemInfo != null)
            {
                CTakeFundAwardMsg1233 msg1 = new CTakeFundAwardMsg1233();
                msg1.id = mItemInfo.iId;
                msg1.type = _type;
                ATPackage.Instance.SendToServer(msg1, mlogic.MoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// 设置每个节点的数据
        /// </summary>
        /// <param name="_panel"></param>
        /// <param name="_itemid"></param>
        /// <param name="_num"></param>
        private void SetItemUI(UiCommonSmallItemPanel _panel, int _itemid, int _num)
        {
            // A null panel, or an item id missing from ItemBaseData, leaves the slot as it was,
            // still active if the caller turned it on.
            if (_panel != null)
            {
                ItemBaseData itemdata;
                if (AData<ItemBaseData>.Dict.TryGetValue(_itemid, out itemdata))
                {
                    _panel.UiLogic = UiLogic;
                    _panel.SetData(itemdata, _num);
                }
            }
        }

        /// <summary>
        /// 设置列表
        /// </summary>
        /// <param name="_ltItems"></param>
        private void SetItems(List<IdAndIntValue> _ltItems)
        {
            // Slots map one to one onto the reward list by index. With five slots and three
            // rewards, slots 0 to 2 show ids and counts and slots 3 and 4 are hidden; rewards
            // beyond the slot count are not shown.
            if (arrItems != null)
            {
                for (int i = 0; i < arrItems.Length; ++i)
                {
                    if (i < _ltItems.Count)
                    {
                        ToolsForUI.FastSetActive(arrItems[i].gameObject, true);
                        SetItemUI(arrItems[i], _ltItems[i].nID, _ltItems[i].nValue);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(arrItems[i].gameObject, false);
                    }
                }
            }
        }
    }
}
