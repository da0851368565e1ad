/*
 * Extends the function button with a new-server rank label and an activity countdown. Init
 * subscribes to the rank-info refresh event and to red-point changes for New_Server_Rank. Both of
 * these, as well as SetDataAfter, run SetupCountDown, which redraws the rank and restarts a
 * one-second repeating timer. Release removes both subscriptions.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewServerRankButtonPanel : UiMainWndFuncButtonPanle
    {
        [SerializeField]
        [Header("活动排名")]
        private UILabel m_LabelRank;

        [SerializeField]
        [Header("活动倒计时")]
        private UILabel m_LabelCountDown;


        /// <summary>
        /// End time of the countdown, read from the activity logic on every access; 0 means there
        /// is no countdown.
        /// </summary>
        public int CountDownEndTime
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity.nNewServerRankCountDown;}
        }

        public int Rank
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity.nNewServerRank;}
        }

        public override void Init()
        {
            base.Init();    
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventNewServerRankInfoRefresh -= SetupCountDown;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventNewServerRankInfoRefresh += SetupCountDown;
            CGameMaster.Instance.MoudlePlay.LogicRedPoint.RegistRedPointEvt((int)RedPointFunctionType.New_Server_Rank, RedPointStateChange);
            SetupCountDown();
        }

        public override void Release()
        {
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventNewServerRankInfoRefresh -= SetupCountDown;
            CGameMaster.Instance.MoudlePlay.LogicRedPoint.UnRegistRedPointEvt((int)RedPointFunctionType.New_Server_Rank, RedPointStateChange);
            base.Release();
        }

        public override void SetDataAfter()
        {
            base.SetDataAfter();
            SetupCountDown();
        }

        private void RedPointStateChange(RedPointFunctionType aType, bool bState)
        {
            if (aType == RedPointFunctionType.New_Server_Rank)
            {
                SetupCountDown();
            }
        }

        /// <summary>
        /// The rank shows only when there is no red point and the rank is from 1 to 10; for
        /// example, rank 3 shows "3" and rank 12 shows nothing. The timers are stopped before a new
        /// one starts, so repeated calls never stack ticks.
        /// </summary>
        private void SetupCountDown()
        {
            bool bRedPoint = CGameMaster.Instance.MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.New_Server_Rank);

            //名次的显示
            bool bState = !bRedPoint && Rank != 0 && Rank <= 10;
            if (m_LabelRank != null)
            {
                m_LabelRank.text = bState ? Rank.ToString() : string.Empty;
            }
            //倒计时的显示
            TimeCallBack.StopAllSelf(this);

            // The countdown runs only when the end time is non-zero and still ahead of
            // CTools.TickCount().
            bool bIsNotExpired = CountDownEndTime != 0 && (CountDownEndTime - CTools.TickCount()) > 0;
            if (bIsNotExpired)                                  //活动还在继续
            {
                // Drawn once immediately so the label is not blank for the first second.
                RefreshTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                m_LabelCountDown.text = string.Empty;  //清空
            }
        }

        /// <summary>
        /// Recomputes the remaining seconds from the server time on each tick; for example, an end
        /// of 1000 at a time of 940 shows 60 seconds. At zero or below it stops its own timer and
        /// clears the label.
        /// </summary>
        private void RefreshTime(System.Object iTarget)
        {
            int nTimeLeft = CountDownEndTime - (int)CGameMaster.Instance.CurServerTime;
            if (nTimeLeft > 0)//活动还在继续
            {
                if (m_LabelCountDown != null)
                {
                    m_LabelCountDown.text = CTools.Get00_00TimeFormatBySeconds(nTimeLeft);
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
