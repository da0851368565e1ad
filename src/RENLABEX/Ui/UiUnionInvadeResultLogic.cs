/*
 * Shows the union invade result pop-up with a result, an optional close callback and an auto-close
 * delay in seconds. A confirm tap is ignored until m_nIntervalTime ticks have passed since
 * opening. An accepted tap and the timer both run the callback and then close.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeResultLogic : BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_ClearingWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Set only through Open(eResult, ...); the parameterless Open keeps the last value.
        /// </summary>
        public E_Result Result { get; private set; }

        private System.Action m_closeCallBack;

        int m_nTimer;
        int m_nIntervalTime = 2000;
        TimeCallBack.Timer m_tmpTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Close does not reset it, so a later parameterless Open reuses the last delay passed in.
        /// </summary>
        float m_fDelyTime = 30f;

        public UiUnionInvadeResultLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            // The tick count at opening is the baseline for the early-tap check.
            m_nTimer = CTools.TickCount();
            // Cancels a timer from an earlier opening, so only one timed close is pending.
            TimeCallBack.StopAllSelf(m_tmpTimer);
            TimeCallBack.BeginForNormalCallBack(m_tmpTimer, m_fDelyTime, DelayCloseLogic, TimeCallBack.E_Style.E_Style_Once);
            base.Open();
        }

        public override void Close()
        {
            TimeCallBack.StopAllSelf(m_tmpTimer);
            m_closeCallBack = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void Open(E_Result eResult, System.Action closeCallBack = null, float delyTime = 30f)
        {
            Result = eResult;
            m_closeCallBack = closeCallBack;
            m_fDelyTime = delyTime;
            this.Open();
        }



        /// <summary>
        /// Example: if the window opened at tick 10000, a tap at 11500 is only 1500 in and is
        /// dropped; a tap at 12000 goes through.
        /// </summary>
        public void ClickConfirm()
        {
            // The timer is stopped only once the confirm is accepted, so after an early tap
            // the window still closes itself.
            if (CTools.TickCount() - m_nTimer < m_nIntervalTime)
                return;
            TimeCallBack.StopAllSelf(m_tmpTimer);
            // The callback runs before Close because Close sets m_closeCallBack to null.
            if (m_closeCallBack != null)
                m_closeCallBack();
            Close();
        }

        /// <summary>
        /// The timed close runs the callback as a tap does, without the early-tap guard.
        /// </summary>
        void DelayCloseLogic(object obj)
        {
            if (m_closeCallBack != null)
                m_closeCallBack();
            Close();
        }
    }
}
