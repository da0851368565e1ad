/*
 * Drives the wing window. Open subscribes handlers to the shared CLogicWing events and sends a
 * wings request. Only when the first list update arrives does it build the list, power, preview
 * and function models and register the window's prefabs for loading. Player actions go through the
 * public methods, which check local state, update the models and send requests through CLogicWing;
 * the replies come back through the event handlers, which rebuild the affected models. Views
 * observe the nested DataModel classes, which signal changes with ChangeNotify and CustomNotify.
 * The category held by WingListType decides whether the list model's single selection index points
 * into the wing array, the polyspirit array or the soul feather list, so the category must change
 * before any selection is made.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Window logic that owns five models shared with the window's views. The models are created
    /// with the instance and never replaced in this class, so a view that took a reference keeps
    /// the same object across Close and Open. Close resets only the list, list type and preview
    /// models. The power and function models keep their last contents until the next list update or
    /// selection rebuilds them.
    /// </summary>
    public class UiWingLogic : BomberUiLogicBase
    {
        /// <summary>
        /// The main window prefab is registered as TUiResourceType.EUi in _RealOpen, while every
        /// other path here, and the two inline paths there, are registered as
        /// TUiResourceType.EPanel.
        /// </summary>
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/ui_BeiShi_MainWindow.prefab";
        public const string const_strWingPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_BottomListModel.prefab";
        public const string const_strWingQianghuaPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH.prefab";
        public const string const_strWingLianhuaPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightXL.prefab";
        public const string const_strWingUnActivePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightJH.prefab";
        public const string const_strWingLianhuaPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightXL_PrepertyModel.prefab";
        public const string const_strWingQianghuaPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH_PrepertyModel.prefab";
        public const string const_strWingSurfacePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGet.prefab";
        public const string const_strWingSurfacePropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGet_PrepertyModel_New.prefab";
        public const string const_strWingPolyspiritPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightRightGather.prefab";
        public const string const_strWingPolyConditionPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGather_ConditionModel.prefab";
        //魂羽
        public const string const_strSoulPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightALLQH.prefab";
        public const string const_strSoulPartPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightSZ.prefab";
        public const string const_strSoulAwakrnPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightALLQH_State2PrepertyModel2.prefab";

        /// <summary>
        /// Blocks XilianWing from sending another Lianhua request while one is pending. It is set
        /// in XilianWing, either at once or inside the confirm callback. It is cleared by the
        /// Lianhua branch of OnWingInfoUpdate, by Close and by ReconnectRefresh.
        /// </summary>
        bool m_bXiLianing = false;

        /// <summary>
        /// Written only by SetIsPlayAni and cleared by Close and ReconnectRefresh. This class
        /// exposes it through bIsPlayAni and does not branch on it itself.
        /// </summary>
        bool m_bPlayAni = false;
        public bool bIsPlayAni { get { return m_bPlayAni; } }

        /// <summary>
        /// Looked up through CGameMaster on every access rather than stored, so this window always
        /// works with the part panel instance owned by LogicWing.
        /// </summary>
        public UiWingHunYuPartLogic UiWingHunYuPartLogic { get { return CGameMaster.Instance.MoudlePlay.LogicWing.UiWingHunYuPartLogic; } }


        #region Models
        WingListType m_aWingListType = new WingListType();              //翅膀列表的分类
        WingPreviewModel m_aWingPreviewModel = new WingPreviewModel();  //翅膀预览模型信息
        WingsListModel m_aWingListModel = new WingsListModel();         //翅膀列表模型信息
        WingGSModel m_aWingGsModel = new WingGSModel();                 //翅膀战斗力模型
        WingFunctionModel m_aWingFunctionModel = new WingFunctionModel();//翅膀功能模型
        #endregion

        /// <summary>
        /// The five read-only properties below return the model fields themselves, so every caller
        /// gets the same instances that the handlers in this class update.
        /// </summary>
        public WingListType ListType
        {
            get { return m_aWingListType; }
        }
        public WingPreviewModel PreviewModel
        {
            get { return m_aWingPreviewModel; }
        }
        public WingsListModel ListModel
        {
            get { return m_aWingListModel; }
        }
        public WingGSModel GsModel
        {
            get { return m_aWingGsModel; }
        }
        public WingFunctionModel FunctionModel
        {
            get { return m_aWingFunctionModel; }
        }

        /// <summary>
        /// One props window logic per wing window, reused by every OpenProps call.
        /// </summary>
        private UiWingPropsLogic _UiProps = new UiWingPropsLogic();
        
        public override bool FullScene()
        {
            return true;
        }

        /// <summary>
        /// Registers every prefab the window needs, then opens through the base class. It runs only
        /// from OnWingListUpdate while the window is not showing. The resources are therefore
        /// requested once per Open, after the first list data has arrived and the models already
        /// hold content.
        /// </summary>
        void _RealOpen()
        {//打开翅膀面板
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strWingPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingQianghuaPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingLianhuaPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingUnActivePanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingLianhuaPropPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingQianghuaPropPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingSurfacePanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingSurfacePropPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingPolyspiritPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strWingPolyConditionPanelPath, TUiResourceType.EPanel);
            AddNeedResources(const_strSoulPath, TUiResourceType.EPanel);
            AddNeedResources(const_strSoulPartPath, TUiResourceType.EPanel);
            AddNeedResources(const_strSoulAwakrnPropPath, TUiResourceType.EPanel);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", TUiResourceType.EPanel);
            // 左上角人物等级金币元宝栏
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", TUiResourceType.EPanel);

            // base.Open comes last because the resource list must be complete before the base
            // class opens with it.
            base.Open();
        }
        /// <summary>
        /// Open returns before anything is displayed: it subscribes ten CLogicWing handlers and
        /// asks for the wing list, and the display follows from the reply.
        /// </summary>
        public override void Open()
        {
            // Opening always closes first, so the event subscriptions below are never doubled.
            Close();

            CGameMaster.Instance.MoudlePlay.LogicWing.EventWingListUpdate += OnWingListUpdate;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventWingInfoUpdate += OnWingInfoUpdate;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventUseWingChange += OnWingUseChange;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventPolyspiritInfoInit += OnPolyspiritInfoInit;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventPolyspiritUpgrade += OnPolyspiritUpgrade;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventResetRedPoint += OnResetRedPoint;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherInfo += OnSoulFeatherInfo;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherPartLevelUp += OnSoulFeatherPartLevelUp;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherStrengthen += OnSoulFeatherStrengthen;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherAwaken += OnSoulFeatherAwaken;
            // The window itself loads only once the first list update arrives; see
            // OnWingListUpdate calling _RealOpen.
            CGameMaster.Instance.MoudlePlay.LogicWing.WingsRequest();
        }

        /// <summary>
        /// Undoes Open. It removes the same ten handlers, closes the soul feather part panel,
        /// resets the models and flags, and closes the base only when showing. Open calls it every
        /// time, so it must work on a window that was never shown; removing a handler that was
        /// never added does nothing for C# events.
        /// </summary>
        public override void Close()
        {
            CGameMaster.Instance.MoudlePlay.LogicWing.EventWingListUpdate -= OnWingListUpdate;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventWingInfoUpdate -= OnWingInfoUpdate;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventUseWingChange -= OnWingUseChange;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventPolyspiritInfoInit -= OnPolyspiritInfoInit;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventPolyspiritUpgrade -= OnPolyspiritUpgrade;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventResetRedPoint -= OnResetRedPoint;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherInfo -= OnSoulFeatherInfo;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherPartLevelUp -= OnSoulFeatherPartLevelUp;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherStrengthen -= OnSoulFeatherStrengthen;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherAwaken -= OnSoulFeatherAwaken;

            // The part panel is opened and closed by this window in ChangeWingType, QuitTry and
            // OnSelectGotoWingId, so it is closed here as well rather than left open over a closed
            // window.
            if (UiWingHunYuPartLogic.IsShowing)
            {
                UiWingHunYuPartLogic.Close();
            }

            // Resetting the list type returns the category to Upgrade. The next OnWingListUpdate
            // with bInit therefore builds an Upgrade list and reads selection index 0.
            if (m_aWingListModel != null)
                m_aWingListModel.Reset();
            if (m_aWingListType != null)
                m_aWingListType.Reset();
            if (m_aWingPreviewModel != null)
                m_aWingPreviewModel.Reset();
            m_bXiLianing = false;
            m_bPlayAni = false;
            // Guarded because Open calls Close on a window that may not be showing yet.
            if (IsShowing)
                base.Close();
        }

        /// <summary>
        /// Clears both flags after a reconnect. Without this, a Lianhua reply lost during the
        /// disconnect would leave m_bXiLianing set, and XilianWing would refuse every later click.
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            m_bXiLianing = false;
            m_bPlayAni = false;
        }

        /// <summary>
        /// Handles each wing list delivery from CLogicWing. With bInit the list is rebuilt for the
        /// current category, and the selected entry's preview and function panel are set up.
        /// Otherwise the existing entries are refreshed in place. Power is recomputed in both
        /// cases, and the first delivery after Open also triggers _RealOpen.
        /// </summary>
        private void OnWingListUpdate(bool bInit)
        {
            if (m_aWingListModel != null)
            {
                if (bInit)
                {
                    // Rebuilds from the full CLogicWing list, keeping only wings whose template
                    // type matches the current category. The selection index is left as it is,
                    // which after Close is 0.
                    m_aWingListModel.MakeWingList(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, m_aWingListType.CurListType);
                }
                else
                {
                    // A non-init update can arrive before any list was built. In that case the
                    // list is built instead, because UpdateWingList needs _wings to exist.
                    if (m_aWingListModel.Wings == null)
                    {
                        m_aWingListModel.MakeWingList(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, m_aWingListType.CurListType);
                    }
                    else
                    {
                        m_aWingListModel.UpdateWingList(CGameMaster.Instance.MoudlePlay.LogicWing.Wings);
                    }
                }

                if (m_aWingGsModel != null)
                {
                    // The total covers every wing in the CLogicWing list plus polyspirit and soul
                    // feather power, so it is refreshed even when the shown category is
                    // unaffected.
                    m_aWingGsModel.MakePower(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, CGameMaster.Instance.MoudlePlay.LogicWing.GetAllPolyspiritPropsPower());
                }

                if (bInit)
                {
                    // On the first list the selection is index 0. This assumes the list is not
                    // empty and the template exists, since neither value is checked for null.
                    CLogicWing.CWingInfo aSelected = m_aWingListModel.GetSelected();
                    WingsData data = aSelected.GetTemplateData();
                    if (m_aWingPreviewModel != null)
                        m_aWingPreviewModel.MakePreview(aSelected);
                    if (m_aWingFunctionModel != null)
                    {
                        // MakeFunctionInfo must run before the branch below, since it computes the
                        // CurFunctionState that the branch reads.
                        m_aWingFunctionModel.MakeFunctionInfo(aSelected, CLogicWing.E_WingInfoUpdateType.Init);
                        // Upgrade wings open on the panel matching their state: refine when maxed,
                        // strengthen when active, and the unlock page otherwise. Surface wings
                        // always open on the surface panel.
                        if (data.Type == WingsData.E_WingType.Upgrade)
                        {
                            // An UnEffect state, which MakeFunctionInfo gives a wing whose
                            // template has IsEffect false, matches none of these branches. The tab
                            // then stays on its previous selection.
                            if (m_aWingFunctionModel.CurFunctionState == WingFunctionModel.E_WingFunctionState.QianghuaMax)
                            {
                                m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Lianhua);
                            }
                            else if (m_aWingFunctionModel.CurFunctionState == WingFunctionModel.E_WingFunctionState.Qinghua)
                            {
                                m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Qianghua);
                            }
                            else if (m_aWingFunctionModel.CurFunctionState == WingFunctionModel.E_WingFunctionState.UnActive)
                            {
                                m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.UnActive);
                            }
                        }
                        else
                        {
                            m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Surface);
                        }
                    }
                }

            }

            // The first list response after Open triggers the actual resource load and display.
            if (!IsShowing)
            {
                _RealOpen();
            }
        }

        /// <summary>
        /// Reacts to a change of one wing. Only the currently selected wing is refreshed; a change
        /// to any other id is ignored here, and the list itself is refreshed by OnWingListUpdate.
        /// After rebuilding the function info with the update type, it adds the effects and popups
        /// for Qianghua, Lianhua and ActiveStateChange updates. Other types only rebuild the
        /// function info.
        /// </summary>
        private void OnWingInfoUpdate(int id,CLogicWing.E_WingInfoUpdateType type)
        {
            // Wing info updates are ignored while the polyspirit list is showing, because the
            // selection index refers to the polyspirit array there.
            if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.Polyspirit)
                return;
            if (m_aWingListModel != null)
            {
                CLogicWing.CWingInfo aWing = m_aWingListModel.GetSelected();
                if (aWing != null && aWing.Id == id)
                {
                    WingsData data = aWing.GetTemplateData();
                    if (data != null)
                    {
                        if (m_aWingFunctionModel != null)
                            m_aWingFunctionModel.MakeFunctionInfo(aWing, type);
                        if (type == CLogicWing.E_WingInfoUpdateType.Qianghua)
                        {
					        // Surface wings never count as full level here, so reaching max
					        // strengthen on a surface wing shows no full-level popup or effect.
					        if (aWing.Level >= data.nQianghuaMaxLevel && data.Type != WingsData.E_WingType.Surface)
                            {
						        // The preview is rebuilt only on reaching full level, because at
						        // that level _CreateAvatar switches to the full-level art id.
						        if (m_aWingPreviewModel != null)
                                    m_aWingPreviewModel.MakePreview(aWing);
                                // A new UiWingFullLevelLogic is created for each popup and is not
                                // kept by this class.
                                UiWingFullLevelLogic uiWingFullLevelLogic = new UiWingFullLevelLogic();
                                uiWingFullLevelLogic.OpenWithWingId(aWing.Id);
				            }
			                if(m_aWingPreviewModel != null)
                                m_aWingPreviewModel.QianghuaNotify(aWing.Level>=data.nQianghuaMaxLevel&&data.Type!=WingsData.E_WingType.Surface?WingPreviewModel.E_CustumNotifyType.QianghuaFullEffect:WingPreviewModel.E_CustumNotifyType.QianghuaEffect);
			                if (m_aWingFunctionModel != null)
                            {
                                // The function-panel effect goes to the Qianghua or the Surface
                                // submodel, whichever tab is selected. On any other tab no
                                // function-panel effect is sent.
                                if (m_aWingFunctionModel.CurFunctionSelect == WingFunctionModel.E_WingFunctionSelect.Qianghua)
                                    m_aWingFunctionModel.QianghuaModel.QianghuaNotify();
                                else if (m_aWingFunctionModel.CurFunctionSelect == WingFunctionModel.E_WingFunctionSelect.Surface)
                                    m_aWingFunctionModel.SurfaceModel.QianghuaNotify();
                            }
                        }
                        if (type == CLogicWing.E_WingInfoUpdateType.Lianhua)
                        {
                            // The refine flag is cleared whichever panel is the current selection.
                            m_bXiLianing = false;
                            if (m_aWingFunctionModel != null && m_aWingFunctionModel.CurFunctionSelect == WingFunctionModel.E_WingFunctionSelect.Lianhua)
                            {
                                // The effect is sent only when the Lianhua tab is the one
                                // selected.
                                m_aWingFunctionModel.LianhuaModel.CustomNotify((int)WingFunctionLianhuaModel.E_CustomNotify.Effect);
                            }
                        }
                        if (type == CLogicWing.E_WingInfoUpdateType.ActiveStateChange)
                        {
                            if (data.Type == WingsData.E_WingType.Upgrade)
                            {
                                // An Upgrade wing that was just activated moves from the unlock
                                // page to the Qianghua tab.
                                if (m_aWingFunctionModel != null)
                                    m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Qianghua);
                            }
                            else if (data.Type == WingsData.E_WingType.Surface)
                            {
                                // A newly unlocked surface wing shows the showcase popup right
                                // away.
                                UiWingFullLevelLogic uiWingFullLevelLogic = new UiWingFullLevelLogic();
                                uiWingFullLevelLogic.OpenWithWingId(aWing.Id);
                            }
                            // The preview is rebuilt for both types, so the use state moves from
                            // CannotUse to CanUse or Using.
                            if (m_aWingPreviewModel != null)
                                m_aWingPreviewModel.MakePreview(aWing);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes after the equipped wing changes. It skips the polyspirit list, signals the
        /// list model with ChangeNotify, and rebuilds the preview for the selected entry so that
        /// its UseState is recomputed against CLogicWing.UseWingId. The branch reads the list
        /// model's own CurListType, which the list model's Make methods set.
        /// </summary>
        private void OnWingUseChange()
        {
            if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.Polyspirit)
                return;
            if (m_aWingListModel != null)
            {
                m_aWingListModel.ChangeNotify();

                if (m_aWingListModel.CurListType == WingsData.E_WingType.SoulFeather)
                {
                    if (m_aWingPreviewModel != null)
                        m_aWingPreviewModel.MakePreviewSoulFeather(m_aWingListModel.GetSoulFeatherSelectd());
                }
                else
                {
                    CLogicWing.CWingInfo aWing = m_aWingListModel.GetSelected();
                    if (m_aWingPreviewModel != null)
                        m_aWingPreviewModel.MakePreview(aWing);
                }
            }
        }

        #region 按钮响应
        public void OpenHelp()
        {//打开帮助面板
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Wings);
        }
        /// <summary>
        /// Maps a wing id to an index in the current category's collection. An id that is not in
        /// the list gives index 0, so the first entry is selected.
        /// </summary>
        public void SelectOneByWingId(int wingId)
        {//翅膀界面选择一个翅膀
            if (m_aWingListModel != null)
            {
                var nIdx = m_aWingListModel.GetIndexByWingId(wingId);
                SelectOne(nIdx);
            }
        }
        /// <summary>
        /// Selects the entry at nIdx in the current category and rebuilds the preview and function
        /// info for it. Polyspirit and soul feather entries always switch to their own tab. Wing
        /// entries choose the tab from their state, as OnWingListUpdate does. An invalid wing index
        /// leaves the old selection in place, and the wing branch then refreshes that old entry
        /// again.
        /// </summary>
        public void SelectOne(int nIdx)
        {//翅膀界面选择一个翅膀
            if (m_aWingPreviewModel == null ||
                m_aWingListModel == null ||
                m_aWingFunctionModel == null ||
                m_aWingListType == null)
                return;
            if (m_aWingListType.CurListType == WingsData.E_WingType.Polyspirit)
            {//魂器聚灵列表
                // SetIndex rejects an index past the polyspirit array. The lookup below then also
                // returns null, so nothing changes.
                m_aWingListModel.SetIndex(nIdx, m_aWingListType.CurListType);
                CLogicWing.CWingPolyspiritInfo aSelected =  m_aWingListModel.GetPolyspiritInfoByIndex(nIdx);
                if (aSelected != null)
                {
                    m_aWingPreviewModel.MakePreviewPolyspirit(aSelected);
                    if (m_aWingFunctionModel != null)
                    {
                        m_aWingFunctionModel.MakeFunctionInfoPoly(aSelected,CLogicWing.E_WingInfoUpdateType.Init);
                        m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Polyspirit);
                    }
                }
            }
            else if (m_aWingListType.CurListType == WingsData.E_WingType.SoulFeather)
            {//魂羽
                // SetIndex stores any index for soul feathers. The selected feather is null when
                // the index is past the end, and then nothing else is updated.
                m_aWingListModel.SetIndex(nIdx, m_aWingListType.CurListType);
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null)
                {
                    m_aWingPreviewModel.MakePreviewSoulFeather(soulFeatherSelected);
                    if (m_aWingFunctionModel != null)
                    {
                        m_aWingFunctionModel.MakeFunctionInfoSoulFeather(soulFeatherSelected, CLogicWing.E_WingInfoUpdateType.Init);
                        m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.SoulFeather);
                    }
                }
            }
            else
            {
                // The candidate is read before SetIndex, so the IsEffect check applies to the wing
                // being clicked and not to the current selection.
                CLogicWing.CWingInfo aWing = m_aWingListModel.GetByIndex(nIdx);
                if (aWing != null)
                {
                    WingsData wingData = aWing.GetTemplateData();
                    // Upgrade wings that do not take effect cannot be selected; the selection
                    // stays where it was.
                    if (wingData != null && !wingData.IsEffect)
                    {//不享受升阶激活
                        CGameMaster.Instance.MoudlePlay.UICommonNotice.ShowNotice(90094206);
                        return;
                    }
                }

                // Passing None makes SetIndex validate against the wing array.
                m_aWingListModel.SetIndex(nIdx, WingsData.E_WingType.None);
                // GetSelected returns the new wing only if SetIndex accepted the index. For
                // example, nIdx 5 in a list of 3 wings yields no candidate and SetIndex ignores
                // it, so the previously selected wing is refreshed again.
                CLogicWing.CWingInfo aSelected = m_aWingListModel.GetSelected();
                if (aSelected == null)
                    return;
                WingsData data = aSelected.GetTemplateData();
                if (data == null)
                    return;

                m_aWingPreviewModel.MakePreview(aSelected);
                if (m_aWingFunctionModel != null)
                {
                    m_aWingFunctionModel.MakeFunctionInfo(aSelected,CLogicWing.E_WingInfoUpdateType.Init);
                    if (data.Type == WingsData.E_WingType.Upgrade)
                    {
                        if (m_aWingFunctionModel.CurFunctionState == WingFunctionModel.E_WingFunctionState.QianghuaMax)
                        {
                            m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Lianhua);
                        }
                        else if (m_aWingFunctionModel.CurFunctionState == WingFunctionModel.E_WingFunctionState.Qinghua)
                        {
                            m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Qianghua);
                        }
                        else if (m_aWingFunctionModel.CurFunctionState == WingFunctionModel.E_WingFunctionState.UnActive)
                        {
                            m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.UnActive);
                        }
                    }
                    else
                    {
                        m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.Surface);
                    }
                }
            }
        }
        /// <summary>
        /// Switches the preview to try-on for the selected entry. The Try type then stays across
        /// later selections, because MakePreview and MakePreviewSoulFeather reset only the
        /// Polyspirit type. It ends when QuitTry or Reset sets Detials.
        /// </summary>
        public void TryWing()
        {//试戴翅膀
            if (m_aWingPreviewModel == null ||
                m_aWingListModel == null ||
                m_aWingFunctionModel == null)
                return;
            if (m_aWingListModel.CurListType == WingsData.E_WingType.SoulFeather)
            {
                // Try-on for a soul feather hides the part panel, and quitting try-on reopens it.
                m_aWingPreviewModel.ChangePrevieType(WingPreviewModel.PreviewType.Try, m_aWingListModel.GetSoulFeatherSelectd());
                UiWingHunYuPartLogic.Close();
            }
            else
            {
                m_aWingPreviewModel.ChangePrevieType(WingPreviewModel.PreviewType.Try, m_aWingListModel.GetSelected());
            }
        }
        /// <summary>
        /// Returns the preview to Detials and rebuilds the avatar for the selected entry. For soul
        /// feathers it reopens the part panel that TryWing closed and passes this window to it.
        /// </summary>
        public void QuitTry()
        {//退出试戴
            if (m_aWingPreviewModel == null ||
                m_aWingListModel == null ||
                m_aWingFunctionModel == null)
                return;
            if (m_aWingListModel.CurListType == WingsData.E_WingType.SoulFeather)
            {
                m_aWingPreviewModel.ChangePrevieType(WingPreviewModel.PreviewType.Detials, m_aWingListModel.GetSoulFeatherSelectd());
                UiWingHunYuPartLogic.Open(this);
            }
            else
            {
                m_aWingPreviewModel.ChangePrevieType(WingPreviewModel.PreviewType.Detials, m_aWingListModel.GetSelected());
            }
        }
        /// <summary>
        /// Checks the unlock rules locally before asking CLogicWing to activate the selected wing:
        /// first the peak level, then each unlock item. The request is sent only when both checks
        /// pass, and the reply arrives as an ActiveStateChange update in OnWingInfoUpdate.
        /// </summary>
        public void ActiveWing()
        {//激活选中的翅膀
            if (m_aWingListModel == null)
                return;

            CLogicWing.CWingInfo aSelected = m_aWingListModel.GetSelected();
            if (aSelected == null)
                return;
            WingsData data = aSelected.GetTemplateData();

            // The unlock limit is stored offset by 1000000, and only the remainder is the peak
            // level shown to the player. For example, a stored value of 1000150 requires peak
            // level 150.
            int level = data.nUnlockLevelLimit - 1000000;//-1000000 是字符类型编号
            // The comparison is strict, so a RolePeakLevel equal to the required level passes.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < level)
            {
                string sContent = CTools.GetTextByStrID(90094196);
                if (!string.IsNullOrEmpty(sContent))
                {
                    // The localized text is a format string expecting the level as {0}. A
                    // malformed entry makes string.Format throw, which is caught and only logged,
                    // so the click then shows nothing.
                    try
                    {
                        CGameMaster.Instance.MoudlePlay.UICommonNotice.ShowNotice(string.Format(sContent, level));
                    }
                    catch (Exception e)
                    {
                        BLog.E(e.Message);
                    }
                }
                return;
            }

            if (data.UnlockConsume != null)
            {
                // Items are counted with GetItemCountIgnoreBind, and the loop stops at the first
                // shortfall. For example, with needs of 2 of one item and 5 of another, holding 3
                // and 4 shows the notice at the second item and sends nothing.
                for (int i = 0; i < data.UnlockConsume.Length; ++i)
                {
                    if (data.UnlockConsume[i] != null &&
                        CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.UnlockConsume[i].nItemDataID) < data.UnlockConsume[i].nNumber)
                    {
                        CGameMaster.Instance.MoudlePlay.UICommonNotice.ShowNotice(90094273);
                        return;
                    }
                }
            }

            CGameMaster.Instance.MoudlePlay.LogicWing.ActiveWingRequest(aSelected.Id);
        }
        /// <summary>
        /// Equips the selected entry. Soul feathers and wings both go through the same UseWing
        /// call, each with its own id, and the result comes back through EventUseWingChange to
        /// OnWingUseChange.
        /// </summary>
        public void UseWing()
        {//使用当前选中的翅膀
            if (m_aWingListModel == null)
                return;
            if (m_aWingListModel.CurListType == WingsData.E_WingType.SoulFeather)
            {
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicWing.UseWing(soulFeatherSelected.nSoulFeatherId);
                }
            }
            else
            {
                CLogicWing.CWingInfo aSelected = m_aWingListModel.GetSelected();
                if (aSelected == null)
                    return;
                CGameMaster.Instance.MoudlePlay.LogicWing.UseWing(aSelected.Id);
            }
        }
        /// <summary>
        /// Sends the Qianghua request with no local cost or level check. The result arrives in
        /// OnWingInfoUpdate with type Qianghua.
        /// </summary>
        public void QianghuaWing()
        {//强化翅膀
            if (m_aWingListModel == null)
                return;

            CLogicWing.CWingInfo aSelected = m_aWingListModel.GetSelected();
            if (aSelected == null)
                return;

            CGameMaster.Instance.MoudlePlay.LogicWing.Qianghua(aSelected.Id);
        }
        /// <summary>
        /// Only a lock can be refused. The state passed is always the opposite of the current one,
        /// so ChangeLockState never takes its unchanged-state exit from here, and unlocking always
        /// succeeds.
        /// </summary>
        public void SwapXilianPropLockState(int nIndex)
        {//交换洗练属性的锁定状态
            if (m_aWingFunctionModel != null)
            {
                WingFunctionLianhuaModel aLianhuaModel = m_aWingFunctionModel.LianhuaModel;
                // The state is toggled. A refusal, meaning the lock limit was reached, shows the
                // notice.
                if (aLianhuaModel.Propertys != null && 
                    nIndex < aLianhuaModel.Propertys.Count && 
                    !aLianhuaModel.ChangeLockState(nIndex, !aLianhuaModel.Propertys[nIndex].Lock))
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90094269);
                }
            }
        }
        /// <summary>
        /// Sends a Lianhua request for the selected wing with the ids of its locked rows. Repeats
        /// are blocked by m_bXiLianing. A roll that could lose a high-quality unlocked row asks for
        /// confirmation first.
        /// </summary>
        public void XilianWing()
        {//洗练翅膀
            if (m_bXiLianing)
                return;

            if (m_aWingListModel == null)
                return;

            CLogicWing.CWingInfo aWingInfo = m_aWingListModel.GetSelected();
            if (aWingInfo == null)
                return;
            bool bValid = false;
            // Filled with the property ids of locked rows. When the reply arrives,
            // LianhuaModel.Setup restores the lock flags by row index, not from this list.
            List<int> locks = new List<int>();
            if (m_aWingFunctionModel != null && m_aWingFunctionModel.LianhuaModel != null && m_aWingFunctionModel.LianhuaModel.Propertys != null)
            {
				var ltFunciton = m_aWingFunctionModel.LianhuaModel.Propertys;
				for (int i = 0; i < ltFunciton.Count; i++) 
				{
					if (ltFunciton [i] != null) 
					{
						WingsLianhuaData wingsLianhuaData = null;
						// Unlocked rows whose refine quality is 6 or higher would be rerolled and
						// possibly lost, so one such row is enough to ask for confirmation first.
						// Locked rows are excluded because they survive the refine.
						if (WingsLianhuaData.Dict.TryGetValue(ltFunciton [i].LianhuaPropertyId, out wingsLianhuaData)  &&  wingsLianhuaData.rebuild_attribute_quality >= 6 && !ltFunciton [i].Lock) 
						{
							bValid = true;
						}
						// The locks are sent by property id, not by row index, so rows whose id is
						// still zero before they open all send the same value.
						if (ltFunciton [i].Lock) 
						{
							locks.Add (ltFunciton [i].LianhuaPropertyId);
						}
					}
				}
            }

            if (bValid)
            {
                string sContent = CTools.GetTextByStrID(90171359);
                // The in-progress flag is set only inside the confirm callback. Cancelling the box
                // therefore leaves the player free to click again, and repeated clicks before
                // confirming can open several boxes.
                CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90171359), () =>
                {
                    // The flag blocks further refines until the Lianhua update clears it, or until
                    // Close or ReconnectRefresh does. If that update never arrives, refining stays
                    // blocked.
                    m_bXiLianing = true;
                    CGameMaster.Instance.MoudlePlay.LogicWing.Lianhua(aWingInfo.Id, locks);
                });

            }
            else
            {
                // With no high-quality unlocked row, the request goes out at once and the flag is
                // set in the same step.
                m_bXiLianing = true;
                CGameMaster.Instance.MoudlePlay.LogicWing.Lianhua(aWingInfo.Id, locks);
            }
        }
        /// <summary>
        /// Switches the function tab only. No submodel is rebuilt, so the tab shows whatever its
        /// submodel last received.
        /// </summary>
        public void ChangeFunctionType(WingFunctionModel.E_WingFunctionSelect eSelect)
        {//改变右侧功能显示界面
            if (m_aWingFunctionModel != null)
            {
                m_aWingFunctionModel.ChangeCurSelectFunction(eSelect);
            }
        }
        /// <summary>
        /// Switches the list category. When it changes, the matching collection is rebuilt, the
        /// first entry is selected, and the soul feather part panel is opened or closed. The
        /// category must change first because SelectOne branches on it, and the list must be
        /// rebuilt before SelectOne reads from it.
        /// </summary>
        public void ChangeWingType(WingsData.E_WingType type)
        {//切换翅膀列表的分类
            // The list is rebuilt only when the category actually changes. Choosing the current
            // tab again does nothing.
            if (m_aWingListType != null && m_aWingListType.ChangeListType(type) && m_aWingListModel != null)
            {
                if (type == WingsData.E_WingType.Polyspirit)
                {
                    // Polyspirit and soul feather lists come from their own CLogicWing
                    // collections. Every other category filters the wing list by type.
                    m_aWingListModel.MakePolyspiritsArray(CGameMaster.Instance.MoudlePlay.LogicWing.LtWingPolyspiritInfos, type);
                }
                else if (type == WingsData.E_WingType.SoulFeather)
                {
                    m_aWingListModel.MakeSoulFeatherWingList(CGameMaster.Instance.MoudlePlay.LogicWing.LtSoulFeatherInfos, type);
                }
                else
                {
                    m_aWingListModel.MakeWingList(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, type);
                }
                // Switching category always selects the first entry.
                SelectOne(0);
                if (type == WingsData.E_WingType.SoulFeather)
                {
                    // The part panel opens with the soul feather list unless try-on is active, and
                    // it closes for every other list.
                    if (m_aWingPreviewModel.CurPreviewType != WingPreviewModel.PreviewType.Try)
                        UiWingHunYuPartLogic.Open(this);
                }
                else if (UiWingHunYuPartLogic.IsShowing)
                {
                    UiWingHunYuPartLogic.Close();
                }
            }
        }
        public void OpenProps()
        {//打开属性面板
            _UiProps.Open();
        }
        /// <summary>
        /// Forwards a red point reset to two listeners: the list model's EventResetRedPoint
        /// delegate and the polyspirit submodel's ResetRedPoint custom notify.
        /// </summary>
        private void OnResetRedPoint()
        {
            if (m_aWingListModel != null)
                m_aWingListModel.ResetRedPoint();
            if (m_aWingFunctionModel != null)
                m_aWingFunctionModel.PolyspiritModel.ResetRedPoint();
        }
        private void OnPolyspiritInfoInit()
        {
        }
        /// <summary>
        /// Handles a polyspirit level change. The polyspirit array is refreshed in place whatever
        /// the category. When the polyspirit list is showing with the same id selected, the
        /// function info is rebuilt with type Qianghua, which keeps the previous attributes, and
        /// the preview plays an effect. Power is recomputed in every case.
        /// </summary>
        private void OnPolyspiritUpgrade(int _nId, int _nLevelId, int _nLastLevelId)
        {//聚灵升级
            if (m_aWingListModel != null)
            {
                m_aWingListModel.UpdatePolyspiritsArray(CGameMaster.Instance.MoudlePlay.LogicWing.LtWingPolyspiritInfos);
                if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.Polyspirit)
                {
                    // The list model's Select index refers to the polyspirit array here, which the
                    // category check above guarantees.
                    CLogicWing.CWingPolyspiritInfo aInfo = m_aWingListModel.GetPolyspiritInfoByIndex(m_aWingListModel.Select);
                    if (aInfo != null && aInfo.nId == _nId)
                    {
                        if (m_aWingFunctionModel != null)
                        {
                            m_aWingFunctionModel.MakeFunctionInfoPoly(aInfo, CLogicWing.E_WingInfoUpdateType.Qianghua);
                            m_aWingFunctionModel.PolyspiritModel.QianghuaNotify();
                        }
                        if (m_aWingPreviewModel != null)
                        {
                            WingsPolyspiritLevelData lastLevelData = null;
                            WingsPolyspiritLevelData.Dict.TryGetValue(_nLastLevelId, out lastLevelData);
                            // When the previous level had last_circle 0, this upgrade was the
                            // activation, so it plays the normal effect. Otherwise the full effect
                            // plays when the new level has no next circle.
                            if (lastLevelData != null && lastLevelData.last_circle == 0)
                            {
                                m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.QianghuaEffect, _nLevelId, _nLastLevelId);
                            }
                            else if (aInfo.GetPolyspiritLevelData() != null && aInfo.GetPolyspiritLevelData().next_circle == 0)
                            {
                                m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.QianghuaFullEffect, _nLevelId, _nLastLevelId);
                            }
                            else
                            {
                                m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.QianghuaEffect, _nLevelId, _nLastLevelId);
                            }
                        }
                    }
                }
            }
            if (m_aWingGsModel != null)
            {
                m_aWingGsModel.MakePower(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, CGameMaster.Instance.MoudlePlay.LogicWing.GetAllPolyspiritPropsPower());
            }
        }
        /// <summary>
        /// Sends a level-up for the selected polyspirit, or shows a notice explaining why it
        /// cannot. The reply arrives through EventPolyspiritUpgrade to OnPolyspiritUpgrade.
        /// </summary>
        public void QianghuaPolyspirite()
        {//聚灵升级
            if (m_aWingListModel == null)
                return;
            CLogicWing.CWingPolyspiritInfo aInfo = m_aWingListModel.GetPolyspiritInfoByIndex(m_aWingListModel.Select);
            if (aInfo == null)
                return;
            // A lit red point means the upgrade is possible, so the request is sent. Otherwise the
            // notice tells apart having enough items, where some other condition is unmet, from
            // lacking them.
            if (CGameMaster.Instance.MoudlePlay.LogicWing.GetPolyRedPointState(aInfo))
            {
                // The request carries the entry's id and its current Level.
                CGameMaster.Instance.MoudlePlay.LogicWing.SendCReqPolyspiritMsg2202(aInfo.nId, aInfo.Level);
            }
            else if (CGameMaster.Instance.MoudlePlay.ItemLogic.CheckConsumeItemEnough(aInfo.GetPolyspiritLevelData().QianghuaConsume))
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90173198);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090148);
            }
        }
        public void SetIsPlayAni(bool bIsPlayAni)
        {
            m_bPlayAni = bIsPlayAni;
        }
        /// <summary>
        /// Recomputes the same total as OnWingListUpdate and OnPolyspiritUpgrade: polyspirit power,
        /// soul feather power and the power of every wing in the CLogicWing list.
        /// </summary>
        private void RefreshWingGsModel()
        {//刷新战斗力
            if (m_aWingGsModel != null)
            {
                m_aWingGsModel.MakePower(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, CGameMaster.Instance.MoudlePlay.LogicWing.GetAllPolyspiritPropsPower());
            }
        }
        /// <summary>
        /// A soul feather info update changes only the power total here. The lists and panels are
        /// not rebuilt.
        /// </summary>
        private void OnSoulFeatherInfo()
        {
            RefreshWingGsModel();
        }
        /// <summary>
        /// Handles a part level-up of one soul feather. If the soul feather list shows that
        /// feather, the part panel is rebuilt and plays its effect, and the preview plays
        /// QianghuaEffect. Power is recomputed whichever feather changed.
        /// </summary>
        private void OnSoulFeatherPartLevelUp(int nSouFeatherId)
        {//魂羽部位升级
            if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.SoulFeather)
            {
                // m_aWingListModel is not null-checked in the soul feather handlers, unlike
                // elsewhere.
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null && soulFeatherSelected.nSoulFeatherId == nSouFeatherId)
                {
                    if (m_aWingFunctionModel != null)
                    {
                        // The part model is rebuilt from the part it already holds, so the panel
                        // refreshes the part on screen rather than choosing a new one.
                        m_aWingFunctionModel.MakeFunctionSoulFeatherPart(m_aWingFunctionModel.SoulFeatherPartModel.aPartInfo, CLogicWing.E_WingInfoUpdateType.Qianghua);
                        m_aWingFunctionModel.SoulFeatherPartModel.QianghuaNotify();
                    }
                    if (m_aWingPreviewModel != null)
                        m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.QianghuaEffect);
                    // If the part upgrade made the feather activatable, the view returns from the
                    // part panel to the feather panel.
                    if (soulFeatherSelected.IsCanActivate() && m_aWingFunctionModel != null)
                    {
                        m_aWingFunctionModel.MakeFunctionInfoSoulFeather(soulFeatherSelected, CLogicWing.E_WingInfoUpdateType.Init);
                        m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.SoulFeather);
                        UiWingHunYuPartLogic.RefreshPartSelect();
                    }
                }
            }
            RefreshWingGsModel();
        }
        /// <summary>
        /// Refreshes the feather panel after a strengthen of the selected feather. Qianghua is not
        /// Init, so MakeFunctionInfoSoulFeather keeps the current strengthen or awaken tab and
        /// passes true as MakeModel's flag. Power is recomputed in every case.
        /// </summary>
        private void OnSoulFeatherStrengthen(int nSouFeatherId)
        {//魂羽强化
            if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.SoulFeather)
            {
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null && soulFeatherSelected.nSoulFeatherId == nSouFeatherId)
                {
                    if (m_aWingFunctionModel != null)
                    {
                        m_aWingFunctionModel.MakeFunctionInfoSoulFeather(soulFeatherSelected, CLogicWing.E_WingInfoUpdateType.Qianghua);
                        m_aWingFunctionModel.SoulFeatherModel.QianghuaNotify();
                    }
                    if (m_aWingPreviewModel != null)
                        m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.QianghuaEffect);
                }
            }
            RefreshWingGsModel();
        }
        /// <summary>
        /// Refreshes after an awakening of the selected feather. The Lianhua type keeps the current
        /// tab and passes false to MakeModel. The preview is rebuilt as well as notified, so the
        /// name, use state and avatar are recomputed.
        /// </summary>
        private void OnSoulFeatherAwaken(int nSouFeatherId)
        {//魂羽觉醒
            if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.SoulFeather)
            {
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null && soulFeatherSelected.nSoulFeatherId == nSouFeatherId)
                {
                    if (m_aWingFunctionModel != null)
                    {
                        m_aWingFunctionModel.MakeFunctionInfoSoulFeather(soulFeatherSelected, CLogicWing.E_WingInfoUpdateType.Lianhua);
                        m_aWingFunctionModel.SoulFeatherModel.QianghuaNotify();
                    }
                    if (m_aWingPreviewModel != null)
                    {
                        m_aWingPreviewModel.MakePreviewSoulFeather(soulFeatherSelected);
                        m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.QianghuaEffect);
                    }
                }
            }
            RefreshWingGsModel();
        }
        /// <summary>
        /// Opens the props window for the feather held by the soul feather submodel rather than for
        /// the list selection.
        /// </summary>
        public void OnClickHunYuProp()
        {//打开魂羽属性面板
            if (m_aWingFunctionModel != null && m_aWingFunctionModel.SoulFeatherModel != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicWing.UiWingHunYuPropsLogic.Open(m_aWingFunctionModel.SoulFeatherModel.aSoulFeatherInfo);
            }
        }
        /// <summary>
        /// Computes the next awaken id from the feather and checks it locally with IsCanAwaken. If
        /// the check passes, it sends the feather id together with that awaken id; otherwise it
        /// shows a notice.
        /// </summary>
        public void OnClickAwaken()
        {//魂羽觉醒
            if (m_aWingFunctionModel != null && m_aWingFunctionModel.SoulFeatherModel != null)
            {
                CSoulFeatherInfo aInfo = m_aWingFunctionModel.SoulFeatherModel.aSoulFeatherInfo;
                if (aInfo != null)
                {
                    int nNextAwakenId = aInfo.GetNextAwakenId();
                    if (aInfo.IsCanAwaken(nNextAwakenId))
                        CGameMaster.Instance.MoudlePlay.LogicWing.SendCSoulFeatherWake2653(aInfo.nSoulFeatherId, nNextAwakenId);
                    else
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90176970);
                }
            }
        }
        /// <summary>
        /// Sends the activation request with no local check. It uses the feather from the submodel,
        /// as the other feather buttons do.
        /// </summary>
        public void OnClickActive()
        {//魂羽激活
            if (m_aWingFunctionModel != null && m_aWingFunctionModel.SoulFeatherModel != null)
            {
                CSoulFeatherInfo aInfo = m_aWingFunctionModel.SoulFeatherModel.aSoulFeatherInfo;
                if (aInfo != null)
                {
                    CGameMaster.Instance.MoudlePlay.LogicWing.SendCSoulFeatherSlotActivate2649(aInfo.nSoulFeatherId);
                }
            }
        }
        /// <summary>
        /// A missing feather and a failed IsCanStrengthen both lead to the notice, because the null
        /// check and the strengthen check share one condition.
        /// </summary>
        public void OnClickStrengthen()
        {//魂羽强化
            if (m_aWingFunctionModel != null && m_aWingFunctionModel.SoulFeatherModel != null)
            {
                CSoulFeatherInfo aInfo = m_aWingFunctionModel.SoulFeatherModel.aSoulFeatherInfo;
                if (aInfo != null && aInfo.IsCanStrengthen())
                    CGameMaster.Instance.MoudlePlay.LogicWing.SendCSoulFeatherStrengthen2651(aInfo.nSoulFeatherId);
                else
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90176971);
            }
        }
        /// <summary>
        /// Only sends a request; no model is changed here.
        /// </summary>
        public void OnClickGetExp()
        {
            CGameMaster.Instance.MoudlePlay.LogicWing.SendCSoulFeatherBagItemInfo2655();
        }
        /// <summary>
        /// Sends the slot level-up with the feather id and the slot id of the part in the part
        /// submodel. As with strengthen, a missing part and a failed IsCanUpgrade both show the
        /// notice.
        /// </summary>
        public void OnClickPartShenZhu()
        {//魂羽部位升级
            if (m_aWingFunctionModel != null && m_aWingFunctionModel.SoulFeatherPartModel != null)
            {
                CSoulFeatherPartInfo aPartInfo = m_aWingFunctionModel.SoulFeatherPartModel.aPartInfo;
                if (aPartInfo != null && aPartInfo.IsCanUpgrade())
                    CGameMaster.Instance.MoudlePlay.LogicWing.SendCSoulFeatherSlotLevel2647(aPartInfo.nSoulFeatherId, aPartInfo.nSoulFeatherSlotId);
                else
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90176972);
            }
        }
        /// <summary>
        /// Returns from the part panel to the feather panel. Init resets the feather tab to
        /// Strengthen, and the part panel is told to refresh its selection.
        /// </summary>
        public void OnClickHidePartPanel()
        {//隐藏部位面板
            if (m_aWingFunctionModel != null && m_aWingListModel != null)
            {
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null)
                {
                    m_aWingFunctionModel.MakeFunctionInfoSoulFeather(soulFeatherSelected, CLogicWing.E_WingInfoUpdateType.Init);
                    m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.SoulFeather);
                    UiWingHunYuPartLogic.RefreshPartSelect();
                }
            }
        }
        /// <summary>
        /// Shows one part on the SoulFeatherPart tab. A null info leaves the part submodel
        /// unchanged, but the tab is still switched.
        /// </summary>
        public void SelectPartItem(CSoulFeatherPartInfo info)
        {//选择魂羽部位
            if (m_aWingFunctionModel != null)
            {
                m_aWingFunctionModel.MakeFunctionSoulFeatherPart(info, CLogicWing.E_WingInfoUpdateType.Init);
                m_aWingFunctionModel.ChangeCurSelectFunction(WingFunctionModel.E_WingFunctionSelect.SoulFeatherPart);
            }
        }
        /// <summary>
        /// Refreshes the selected feather after activation with type ActiveStateChange, which keeps
        /// the current tab. It rebuilds the preview so the activated model and use state appear,
        /// and plays JiesuoEffect. Power is recomputed even when another list is showing.
        /// </summary>
        public void OnSoulFeatherActiveRefreshModel()
        {//魂羽激活后刷新
            if (m_aWingListType != null && m_aWingListType.CurListType == WingsData.E_WingType.SoulFeather)
            {
                CSoulFeatherInfo soulFeatherSelected = m_aWingListModel.GetSoulFeatherSelectd();
                if (soulFeatherSelected != null)
                {
                    if (m_aWingFunctionModel != null)
                    {
                        m_aWingFunctionModel.MakeFunctionInfoSoulFeather(soulFeatherSelected, CLogicWing.E_WingInfoUpdateType.ActiveStateChange);
                        m_aWingFunctionModel.SoulFeatherModel.QianghuaNotify();
                    }
                    if (m_aWingPreviewModel != null)
                    {
                        m_aWingPreviewModel.MakePreviewSoulFeather(soulFeatherSelected);
                        m_aWingPreviewModel.QianghuaNotify(WingPreviewModel.E_CustumNotifyType.JiesuoEffect);
                    }
                }
            }
            RefreshWingGsModel();
        }
        /// <summary>
        /// Jumps to a given wing by switching to the Upgrade list and selecting the wing by id. The
        /// list is built for Upgrade before the lookup, so GetIndexByWingId searches the wing
        /// array. An id that is not found selects index 0.
        /// </summary>
        public void OnSelectGotoWingId(int wingId)
        {//跳转到指定翅膀
            // The jump only happens when the list was not already on Upgrade. If it was, no wing
            // gets selected.
            if (m_aWingListType != null && m_aWingListType.ChangeListType(WingsData.E_WingType.Upgrade) && m_aWingListModel != null)
            {
                m_aWingListModel.MakeWingList(CGameMaster.Instance.MoudlePlay.LogicWing.Wings, WingsData.E_WingType.Upgrade);
                SelectOneByWingId(wingId);
                if (UiWingHunYuPartLogic.IsShowing)
                {
                    UiWingHunYuPartLogic.Close();
                }
            }
        }
        #endregion

        #region 翅膀相关数据类
        /// <summary>
        /// Holds the current category, which starts at Upgrade and resets to it. ChangeListType
        /// notifies and returns true only on an actual change, and callers use that result to
        /// decide whether to rebuild.
        /// </summary>
        public class WingListType : DataModel
        {//翅膀列表的类型
            WingsData.E_WingType _listType = WingsData.E_WingType.Upgrade;
            public WingsData.E_WingType CurListType { get { return _listType; } }
            public bool ChangeListType(WingsData.E_WingType type)
            {
                if (_listType != type)
                {
                    _listType = type;
                    ChangeNotify();
                    return true;
                }
                return false;
            }
            public override void Reset()
            {
                base.Reset();
                _listType = WingsData.E_WingType.Upgrade;
            }
        }
        /// <summary>
        /// Describes what the preview area shows: a name, a rotation, a use state and one avatar
        /// that is rebuilt for every selection. The preview type decides how the avatar is built.
        /// Try uses a copy of the player's avatar with a new wing part; the other types show the
        /// item alone as a body model.
        /// </summary>
        public class WingPreviewModel : DataModel
        {//翅膀预览的模型
            public enum UseState
            {//翅膀使用状态
                None = 0,
                CannotUse = 1,
                CanUse = 2,
                Using = 3,
                // The preview panel's names of the states: no use button, and the button of the wing worn.
                Default = CannotUse,
                BeingUsed = Using,
            }
            /// <summary>
            /// QianghuaEffect, QianghuaFullEffect and JiesuoEffect take 0, 1 and 2 implicitly, so
            /// the explicit values from 3 continue without overlap. The values travel as integers
            /// through CustomNotify.
            /// </summary>
            public enum E_CustumNotifyType
            {
                QianghuaEffect,
                QianghuaFullEffect,
                JiesuoEffect,
                Effect = 3,
                ResetRedPoint = 4,
                UpQualityBack = 5,
                ChangedSoulFeather = 6,
                PlayEffect = 7,
                PlayStrongEffect = 8,
            }
            /// <summary>
            /// Within this class only Detials, Try and Polyspirit are ever assigned.
            /// </summary>
            public enum PreviewType
            {//预览类型
                None = 0,
                Detials = 1,//详细信息
                Try = 2,//试戴
                Polyspirit = 3,//聚灵试戴
                SoulEquip = 4,
                CanSee = 5,
                TryIn = 6,
            }
            PreviewType _previewType = PreviewType.Detials;
            /// <summary>
            /// A single avatar instance is changed in place by each rebuild, and the Avatar
            /// property always returns this same object.
            /// </summary>
            RENLABEX.Game.CAvatar _avatar = new RENLABEX.Game.CAvatar();
            string _name;
			/// <summary>
			/// Either 0 or 180 in this class.
			/// </summary>
			int _rot = 0;
            UseState _useState = UseState.None;
            CLogicWing.CWingPolyspiritInfo _curPolyspiritInfo = null;

            public bool IsShowSoulPropBtn { private set; get; }
            public PreviewType CurPreviewType { get { return _previewType; } }
            public RENLABEX.Game.CAvatar Avatar { get { return _avatar; } }
            public UseState CurUseState { get { return _useState; } }
            public string Name { get { return _name; } }
			public int Rot { get { return _rot; } }
            public CLogicWing.CWingPolyspiritInfo CurPolyspiritInfo { get { return _curPolyspiritInfo; } }

            /// <summary>
            /// Rebuilds the preview for a wing: name and rotation from its template, then the use
            /// state, then the avatar. A null wing only hides the soul property button.
            /// </summary>
            public void MakePreview(CLogicWing.CWingInfo aWing)
            {
                IsShowSoulPropBtn = false;
                if (aWing == null)
                    return;
                // Leaving the polyspirit list drops its preview mode back to details. A Try mode
                // is kept so the try-on persists across selections.
                if (_previewType == PreviewType.Polyspirit)
                    _previewType = PreviewType.Detials;
                WingsData data = aWing.GetTemplateData();
                if (data != null)
                {
                    _name = data.Name;
					// A template with model_type 0 faces 0 degrees; any other value, such as 1,
					// turns it to 180.
					_rot = (data.model_type == 0)?0:180;
                }
                if (aWing.IsOpen)
                {//已经激活
                    // A wing counts as Using only when its id equals CLogicWing.UseWingId. An
                    // opened wing with any other id is CanUse.
                    if(aWing.Id==CGameMaster.Instance.MoudlePlay.LogicWing.UseWingId)
                        _useState = UseState.Using;
                    else
                        _useState = UseState.CanUse;
                }
                else
                {//没有激活
                    _useState = UseState.CannotUse;
                }
                _CreateAvatar(aWing);
                ChangeNotify();
            }
            /// <summary>
            /// Builds the avatar for a wing according to the preview type. Try copies the player's
            /// own avatar; if the world, the player sprite, its model component or its avatar is
            /// missing, the avatar is left as it was. The other types replace the body part and
            /// drop the weapons and the wing part. Each type picks the full-level id once Level
            /// reaches nQianghuaMaxLevel, for example at level 10 of 10.
            /// </summary>
            private void _CreateAvatar(CLogicWing.CWingInfo aWing)
            {
                WingsData data = aWing.GetTemplateData();
                if (_previewType == PreviewType.Try)
                {
                    Game.CWorldPlay aWorld = CGameMaster.Instance.MoudlePlay.World;
                    if (aWorld != null)
                    {
                        Game.CPlayerSelfSprite aSelf = aWorld.Self;
                        if (aSelf != null && aSelf.ModelComponent != null)
                        {
                            Game.CAvatar aAvatar = aSelf.ModelComponent.Avatar;
                            if (aAvatar != null)
                            {
                                _avatar.Copy(aAvatar);
                                // The wing part is replaced with a new CAvatarPart, so the
                                // player's own copied wing is not shown.
                                _avatar.aWing = new CAvatarPart();
                                _avatar.aWing.thePart_Type = TheAvatarType.Wing;
                                // Try-on copies the player's own avatar and swaps only the wing
                                // part. At max strengthen level the full-level art is used.
                                _avatar.aWing.m_nAcatarID = aWing.Level >= data.nQianghuaMaxLevel ? data.nFullLevelSourceIntermId : data.nSourceIntermId;
                            }
                        }
                    }
                }
                else if (_previewType == PreviewType.Detials)
                {
                    _avatar.aBody = new CAvatarPart();
                    _avatar.aBody.thePart_Type = TheAvatarType.Body;
                    // The details view shows the wing alone as the body model. It uses separate
                    // showcase art ids from the try-on ids.
                    _avatar.aBody.m_nAcatarID = aWing.Level >= data.nQianghuaMaxLevel ? data.nFullLevelSourceIntermMaxspeId : data.nSourceInterMinspeId;
                    _avatar.ltWeapons = null;
                    _avatar.aWing = null;
                }
                else
                {
                    // Every preview type other than Try and Detials, such as Polyspirit, uses the
                    // try-on art ids as a body model instead of the showcase ids.
                    _avatar.aBody = new CAvatarPart();
                    _avatar.aBody.thePart_Type = TheAvatarType.Body;
                    _avatar.aBody.m_nAcatarID = aWing.Level >= data.nQianghuaMaxLevel ? data.nFullLevelSourceIntermId : data.nSourceIntermId;
                    _avatar.ltWeapons = null;
                    _avatar.aWing = null;
                }
            }
            /// <summary>
            /// Builds the avatar for a polyspirit as a body model from circle_petmodel. With no
            /// polyspirit data the avatar is left unchanged.
            /// </summary>
            private void _CreateAvatar(CLogicWing.CWingPolyspiritInfo aInfo)
            {
                WingsPolyspiritData data = aInfo.GetPolyspiritData();
                if (data != null)
                {
                    _avatar.aBody = new CAvatarPart();
                    _avatar.aBody.thePart_Type = TheAvatarType.Body;
                    _avatar.aBody.m_nAcatarID = aInfo.GetPolyspiritData().circle_petmodel;
                    _avatar.ltWeapons = null;
                    _avatar.aWing = null;
                }
            }
            private void _CreateAvatar(CSoulFeatherInfo aInfo)
            {
                // For soul features the current avatar id is used only when the feather is
                // activated. The details view otherwise shows the unactivated model.
                int curAvatarId = aInfo.GetCurAvatarId();
                // Try uses curAvatarId as the wing part even when the feather is not activated.
                if (_previewType == PreviewType.Try)
                {
                    Game.CWorldPlay aWorld = CGameMaster.Instance.MoudlePlay.World;
                    if (aWorld != null)
                    {
                        Game.CPlayerSelfSprite aSelf = aWorld.Self;
                        if (aSelf != null && aSelf.ModelComponent != null)
                        {
                            Game.CAvatar aAvatar = aSelf.ModelComponent.Avatar;
                            if (aAvatar != null)
                            {
                                _avatar.Copy(aAvatar);
                                _avatar.aWing = new CAvatarPart();
                                _avatar.aWing.thePart_Type = TheAvatarType.Wing;
                                _avatar.aWing.m_nAcatarID = curAvatarId;
                            }
                        }
                    }
                }
                else if (_previewType == PreviewType.Detials)
                {
                    _avatar.aBody = new CAvatarPart();
                    _avatar.aBody.thePart_Type = TheAvatarType.Body;
                    // An inactive feather uses a distinct model id taken from its main data.
                    _avatar.aBody.m_nAcatarID = aInfo.bActivateState ? curAvatarId : aInfo.MainData.unActoveAvatarID;
                    _avatar.ltWeapons = null;
                    _avatar.aWing = null;
                }
                else
                {
                    _avatar.aBody = new CAvatarPart();
                    _avatar.aBody.thePart_Type = TheAvatarType.Body;
                    _avatar.aBody.m_nAcatarID = aInfo.bActivateState ? curAvatarId : aInfo.MainData.unActoveAvatarID;
                    _avatar.ltWeapons = null;
                    _avatar.aWing = null;
                }
            }

            /// <summary>
            /// The type is set before the rebuild so that _CreateAvatar takes the branch for the
            /// new type.
            /// </summary>
            public void ChangePrevieType(PreviewType type, CLogicWing.CWingInfo aWing)
            {
                _previewType = type;
                _CreateAvatar(aWing);
                ChangeNotify();
            }
            public void ChangePrevieType(PreviewType type, CSoulFeatherInfo aInfo)
            {
                _previewType = type;
                _CreateAvatar(aInfo);
                ChangeNotify();
            }
            /// <summary>
            /// The enum value is passed on as its integer; for example, JiesuoEffect is sent as 2.
            /// </summary>
            public void QianghuaNotify(E_CustumNotifyType notifyType, params object[] pars)
            {//自定义通知
                CustomNotify((int)notifyType);
            }
            /// <summary>
            /// Reset clears the type, the use state and the polyspirit info. The name, rotation,
            /// avatar and IsShowSoulPropBtn keep their values until the next Make call.
            /// </summary>
            public override void Reset()
            {
                base.Reset();
                _previewType =  PreviewType.Detials;
                _useState = UseState.None;
                _curPolyspiritInfo = null;
            }

            /// <summary>
            /// Switches the preview to Polyspirit and shows the polyspirit's body model at rotation
            /// 0. The use state is not touched, so it keeps the value from the last wing or
            /// feather. MakePreview and MakePreviewSoulFeather turn the Polyspirit type back into
            /// Detials.
            /// </summary>
            public void MakePreviewPolyspirit(CLogicWing.CWingPolyspiritInfo aInfo)
            {
                IsShowSoulPropBtn = false;
                if (aInfo == null)
                    return;
                _previewType = PreviewType.Polyspirit;
                _rot = 0;
                _curPolyspiritInfo = aInfo;
                WingsPolyspiritData data = aInfo.GetPolyspiritData();
                if (data != null)
                {
                    _name = data.Name;
                }
                _CreateAvatar(aInfo);
                ChangeNotify();
            }

            /// <summary>
            /// Rebuilds the preview for a soul feather. The name comes from the text table via
            /// hy_name and the rotation is 180; the property button and the use state come from the
            /// activation flag; the avatar is built last. When MainData is absent, the name and
            /// rotation keep their old values.
            /// </summary>
            public void MakePreviewSoulFeather(CSoulFeatherInfo aInfo)
            {
                WingsSoulFeatherData data = aInfo.MainData;
                if (data != null)
                {
                    _name = CTools.GetTextByStrID(data.hy_name);
                    _rot = 180;
                }
                // The soul property button is shown only for activated feathers; the other
                // previews hide it.
                IsShowSoulPropBtn = aInfo.bActivateState;

                if (_previewType == PreviewType.Polyspirit)
                    _previewType = PreviewType.Detials;
                if (aInfo.bActivateState)
                {//已经激活
                    // The same comparison as in MakePreview applies here to soul
                    // feathers. The soul feather id is compared against the equipped wing id, so
                    // both kinds share one equipped slot.
                    if (aInfo.nSoulFeatherId == CGameMaster.Instance.MoudlePlay.LogicWing.UseWingId)
                        _useState = UseState.Using;
                    else
                        _useState = UseState.CanUse;
                }
                else
                {//没有激活
                    _useState = UseState.CannotUse;
                }
                _CreateAvatar(aInfo);
                ChangeNotify();
            }
        }
        /// <summary>
        /// Holds the entries of the current category: a wing array, a polyspirit array or a soul
        /// feather list. One _select index serves all three, so it must be read against the
        /// collection that matches _listType. ChangeWingType selects index 0 after switching to
        /// keep the two in step.
        /// </summary>
        public class WingsListModel : DataModel
        {//翅膀列表模型
            public delegate void DelegateListUpdate();
            public delegate void DelegateSelectChange();
            //翅膀列表类型
            private WingsData.E_WingType _listType = WingsData.E_WingType.Upgrade;
            //聚灵
            CLogicWing.CWingPolyspiritInfo[]  _arrPolyspirits = null;
            //魂羽对象
            List<CSoulFeatherInfo> m_ltSoulFeatherInfos;
            CLogicWing.CWingInfo[] _wings = null;
            //列表刷新事件
            public event DelegateListUpdate EventListUpdate;
            public event DelegateSelectChange EventSelectChange;

            int _power = 0;
            /// <summary>
            /// Index into whichever collection matches _listType, set through SetIndex.
            /// </summary>
            int _select = 0;
            public System.Action EventResetRedPoint;

            public WingsData.E_WingType CurListType { get { return _listType; } }

            public override void Reset()
            {
                base.Reset();
                _wings = null;
                _arrPolyspirits = null;
                _power = 0;
                _select = 0;
                _listType = WingsData.E_WingType.Upgrade;
                // Red point listeners are dropped on reset, so views must subscribe again after
                // the window reopens.
                EventResetRedPoint = null;
            }

            public CLogicWing.CWingInfo[] Wings { get { return _wings; } }
            public CLogicWing.CWingPolyspiritInfo[] arrPolyspirits { get { return _arrPolyspirits; } }
            public int Power { get { return _power; } }
            public int Select { get { return _select; } }

            /// <summary>
            /// As an example of the merge, local ids 3 and 7 with source ids 7 and 9 update only 7:
            /// 3 keeps its data and 9 is not added. EventListUpdate fires after every merge.
            /// </summary>
            public void UpdateWingList(List<CLogicWing.CWingInfo> wings)
            {
                if (wings == null)
                    return;
                // The merge only updates entries that are already in the list and copies matching
                // ids in place. Wings that are new in the source are not added. _wings must
                // already be built, or this loop throws.
                for (int i = 0; i < _wings.Length; ++i)
                {
                    CLogicWing.CWingInfo aLocal = _wings[i];
                    for (int j = 0; j < wings.Count; ++j)
                    {
                        if (wings[j].Id == aLocal.Id)
                        {
                            aLocal.Setup(wings[j]);
                        }
                    }
                }
                if (EventListUpdate!=null)
                    EventListUpdate();
            }
            /// <summary>
            /// Builds a new array of copies, keeping only wings whose template type equals
            /// wingType. For example, source types Upgrade, Surface, Upgrade with wingType Upgrade
            /// give two entries. Null entries are skipped, and entries without a template are
            /// logged and skipped, so indices in the result can differ from the source. The
            /// selection index is not changed.
            /// </summary>
            public void MakeWingList(List<CLogicWing.CWingInfo> wings, WingsData.E_WingType wingType)
            {
                if (wings == null)
                    return;
                _listType = wingType;
                List<CLogicWing.CWingInfo> infos = new List<CLogicWing.CWingInfo>();
                for (int i = 0; i < wings.Count; ++i)
                {
                    if (wings[i] != null)
                    {
                        WingsData wingData = wings[i].GetTemplateData();
                        if (wingData == null)
                        {
                            BLog.E(" back_decoration_info Donot Contains this Id : "+wings[i].Id) ;
                            continue;
                        }
                        if (wingData.Type != wingType)
                            continue;
                        CLogicWing.CWingInfo aInfo = new CLogicWing.CWingInfo();
                        aInfo.Setup(wings[i]);
                        infos.Add(aInfo);
                    }
                }
                // The list holds copies made through Setup, so it is only refreshed through
                // UpdateWingList or a rebuild.
                _wings = infos.ToArray();
                if (EventListUpdate != null)
                    EventListUpdate();
            }
            public CLogicWing.CWingInfo GetByIndex(int nIdx)
            {
                if (_wings == null)
                    return null;
                // Only the upper bound is checked, so a negative index throws.
                if (nIdx >= _wings.Length)
                    return null;
                return _wings[nIdx];
            }
            /// <summary>
            /// Always reads the wing array, whatever the category. The soul feather and polyspirit
            /// lists use their own getters.
            /// </summary>
            public CLogicWing.CWingInfo GetSelected()
            {
                return GetByIndex(_select);
            }
            /// <summary>
            /// Validates the index against the collection named by type, not by the current
            /// category, and the default None checks the wing array. A rejected index returns with
            /// no change and no event. EventSelectChange fires only for accepted wing or polyspirit
            /// indices.
            /// </summary>
            public void SetIndex(int nIdx,WingsData.E_WingType type = WingsData.E_WingType.None)
            {
                if (type == WingsData.E_WingType.Polyspirit)
                {
                    if (GetPolyspiritInfoByIndex(nIdx) == null)
                        return;
                }
                else if (type == WingsData.E_WingType.SoulFeather)
                {
                    // For soul feathers the index is stored without a range check and without
                    // EventSelectChange. GetSoulFeatherSelectd returns null when the index is past
                    // the end.
                    _select = nIdx;
                    return;
                }
                else 
                {
                    if (GetByIndex(nIdx) == null)
                        return;
                }
                _select = nIdx;
                if (EventSelectChange != null)
                    EventSelectChange();
            }
            /// <summary>
            /// Searches the collection of the current category. The id is compared with nId for
            /// polyspirits, with nSoulFeatherId for soul feathers and with Id for wings, and null
            /// entries are skipped.
            /// </summary>
            public int GetIndexByWingId(int wingId)
            {
                if (CurListType == WingsData.E_WingType.Polyspirit)
                {
                    if (_arrPolyspirits != null && _arrPolyspirits.Length > 0)
                    {
                        for (int i = 0; i < _arrPolyspirits.Length; i++)
                        {
                            if (_arrPolyspirits[i] != null)
                            {
                                if (_arrPolyspirits[i].nId == wingId)
                                    return i;
                            }
                        }
                    }
                }
                else if (CurListType == WingsData.E_WingType.SoulFeather)
                {
                    if (m_ltSoulFeatherInfos != null && m_ltSoulFeatherInfos.Count > 0)
                    {
                        for (int i = 0; i < m_ltSoulFeatherInfos.Count; i++)
                        {
                            if (m_ltSoulFeatherInfos[i] != null)
                            {
                                if (m_ltSoulFeatherInfos[i].nSoulFeatherId == wingId)
                                    return i;
                            }
                        }
                    }
                }
                else
                {
                    if (_wings != null && _wings.Length > 0)
                    {
                        for (int i = 0; i < _wings.Length; i++)
                        {
                            if (_wings[i] != null)
                            {
                                if (_wings[i].Id == wingId)
                                    return i;
                            }
                        }
                    }
                }
                // An id that is not found falls back to index 0, so the first entry gets selected
                // rather than nothing.
                return 0;
            }
            public void ResetRedPoint()
            {
                if (EventResetRedPoint != null)
                    EventResetRedPoint();
            }

            /// <summary>
            /// Builds a new polyspirit array of fresh infos, copying only nId and nLevelId. Entries
            /// without polyspirit data are logged and skipped, so positions in the array can differ
            /// from the source list.
            /// </summary>
            public void MakePolyspiritsArray(List<CLogicWing.CWingPolyspiritInfo> ltInfos, WingsData.E_WingType wingType)
            {//更新聚灵的列表数据
                if (ltInfos == null)
                    return;
                _listType = wingType;
                List<CLogicWing.CWingPolyspiritInfo> infos = new List<CLogicWing.CWingPolyspiritInfo>(ltInfos.Count);
                for (int i = 0; i < ltInfos.Count; ++i)
                {
                    if (ltInfos[i] != null)
                    {
                        WingsPolyspiritData data = ltInfos[i].GetPolyspiritData();
                        if (data == null)
                        {
                            BLog.E(" PolyspiritData Donot Contains this Id : " + ltInfos[i].nId);
                            continue;
                        }
                        CLogicWing.CWingPolyspiritInfo info = new CLogicWing.CWingPolyspiritInfo();
                        info.nId = ltInfos[i].nId;
                        info.nLevelId = ltInfos[i].nLevelId;
                        infos.Add(info);
                    }
                }
                _arrPolyspirits = infos.ToArray();
                if (EventListUpdate != null)
                    EventListUpdate();
            }
            /// <summary>
            /// For example, local ids 1 and 2 with one source entry for id 2 at a new level id
            /// change only entry 2. EventListUpdate fires after each merge.
            /// </summary>
            public void UpdatePolyspiritsArray(List<CLogicWing.CWingPolyspiritInfo> ltInfos)
            {
                if (ltInfos == null)
                    return;
                // As with UpdateWingList, only existing entries have their level id refreshed.
                // _arrPolyspirits must already be built by MakePolyspiritsArray.
                for (int i = 0; i < _arrPolyspirits.Length; ++i)
                {
                    CLogicWing.CWingPolyspiritInfo aLocal = _arrPolyspirits[i];
                    for (int j = 0; j < ltInfos.Count; ++j)
                    {
                        if (ltInfos[j].nId == aLocal.nId)
                        {
                            aLocal.nLevelId = ltInfos[j].nLevelId;
                        }
                    }
                }
                if (EventListUpdate != null)
                    EventListUpdate();
            }
            /// <summary>
            /// Returns null when the array has not been built or when nIdx is at or past its
            /// length.
            /// </summary>
            public CLogicWing.CWingPolyspiritInfo GetPolyspiritInfoByIndex(int nIdx)
            {
                if (_arrPolyspirits != null && _arrPolyspirits.Length > nIdx)
                    return _arrPolyspirits[nIdx];
                return null;
            }

            public void MakeSoulFeatherWingList(List<CSoulFeatherInfo> ltSoulFeatherInfos, WingsData.E_WingType wingType)
            {
                // The caller's list is kept by reference, not copied, so later changes to that
                // list show up here directly.
                m_ltSoulFeatherInfos = ltSoulFeatherInfos;
                // A null list is stored as given, and GetSoulFeatherSelectd then returns null.
                _listType = wingType;
                if (EventListUpdate != null)
                    EventListUpdate();
            }

            /// <summary>
            /// Reads the shared _select against the soul feather list. It returns null when the
            /// list is missing or the index is past its end.
            /// </summary>
            public CSoulFeatherInfo GetSoulFeatherSelectd()
            {
                if (m_ltSoulFeatherInfos != null && m_ltSoulFeatherInfos.Count > _select)
                {
                    return m_ltSoulFeatherInfos[_select];
                }
                return null;
            }
        }
        /// <summary>
        /// Holds the total power shown for all wings. Close does not reset it, so it keeps the last
        /// total until the next MakePower.
        /// </summary>
        public class WingGSModel : DataModel
        {//翅膀战斗力模型
            int _gs = 0;
            public int GS { get { return _gs; } }

            /// <summary>
            /// The total power is the polyspirit power, plus all soul feather power, plus the power
            /// of every upgrade wing. It notifies only when the total changes; for example,
            /// 1200+800+3000 gives 5000.
            /// </summary>
            public void MakePower(List<CLogicWing.CWingInfo> wings,int polyPower)
            {
                int gs = 0;
                gs += polyPower;
                gs += CGameMaster.Instance.MoudlePlay.LogicWing.GetAllSoulFeatherPropsPower();

                if (wings != null)
                {
                    for (int i = 0; i < wings.Count; ++i)
                    {
                        gs += wings[i].Power;
                    }
                }
                // Recomputing an unchanged total, for example 5000 again, sends no notification.
                if (gs != _gs)
                {
                    _gs = gs;
                    ChangeNotify();
                }
            }
        }
        /// <summary>
        /// Copies the name, description, unlock text and unlock consume from a wing template for
        /// the unlock page. A null template changes nothing and sends no notification. _needs
        /// refers to the template's own array.
        /// </summary>
        public class WingFunctionUnOpenModel : DataModel
        {//翅膀功能-未激活模型
            string _name;
            string _desc;
            string _unlockDesc;
            ItemNeed[] _needs;

            public string Name { get { return _name; } }
            public string Desc { get { return _desc; } }
            public string UnlockDesc { get { return _unlockDesc; } }
            public ItemNeed[] Needs { get { return _needs; } }

            public void Setup(WingsData aWingData)
            {
                if (aWingData == null)
                    return;
                _name = aWingData.Name;
                _desc = aWingData.Desc;
                _unlockDesc = aWingData.UnlockDesc;
                _needs = aWingData.UnlockConsume;
                ChangeNotify();
            }
        }
        /// <summary>
        /// Holds the Qianghua tab: the current and max level, the cost, the current and previous
        /// attributes, and the wing's time limit.
        /// </summary>
        public class WingFunctionQianghuaModel : DataModel
        {//翅膀功能-强化模型
            /// <summary>
            /// PlayEffect is an alias of Effect; both are 0.
            /// </summary>
            public enum E_CustumNotifyType
            {
                Effect,
                PlayEffect = Effect
            }

            int _curLevel = 0;
            int _maxLevel = 0;
            ItemNeed[] _needs = null;
            List<IdAndIntValue> _curProps = null;
            List<IdAndIntValue> _oldProps = null;

            bool _bIsLimitTimeUse = false;
            long _limitTime = 0;
            int _wingId = 0;

            public int WingId { get { return _wingId; } }
            public bool IsLimitTimeUse { get { return _bIsLimitTimeUse; } }
            public long LimitTime { get { return _limitTime; } }
            public int CurLevel { get { return _curLevel; } }
            public int MaxLeve { get { return _maxLevel; } }
            public ItemNeed[] Need { get { return _needs; } }
            public List<IdAndIntValue> CurProps { get { return _curProps; } }
            public List<IdAndIntValue> OldProps { get { return _oldProps; } }

            public void QianghuaNotify()
            {
                CustomNotify((int)E_CustumNotifyType.Effect);
            }

            /// <summary>
            /// Fills the tab from the wing and its level row. If the template is missing, nothing
            /// changes. If the level row is missing, the id and levels are already updated, but the
            /// needs and attributes still hold their previous values and no notification is sent.
            /// </summary>
            public void Setup(CLogicWing.CWingInfo aWing,bool bGenarateUpgrade)
            {
                if (aWing == null)
                    return;
                WingsData wingData = aWing.GetTemplateData();
                if (wingData == null)
                {
                    BLog.E("背饰数据为空，数据ID为：" + aWing.Id);
                    return;
                }
                _wingId = aWing.Id;
                _curLevel = aWing.Level;
                _maxLevel = wingData.nQianghuaMaxLevel;

                // The row for this wing at its current level supplies both the cost and the
                // attributes.
                WingsQianghuaData wingsQianghuaData = WingsQianghuaData.GetByWingIdAndLevel(aWing.Id, _curLevel);
                if(wingsQianghuaData==null)
                {
                    BLog.E("背饰强化数据配置异常，背饰ID："+aWing.Id+",强化等级："+_curLevel);
                    return;
                }

                _needs = wingsQianghuaData.QianghuaConsume;
                if (bGenarateUpgrade)
                {
                    // On an upgrade the previous attribute list is kept as _oldProps, so the view
                    // can show the gain. Any other setup clears it.
                    _oldProps = _curProps;
                    _curProps = wingsQianghuaData.QianghuaPropertys;
                }
                else
                {
                    _oldProps = null;
                    _curProps = wingsQianghuaData.QianghuaPropertys;
                }
                _bIsLimitTimeUse = aWing.IsLimitTimeUse;
                _limitTime = aWing.LimitTime;
                ChangeNotify();
            }
        }
        /// <summary>
        /// Holds the Lianhua tab: one lockable row per attribute, the lock cost for the current
        /// number of locks, the refine cost, and whether refining is open at the wing's level.
        /// </summary>
        public class WingFunctionLianhuaModel : DataModel
        {//翅膀功能-练化模型

            /// <summary>
            /// One refine row: its property id, its value, its lock flag and the level at which it
            /// opens.
            /// </summary>
            public class CPropertyCanLock
            {
                int _openLevel;
                int _lianhuaPropertyId;
                int _value;
                bool _lock;
                
                public int LianhuaPropertyId
                {
                    get { return _lianhuaPropertyId; }
                    set { _lianhuaPropertyId = value; }
                }
                public int PropValue
                {
                    get { return _value; }
                    set { _value = value; }
                }
                public bool Lock
                {
                    get { return _lock; }
                    set { _lock = value; }
                }
                public int OpenLevel
                {
                    get { return _openLevel; }
                    set { _openLevel = value; }
                }
            }

            /// <summary>
            /// Effect is 0 and XilianResult is 1.
            /// </summary>
            public enum E_CustomNotify
            {
                Effect,
                XilianResult = 1,
            }

            /// <summary>
            /// Kept so that ChangeLockState can look up the template for the new lock cost.
            /// </summary>
            CLogicWing.CWingInfo m_aWing = null;

            List<CPropertyCanLock> _propertys = new List<CPropertyCanLock>();
            /// <summary>
            /// Changed in place by Setup and ChangeLockState, so LockCost always returns the same
            /// object.
            /// </summary>
            ItemNeed _lockCost = new ItemNeed();
            ItemNeed[] _lianhuaCosts = null;

            bool _open = false;
            int _openLevel = 0;

            public List<CPropertyCanLock> Propertys { get { return _propertys; } }
            public ItemNeed LockCost { get { return _lockCost; } }
            public ItemNeed[] LianhuaCosts { get { return _lianhuaCosts; } }
            public bool Open { get { return _open; } }
            public int OpenLevel { get { return _openLevel; } }

            public void Setup(CLogicWing.CWingInfo aWing,bool bBackLock)
            {
                if (aWing == null)
                    return;
                m_aWing = aWing;

                bool[] backLocks = null;
                // When the update comes from a refine, the lock flags are carried over by row
                // index. This assumes the wing still has the same number of rows; extra new rows
                // would index past backLocks.
                if (bBackLock)
                {
                    backLocks = new bool[_propertys.Count];
                    for (int i = 0; i < _propertys.Count; ++i)
                    {
                        backLocks[i] = _propertys[i].Lock;
                    }
                }

                // The rows are rebuilt from scratch each time; lock state survives only through
                // backLocks.
                _propertys.Clear();

                if (aWing.Props != null)
                {
                    for(int i=0;i<aWing.Props.Length;++i)
                    {
                        CPropertyCanLock aProp = new CPropertyCanLock();
                        aProp.OpenLevel = aWing.Props[i].openLevel;
                        // Only rows that are already open (OpenLevel of zero or less) take an id
                        // and value. Rows that are not yet open keep id 0 and value 0.
                        if (aProp.OpenLevel <= 0)
                        {
                            aProp.LianhuaPropertyId = aWing.Props[i].id;
                            aProp.PropValue = aWing.Props[i].value;
                        }
                        // backLocks is null unless the refine path saved the lock flags, so every
                        // other setup starts with every row unlocked.
                        aProp.Lock = backLocks != null ? backLocks[i] : false;
                        _propertys.Add(aProp);
                    }
                }
                
                WingsData data = aWing.GetTemplateData();
                if (data != null)
                {
                    if(data.LianhuaLockComsume1!=null && data.LianhuaLockComsume1.Length>0)
                    {
                        // The number is cleared to 0 here, and it is overwritten again below with
                        // the cost for the current lock count whenever template data exists.
                        _lockCost.nItemDataID = data.LianhuaLockComsume1[0].nItemDataID;
                        _lockCost.nNumber = 0;
                    }
                }
                // Locks are counted after the rebuild. Without backLocks this is 0, so the cost
                // for zero locks is used.
                int nLockSlot = 0;
                for(int i=0;i<_propertys.Count;++i)
                {
                    if (_propertys[i] != null)
                    {
                        if (_propertys[i].Lock)
                            nLockSlot += 1;
                    }
                }

                if(data!=null)
                {
                    // For example, with two rows locked after a refine, the cost at index 2 is
                    // used.
                    var cost = data.GetLianhuaLockCostByIdx(nLockSlot);
                    _lockCost.nItemDataID = cost.nItemDataID;
                    _lockCost.nNumber = cost.nNumber;
                }

                // Unlike the block above, these lines dereference data without a null check. They
                // therefore require the template data to be present.
                _lianhuaCosts = data.LianhuaComsume;
                // For example, level 5 with open_succinct_grade 5 opens refining, and level 4 does
                // not.
                _open = aWing.Level >= data.open_succinct_grade;
                _openLevel = data.open_succinct_grade;

                ChangeNotify();
            }
            /// <summary>
            /// Sets the lock flag of one row and updates the lock cost. It returns false when the
            /// flag already has that value, or when a lock would leave no open row unlocked, and
            /// true after a change. The counts are recomputed from all rows on every call.
            /// </summary>
            public bool ChangeLockState(int nIdx,bool bLock)
            {
                // The index is not range-checked here. Callers must pass an index below
                // Propertys.Count, as SwapXilianPropLockState does.
                if (_propertys[nIdx].Lock == bLock)
                    return false;
                int nLockSolt = 0;
                int nTotalSolt = 0;
                for(int i=0;i<_propertys.Count;++i)
                {
                    if (_propertys[i] != null)
                    {
                        if (_propertys[i].OpenLevel <= 0)
                            nTotalSolt++;
                        if (_propertys[i].Lock)
                            nLockSolt++;
                    }
                }

                if (bLock)
                {
                    // At least one open slot must always stay unlocked. With 4 open slots and 2
                    // already locked, 2+1<4 allows a third lock, but a fourth is refused. Rows
                    // with OpenLevel above zero are not counted as open, yet they can still be
                    // locked.
                    if (nLockSolt + 1 < nTotalSolt)
                    {//可锁
                        _propertys[nIdx].Lock = bLock;
                        nLockSolt++;
                    }
                    else
                        return false;
                }
                else
                {
                    // Unlocking is always allowed.
                    _propertys[nIdx].Lock = bLock;
                    nLockSolt--;
                }

                if (m_aWing != null)
                {
                    WingsData data = m_aWing.GetTemplateData();
                    if (data != null)
                    {
                        // The lock cost is looked up by the number of locked slots after this
                        // change, so the price shown is the price of the next refine.
                        var cost = data.GetLianhuaLockCostByIdx(nLockSolt);
                        _lockCost.nItemDataID = cost.nItemDataID;
                        _lockCost.nNumber = cost.nNumber;
                    }
                }
                ChangeNotify();
                return true;
            }
        }
        /// <summary>
        /// Holds the surface panel for a surface wing: the active state, texts, levels, rank, star
        /// display, current and next attributes, costs and time limit.
        /// </summary>
        public class WingFunctionSurfaceModel : DataModel
        {//翅膀功能-外观模型
            public enum E_CustumNotifyType
            {
                Effect,
                PlayStrongEffect = Effect
            }

            /// <summary>
            /// UnActived and UpActived are aliases of UnActive and Active. MakeSurfaceInfo sets
            /// only Active or UnActive, and UnEffect is just the starting value.
            /// </summary>
            public enum E_WingActiveState
            {
                UnEffect,
                UnActive,
                Active,
                UnActived = UnActive,
                UpActived = Active,
            }

            E_WingActiveState _curActiveState = E_WingActiveState.UnEffect;
            string _name = null;
            string _desc = null;
            List<IdAndIntValue> _attrs = null;
            ItemNeed[] _costs = null;
            int _curRank = 0;
            int _curLevel = 0;
            int _maxLevel = 0;
            List<IdAndIntValue> _nextLvAttrss = null;
            List<IdAndIntValue> _starInfo = null;
            bool _bIsLimitTimeUse = false;
            long _limitTime = 0;

            public E_WingActiveState CurActiveState { get { return _curActiveState; } }
            public string Name { get { return _name; } }
            public string Desc { get { return _desc; } }
            public List<IdAndIntValue> Attr { get { return _attrs; } }
            public ItemNeed[] Costs { get { return _costs; } }
            public int CurRank { get { return _curRank; } }
            public int CurLevel { get { return _curLevel; } }
            public int MaxLevel { get { return _maxLevel; } }
            public List<IdAndIntValue> NextLvAttrss { get { return _nextLvAttrss; } }
            public List<IdAndIntValue> StarInfo { get { return _starInfo; } }
            public bool IsLimitTimeUse { get { return _bIsLimitTimeUse; } }
            public long LimitTime { get { return _limitTime; } }

            /// <summary>
            /// Fills the panel from a surface wing. A null wing, a missing template or a
            /// non-surface type returns with no change and no notification.
            /// </summary>
            public void MakeSurfaceInfo(CLogicWing.CWingInfo aWing)
            {
                if (aWing == null)
                    return;
                WingsData wingData = aWing.GetTemplateData();
                if (wingData == null)
                    return;
                if (wingData.Type != WingsData.E_WingType.Surface)
                    return;
                _curActiveState = aWing.IsOpen ? E_WingActiveState.Active : E_WingActiveState.UnActive;
                _name = wingData.Name;
                // Before activation the panel shows the unlock text, with the template's initial
                // attributes as the next attributes. After activation it shows the description and
                // the next level's attributes.
                _desc = aWing.IsOpen ? wingData.Desc : wingData.UnlockDesc;
                _curLevel = aWing.SurfaceLevel;
                _maxLevel = aWing.GetSurfaceTopLevel();
                _curRank = aWing.GetCurLevelRank();
                _starInfo = aWing.GetCurStarShowData();
                _attrs = aWing.GetCurSerfaceProps();
                _nextLvAttrss = aWing.IsOpen ? aWing.GetNextSerfaceProps() : wingData.InitAttrs;
                _costs = aWing.GetLevelItemNeeds();
                _bIsLimitTimeUse = aWing.IsLimitTimeUse;
                _limitTime = aWing.LimitTime;
                ChangeNotify();
            }

            public void QianghuaNotify()
            {
                CustomNotify((int)E_CustumNotifyType.Effect);
            }
        }
        /// <summary>
        /// Holds the polyspirit function tab: the level, limit, name, open level, cost, attributes,
        /// preconditions and the info the tab was built from.
        /// </summary>
        public class WingFunctionPolyspiritModel : DataModel
        {//魂器聚灵模型
            /// <summary>
            /// Effect is 0 and ResetRedPoint is 1, and PlayEffect is an alias of Effect.
            /// </summary>
            public enum E_CustumNotifyType
            {
                Effect,
                ResetRedPoint,
                PlayEffect = Effect
            }

            int _curLevel = 0;
            int _maxLevel = 0;
            string _name;
            int _openLevel = 0;
            ItemNeed[] _needs = null;
            List<IdAndIntValue> _curProps = null;
            List<IdAndIntValue> _oldProps = null;
            List<IdAndIntValue> _curPrecondition = null;
            CLogicWing.CWingPolyspiritInfo _polyInfo;

            public int CurLevel { get { return _curLevel; } }
            public int MaxLeve { get { return _maxLevel; } }
            public string Name { get { return _name; } }
            public int OpenLevel { get { return _openLevel; } }
            public ItemNeed[] Need { get { return _needs; } }
            public List<IdAndIntValue> CurProps { get { return _curProps; } }
            public List<IdAndIntValue> OldProps { get { return _oldProps; } }
            public List<IdAndIntValue> CurPrecondition { get { return _curPrecondition; } }
            public CLogicWing.CWingPolyspiritInfo PolyInfo { get { return _polyInfo; } }

            public void QianghuaNotify()
            {
                CustomNotify((int)E_CustumNotifyType.Effect);
            }

            public void ResetRedPoint()
            {
                CustomNotify((int)E_CustumNotifyType.ResetRedPoint);
            }

            /// <summary>
            /// Fills the tab from the polyspirit's data row and level row. The info is stored
            /// before the checks, so PolyInfo changes even when a missing row ends the setup
            /// without a notification.
            /// </summary>
            public void Setup(CLogicWing.CWingPolyspiritInfo aInfo, bool bGenarateUpgrade)
            {
                if (aInfo == null)
                    return;
                _polyInfo = aInfo;
                WingsPolyspiritData data = aInfo.GetPolyspiritData();
                WingsPolyspiritLevelData levelData = aInfo.GetPolyspiritLevelData();
                if (data == null)
                {
                    BLog.E("魂器聚灵数据为空，数据ID为：" + aInfo.nId);
                    return;
                }
                if (levelData == null)
                {
                    BLog.E("魂器聚灵等级数据为空，数据ID为：" + aInfo.nLevelId);
                    return;
                }
                // fortified_lv is the level shown and circle_limit is the maximum shown.
                _curLevel = levelData.fortified_lv;
                _maxLevel = data.circle_limit;
                _name = data.Name;
                _openLevel = data.circle_level;
                _needs = levelData.QianghuaConsume;
                _curPrecondition = levelData.fortified_strengthen;
                if (bGenarateUpgrade)
                {
                    _oldProps = _curProps;
                    _curProps = levelData.QianghuaPropertys;
                }
                else
                {
                    _oldProps = null;
                    // Before activation, the panel previews the attributes of the next circle, so
                    // the player sees what activation grants.
                    if (levelData.last_circle == 0)
                    {
                        WingsPolyspiritLevelData _nextPolyData = null;
                        // If the next_circle row is absent, _curProps keeps whatever the previous
                        // setup left.
                        if(WingsPolyspiritLevelData.Dict.TryGetValue(levelData.next_circle,out _nextPolyData))
                            _curProps = _nextPolyData.QianghuaPropertys;
                    }
                    else
                        _curProps = levelData.QianghuaPropertys;
                }
                ChangeNotify();
            }
        }
        /// <summary>
        /// Combines the function submodels with two values: the state of the current entry and the
        /// selected tab. The Make methods rebuild the state and one submodel, and
        /// ChangeCurSelectFunction switches tabs. The callers in UiWingLogic call a Make method
        /// first and then choose the tab from the state.
        /// </summary>
        public class WingFunctionModel : DataModel
        {//翅膀功能模型
            public delegate void DelegateFunctionChange();
            /// <summary>
            /// 翅膀或魂器功能类型
            /// </summary>
            public enum E_WingFunctionSelect
            {
                Surface,//外观
                UnActive,//未激活
                Qianghua,//强化
                Lianhua,//练化
                Polyspirit,//聚灵
                SoulFeather,//魂羽
                SoulFeatherPart,//魂羽部位
                /// <summary>
                /// The values above run from 0 for Surface to 6 for SoulFeatherPart, so the
                /// explicit 7 of none continues the sequence.
                /// </summary>
                none = 7,
                // The function panel's name of the slot page (its soul feather part select panel).
                soulfeatherpartselect = SoulFeatherPart,
            }
            /// <summary>
            /// 翅膀功能状态
            /// </summary>
            public enum E_WingFunctionState
            {
                UnEffect,//无效
                UnActive,//未激活
                Qinghua,//强化
                QianghuaMax//强化到顶
            }

            /// <summary>
            /// Stays UnEffect until a Make call sets it, and every Make call starts by resetting it
            /// to UnEffect.
            /// </summary>
            E_WingFunctionState _functionState = E_WingFunctionState.UnEffect;
            WingFunctionUnOpenModel _unopenModel = new WingFunctionUnOpenModel();
            WingFunctionQianghuaModel _qianghuaModel = new WingFunctionQianghuaModel();
            WingFunctionLianhuaModel _lianhuaModel = new WingFunctionLianhuaModel();
            WingFunctionSurfaceModel _surfaceModel = new  WingFunctionSurfaceModel();
            WingFunctionPolyspiritModel _polyspiritFuncModel = new WingFunctionPolyspiritModel();
            WingSoulFeatherModel _soulFeatherFuncModel = new WingSoulFeatherModel();
            WingSoulFeatherPartModel _soulFeatherPartFuncModel = new WingSoulFeatherPartModel();

            /// <summary>
            /// Id of the last wing passed to MakeFunctionInfo; the polyspirit and soul feather
            /// calls do not change it.
            /// </summary>
            int _wingId = 0;
            public event DelegateFunctionChange EventFunctionChange;

            /// <summary>
            /// UnActive until a tab is chosen.
            /// </summary>
            E_WingFunctionSelect _functionSelect = E_WingFunctionSelect.UnActive;
            public WingFunctionUnOpenModel UnOpenModel { get { return _unopenModel; } }
            public WingFunctionQianghuaModel QianghuaModel { get { return _qianghuaModel; } }
            public WingFunctionLianhuaModel LianhuaModel { get { return _lianhuaModel; } }

            public WingFunctionSurfaceModel SurfaceModel { get { return _surfaceModel; } }
            public WingFunctionPolyspiritModel PolyspiritModel { get { return _polyspiritFuncModel; } }
            public WingSoulFeatherModel SoulFeatherModel { get { return _soulFeatherFuncModel; } }
            public WingSoulFeatherPartModel SoulFeatherPartModel { get { return _soulFeatherPartFuncModel; } }

            public E_WingFunctionState CurFunctionState { get { return _functionState; } }
            public E_WingFunctionSelect CurFunctionSelect { get { return _functionSelect; } }
            public int WingId { get { return _wingId; } }

            /// <summary>
            /// Computes the function state of a wing and rebuilds its submodels. An opened Upgrade
            /// wing sets up both the Qianghua and the Lianhua submodels on each call, so either tab
            /// is current; an unopened one sets up the unlock page. Surface wings fill the surface
            /// submodel. A missing template is logged and leaves the state UnEffect without a
            /// notification.
            /// </summary>
            public void MakeFunctionInfo(CLogicWing.CWingInfo aWing,CLogicWing.E_WingInfoUpdateType type)
            {
                if (aWing == null)
                    return;
                _wingId = aWing.Id;
                _functionState = E_WingFunctionState.UnEffect;
                WingsData data = aWing.GetTemplateData();
                if (data != null)
                {
                    // Wings that do not take effect get no function info, and no notify is sent.
                    if (!data.IsEffect)
                    {//升阶翅膀不享受时
                        _functionState = E_WingFunctionState.UnEffect;
                        return;
                    }
                    if (data.Type==WingsData.E_WingType.Upgrade)
                    {//强化和练化 未激活
                        if (aWing.IsOpen)
                        {
                            // For example, level 10 with nQianghuaMaxLevel 10 gives QianghuaMax,
                            // and level 9 gives Qinghua.
                            if (aWing.Level >= data.nQianghuaMaxLevel)
                            {//强化等级满
                                _functionState = E_WingFunctionState.QianghuaMax;
                            }
                            else
                            {
                                _functionState = E_WingFunctionState.Qinghua;
                            }
                            // An update of type Qianghua keeps the old attributes for comparison,
                            // and an update of type Lianhua keeps the lock flags.
                            _qianghuaModel.Setup(aWing, type == CLogicWing.E_WingInfoUpdateType.Qianghua);
                            _lianhuaModel.Setup(aWing, type == CLogicWing.E_WingInfoUpdateType.Lianhua);
                        }
                        else
                        {
                            _functionState = E_WingFunctionState.UnActive;
                            _unopenModel.Setup(data);
                        }
                    }
                    else
                    {//外观
                        _surfaceModel.MakeSurfaceInfo(aWing);
                    }
                    ChangeNotify();
                }
                else
                {
                    BLog.E("没有背饰相关数据配表："+aWing.Id);
                }
            }

            /// <summary>
            /// Computes the polyspirit state from its level row. For example, last_circle 0 gives
            /// UnActive whatever next_circle holds, and last_circle 3 with next_circle 0 gives
            /// QianghuaMax. A missing row is logged, leaves the state UnEffect and sends no
            /// notification.
            /// </summary>
            public void MakeFunctionInfoPoly(CLogicWing.CWingPolyspiritInfo aInfo,CLogicWing.E_WingInfoUpdateType type)
            {
                if (aInfo == null)
                    return;
                _functionState = E_WingFunctionState.UnEffect;
                WingsPolyspiritLevelData levelData = aInfo.GetPolyspiritLevelData();
                if (levelData != null)
                {//升级还是激活
                    // last_circle 0 means not yet activated, and next_circle 0 means the top level
                    // has been reached.
                    if (levelData.last_circle == 0)
                        _functionState = E_WingFunctionState.UnActive;
                    else 
                    {
                        if (levelData.next_circle == 0)
                            _functionState = E_WingFunctionState.QianghuaMax;
                        else
                            _functionState = E_WingFunctionState.Qinghua;
                    }
                    _polyspiritFuncModel.Setup(aInfo, type == CLogicWing.E_WingInfoUpdateType.Qianghua);
                    ChangeNotify();
                }
                else
                {
                    BLog.E("没有WingsPolyspiritLevelData相关数据配表：" + aInfo.nLevelId);
                }
            }
            /// <summary>
            /// Sends a notification even when the tab does not change.
            /// </summary>
            public void ChangeCurSelectFunction(E_WingFunctionSelect select)
            {
                _functionSelect = select;
                ChangeNotify();
            }

            /// <summary>
            /// Soul feathers always leave the state at UnEffect, so callers pick the SoulFeather
            /// tab directly rather than from the state.
            /// </summary>
            public void MakeFunctionInfoSoulFeather(CSoulFeatherInfo aInfo, CLogicWing.E_WingInfoUpdateType type)
            {
                if (aInfo == null)
                {
                    return;
                }

                _functionState = E_WingFunctionState.UnEffect;
                // Only a fresh selection resets the feather panel to the strengthen tab. Updates
                // keep the tab the player is on.
                if (type == CLogicWing.E_WingInfoUpdateType.Init)
                {
                    _soulFeatherFuncModel.SetUiStateStrengthenOrAwaken(WingSoulFeatherModel.E_StrengthenOrAwaken.Strengthen);
                }
                _soulFeatherFuncModel.MakeModel(aInfo, type == CLogicWing.E_WingInfoUpdateType.Qianghua);
                ChangeNotify();
            }

            /// <summary>
            /// Leaves the state at UnEffect and rebuilds the part submodel from the part info. A
            /// null info changes nothing.
            /// </summary>
            public void MakeFunctionSoulFeatherPart(CSoulFeatherPartInfo aInfo, CLogicWing.E_WingInfoUpdateType type)
            {
                if (aInfo == null)
                {
                    return;
                }
                _functionState = E_WingFunctionState.UnEffect;
                _soulFeatherPartFuncModel.MakeModel(aInfo);
                ChangeNotify();
            }
        }
        #endregion
    }
}
