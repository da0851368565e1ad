/*
 * Drives the 1v1 timer tip window. Open(long) records an end time in server milliseconds and turns
 * the countdown on only if that time is still ahead. Close clears both values, and entering a
 * scene outside a solo war closes the window.
 */
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 1v1观战提示界面逻辑
    /// </summary>
    public class UiSoloWarTipLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = GameConfigPath.Source_Prefab_Path + "package_ui_1v1Window/ui_1V1_TimeWindow" + GameConfigPath.EXTERN_PREFAB;
        public CMoudlePlay m_iMoudlePlay;

        private bool m_bIsShowCountDown;
        private long m_nEndTime;

        public UiSoloWarTipLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        public bool IsShowCountDown
        {
            get
            {
                return m_bIsShowCountDown;
            }
        }
        public long EndTime { get { return m_nEndTime; } }
        /// <summary>
        /// When the window is already showing, the base Open returns early, but the end time and
        /// countdown flag are still updated here. A past end time does not turn the flag off; only
        /// Close does.
        /// </summary>
        public void Open(long countDownTime)
        {
            m_nEndTime = countDownTime;
            if (countDownTime - CGameMaster.Instance.CurServerTimeMS > 0L)
            {
                this.m_bIsShowCountDown = true;
            }
            Open();
        }
        public override void Open()
        {
            if (this.IsShowing)
            {
                return;
            }
            this.AddNeedResources(UiSoloWarTipLogic.const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }
        public override void Close()
        {
            this.m_bIsShowCountDown = false;
            this.m_nEndTime = 0L;
            base.Close();
        }
        /// <summary>
        /// Checked on every scene entry, so the tip does not stay open after leaving the solo war.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            if (!this.m_iMoudlePlay.LogicSoloWar.IsInSoloWar)
            {
                this.Close();
            }
            base.OnSelfEnterScene();
        }
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
