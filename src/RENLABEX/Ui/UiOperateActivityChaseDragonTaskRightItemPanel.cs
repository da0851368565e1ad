/*
 * Shows one chase-dragon award row. SetData records the award's id and the parent activity id,
 * sets the title, shows one of three state objects by activityState, and fills the reward slots.
 * ClickGetAward sends the claim message; the row does not change state on its own, since the
 * parent rebuilds it when the award event fires.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;
using ProtoBuf;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI-追龙活动，右边Item
    /// </summary>
    public class UiOperateActivityChaseDragonTaskRightItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 标题lable
        /// </summary>
        [SerializeField]
        [Header("标题lable")]
        private UILabel TitleLabel;
        /// <summary>
        /// 奖励物品
        /// </summary>
        [SerializeField]
        [Header("奖励物品")]
        private UiCommonSmallItemPanel[] RewardItems;
        /// <summary>
        /// 领取按钮
        /// </summary>
        [SerializeField]
        [Header("领取按钮")]
        private GameObject GotoBtn;
        /// <summary>
        /// 条件不足状态
        /// </summary>
        [SerializeField]
        [Header("条件不足状态")]
        private GameObject UnFinishedObj;
        /// <summary>
        /// 已领取状态
        /// </summary>
        [SerializeField]
        [Header("已领取状态")]
        private GameObject FinishedObj;

        /// <summary>
        /// Award id from the data's nID; it is sent as activityId together with bigActivityid when
        /// claiming.
        /// </summary>
        private int activityid;

        private int bigActivityid;

        public void SetData(CLogicOperateActivity.CChaseDragonAward _award,int _bigActivityid)
        {
            if (_award != null && _award.data != null)
            {
                activityid = _award.data.nID;

                bigActivityid = _bigActivityid;
                if (TitleLabel != null)
                {
                    string txt = _award.data.described;
                    int txtid = 0;
                    // A numeric described is a text id formatted with point. Otherwise it is used
                    // as a format string itself, so "Reach {0}" with point 50 gives "Reach 50".
                    if (int.TryParse(_award.data.described, out txtid))
                    {
                        TitleLabel.text = CTools.GetTextByStrID(txtid, _award.data.point);
                    }
                    else
                    {
                        TitleLabel.text = string.Format(_award.data.described, _award.data.point);
                    }
                }
                // activityState 0, 1 and 2 each show one object; any other value hides all three.
                ToolsForUI.FastSetActive(GotoBtn,_award.activityState == 1);
                ToolsForUI.FastSetActive(UnFinishedObj,_award.activityState == 0);
                ToolsForUI.FastSetActive(FinishedObj,_award.activityState == 2);

                ToolsForUI.AddClickEvent(GotoBtn, ClickGetAward);

                // When the reward list is null the slots are left as they were.
                if (_award.data.reward != null && RewardItems != null)
                {
                    // Rewards beyond the slot count are dropped. With 2 rewards and 4 slots, slots
                    // 0 and 1 are filled and slots 2 and 3 are hidden by the next loop.
                    for (int i = 0; i < _award.data.reward.Count; i++)
                    {
                        if (RewardItems.Length > i)
                        {
                            ToolsForUI.FastSetActive(RewardItems[i].gameObject, true);
                            RewardItems[i].UiLogic = UiLogic;
                            RewardItems[i].SetData(_award.data.reward[i].nID, _award.data.reward[i].nValue);
                        }
                    }
                    for (int i = _award.data.reward.Count; i < RewardItems.Length; i++)
                    {
                        if (RewardItems.Length > i)
                        {
                            ToolsForUI.FastSetActive(RewardItems[i].gameObject, false);
                        }
                    }
                }
            }
        
        }

        private void ClickGetAward(GameObject go)
        {
            CGetTimeLimitActivityRewardMsg1661 msg = new CGetTimeLimitActivityRewardMsg1661();
            msg.activityId = activityid;
            msg.id = bigActivityid;

            // No reply is handled here; the row only changes when the parent rebuilds it.
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
        }
    }
}
