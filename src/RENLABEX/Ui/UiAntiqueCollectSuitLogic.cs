/*
 * Shows the collection-theme detail window for one CAntiqueCollectThemeInfo. Open queues the
 * window and the property-entry prefabs before base.Open, and Close clears the held theme.
 */
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiAntiqueCollectSuitLogic : BomberUiLogicBase
    {
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/ui_Antique_CollectDetailWindow.prefab";
        public const string const_StrCollectSuitPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollectDetail_Model.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiAntiqueCollectSuitLogic(CMoudlePlay iMoudlePlay) { m_iMoudlePlay = iMoudlePlay; }

        public CAntiqueCollectThemeInfo AntiqueCollectInfo { get; private set; }
        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrCollectSuitPropertyPath, TUiResourceType.EPanel, false);
            
            base.Open();
        }
        /// <summary>
        /// The theme is stored after any Close, because Close resets it to null; the
        /// resource-queuing Open runs afterwards.
        /// </summary>
        public void Open(CAntiqueCollectThemeInfo aAntiqueCollect)
        {
            if (IsShowing)
            {
                Close();
            }

            AntiqueCollectInfo = aAntiqueCollect;
            Open();
        }
        public override void Close()
        {
            AntiqueCollectInfo = null;
            base.Close();
        }
    }
}
