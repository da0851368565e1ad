/*
 * Drives a pop-up title icon window. Open first closes an instance that is already showing, then
 * queues the icon prefab as the window's main resource and hands off to the base class to show it.
 * AddResource lets a caller queue extra panel prefabs before opening. AddSourceAllTitle queues the
 * display prefab of every title of type 2 or 3 whose performance id resolves in the source table.
 */
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiOtherTitleIconLogic : BomberUiLogicBase
    {
        private const string constStrTitileIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel4.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public override void Open()
        {

            // Reopening while shown closes the old instance first, so it is torn down before
            // resources are queued again.
            if (this.IsShowing)
            {
                this.Close();
            }

            this.AddNeedResources(constStrTitileIconPath, TUiResourceType.EUi, false);


            base.Open();
        }
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
        public UiOtherTitleIconLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }
        public void AddResource(string strPath)
        {
            this.AddNeedResources(strPath, TUiResourceType.EPanel, false);

        }
        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// Walks every title entry, picks those with title_type1 of 2 or 3, and looks up their
        /// title_performance id in the source table. Each prefab found is queued as a panel
        /// resource. Nothing is queued when the title table is null.
        /// </summary>
        private void AddSourceAllTitle()
        {
            if (AData<TitleData>.Dict != null)
            {
                foreach (int i in AData<TitleData>.Dict.Keys)
                {
                    if (AData<TitleData>.Dict[i].title_type1 == 2 || AData<TitleData>.Dict[i].title_type1 == 3)
                    {
                        SourceData source = null;
                        int sourceId = AData<TitleData>.Dict[i].title_performance;
                        // TryGetValue leaves source null for an unknown id, so that title is
                        // skipped.
                        AData<SourceData>.Dict.TryGetValue(sourceId, out source);
                        if (source != null)
                        {
                            this.AddNeedResources(source.SourcePath, TUiResourceType.EPanel, false);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The window is placed on the pop-up layer.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
