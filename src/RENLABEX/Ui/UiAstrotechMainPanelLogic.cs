/*
 * Thin panel logic for the main window body: Open queues its prefab as a needed resource before
 * the base class opens it, and every other override, UIType included, just defers to the base
 * class.
 */
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiAstrotechMainPanelLogic : BomberUiLogicBase
	{
		readonly CMoudlePlay m_iMoudlePlay;
		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}
		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/ui_BaGua_MainPanelWindow.prefab";

        public UiAstrotechMainPanelLogic(CMoudlePlay moudlePlay)
        {
			m_iMoudlePlay = moudlePlay;
        }
		public override E_UIForType UIType()
        {
            return base.UIType();
        }
        public override void Open()
        {
			AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
			base.Open();
		}
		public override void Close()
		{
            base.Close();
		}
		public override void InitLogic()
		{
			base.InitLogic();
		}
	}
}
