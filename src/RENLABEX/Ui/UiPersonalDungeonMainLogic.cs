/*
 * Holds a display entry for personal dungeon rewards and the logic for the personal dungeon map
 * window. The reward entry fetches its item data from the shared ItemBaseData table on first use.
 * The map window depends on the play module passed to its constructor: it reads dungeon info
 * through that module and, on close, goes back to the dungeon list logic.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Reward entry for display. Item data is looked up lazily by ItemID. A failed lookup stays
    /// null and is retried on the next access.
    /// </summary>
    public class PersonalDungeonReward
    {
        public int ItemID;
        public int itemNum;
        public int theNameTxtID;
        public int theDesID;

        private ItemBaseData m_data = null;
        /// <summary>
        /// The cache is keyed only by whether m_data is null, so if ItemID changes after a
        /// successful lookup, the old item's data is still returned.
        /// </summary>
        public ItemBaseData m_nItemBaseData
        {
            get
            {
                if (m_data == null)
                {
                    // TryGetValue writes null to m_data when ItemID is absent, so that case
                    // returns null.
                    LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(ItemID, out m_data);
                    return m_data;
                }
                return m_data;
            }
        }
    }

    /// <summary>
    /// Map window for the personal dungeon.
    /// </summary>
    public class UiPersonalDungeonMainLogic : BomberUiLogicBase
    {

        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/ui_SecretCave_MapWindow.prefab";

        public const string const_strNodePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_SignBigModel.prefab";
        public const string const_strLinePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_Big_xian_0.prefab";
        public const string const_strDummyLinePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_xian_xu.prefab";
        public const string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public const string const_strEventPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_EventModel.prefab";
        public const string const_strAwardModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_AwardModel.prefab";

        public const string const_strItemPanel_small = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/DigongMain_SecretCaveModel.prefab";
        /// <summary>
        /// Set only by the constructor; every dungeon property and the Close path go through it, so
        /// it must not be null.
        /// </summary>
        public CMoudlePlay m_MoudlePlay;
        public CPersonalDungeonInfo PersonalDungeonInfo
        {
            get
            {
                // Read through the module on each access rather than cached, so it always reflects
                // the module's current info.
                return m_MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo;
            }
        }

        public UiPersonalDungeonMainLogic(CMoudlePlay MoudlePlay)
        {
            m_MoudlePlay = MoudlePlay;
        }
        #region ovrride
        public override void Open()
        {
            // The one EUi skeleton and seven EPanel prefabs are all registered before base.Open is
            // called.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strNodePanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strLinePanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strDummyLinePanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strItemPanel, TUiResourceType.EPanel);
            AddNeedResources(const_strEventPanel, TUiResourceType.EPanel);
            AddNeedResources(const_strAwardModel, TUiResourceType.EPanel);
            AddNeedResources(const_strItemPanel_small, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// If the dungeon list is showing, its data is requested again before this map closes, so
        /// the list refreshes.
        /// </summary>
        public override void Close()
        {
            // This checks the list window's IsShowing, not this map window's own state.
            if (m_MoudlePlay.LogicPersonalDungeon.PersonalDungeonLogic.IsShowing)
            {
                m_MoudlePlay.LogicPersonalDungeon.OpenPersonalDungeonMain();
            }

            base.Close();
        }

        /// <summary>
        /// The map window reports UI_PersonalDungeonList as its type rather than a map-specific
        /// value.
        /// </summary>
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_PersonalDungeonList;
        }
        #endregion
    }
}
