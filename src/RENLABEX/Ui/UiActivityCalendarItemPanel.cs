/*
 * Shows one row of the weekly activity calendar from a CLogicActivity.WeekActivityInfo: texture,
 * weekday text, opening descriptions, up to the available reward slots, and a today marker and
 * highlight. Both the root object (wired in Init) and the optional click range (wired in
 * SetupItem) open the activity detail tips through the stored UiActivityLogic. The row must be
 * given its info through SetupItem before a click, since the handler reads theInfo.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiActivityCalendarItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("活动图标")]
        private UITexture activitySprite= null;

        [SerializeField, Header("星期X")]
        private UILabel activity_time= null;

        [SerializeField, Header("几日后开启")]
        private UILabel activity_limitTime = null;

        [SerializeField, Header("hh:mm - hh:mm")]
        private UILabel activity_limitTime_onday = null;

		[SerializeField, Header("今日限时标")]
		private GameObject CurActivity_mark = null;

		[SerializeField, Header("高亮底框")]
		private GameObject theBg_today = null;

        [SerializeField, Header("点击区域")]
        private GameObject theClick_range = null;

        [SerializeField, Header("奖励物品")]
        private UiCommonSmallItemPanel[] activity_rewards = new UiCommonSmallItemPanel[2];

        /// <summary>
        /// Set in both Init and SetupItem. The later call replaces the earlier logic.
        /// </summary>
        private UiActivityLogic m_aUiLogic = null;

		/// <summary>
		/// Held so a click can look up the activity id of the row's current data.
		/// </summary>
		private CLogicActivity.WeekActivityInfo theInfo = null;

        public void Init(UiActivityLogic aLogic)
        {
            m_aUiLogic = aLogic;
            // This wires a click on the row's own root object. SetupItem separately wires the
            // optional click range, so a row can respond through either object.
            UIEventListener.Get(gameObject).onClick = OnClickObjItem;

        }
        private void OnClickObjItem(GameObject go)
        {
            // Opens the detail tips for the activity this row was last set up with.
            m_aUiLogic.OpenDetailTips(theInfo.aActivityInfo.nActivityId);
        }

        public void SetupItem(CLogicActivity.WeekActivityInfo weekActivity,UiActivityLogic    aLogic)
        {
            m_aUiLogic = aLogic;
            theInfo = weekActivity;

            if (theClick_range != null)
            {
                UIEventListener.Get(theClick_range).onClick = OnClickObjItem;
            }

            // With a null info, only the logic and click wiring change; the texture, labels,
            // rewards and today markers keep their earlier state.
            if (weekActivity != null)
            {

                SetTexture(activitySprite, weekActivity.theTextureID);
 
				if (activity_time != null)
                {
                    activity_time.text = weekActivity.theWeek_x;
                }
				if (activity_limitTime != null)
                {
                    activity_limitTime.text = weekActivity.theOpenDes;
                }
				if (activity_limitTime_onday != null)
                {
                    activity_limitTime_onday.text = weekActivity.theOpenTime;
                }

				if (activity_rewards != null && weekActivity.theRewardIDs !=null)
                {
                    // The loop runs over the smaller of the slot count and the reward id count.
                    // Slots without an id, or whose id is not in the item table, keep their
                    // earlier data.
                    int rewardCount = weekActivity.theRewardIDs.Length;
                    for (int i = 0; i < activity_rewards.Length && i < rewardCount; i++)
                    {
						// Reward ids are checked against the item table first, so a missing entry
						// is skipped rather than causing a failed dictionary lookup.
						if (AData<ItemBaseData>.Dict.ContainsKey(weekActivity.theRewardIDs[i]))
                        {
                            activity_rewards[i].UiLogic = m_aUiLogic;
                            activity_rewards[i].SetData(AData<ItemBaseData>.Dict[weekActivity.theRewardIDs[i]]);
                            // The click event takes the base UiLogic property here, not
                            // m_aUiLogic.
                            activity_rewards[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                        }
                    }
                }

				// The today marker and the highlighted background are both shown only when isToday
				// is set, and hidden otherwise.
				CommonDesigner.SetObjectVisable (CurActivity_mark, weekActivity.isToday);
				CommonDesigner.SetObjectVisable (theBg_today, weekActivity.isToday);
            }
        }

		public override void Release ()
		{
			base.Release ();
		}
    }
}
