/*
 * Main-level logic for the dragon vein progress window and its VS panel. Opening restarts the
 * window if it is already shown. Entering a scene closes it when the player is outside the dragon
 * vein. A warning type starts the shared count-down window, fed with the seconds left until the
 * battle info's CD end time.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonVeinPreBattleStateLogic : BomberUiLogicBase
    {
        public const string const_strDragonVeinStatePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_ProgressWindows/ui_DragonProgressWindows.prefab";
        public const string const_strDragonVeinVsInfoPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/ui_DragonVein_CourseVSWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public UiDragonVeinPreBattleStateLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_iMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Takes EndTime minus CTools.TickCount() and divides by 1000 (0x3e8); integer division
        /// truncates toward zero, so 12500 gives 12 and -1500 after the end time gives -1.
        /// </summary>
        public int GetResidueTime()
        {
            return ((this.EndTime - CTools.TickCount()) / 0x3e8);
        }

        public override void OnSelfEnterScene()
        {
            if (!this.MoudlePlay.LogicDragonVein.IsInDragonVein)
            {
                this.Close();
            }
        }

        public override void Open()
        {
            // An already shown window is closed first, so the base open sequence runs again from a
            // closed state.
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_ProgressWindows/ui_DragonProgressWindows.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/ui_DragonVein_CourseVSWindow.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Pre_Battle starts a StartBattle count-down of length 10 and End_Battle a BeAboutToEnd
        /// count-down of length 30; any other type starts nothing.
        /// </summary>
        public void SetDragonVeinCD(E_DragonVeinWarningCDType type)
        {
            if (type == E_DragonVeinWarningCDType.Pre_Battle)
            {
                this.StartCountDown(10, E_CountDownType.StartBattle);
            }
            else if (type == E_DragonVeinWarningCDType.End_Battle)
            {
                this.StartCountDown(30, E_CountDownType.BeAboutToEnd);
            }
        }

        private void StartCountDown(int countDownTime, E_CountDownType countDownType)
        {
            // The remaining time is computed at call time and passed as a float alongside the
            // count-down length.
            this.m_iMoudlePlay.UICountDownLogic.Open((float) this.GetResidueTime(), countDownType, countDownTime, 0.7f, true);
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_MainUI;

        public CMoudlePlay MoudlePlay =>
            this.m_iMoudlePlay;

        public CDragonVeinInfoBattle DragonVeinBattleInfo =>
            this.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo;

        public int EndTime =>
            this.DragonVeinBattleInfo.CDEndTime;

        public E_DragonVeinBattleStage DragonVeinBattleStage =>
            this.DragonVeinBattleInfo.Stage;
    }
}
