/*
 * Shows the time left on the first-recharge offer on its button. SetupCountDown runs on Init, on
 * SetDataAfter and on each refresh event. While time remains, it starts a repeating one-second
 * timer whose RefreshTime writes the remaining time and stops the timer at expiry, leaving the
 * label empty.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiFirstRechargeButtonPanel
        : UiMainWndFuncButtonPanle
    {
        #region 属性
        [SerializeField]
        [Header("首冲倒计时")]
        private UILabel m_LabelCountDown;

        /// <summary>
        /// Compared directly with CTools.TickCount, so it uses the same unit; 0 means there is no
        /// countdown.
        /// </summary>
        public int CountDownEndTime
        {
            get {
                return CGameMaster.Instance.MoudlePlay.FirstRechargeCountDownEndTime;
            }
        }
        #endregion

        #region 方法
        public override void Init()
        {
            base.Init();
            CGameMaster.Instance.MoudlePlay.EventRefreshFirstRechargeCountDown -= SetupCountDown;
            CGameMaster.Instance.MoudlePlay.EventRefreshFirstRechargeCountDown += SetupCountDown;
            SetupCountDown();
        }

        public override void Release()
        {
            CGameMaster.Instance.MoudlePlay.EventRefreshFirstRechargeCountDown -= SetupCountDown;
            base.Release();
        }

        public override void SetDataAfter()
        {
            base.SetDataAfter();
            SetupCountDown();
        }

        private void SetupCountDown()
        {
            TimeCallBack.StopAllSelf(this);
            // For example, an end time of 90000 and a tick count of 30000 leave 60000, so the
            // countdown shows.
            bool bHasCountDown = (CountDownEndTime != 0) && ((CountDownEndTime - CTools.TickCount()) > 0);
            if(bHasCountDown)
            {
                // Called at once so the label is filled before the first one-second tick.
                RefreshTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            else
            {
                if (m_LabelCountDown != null)
                {
                    m_LabelCountDown.text = string.Empty;
                }
            }
        }

        private void RefreshTime(object iTarget)
        {
            int nRemainTime = CountDownEndTime - CTools.TickCount();
            if(nRemainTime > 0)
            {
                if (m_LabelCountDown != null)
                {
                    m_LabelCountDown.text = CTools.Get00_00TimeFormat(nRemainTime);
                }
            }
            else
            {
                // The repeating timer is stopped as soon as the remaining time reaches zero, and
                // the label is then cleared.
                TimeCallBack.StopAllSelf(this);
                if (m_LabelCountDown != null)
                {
                    m_LabelCountDown.text = string.Empty;
                }
            }
        }
        #endregion

    }
}
