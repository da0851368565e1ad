/*
 * Extends the function button with a rank-activity rank label and a countdown to the activity's
 * end. Init subscribes to the activity's refresh event, and that event, Init and SetDataAfter all
 * run SetupCountDown. SetupCountDown redraws the rank and restarts a one-second repeating timer.
 * Release stops the timer and unsubscribes.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRankActivityButtonPanel : UiMainWndFuncButtonPanle
    {
        [SerializeField]
        [Header("活动排名")]
        private UILabel m_LabelRank;

        [SerializeField]
        [Header("活动倒计时")]
        private UILabel m_LabelCountDown;


        /// <summary>
        /// End time from the rank-activity logic, compared against CurServerTime in seconds.
        /// </summary>
        public int CountDownEndTime
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicRankActivity.EndTime; }
        }

        public int Rank
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicRankActivity.MyRankIcon; }
        }

        public override void Init()
        {
            base.Init();
            CGameMaster.Instance.MoudlePlay.LogicRankActivity.EventRefreshTimeDown -= SetupCountDown;
            CGameMaster.Instance.MoudlePlay.LogicRankActivity.EventRefreshTimeDown += SetupCountDown;
            SetupCountDown();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            CGameMaster.Instance.MoudlePlay.LogicRankActivity.EventRefreshTimeDown -= SetupCountDown;
            base.Release();
        }

        public override void SetDataAfter()
        {
            base.SetDataAfter();
            SetupCountDown();
        }

        /// <summary>
        /// Any positive rank is shown. Timers are restarted from scratch so repeated refreshes do
        /// not stack.
        /// </summary>
        private void SetupCountDown()
        {
            //名次的显示
            bool bState = Rank > 0;
            if (m_LabelRank != null)
            {
                m_LabelRank.text = bState ? Rank.ToString() : string.Empty;
            }

            //倒计时的显示
            TimeCallBack.StopAllSelf(this);

            // For example, an end of 500 at a server time of 500 gives 0, which counts as expired
            // and clears the label.
            bool bIsNotExpired = (CountDownEndTime - (int)CGameMaster.Instance.CurServerTime) > 0;
            if (bIsNotExpired)                                  //活动还在继续
            {
                // Drawn once immediately so the first second is not blank.
                RefreshTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                m_LabelCountDown.text = string.Empty;  //清空
            }
        }

        /// <summary>
        /// Remaining seconds are recomputed on every tick; once they reach zero the timer stops and
        /// the label is cleared.
        /// </summary>
        private void RefreshTime(System.Object iTarget)
        {
            int nTimeLeft =CountDownEndTime - (int) CGameMaster.Instance.CurServerTime;
            if (nTimeLeft > 0)//活动还在继续
            {
                if (m_LabelCountDown != null)
                {
                    m_LabelCountDown.text =CTools.Get00_00TimeFormatBySeconds(nTimeLeft);
                }
            }
            else //活动超时了
            {
                TimeCallBack.StopAllSelf(this);
                if (m_LabelCountDown != null)
                {
                    m_LabelCountDown.text = string.Empty;
                }
            }
        }
    }
}
