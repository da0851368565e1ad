/*
 * Opens a pop-up-level window for the role's experience tip, and queues its single prefab each
 * time it opens.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UIRoleInfoExpTipsLogic : BomberUiLogicBase
    {
        private const string strDesignerPath =
              GameConstDef.TWD_Name_UI_Source_Prefab + "/package_ui_RoleInfoWindow/ui_RoleInfo_ExpTip.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public UIRoleInfoExpTipsLogic(
        CMoudlePlay aMoudlePlay)
        {
            // Stored only for the MoudlePlay getter; nothing else in this class reads it.
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // The prefab is queued before base.Open, the call that follows it.
            AddNeedResources(
                strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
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
