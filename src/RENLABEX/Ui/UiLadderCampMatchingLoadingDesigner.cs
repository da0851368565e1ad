/*
 * Drives the matching-confirmation popup: on open it vibrates handheld devices, shows the ladder
 * type name, and counts down the confirmation window once a second with a label and a progress
 * bar. Clicking confirm informs the logic and swaps the before-click view for the after-click
 * view.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiLadderCampMatchingLoadingDesigner : NGUIDesignerBase
    {
        #region UnityEditor部分
        [SerializeField, Tooltip("标题")]
        UILabel m_uiTitleLabel;
        [SerializeField, Tooltip("剩余时间")]
        UILabel m_ResidueTime;
        [SerializeField, Tooltip("点击确认进度条")]
        UIProgressBar m_uiProgressBar;
        [SerializeField, Tooltip("确认按钮")]
        GameObject m_uiBtnEnter;
        [SerializeField, Tooltip("点击按钮前的界面")]
        GameObject m_uiBeforeClickSwitch;
        [SerializeField, Tooltip("点击按钮后的界面")]
        GameObject m_uiLaterClickSwitch;
        #endregion

        UiLadderCampMatchLoadingLogic m_iUilogic;

        /// <summary>
        /// Remaining whole seconds, recomputed on each tick.
        /// </summary>
        int nTime;

        public override void Init()
        {
            m_iUilogic = UiLogic as UiLadderCampMatchLoadingLogic;
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Vibration is requested only on Android and iPhone players.
                Handheld.Vibrate();//震动
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            SetUp();
            base.ShowFinished();
        }

        /// <summary>
        /// The countdown is started only when its label exists, because UpdateTime writes to that
        /// label without checking.
        /// </summary>
        private void SetUp()
        {
            if (m_iUilogic == null)
            {
                return;
            }
            LadderTypeData pData = m_iUilogic.LadderTypeTempLate;
            if (pData == null)
            {
                return;
            }
            SetActive(m_uiBeforeClickSwitch, true);
            SetActive(m_uiLaterClickSwitch,  false);

            if (m_uiTitleLabel != null)
            {
                m_uiTitleLabel.text = pData.nName;
            }
            if (m_ResidueTime != null)
            {
                UpdateTime(this);
                TimeCallBack.BeginForNormalCallBack(this, 1f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            if (m_uiBtnEnter != null)
            {
                UIEventListener.Get(m_uiBtnEnter).onClick = OnClickEnter;
            }
        }

        private void OnClickEnter(GameObject go)
        {
            m_iUilogic.OnClickEnter();
            SetActive(m_uiBeforeClickSwitch, false);
            SetActive(m_uiLaterClickSwitch,  true);
        }

        private void SetActive(GameObject obj, bool active)
        {
            if (obj != null)
            {
                obj.SetActive(active);
            }
        }

        private void UpdateTime(object iTarget)
        {
            // Remaining seconds equal StartTime plus ShowTime minus the current tick, divided by
            // 1000 and truncated. For example, StartTime 10000, ShowTime 15000 and a tick of 12500
            // give 12. At zero or below, the value is clamped and the repeat stops.
            nTime = (m_iUilogic.StartTime - CTools.TickCount() + m_iUilogic.ShowTime) / 1000;
            if (nTime <= 0)
            {
                nTime = 0;
                TimeCallBack.StopAllSelf(this);
            }
            m_ResidueTime.text = string.Format("{0}s", nTime);
            if (m_uiProgressBar != null)
            {
                // Uses the truncated seconds, so the bar moves in whole-second steps: 12 s of a
                // 15000 window gives 0.8.
                m_uiProgressBar.value = (nTime * 1000) / (float)m_iUilogic.ShowTime;
            }
        }

        public override void Release()
        {
            base.Release();
        }

    }
}
