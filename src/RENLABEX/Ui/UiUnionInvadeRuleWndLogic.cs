/*
 * Shows the union invade rule window as a pop-up, loading only its one window prefab.
 */
using RENLABEX.Game;
using message;
using RENLABEX.Data;
using RENLABEX.Net;


namespace RENLABEX.Ui 
{
    public class UiUnionInvadeRuleWndLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_RuleWindow.prefab";

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionInvadeRuleWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // If the window is already showing it is closed first, so each call goes through a
            // full close and a fresh open.
            if (this.IsShowing)
            {
                this.Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
