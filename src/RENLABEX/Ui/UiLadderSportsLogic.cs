/*
 * Full-screen window for picking a mode. It keeps the CMoudlePlay it was built with and a fixed
 * table of the screen types its buttons lead to. A click passes the chosen type to the module's
 * OpenUiForType, and this window closes itself only when that call returns a non-null result.
 */
namespace RENLABEX.Ui
{
    public class UiLadderSportsLogic : BomberUiLogicBase
    {
        string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_SelectModeWindow/ui_Rank_SelectModeWindow.prefab";
        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
		/// <summary>
		/// The destination table is exposed through LtBtnOpenScreen, which hands out this same
		/// array, not a copy, so a change made through the property changes it here too.
		/// </summary>
		E_UIForType[] m_ltBtnOpenScreen = new E_UIForType[]{
			E_UIForType.UI_NewExpedition,		//万军对战按钮"Btn_AcrossServerInvasionMode"
			E_UIForType.Ui_LadderTeam5v5,       //1v1秒杀							"Btn_LadderMatch"
			E_UIForType.Ui_LaddervCamp ,            //5v5阵营							"Btn_5v5Match"
			E_UIForType.UI_UnionWar    ,               //红蓝对决                        "Btn_RedBlueMatch"
			E_UIForType.UI_NewSoloWar    ,        //单人尸塔战							"Button_Corpse"
		};
		public E_UIForType[] LtBtnOpenScreen {
			get{
				return m_ltBtnOpenScreen;
			}
		}
        
        public UiLadderSportsLogic(RENLABEX.Game.CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
		public override bool FullScene ()
		{
			return true;
		}
		/// <summary>
		/// 1v1按钮事件
		/// </summary>
		public void ClickLanderMatch(E_UIForType type)
		{
            // A null result leaves this window showing.
            if (m_iMoudlePlay.OpenUiForType(type) != null)
			{
				Close();
			}
		}
        public override void Open()
        {
            // The prefab is registered on every Open, before base.Open runs.
            AddNeedResources(const_strUiPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Sports;
        }
    }
}
