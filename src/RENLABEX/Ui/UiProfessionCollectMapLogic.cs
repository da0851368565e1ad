/*
 * Drives the pop-up tip window for one profession formula. Open(formulaInfo) stores the formula,
 * adds the window prefab as a needed resource and shows it at pop-up level. Close clears the
 * formula again. TransMap starts a user-level find path for the role's own controller toward a
 * world's birth point, then closes this tip and, if it is showing, the profession frame.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiProfessionCollectMapLogic : UiFrameViewLogic
    {
        const string constStrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/ui_SecondJob_DetailTipsWindow.prefab";
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public ProfessionFormulaInfo formulaInfo { get; private set; }

        public UiProfessionCollectMapLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void Open(ProfessionFormulaInfo formulaInfo)
        {
            this.formulaInfo = formulaInfo;
            Open();
        }

        public override void Open()
        {
            // Close sets formulaInfo to null, so when the tip is reopened while shown, the new
            // value is saved around Close and put back; without this the reopened tip would have
            // no formula.
            if (IsShowing)
            {
                var info = formulaInfo;
                Close();
                formulaInfo = info;
            }
            AddNeedResources(constStrUiPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            // Cleared before base.Close, so anything reading formulaInfo after the tip closes sees
            // null.
            formulaInfo = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        private CSPFindPath aCSPFindPath = new CSPFindPath();
        /// <summary>
        /// North birth point by default, south for camp 1. The find-path request object is reused
        /// across calls and overwritten each time.
        /// </summary>
        public void TransMap(Data.WorldData world)
        {
            aCSPFindPath.DstWorldId = world.iId;
            var birthPos = world.birthPosNorth;
            if (MoudlePlay.RoleInfo.Camp == 1)
                birthPos = world.birthPosSouth;
            aCSPFindPath.V3SP = birthPos;
            aCSPFindPath.Level = E_FindPathLevel.User;
            m_iMoudlePlay.World.SelfController.ApplyControl(RENLABEX.Game.CControllerBase.E_ControlType.FindPath, aCSPFindPath);

            // Closes this tip and the parent profession frame so the character's pathing is not
            // hidden behind windows.
            Close();
            // The parent frame is closed only if it is showing; this tip's own Close above has
            // already cleared formulaInfo.
            if (m_iMoudlePlay.ProfessionLogic.uiProfessionFrameLogic.IsShowing)
            {
                m_iMoudlePlay.ProfessionLogic.uiProfessionFrameLogic.Close();
            }
        }
    }
    

   
}
