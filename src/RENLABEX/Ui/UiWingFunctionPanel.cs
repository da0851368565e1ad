/*
 * Hosts the wing function screen and shows one of seven sub-panels inside a shared mount point,
 * chosen by the model's current function selection. Each sub-panel is loaded from a prefab the
 * first time it is needed, wired to the same UiLogic, initialised and given its own part of the
 * model, then cached. _SetupPanel reads Model.CurFunctionSelect after the model is set up and on
 * every update, hides the previously shown panel, shows the new one and replays the show
 * animation. Two toggles send a selection change to the wing logic rather than switching panels
 * directly. When the model is unset, every sub-panel created so far is released and removed, so
 * the next setup rebuilds them from scratch.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RENLABEX.Ui
{
    public class UiWingFunctionPanel : UiDataModelBasePanel<UiWingLogic.WingFunctionModel>
    {

        /// <summary>
        /// Shared backing shown only while the Qianghua or Lianhua selection is active; every other
        /// selection hides it.
        /// </summary>
        [SerializeField]
        [Header("强化和炼化底板的根节点")]
        private GameObject m_objQiangLianRoot;

        /// <summary>
        /// Clicking this toggle asks the wing logic to select Qianghua; _SetupPanel also turns it
        /// on when Qianghua becomes current, so it stays in step when the selection changes
        /// elsewhere.
        /// </summary>
        [SerializeField]
        [Header("强化toggle")]
        private UIToggle m_toggleQiang;


        /// <summary>
        /// Lianhua counterpart of m_toggleQiang, handled the same way in Init and _SetupPanel.
        /// </summary>
        [SerializeField]
        [Header("炼化toggle")]
        private UIToggle m_toggleLianhua;


        /// <summary>
        /// Parent transform that each lazily loaded sub-panel prefab is instantiated under.
        /// </summary>
        [SerializeField]
        [Header("三合一挂点")]
        private Transform m_trsPanelRoot;

        /// <summary>
        /// Optional tween replayed from its start by PlayTween on each panel switch.
        /// </summary>
        [SerializeField]
        [Header("显隐动画")]
        private UITweener m_uiTween;

        #region 页签控件
        /// <summary>
        /// Cache for the lazily created panel; null until first access and again after
        /// AfterModelUnsetup.
        /// </summary>
        UiWingFunctionUnActivePanel _unActivePanel;
        UiWingFunctionUnActivePanel UnActivePanel
        {
            // On first access, loads the prefab under m_trsPanelRoot and initialises it. The order
            // matters: UiLogic must be assigned before Init, and Setup runs last with
            // Model.UnOpenModel, so Model must already be set. If loading fails or the component
            // is missing, the field stays null, the getter returns null and the next access tries
            // again.
            get
            {
                if (_unActivePanel == null)
                {
                    var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightJH.prefab", m_trsPanelRoot);
                    if (obj != null)
                    {
                        _unActivePanel = obj.GetComponent<UiWingFunctionUnActivePanel>();
                        if (_unActivePanel != null)
                        {
                            _unActivePanel.UiLogic = UiLogic;
                            _unActivePanel.Init();
                            _unActivePanel.Setup(Model.UnOpenModel);
                        }
                    }
                    else
                    {
                      
                    }
                }
                return _unActivePanel;
            }
        }

        /// <summary>
        /// Same lazy load, initialise and cache pattern as UnActivePanel, fed with
        /// Model.QianghuaModel.
        /// </summary>
        UiWingFunctionQianghuaPanel _qianghuaPanel;
        UiWingFunctionQianghuaPanel QianghuaPanel
        {
            get
            {
                if (_qianghuaPanel == null)
                { 
                var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightQH.prefab", m_trsPanelRoot);
                if (obj != null)
                {
                    _qianghuaPanel = obj.GetComponent<UiWingFunctionQianghuaPanel>();
                    if (_qianghuaPanel != null)
                    {
                        _qianghuaPanel.UiLogic = UiLogic;
                        _qianghuaPanel.Init();
                        _qianghuaPanel.Setup(Model.QianghuaModel);
                    }
                }
                }
                return _qianghuaPanel;
            }
        }

        /// <summary>
        /// Lazily created panel for the Lianhua selection, set up with Model.LianhuaModel.
        /// </summary>
        UiWingFunctionLianhuaPanel _lianhuaPanel;
        UiWingFunctionLianhuaPanel LianhuaPanel
        {
            get
            {
                if (_lianhuaPanel == null)
                {
                    var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightXL.prefab", m_trsPanelRoot);
                    if (obj != null)
                    {
                        _lianhuaPanel = obj.GetComponent<UiWingFunctionLianhuaPanel>();
                        if (_lianhuaPanel != null)
                        {
                            _lianhuaPanel.UiLogic = UiLogic;
                            _lianhuaPanel.Init();
                            _lianhuaPanel.Setup(Model.LianhuaModel);
                        }
                    }
                }
                return _lianhuaPanel;
            }
        }


        /// <summary>
        /// Lazily created panel for the Surface selection, set up with Model.SurfaceModel.
        /// </summary>
        UiWingFunctionSurfacePanel _surfacePanel;
        UiWingFunctionSurfacePanel SurfacePanel
        {
            get
            {
                if (_surfacePanel == null)
                {
                    var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightGet.prefab", m_trsPanelRoot);
                    if (obj != null)
                    {
                        _surfacePanel = obj.GetComponent<UiWingFunctionSurfacePanel>();
                        if (_surfacePanel != null)
                        {
                            _surfacePanel.UiLogic = UiLogic;
                            _surfacePanel.Init();
                            _surfacePanel.Setup(Model.SurfaceModel);
                        }
                    }
                }
                return _surfacePanel;
            }
        }

        /// <summary>
        /// Lazily created panel for the Polyspirit selection, set up with Model.PolyspiritModel.
        /// </summary>
        UiWingFunctionPolyspiritPanel _polyspiritPanel;
        UiWingFunctionPolyspiritPanel PolyspiritPanel
        {
            get
            {
                if (_polyspiritPanel == null)
                {
                    var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightRightGather.prefab", m_trsPanelRoot);
                    if (obj != null)
                    {
                        _polyspiritPanel = obj.GetComponent<UiWingFunctionPolyspiritPanel>();
                        if (_polyspiritPanel != null)
                        {
                            _polyspiritPanel.UiLogic = UiLogic;
                            _polyspiritPanel.Init();
                            _polyspiritPanel.Setup(Model.PolyspiritModel);
                        }
                    }
                }
                return _polyspiritPanel;
            }
        }

        /// <summary>
        /// Lazily created panel for the SoulFeather selection, set up with Model.SoulFeatherModel.
        /// SetWindowDepth forwards depth to it once it exists.
        /// </summary>
        UiWingHunYuPanel _hunYuPanelPanel;
        UiWingHunYuPanel HunYuPanel
        {
            get
            {
                if (_hunYuPanelPanel == null)
                {
                    var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightALLQH.prefab", m_trsPanelRoot);
                    if (obj != null)
                    {
                        _hunYuPanelPanel = obj.GetComponent<UiWingHunYuPanel>();
                        if (_hunYuPanelPanel != null)
                        {
                            _hunYuPanelPanel.UiLogic = UiLogic;
                            _hunYuPanelPanel.Init();
                            _hunYuPanelPanel.Setup(Model.SoulFeatherModel);
                        }
                    }
                }
                return _hunYuPanelPanel;
            }
        }

        /// <summary>
        /// Lazily created panel for the soulfeatherpartselect selection, set up with
        /// Model.SoulFeatherPartModel. Like HunYuPanel, it also receives forwarded window depth.
        /// </summary>
        UiWingHunYuPartSelectPanel _hunYuPartSelectPanel;
        UiWingHunYuPartSelectPanel HunYuPartSelectPanel
        {
            get
            {
                if (_hunYuPartSelectPanel == null)
                {
                    var obj = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightSZ.prefab", m_trsPanelRoot);
                    if (obj != null)
                    {
                        _hunYuPartSelectPanel = obj.GetComponent<UiWingHunYuPartSelectPanel>();
                        if (_hunYuPartSelectPanel != null)
                        {
                            _hunYuPartSelectPanel.UiLogic = UiLogic;
                            _hunYuPartSelectPanel.Init();
                            _hunYuPartSelectPanel.Setup(Model.SoulFeatherPartModel);
                        }
                    }
                }
                return _hunYuPartSelectPanel;
            }
        }

        #endregion




        /// <summary>
        /// Panel currently shown; _SetupPanel compares against it to skip redundant switches, and
        /// it is cleared on unsetup so the next setup always activates a panel.
        /// </summary>
        private NGUIPanelBase _curPanel;

        /// <summary>
        /// Runs the base initialisation first, then hooks the two toggles. Either toggle may be
        /// left unassigned in the inspector, and its hook is then skipped.
        /// </summary>
        public override void Init()
        {

            base.Init();
            if (m_toggleQiang != null)
            {
                ToolsForUI.AddClickEvent(m_toggleQiang, OnClickQiang);
            }
            if (m_toggleLianhua != null)
            {
                ToolsForUI.AddClickEvent(m_toggleLianhua, OnClickLian);
            }
        }

        /// <summary>
        /// Only forwards the request to the wing logic; the visible panel changes solely when
        /// _SetupPanel next reads Model.CurFunctionSelect.
        /// </summary>
        void OnClickLian(GameObject go)
        {
            (UiLogic as UiWingLogic).ChangeFunctionType(UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Lianhua);
        }

        /// <summary>
        /// Mirror of OnClickLian for the Qianghua selection.
        /// </summary>
        void OnClickQiang(GameObject go)
        {
            (UiLogic as UiWingLogic).ChangeFunctionType(UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Qianghua);

        }



        /// <summary>
        /// Shows the panel matching the freshly set model. Because the sub-panel getters read
        /// Model, panels can only be created from here onward.
        /// </summary>
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            _SetupPanel();


        }

        /// <summary>
        /// Tears down only the panels that were actually created, in a fixed order: Release on the
        /// panel, then removal of its game object through UiLogic, then clearing the cache so a
        /// later setup loads a fresh instance bound to the new model.
        /// </summary>
        protected override void AfterModelUnsetup()
        {
            base.AfterModelUnsetup();
            if (_unActivePanel != null)
            {
                _unActivePanel.Release();
                UiLogic.RemovePanel(_unActivePanel.gameObject);
                _unActivePanel = null;
            }

            if (_qianghuaPanel != null)
            {
                _qianghuaPanel.Release();
                UiLogic.RemovePanel(_qianghuaPanel.gameObject);
                _qianghuaPanel = null;
            }

            if (_lianhuaPanel != null)
            {
                _lianhuaPanel.Release();
                UiLogic.RemovePanel(_lianhuaPanel.gameObject);
                _lianhuaPanel = null;
            }

            if (_surfacePanel != null)
            {
                _surfacePanel.Release();
                UiLogic.RemovePanel(_surfacePanel.gameObject);
                _surfacePanel = null;
            }

            if (_polyspiritPanel != null)
            {
                _polyspiritPanel.Release();
                UiLogic.RemovePanel(_polyspiritPanel.gameObject);
                _polyspiritPanel = null;
            }

            if (_hunYuPanelPanel != null)
            {
                _hunYuPanelPanel.Release();
                UiLogic.RemovePanel(_hunYuPanelPanel.gameObject);
                _hunYuPanelPanel = null;
            }
            if (_hunYuPartSelectPanel != null)
            {
                _hunYuPartSelectPanel.Release();
                UiLogic.RemovePanel(_hunYuPartSelectPanel.gameObject);
                _hunYuPartSelectPanel = null;
            }

            // Without this reset, _curPanel would still reference a removed object after the
            // caches are cleared.
            _curPanel = null;
        }

        /// <summary>
        /// Any update re-runs the selection check; if the selection has not changed, _SetupPanel
        /// does nothing.
        /// </summary>
        protected override void OnUpdate(params object[] pars)
        {
            _SetupPanel();
        }

        /// <summary>
        /// Each case follows the same steps: skip if the target panel is already current, otherwise
        /// hide the old panel, record and show the new one, set the shared backing's visibility and
        /// replay the tween. Example: going from Qianghua to Surface hides QianghuaPanel, creates
        /// SurfacePanel if needed, hides m_objQiangLianRoot and restarts the animation. Repeating
        /// Surface afterwards changes nothing and does not replay the tween.
        /// </summary>
        void _SetupPanel()
        {
            switch (Model.CurFunctionSelect)
            {
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.UnActive:
                    {
                        // Reading UnActivePanel in this comparison is what triggers the first-time
                        // prefab load; later reads in this block return the cached instance.
                        if (_curPanel != UnActivePanel)
                        {
                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = UnActivePanel;
                            UnActivePanel.SetActive(true);
                            if (m_objQiangLianRoot != null)
                            {
                                m_objQiangLianRoot.SetActive(false);
                            }
                            PlayTween();
                        }
                    }
                    break;
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Qianghua:
                    {
                        if (_curPanel != QianghuaPanel)
                        {
                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = QianghuaPanel;
                            QianghuaPanel.SetActive(true);
                            // Only the Qianghua and Lianhua cases show the shared backing and set
                            // their toggle, which keeps the toggle pair matching a selection made
                            // elsewhere.
                            if (m_objQiangLianRoot!= null)
                            {
                                m_objQiangLianRoot.SetActive(true);

                            }
                            if (m_toggleQiang != null)
                            {
                                m_toggleQiang.Set(true);
                            }
                            PlayTween();
                        }
                    }
                    break;
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Lianhua:
                    {
                        if (_curPanel != LianhuaPanel)
                        {

                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = LianhuaPanel;
                            LianhuaPanel.SetActive(true);
                            if (m_objQiangLianRoot != null)
                            {
                                m_objQiangLianRoot.SetActive(true);
                            }
                            if (m_toggleLianhua != null)
                            {
                                m_toggleLianhua.Set(true);
                            }
                            PlayTween();
                        }
                    }
                    break;
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Surface:
                    {
                        if (_curPanel != SurfacePanel)
                        {
                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = SurfacePanel;
                            SurfacePanel.SetActive(true);
                            if (m_objQiangLianRoot != null)
                            {
                                m_objQiangLianRoot.SetActive(false);
                            }
                            PlayTween();
                        }
                    }
                    break;
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.Polyspirit:
                    {
                        if (_curPanel != PolyspiritPanel)
                        {
                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = PolyspiritPanel;
                            PolyspiritPanel.SetActive(true);
                            if (m_objQiangLianRoot != null)
                            {
                                m_objQiangLianRoot.SetActive(false);
                            }
                            PlayTween();
                        }
                    }
                    break;
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.SoulFeather:
                    {

                        if (_curPanel != HunYuPanel)
                        {
                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = HunYuPanel;

                            HunYuPanel.SetActive(true);
                            if (m_objQiangLianRoot != null)
                            {
                                m_objQiangLianRoot.SetActive(false);
                            }
                            PlayTween();
                        }
                    }
                    break;
                case UiWingLogic.WingFunctionModel.E_WingFunctionSelect.soulfeatherpartselect:
                    {
                        if (_curPanel != HunYuPartSelectPanel)
                        {
                            if (_curPanel != null)
                            {
                                _curPanel.SetActive(false);
                            }
                            _curPanel = HunYuPartSelectPanel;

                            HunYuPartSelectPanel.SetActive(true);
                            if (m_objQiangLianRoot != null)
                            {
                                m_objQiangLianRoot.SetActive(false);
                            }
                            PlayTween();
                        }
                    }
                    break;
                // An unlisted selection leaves the current panel and backing exactly as they were.
                default:
                    break;
            }

        }

        /// <summary>
        /// Resetting before playing forward makes the animation start from its beginning even if a
        /// previous switch left it partway or finished.
        /// </summary>
        private void PlayTween()
        {
            if (m_uiTween != null)
            {
                m_uiTween.ResetToBeginning();
                m_uiTween.PlayForward();
            }

        }

        /// <summary>
        /// Besides the base depth, the new depth is passed only to the two soul-feather panels, and
        /// only if they already exist. A panel created after this call does not receive the depth
        /// until SetWindowDepth runs again.
        /// </summary>
        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            if (_hunYuPanelPanel != null)
            {
                _hunYuPanelPanel.SetWindowDepth(nDepth);
            }
            if (_hunYuPartSelectPanel!= null)
            {
                _hunYuPartSelectPanel.SetWindowDepth(nDepth);
            }
        }
    }
}
