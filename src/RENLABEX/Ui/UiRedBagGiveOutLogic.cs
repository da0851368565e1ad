/*
 * Backs the pop-up window for giving out a red bag. It keeps the red bag type passed to SetData,
 * which defaults to World, and loads the window prefab on Open. SetData does not open the window,
 * so it must be called before Open for the view to see the chosen type.
 */
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiRedBagGiveOutLogic : BomberUiLogicBase
    {
        public delegate void DelegateUpdateSendRedPacketTimes();
        public DelegateUpdateSendRedPacketTimes EventUpdateSendRedPacketTimes;

        private const string strRedBagGiveOutPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/ui_RedBag_GiveOut_Window.prefab";
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public RedBagType m_aRedBagType = RedBagType.World;

        public void SetData(RedBagType aRedBagType)
        {
            m_aRedBagType = aRedBagType;
        }

        public UiRedBagGiveOutLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strRedBagGiveOutPath, BomberUiLogicBase.TUiResourceType.EUi);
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
