/*
 * Base class for the celebration sub-panels. SetUp stores the shared logic and shows time left
 * from the server clock to the activity end time. Update then refreshes that text about once a
 * second until the end is reached. If the end is more than 365 days away, the label is hidden and
 * never ticks.
 */
using UnityEngine;
using System;
using message;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCelebrationSubPanelBase : NGUIPanelBase
    {

        //倒计时
        [SerializeField]
        [Header("活动倒计时")]
        public UILabel m_uiTimeL;

        /// <summary>
        /// Server time at the last countdown refresh.
        /// </summary>
        private DateTime aNow;
        private DateTime aEnd;
        private bool isFinish;
        private bool bstarttick = false;
        /// <summary>
        /// Seconds left until the next countdown refresh. It is reset to 1 each time the text
        /// refreshes.
        /// </summary>
        private float timeSpace = 1.0f;


        public UiFireworkCelebrationLogic m_aUiLogic;

        //父面板调用
        public virtual void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            UiLogic = aUiLogic;
            m_aUiLogic = aUiLogic;
            //分出结束日期和时间
            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            // GetActivityEndTime is virtual and returns 0 when no logic is set.
            aEnd = CTools.ConvertIntMsDateTime(GetActivityEndTime());

            //倒计时
            if (m_uiTimeL != null)
            {
                // An end more than 365 days away hides the label, and ticking never starts.
                if ((aEnd - aNow).Days > 365) {
                    ToolsForUI.FastSetActive(m_uiTimeL, false);
                }else {
                    ToolsForUI.FastSetActive(m_uiTimeL, true);                        
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                    // If the activity has already ended, the finished text replaces the countdown
                    // and Update never ticks.
                    if (isFinish)
                        m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    else
                        bstarttick = true;
                }
            }

        }

        /// <summary>
        /// 重新刷新
        /// </summary>
        public virtual void UpdateShow()
        {
            CTools.SetActive(this.gameObject,true);
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public virtual void Hide()
        {
            CTools.SetActive(this.gameObject, false);
        }

        //刷新信息
        protected virtual void RefreshInfo()
        {
 
        }

        /// <summary>
        /// 获取活动时间
        /// </summary>
        public virtual long GetActivityEndTime()
        {
            
            if (m_aUiLogic == null)
                return 0;

            return m_aUiLogic.FireworkCelebrationInfo.ActivityEndTime;
        }

        private void Update()
        {
            if (!bstarttick)
                return;
            // Frame time is subtracted until the budget runs out, so at 60 fps one refresh happens
            // about every 60 frames. The refresh frame itself does not subtract.
            if (timeSpace <= 0)
            {
                timeSpace = 1.0f;

                aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                if (m_uiTimeL != null)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                }

                // Once finished, ticking stops and the finished text stays.
                if (isFinish)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    bstarttick = false;
                }

            }
            else
            {
                timeSpace -= Time.deltaTime;
            }
        }

    }
}
