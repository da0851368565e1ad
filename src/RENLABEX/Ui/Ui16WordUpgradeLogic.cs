/*
 * Controller for the main upgrade window and the dialogs it spawns. Open registers the window
 * prefab plus nine panel templates, and it does nothing while the window is showing. The view
 * subscribes to EventRefreshSleectAutoState, and the message box from OpenSureAutoBuy reports the
 * player's choice through it. OpenProp lazily creates one attribute tips controller, which Close
 * shuts down and releases along with the event subscription.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class Ui16WordUpgradeLogic : UiFrameViewLogic
    {
        const string str_constMountUpgrateWindowPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/ui_SixteenMainWindow.prefab";
        public const string str_constMountUpgratePropertyListPath =  @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_SpecsModel1.prefab";
        public const string str_constMountUpgrateCostsPath =  @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_itemModel.prefab";
        public const string str_constMountUpgrateStarPath =  @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_StarModel.prefab";
        public const string str_constMountPropertyAddListPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_SpecsModel2.prefab";
        public const string str_constMountRefitSuccessPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenCrit_tips.prefab";
        public const string str_constMountRefitUpgrateSuccessPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/Sixteenshengji_FX.prefab";
        public const string str_Mounts_Strengthen_ComponentModel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_ComponentModel.prefab";
        public const string str_HoleItemModel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_HoleModel.prefab";
        public const string str_LineModel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/SixteenMain_LineModel.prefab";

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        Ui16WordPropTipsLogic uiMountPropLoigc;       

        public Ui16WordUpgradeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;            
        }
        public override void Open()
        {
            if (IsShowing == true)
                return;

            this.AddNeedResources(str_constMountUpgrateWindowPath, TUiResourceType.EUi, false);
            this.AddNeedResources(str_constMountUpgratePropertyListPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_constMountUpgrateCostsPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_constMountUpgrateStarPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_constMountPropertyAddListPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_constMountRefitSuccessPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_constMountRefitUpgrateSuccessPath, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_Mounts_Strengthen_ComponentModel, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_HoleItemModel, TUiResourceType.EPanel, false);
            this.AddNeedResources(str_LineModel, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            // Cleared first, so that a message box still open after this window closes reports to
            // nobody.
            EventRefreshSleectAutoState = null;
            // The tips window closes with its parent and is recreated on the next OpenProp.
            if (uiMountPropLoigc != null) { uiMountPropLoigc.Close(); uiMountPropLoigc = null; }
            base.Close();
        }

        /// <summary>
        /// Receives true from the message box's left button and false from its right button.
        /// </summary>
        public delegate void DelagteRefreshSleectAutoState(bool bIsSelect);
        public DelagteRefreshSleectAutoState EventRefreshSleectAutoState;
        /// <summary>
        /// A new message box is created on each call. Each button callback closes it and then
        /// reports its choice, provided a listener is still attached.
        /// </summary>
        public void OpenSureAutoBuy()
        {
            UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
            if (m_aMessageBoxLogic != null)
            {
                UiMessageBoxLogic.DelegateBtnCallBack onClickLeftBtnCallBack = () => 
                {
                    m_aMessageBoxLogic.Close();
                    if (EventRefreshSleectAutoState != null)
                        EventRefreshSleectAutoState(true);
                };
                UiMessageBoxLogic.DelegateBtnCallBack onClickRightBtnCallBack = () =>
                {
                    m_aMessageBoxLogic.Close();
                    if (EventRefreshSleectAutoState != null)
                        EventRefreshSleectAutoState(false);
                };

                m_aMessageBoxLogic.HoldTop = true;
                // Texts come from string table ids through CTools.GetTextByStrID; note that the
                // right-button callback is passed before the left-button one.
                m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90175677), CTools.GetTextByStrID(90175679), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), onClickRightBtnCallBack, onClickLeftBtnCallBack);
            }
        }

        /// <summary>
        /// Reuses the same tips controller until Close releases it.
        /// </summary>
        public void OpenProp()
        {
            if (uiMountPropLoigc == null) uiMountPropLoigc = new Ui16WordPropTipsLogic(m_iMoudlePlay);
            uiMountPropLoigc.Open();
        }
    }
}
