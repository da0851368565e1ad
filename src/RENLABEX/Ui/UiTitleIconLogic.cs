/*
 * Drives a pop-up title icon window and gives a way into the main title window. Open first closes
 * an instance that is already showing, then queues the icon prefab as the main resource and calls
 * the base class to show it. AddResource queues extra panel prefabs chosen by the caller.
 * AddSourceAllTitle queues the display prefab of each title of type 2 or 3 whose performance id is
 * found in the source table. OpenRoleTitle builds and opens a UiTitleMainLogic with the same play
 * module.
 */
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTitleIconLogic : BomberUiLogicBase
    {
        private const string constStrTitileIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel5.prefab";

        private CMoudlePlay m_iMoudlePlay;

        public override void Open()
        {
            // Closing an instance that is already showing comes before resources are queued again.
            if (this.IsShowing)
            {
                this.Close();
            }

            this.AddNeedResources(constStrTitileIconPath,TUiResourceType.EUi,false);


            base.Open();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
        public UiTitleIconLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public void AddResource(string strPath)
        {
            this.AddNeedResources(strPath, TUiResourceType.EPanel, false);

        }
        /// <summary>
        /// Queues a panel prefab for each title entry of type 2 or 3 whose title_performance id
        /// resolves in the source table. Titles with unknown ids are skipped, and nothing is queued
        /// when the title table is null.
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
                        AData<SourceData>.Dict.TryGetValue(sourceId, out source);
                        if (source != null)
                        {
                            this.AddNeedResources(source.SourcePath, TUiResourceType.EPanel, false);
                        }
                    }
                }
            }

        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// The window is placed on the pop-up layer.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Each call builds a new UiTitleMainLogic and opens it. Nothing happens when no play
        /// module was supplied.
        /// </summary>
        public void OpenRoleTitle()
        {
            if (m_iMoudlePlay != null)
            {
                new UiTitleMainLogic(m_iMoudlePlay).Open();
            }
        }
    }
}
