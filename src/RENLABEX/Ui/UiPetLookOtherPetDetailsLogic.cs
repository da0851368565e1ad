/*
 * Opens the player-info pet window for a pet model passed in from elsewhere, closing first if it
 * is already showing. The parameterless Open loads the main prefab and four panel prefabs only
 * when a model is stored, and Close clears that model.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 查看其他玩家宠物详情界面
    /// </summary>
    public class UiPetLookOtherPetDetailsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Taken from the player-info window package rather than the pet window package.
        /// </summary>
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/ui_PlayerInfo_PetWindow.prefab";
        /// <summary>
        /// Panel prefab for the property title row; it is loaded alongside the second style below.
        /// </summary>
        public const string const_StrPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyBasicsTitle_model.prefab";
        public const string const_StrProperty2Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyBasicsTitle_model2.prefab";
        /// <summary>
        /// Panel prefab for a single property item.
        /// </summary>
        public const string const_StrPetIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyItemModel.prefab";
        /// <summary>
        /// Panel prefab for the fetter group title and content.
        /// </summary>
        public const string const_StrPetFetterPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyGroupTitle_Contect.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        private CPetModel m_aSelectPetModel;
        public CPetModel aSelectPetModel
        {
            get { return m_aSelectPetModel; }
        }

        public UiPetLookOtherPetDetailsLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public void Open(CPetModel aSelectPetModel)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aSelectPetModel = aSelectPetModel;
            Open();
        }

        public override void Open()
        {
            // With no stored model, for example when Open(null) was called, nothing is loaded or
            // shown.
            if (m_aSelectPetModel == null)
            {
                return;
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
			AddNeedResources(const_StrPetIconPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPropertyPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrProperty2Path, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPetFetterPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            // The model is cleared on close, so reopening needs Open(CPetModel) again.
            m_aSelectPetModel = null;
            base.Close();
        }
    }
}
