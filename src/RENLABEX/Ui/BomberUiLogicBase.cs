/*
 * Base class for the logic side of a UI window. It tracks which resources the window needs, loads
 * them when the window opens, spawns the window prefab from the UI pool once every load is done,
 * and releases everything again on close. Open marks the window as waiting and hands it to
 * UILogicManager; DoOpen then parses parameters, adds the two shared background panels and starts
 * each load. HandleUIResourceOK and CheckAllNeedResInfoFinish collect the results, OnUiLoaded
 * binds the BomberUIDesignerBase component, and the open finishes one frame later. Visibility is a
 * flag plus a lock counter, and a hidden window is moved far back on z rather than disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using RENLABEX.Engine;
using PathologicalGames;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{

    public abstract class BomberUiLogicBase
    {
        /// <summary>
        /// Path of the backdrop panel. DoOpen adds it as an EPanel need for every window, and
        /// ShowBlurBackGround with bShowBlack set, as well as GetBlurBackGround, spawn it under a
        /// given parent.
        /// </summary>
        private const string strBlurBackgroundPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBlackBGWindow/ui_CommonBlackBGWindow.prefab";
        /// <summary>
        /// Second panel, also added by DoOpen for every window; ShowBlurBackGround(Transform, bool)
        /// spawns it and RemoveSetBlurBackGround returns it to the pool.
        /// </summary>
        private const string strSetBlurBackGroundPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LensBlurWindow/ui_LensBlurWindow.prefab";

        /// <summary>
        /// Non-UI needs whose load came back null. They leave m_ltNeedResources only when
        /// CheckAllNeedResInfoFinish finds every other load done and an EUi entry present.
        /// </summary>
        List<UiResourcesInfo> m_ltTempNeedDelete = new List<UiResourcesInfo>();

        /// <summary>
        /// Resources the window needs, one entry per path, since AddNeedResources ignores a path
        /// already listed. DoOpen loads each entry that has no object yet; Close releases every
        /// path and empties the list, so entries added before one open are gone after Close.
        /// </summary>
        protected List<UiResourcesInfo> m_ltNeedResources = new List<UiResourcesInfo>();
        /// <summary>
        /// Effect instances spawned by PlayEffect; Close returns each one to the UI pool.
        /// </summary>
        List<Transform> m_ltLoadedEffectTransform = new List<Transform>();

        /// <summary>
        /// Filled by Add3DMoudel. OnChangeRefreshVisible refreshes each record's model whenever
        /// visibility is re-evaluated, and Close clears the list.
        /// </summary>
        List<CUI3DModelAttachmentData> m_lt3DModelAttachmentData = new List<CUI3DModelAttachmentData>();

        /// <summary>
        /// Set through SetParentLogic and reset to null by Close.
        /// </summary>
        public BomberUiLogicBase ParentLogic { get { return m_parentLogic; } }

        /// <summary>
        /// Position in the manager's open order. DoOpen takes it from UILogicManager, Close resets
        /// it to -1, and ShowLogicAsChild copies it onto the child.
        /// </summary>
        public int UiLogicIndex { get => m_nUiLogicIndex; set => m_nUiLogicIndex = value; }

        private bool m_bUseAutoScreenComponent = true;
        public Vector3 ShowPosition
        {
            get
            {
                return m_v3ShowPosition;
            }
        }
        /// <summary>
        /// Takes the designer's current local position as the shown position. A z of exactly -9999
        /// is the hidden offset OnChangeRefreshVisible applies to a window shown at z 0, so z is
        /// reset to 0 first; for example (10, 20, -9999) is moved to (10, 20, 0) and that is
        /// cached. Does nothing while no designer is bound.
        /// </summary>
        public void SetCacheShowPosition()
        {
            if (m_iDesigner != null)
            {
                if (m_iDesigner.transform.localPosition.z == -9999f)
                {
                    m_iDesigner.transform.localPosition = new Vector3(m_iDesigner.transform.localPosition.x, m_iDesigner.transform.localPosition.y, 0);
                }
                m_v3ShowPosition = m_iDesigner.transform.localPosition;
            }
        }

        /// <summary>
        /// Last position OnChangeRefreshVisible or Close gave the designer; zero until then.
        /// </summary>
        public Vector3 CurPosition
        {
            get
            {
                return m_v3CurPosition;
            }
        }
        #region 属性
        /// <summary>
        /// Designer component of the spawned UI prefab. It stays null until OnUiLoaded binds it and
        /// is released and nulled by Close, which is why most members check it first.
        /// </summary>
        protected BomberUIDesignerBase m_iDesigner;
        protected GameObject m_objUi;
        /// <summary>
        /// Visibility wish set by SetVisible and reset to true by DoOpen. IsVisible also needs
        /// UnVisibleLock at or below zero, and IsRealVisible also asks the manager.
        /// </summary>
        protected bool vm = true;
        /// <summary>
        /// Owner key of the one-frame timer OnUiLoaded starts; Close stops all timers under this
        /// key, so a pending open-finish step is dropped.
        /// </summary>
        private object m_aTimerDesignerLoadFinish = new object();
        /// <summary>
        /// Type of the main entry OnUiLoaded picked (EUi, E3DUi or EEasyTouch); passed to
        /// BomberUiManager.Show.
        /// </summary>
        private TUiResourceType m_eUiType;
        /// <summary>
        /// Sentinel for "no show position yet"; OnChangeRefreshVisible compares m_v3ShowPosition
        /// with it before capturing the designer's position.
        /// </summary>
        private Vector3 m_v3Invalid = new Vector3(-9999, -9999, -9999);
        /// <summary>
        /// Captured once. Close leaves it set, so on a later open the new designer is placed at
        /// this same position instead of capturing its own.
        /// </summary>
        private Vector3 m_v3ShowPosition = new Vector3(-9999, -9999, -9999);
        private Vector3 m_v3CurPosition = Vector3.zero;
       private int m_nUiLogicIndex = -1;
        public   bool WindowVisible { get { return vm; } }

        /// <summary>
        /// True from DoOpen until Close; load callbacks check it and ignore results that arrive
        /// after close.
        /// </summary>
        private bool m_bShowing = false;

        public bool IsShowing { get { return m_bShowing; } }

        /// <summary>
        /// True between Open and either DoOpen or Close; together with m_bShowing it turns a second
        /// Open into a no-op.
        /// </summary>
        private bool _BeforeOpen = false;


        /// <summary>
        /// 是否等待打开，这时可能资源还未ok
        /// </summary>
        public bool IsWaitOpen { get { return _BeforeOpen; } }

        public TUiResourceType UiType { get { return m_eUiType; } }

        private int m_nWindowDepth = 0;
        /// <summary>
        /// The setter always stores the value but forwards it only when a designer is bound;
        /// nothing in this class forwards a value that was set before loading finished.
        /// </summary>
        public int WindowDepth
        {
            get
            {
                return m_nWindowDepth;
            }
            set
            {
                m_nWindowDepth = value;
                if (m_iDesigner != null)
                {
                    m_iDesigner.SetWindowDepth(m_nWindowDepth);
                }
            }
        }

        /// <summary>
        /// Null until the designer is bound, and again after Close.
        /// </summary>
        public GameObject[] GetLights()
        {
            if (m_iDesigner != null)
            {
                return m_iDesigner.GetLightGameObjects();
            }

            return null;
        }

        // 是否使用3d模型
        private bool m_bHave3DModel = false;
        /// <summary>
        /// Reset to false by Close.
        /// </summary>
        public bool IsHave3DModel
        {
            get
            {
                return m_bHave3DModel;
            }
            set
            {
                m_bHave3DModel = value;
                
            }
        }
        public bool IsUseAutoScreenComponent { get { return m_bUseAutoScreenComponent; } set { m_bUseAutoScreenComponent = value; } }
        #endregion
        #region 子类使用

        //这个方法用于设定UI界面的层次，必须按照需求开发设定正确层次
        public virtual BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            // Default level is PopUI. DoOpen requests loads for any other level as main-UI loads,
            // and OnChangeRefreshVisible leaves a TheLowestEffect window in place even when
            // hidden.
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        //当点击Esc会调用，如果不共返回true，返回false不处理按键
        public virtual bool BackCanCloseUI()
        {
            // Default lets the back key close the window; an override returning false makes the
            // key ignored.
            return true;
        }
        ////当点击Esc后UIManager会调用该方法
        public virtual void DoBackLogic()
        {
            // Default back action is a plain Close, with all of its teardown.
            this.Close();
        }

        /// <summary>
        /// UI_Null unless overridden; the value goes into the Bind record and into the UI_Close
        /// message.
        /// </summary>
        public virtual E_UIForType UIType() { return E_UIForType.UI_Null; }
        public virtual bool FullScene()
        {
            return false;
        }
        public virtual bool FullScreenHideCamera()
        {
            return false;
        }
        /// <summary>
        /// -1 means the group mask is not cached yet.
        /// </summary>
        private int m_nGroup = -1;
        /// <summary>
        /// Computes the mask once through GetUIGroup and caches it; ResetGroup drops the cache so
        /// the next call recomputes. A mask that equals -1 is recomputed on every call.
        /// </summary>
        public int UiGroup()
        {
            if (m_nGroup == -1)
            {
                m_nGroup = GetUIGroup();
            }
            return m_nGroup;
        }
        protected void ResetGroup()
        {
            m_nGroup = -1;
        }
        /// <summary>
        /// Default mask holds only the Default bit: 1 &lt;&lt; 1 = 2. Overrides can OR in other
        /// E_UIGroup bits, for example adding Guide (1 &lt;&lt; 2 = 4) gives 6.
        /// </summary>
        public virtual int GetUIGroup()
        {
            int nRtn = 0;
            return (1 << (int)E_UIGroup.Default) | nRtn;
        }
        /// <summary>
        /// Count of hide requests; while it is above zero IsVisible is false. DoOpen resets it to 0
        /// and OpenSecndViewWindow adds one.
        /// </summary>
        public int UnVisibleLock { get; set; }
        //是否在遮罩收缩消失后再弹出来
        public virtual bool AutoPop() { return false; }
        //启动参数


        private object[] m_aryParas;
        public object[] Paras { get { return m_aryParas; } }
        /// <summary>
        /// Close clears the parameters through ClearParas; this puts the array back afterwards so a
        /// later open can read it again. Paras3 is still cleared.
        /// </summary>
        public void CloseAndBackupParas()
        {
            object[] tmp = m_aryParas;
            Close();
            m_aryParas = tmp;
        }

        /// <summary>
        /// Free string slot; ClearParas, and so Close, resets it to null.
        /// </summary>
        private string m_Paras3;
        //只是用来存储一个string的值（为UI提供一个可以存储动作信息的地方）
        public string Paras3
        {
            set
            {
                this.m_Paras3 = value;
            }
            get
            {
                return this.m_Paras3;
            }
        }
        /// <summary>
        /// 设置参数Paras3
        /// </summary>
        /// <param name="valueParas3"></param>
        public void SetParas3(string valueParas3)
        {
            this.Paras3 = valueParas3;
        }
        /// <summary>
        /// Copies the values into a new array, so later writes to the array passed in don't reach
        /// the stored parameters. A call with no arguments leaves an empty array, which DoOpen
        /// reads as 0 and 0.
        /// </summary>
        public void SetupParas(params object[] nParas)
        {
            m_aryParas = new object[nParas.Length];
            for (int i = 0; i < nParas.Length; ++i)
            {
                m_aryParas[i] = nParas[i];
            }
        }
        public void ClearParas()
        {
            // Called by Close, so both parameter slots are empty after a window closes unless
            // CloseAndBackupParas restores the array.
            m_aryParas = null;
            this.m_Paras3 = null;
        }
        //分析参数
        public virtual void AnalyseParas(int nPara1, int nPara2) { }


        /// <summary>
        /// Created in DoOpen from UIType and the current id, and sent with the UI_Open and
        /// UI_OpenFinish messages.
        /// </summary>
        BindUI _bind;
        public BindUI Bind { get { return _bind; } }
        #endregion

        #region 公共方法

        //打开UI
        public void DoOpen()
        {
            // Runs the real open after Open has queued the window. Parameters are parsed and the
            // window is marked as showing before any load starts, because HandleUIResourceOK
            // ignores results while IsShowing is false.
            vm = true;
            UnVisibleLock = 0;
            int nPara1 = 0;
            int nPara2 = 0;
            // Only int parameters count: Paras {5, "x"} gives nPara1 5 and nPara2 0, and a null or
            // shorter array leaves 0.
            if (Paras != null)
            {
                if (Paras.Length >= 1 && Paras[0] is int)
                {
                    nPara1 = (int)Paras[0];
                }

                if (Paras.Length >= 2 && Paras[1] is int)
                {
                    nPara2 = (int)Paras[1];
                }
            }
            AnalyseParas(nPara1, nPara2);

            _BeforeOpen = false;
            m_bShowing = true;
            m_nUiLogicIndex = UILogicManager.Instance.UiLogicNowShowIndLay;
      
            // The manager's count of 3D-model windows, cast directly to a camera attach mode;
            // RefreshWindowCameraAttach recomputes it later.
            AttactCameraType = (BomberUiManager.E_AttactCamera)UILogicManager.Instance.GetHave3DModleLogicCount(this);

            // Both background panels are needed by every window; AddNeedResources skips them if
            // they are already listed.
            AddNeedResources(strBlurBackgroundPathUi, BomberUiLogicBase.TUiResourceType.EPanel);
            AddNeedResources(strSetBlurBackGroundPathUi, BomberUiLogicBase.TUiResourceType.EPanel);//控制大厅摄像头的背景

            // Subscribed only when the world exists; Close unsubscribes under the same check.
            if (CGameMaster.Instance != null
                && CGameMaster.Instance.MoudlePlay != null
                && CGameMaster.Instance.MoudlePlay.World != null)
            {
                CGameMaster.Instance.MoudlePlay.World.EventSelfEnterScene += this.OnSelfEnterScene;
            }

            // _id is whatever SetID stored before this call; Close resets it to 0.
            _bind = new BindUI(this.UIType(), _id);

            MessageDispatcher.Instance.DispatchMessage(E_DISPATCHMSG.UI_Open, _bind, 0f, 0);
            // Any level other than PopUI is passed to the loader as a main-UI load.
            bool bIsMainUi = (UIWindowLevel() == E_UIWindow_Level.E_UIWindow_Level_PopUI) ?  false : true;
            for (int i = 0; i < m_ltNeedResources.Count; i++)
            {
                // Entries that already hold an object are not requested again; bNeedLoad marks the
                // ones CheckAllNeedResInfoFinish must wait for.
                if (null == m_ltNeedResources[i].ResObj)
                {
                    m_ltNeedResources[i].bNeedLoad = true;
                    ResourceManager.Instance.LoadResource(m_ltNeedResources[i].strResourcePath, ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease, HandleUIResourceOK, null, bIsMainUi, ResourceManager.E_LoadPRI.UI, m_ltNeedResources[i].bIsFromResources);
                }

            }
        }

        /// <summary>
        /// Does nothing while showing or already queued; otherwise marks the window as waiting and
        /// queues it with UILogicManager.
        /// </summary>
        public virtual void Open()
        {
            if (m_bShowing || _BeforeOpen)
                return;
            _BeforeOpen = true;
            UILogicManager.Instance.AddUI(this);
        }

        /// <summary>
        /// Same guard as Open; _uiInsertLogic and _after are passed on to the manager's AddUI.
        /// </summary>
        public virtual void Open(BomberUiLogicBase _uiInsertLogic ,bool _after=false)
        {
            if (m_bShowing || _BeforeOpen)
                return;
            _BeforeOpen = true;
            UILogicManager.Instance.AddUI(this, _uiInsertLogic, _after);
        }

        //关闭UI
        public virtual void Close()
        {
            // A window that never reached DoOpen only leaves the manager's queue. A showing window
            // tears down in order: unsubscribe, clear parameters and flags, stop the pending
            // open-finish timer, restore and release the designer, return the prefab and effects
            // to the pool, release needed and cached resources, then send UI_Close and raise
            // EventClose.
            if (m_bShowing == false)
            {
                if (_BeforeOpen)
                {
                    UILogicManager.Instance.RemoveUI(this);
                }
                _BeforeOpen = false;
                return;
            }
            // Resets the id, so a later open carries a nonzero id only if SetID is called again.
            _id = 0;
            if (CGameMaster.Instance != null
               && CGameMaster.Instance.MoudlePlay != null
               && CGameMaster.Instance.MoudlePlay.World != null)
            {
                CGameMaster.Instance.MoudlePlay.World.EventSelfEnterScene -= this.OnSelfEnterScene;
            }

            ClearParas();
            m_bShowing = false;
            _BeforeOpen = false;
            UILogicManager.Instance.RemoveUI(this);
            m_nUiLogicIndex = -1;
            TimeCallBack.StopAllSelf(m_aTimerDesignerLoadFinish);
            if (IsHave3DModel)
            {
                IsHave3DModel = false;
            }
            // The designer goes back to its shown position before release, so a pooled instance is
            // not left at the hidden z offset.
            if (m_iDesigner != null)
            {
                m_iDesigner.transform.localPosition = m_v3ShowPosition;
                m_v3CurPosition = m_v3ShowPosition;
                m_iDesigner.Release();
                m_iDesigner = null;
            }
            if (m_objUi != null)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_objUi.transform);
            }

            // Releases each path still listed, then empties the list.
            for (int i = 0; i < m_ltNeedResources.Count; ++i)
            {
                ResourceManager.Instance.ReleaseResource(m_ltNeedResources[i].strResourcePath);
            }

            m_ltNeedResources.Clear();
            m_objUi = null;


            for (int i = 0; i < m_ltLoadedEffectTransform.Count; ++i)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, m_ltLoadedEffectTransform[i]);
            }
            m_ltLoadedEffectTransform.Clear();

            ClearAsset();

            m_lt3DModelAttachmentData.Clear();

            MessageDispatcher.Instance.DispatchMessage(E_DISPATCHMSG.UI_Close, (int)UIType(), 0f, 0);
            m_parentLogic = null;
            // Raised last, after all release work, so handlers see a fully closed window.
            if (this.EventClose != null)
            {
                this.EventClose();
            }

        }

        /// <summary>
        /// Called one frame after the designer is bound, from the OnUiLoaded timer. Refreshes
        /// visibility and attaches a guide item that was set before the designer existed.
        /// </summary>
        public virtual void DesignerLoadFinish()
        {
            this.RefreshVisible();
            if (_guideItem != null)
            {
                this._AttachGuide(_guideItem);
            }
        }

        public virtual void Update(float fDeltaTime)
        {
        }

        public virtual void ReconnectRefresh()
        {
            if (m_iDesigner != null)
            {
                m_iDesigner.ReconnectRefresh();
            }
        }



        /// <summary>
        /// Only records the data; the model is refreshed on each visibility refresh and the list is
        /// cleared by Close.
        /// </summary>
        public void Add3DMoudel(CUI3DModelAttachmentData a3DModelAttachData)
        {
            m_lt3DModelAttachmentData.Add(a3DModelAttachData);
        }

        public void RefreshWindowZ()
        {
            if (m_iDesigner != null)
            {
                m_iDesigner.RefreshWindowZ();
            }
        }

        /// <summary>
        /// Recomputes the camera attach mode; only when it changed and a designer is bound does it
        /// show the designer again under the new mode and resize it to the screen.
        /// </summary>
        public void RefreshWindowCameraAttach()
        {
            BomberUiManager.E_AttactCamera AttactCamera3D = (BomberUiManager.E_AttactCamera)UILogicManager.Instance.GetHave3DModleLogicCount(this);
            if (m_iDesigner != null && AttactCameraType != AttactCamera3D)
            {
                AttactCameraType = AttactCamera3D;
                BomberUiManager.Instance.Show((m_iDesigner).gameObject, UiType, AttactCameraType);
                m_iDesigner.SetAutoScreenSize();
            }
        }

        //增加面板接口
        public GameObject AddPanelWithPath(string strPanelPath, Transform transParent)
        {
            // Spawns a pooled copy of a panel that is listed as an EPanel need and already loaded;
            // any other path logs an error and returns null. The panel component, if there is one,
            // gets this logic and Init.
            for (int i = 0; i < m_ltNeedResources.Count; i++)
            {
                if ((strPanelPath == m_ltNeedResources[i].strResourcePath)
                   && (m_ltNeedResources[i].eType == TUiResourceType.EPanel)
                   && null != m_ltNeedResources[i].ResObj)
                {
                    // Spawns at the loaded prefab's own position. The callback moves the panel
                    // onto the parent's layer when it differs from it, otherwise onto the
                    // designer's layer, then sets local z to 0 under the parent.
                    Transform tfPanel = ResourceManager.Instance.GetPooled(m_ltNeedResources[i].strResourcePath, ResourceManager.E_ResourceTag.UI, ((GameObject)(m_ltNeedResources[i].ResObj)).transform.position, Quaternion.identity, transParent, (Transform trsSpwan) =>
                    {

                        if (transParent != null && trsSpwan.gameObject.layer != transParent.gameObject.layer)
                        {
                            CEngineTools.ChangeLayer(trsSpwan, transParent.gameObject.layer);
                        }
                        else if (trsSpwan.gameObject.layer != m_iDesigner.gameObject.layer)
                        {
                            CEngineTools.ChangeLayer(trsSpwan, m_iDesigner.gameObject.layer);
                        }

                        trsSpwan.parent = transParent;
                        Vector3 v3Position = trsSpwan.localPosition;
                        v3Position.z = 0f;
                        trsSpwan.localPosition = v3Position;

                    });

                    if (tfPanel != null)
                    {
                        BomberUiPanel panelComponent = tfPanel.GetComponent<BomberUiPanel>();


                        if (panelComponent != null)
                        {
                            panelComponent.UiLogic = this;

                        }
                        if (panelComponent)
                        {
                            panelComponent.Init();
                        }

                        return tfPanel.gameObject;
                    }
                }
            }

            BLog.E(this, "load panel fail with PanelPath:" + strPanelPath);
            return null;
        }

         //增加图片接口
        public Texture AddTextureWithPath(string strTexturPath)
        {
            // Returns the loaded texture for a path listed as an ETexture need; unlisted or
            // still-loading paths log an error and return null.
            for (int i = 0; i < m_ltNeedResources.Count; i++)
            {
                if ((strTexturPath == m_ltNeedResources[i].strResourcePath)
                   && (m_ltNeedResources[i].eType == TUiResourceType.ETexture)
                   && null != m_ltNeedResources[i].ResObj)
                {
                    Texture ttTextTure = (Texture)m_ltNeedResources[i].ResObj;
                    if (ttTextTure != null)
                    {
                        return ttTextTure;
                    }
                }
            }
            BLog.E(this, "load panel fail with TexturePath:" + strTexturPath);
            return null;
        }
		

        public delegate void DelegateAssetLoaded(string strPath, Object obj);

        private DelegateAssetLoaded EventAssetLoaded;

        /// <summary>
        /// Objects loaded through GetAsset, by path; Close releases each path and clears the map.
        /// </summary>
        Dictionary<string, Object> m_dictAssets = new Dictionary<string, Object>();
        /// <summary>
        /// Callbacks waiting on a path whose load is in flight. The first request for a path starts
        /// the load, and later ones are chained onto the same delegate.
        /// </summary>
        Dictionary<string, DelegateAssetLoaded> m_dictAssetLoadTask = new Dictionary<string, DelegateAssetLoaded>();

        // 获取衣服的具体接口，需要的就调用下
        public void GetAsset(string strPath, DelegateAssetLoaded dl)
        {
            // Three cases: a cached path calls dl at once, a path already loading adds dl to its
            // waiting chain, and a new path stores dl and starts one load. For example, two
            // effects with the same prefab path requested before it loads cause a single load, and
            // both callbacks fire from OnAssetLoaded. A path cached with a null object never calls
            // dl.
            if (m_dictAssets.ContainsKey(strPath))
            {
                Object _obj = m_dictAssets[strPath];
                if (_obj != null)
                {
                    if (dl != null)
                    {
                        dl(strPath, _obj);
                    }
                }
            }
            else
            {
                if (m_dictAssetLoadTask.ContainsKey(strPath))
                {
                    m_dictAssetLoadTask[strPath] += dl;
                }
                else
                {
                    m_dictAssetLoadTask[strPath] = dl;
                    ResourceManager.Instance.LoadResource(strPath, ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease, OnAssetLoaded, null);
                }
            }
        }

        //衣服的回调，直接调用即可
        private void OnAssetLoaded(string strPath, Object obj)
        {
            // A load that finishes after Close is released at once and its waiters are not called.
            // Otherwise the object is cached, even if null, then the waiting chain runs once and
            // is removed so later requests hit the cache.
            if (false == IsShowing)
            {
                ResourceManager.Instance.ReleaseResource(strPath);
            }
            else
            {
                m_dictAssets[strPath] = obj;

                if (m_dictAssetLoadTask.ContainsKey(strPath))
                {
                    //调设置其他级别的衣服接口，这个父类已经帮大家实现
                    if (m_dictAssetLoadTask[strPath] != null)
                    {
                        m_dictAssetLoadTask[strPath](strPath, obj);
                    }
                    m_dictAssetLoadTask.Remove(strPath);
                }
            }
        }
        /// <summary>
        /// Releases one reference per cached path, then forgets both the cache and any pending
        /// waiters.
        /// </summary>
        private void ClearAsset()
        {
            Dictionary<string, Object>.Enumerator itr = m_dictAssets.GetEnumerator();
            while (itr.MoveNext())
            {
                ResourceManager.Instance.ReleaseResource(itr.Current.Key);
            }
            m_dictAssets.Clear();
            m_dictAssetLoadTask.Clear();
        }

        /// <summary>
        /// Puts a 3D sprite model under a point of this window, through BomberUiManager.
        /// </summary>
        public void Attach3DSpriteModel(CSpriteModel aModel, Transform _ParentTs, bool bBind = false)
        {
            BomberUiManager.Instance.Attach3DSpriteModel(this, aModel, _ParentTs, bBind);
        }

        //增加面板接口
        public GameObject AddPanelWithPathAndLoacalData(string strPanelPath, Transform transParent)
        {
            // Like AddPanelWithPath, but the spawn keeps the prefab's own local position, scale
            // and rotation under the parent instead of forcing z to 0; the background panels use
            // this version.
            for (int i = 0; i < m_ltNeedResources.Count; i++)
            {
                if ((strPanelPath == m_ltNeedResources[i].strResourcePath)
                   && (m_ltNeedResources[i].eType == TUiResourceType.EPanel)
                   && null != m_ltNeedResources[i].ResObj)
                {
                    Transform aTrans = ((GameObject)(m_ltNeedResources[i].ResObj)).transform;
                    Transform tfPanel = ResourceManager.Instance.GetPooled(strPanelPath, ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.identity, transParent, (Transform trsSpawn) =>
                     {

                         if (transParent != null && trsSpawn.gameObject.layer != transParent.gameObject.layer)
                         {
                             CEngineTools.ChangeLayer(trsSpawn, transParent.gameObject.layer);
                         }
                         else if (trsSpawn.gameObject.layer != m_iDesigner.gameObject.layer)
                         {
                             CEngineTools.ChangeLayer(trsSpawn, m_iDesigner.gameObject.layer);
                         }

                         // Copies the prefab asset's local transform so the panel keeps its
                         // authored layout under the new parent.
                         trsSpawn.localPosition = aTrans.localPosition;
                         trsSpawn.localScale = aTrans.localScale;
                         trsSpawn.localRotation = aTrans.localRotation;

                     });

                    if (tfPanel != null)
                    {
                        BomberUiPanel panelComponent = tfPanel.GetComponent<BomberUiPanel>();


                        if (panelComponent != null)
                        {
                            panelComponent.UiLogic = this;
                            panelComponent.Init();
                        }
                        return tfPanel.gameObject;
                    }
                }
            }
            BLog.E(this, "load panel fail with PanelPath:" + strPanelPath);
            return null;
        }

        //删除面板接口,所有面板必须通过调用该接口去删除
        public void RemovePanel(GameObject go)
        {
            // Panels spawned by AddPanelWithPath or AddPanelWithPathAndLoacalData go back to the
            // UI pool here.
            ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, go.transform);
        }

        /// <summary>
        /// Load callback for DoOpen's requests, ignored once closed. A loaded object is stored on
        /// the matching entry. A null result for the EUi entry closes the window; for any other
        /// entry it stops being waited for and is queued for removal. Then all needs are checked
        /// again.
        /// </summary>
        private void HandleUIResourceOK(string strPath, Object objResource)
        {
            if (false == IsShowing)
            {
                return;
            }


            // Only the first entry with this path is updated; AddNeedResources keeps paths unique.
            for (int i = 0; i < m_ltNeedResources.Count; ++i)
            {
                UiResourcesInfo info = m_ltNeedResources[i];
                if (info.strResourcePath == strPath)
                {
                    if (objResource != null)
                    {
                        info.ResObj = objResource;
                        break;
                    }
                    else
                    {
                        if (info.eType == TUiResourceType.EUi)
                        {
                            this.Close();
                            return;
                        }
                        else
                        {
                            info.bNeedLoad = false;
                            m_ltTempNeedDelete.Add(m_ltNeedResources[i]);
                            break;
                        }

                    }
                }
            }

            CheckAllNeedResInfoFinish();
        }
        /// <summary>
        /// Finishing needs both: no entry with bNeedLoad still lacking an object, and an EUi entry
        /// somewhere in the list. Only then are failed entries dropped and the prefab spawned.
        /// </summary>
        private void CheckAllNeedResInfoFinish()
        {
            bool bAllResourceOk = true;
            UiResourcesInfo infoUi = null;
            for (int i = 0; i < m_ltNeedResources.Count; i++)
            {
                // A failed load has bNeedLoad false and no longer blocks; an entry that was never
                // requested keeps bNeedLoad true by default and does block.
                if (m_ltNeedResources[i].ResObj == null && m_ltNeedResources[i].bNeedLoad == true)
                {
                    bAllResourceOk = false;
                }

                if (m_ltNeedResources[i].eType == TUiResourceType.EUi)
                {
                    infoUi = m_ltNeedResources[i];
                }
            }

            if (bAllResourceOk == true && infoUi != null)
            {
                // Failed entries are dropped only now, so a Close before this point still releases
                // their paths.
                for (int i = 0; i < m_ltTempNeedDelete.Count; ++i)
                {
                    m_ltNeedResources.Remove(m_ltTempNeedDelete[i]);
                }

                if(this.IsShowing)
                {
                    this.OnUiLoaded(true);
                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Adds a need unless the path is already listed, whatever its type. It has to be called
        /// before DoOpen starts loads, since DoOpen only requests entries present at that moment.
        /// </summary>
        protected void AddNeedResources(string strPath, TUiResourceType eType, bool bIsFromResources=false)
        {
            for (int i = 0; i < m_ltNeedResources.Count; ++i)
            {
                if (m_ltNeedResources[i].strResourcePath == strPath)
                {
                    return;
                }
            }
            UiResourcesInfo ui = new UiResourcesInfo();
            ui.strResourcePath = strPath;
            ui.eType = eType;
            ui.bIsFromResources = bIsFromResources;
            m_ltNeedResources.Add(ui);
        }


        /// <summary>
        /// Binds the window once and returns at once if a designer already exists. It picks the
        /// first loaded entry of type EUi, E3DUi or EEasyTouch, spawns it from the pool, binds the
        /// designer, runs InitLogic and SetLogic, and defers the finishing steps by one frame.
        /// </summary>
        private void OnUiLoaded(bool bLoaded)
        {
            if (m_iDesigner != null)
            {
                return;
            }

            System.Predicate<UiResourcesInfo> predicate = delegate (UiResourcesInfo _info)
            {
                return _info.ResObj != null && 
                (
                    _info.eType == TUiResourceType.EUi 
                    || _info.eType == TUiResourceType.E3DUi 
                    || _info.eType == TUiResourceType.EEasyTouch
                );
            };

            UiResourcesInfo info = m_ltNeedResources.Find(predicate);

            if (info == null)
            {
                Debug.LogError("load ui error: " + this.GetType().ToString());
                return;
            }

            m_eUiType = info.eType;

            if (false == m_bShowing)
            {
                return;
            }
            // The spawn callback hands the new object to BomberUiManager with the current type and
            // camera mode.
            Transform tTrans = ResourceManager.Instance.GetPooled(info.strResourcePath, ResourceManager.E_ResourceTag.UI, ((GameObject)(info.ResObj)).transform.position, Quaternion.identity, null, (Transform trsSpwan) =>
            {
                BomberUiManager.Instance.Show(trsSpwan.gameObject, UiType, AttactCameraType);
            });
            m_objUi = tTrans.gameObject;

            m_iDesigner = m_objUi.GetComponent<BomberUIDesignerBase>();

            if (m_iDesigner == null)
            {
                Debug.LogError("cant find designer component: " + info.strResourcePath);
                return;
            }
            // InitLogic runs before the designer receives this logic through SetLogic.
            InitLogic();

            m_iDesigner.SetLogic(this);
            // Runs one frame later and only if the window is still showing: the designer finishes,
            // DesignerLoadFinish and the visibility refresh run, then UI_OpenFinish and
            // EventOpenFinish announce the open.
            TimeCallBack.DelegateHowManyFramesAfterCallBack cb = (object aTarget) =>
            {
                if (this.IsShowing)
                {
                    m_iDesigner.ShowFinished();
                    this.DesignerLoadFinish();
                    OnChangeRefreshVisible();
                    MessageDispatcher.Instance.DispatchMessage(E_DISPATCHMSG.UI_OpenFinish, _bind, 0f, 0);
                    if (this.EventOpenFinish!=null)
                    {
                        this.EventOpenFinish();
                    }
                }
            };
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this.m_aTimerDesignerLoadFinish, 1, cb);
            // A designer flagged for a second view opens a UiSecondViewLogic with this window and
            // the designer's second-view type.
            if (this.m_iDesigner!=null &&  m_iDesigner.m_bShowSecondView)
            {//界面用2级打开，用来显示忽略后置界面的内容
                this.OpenSecndViewWindow();
            }
        }        
        private void OpenSecndViewWindow()
        {
            UiSecondViewLogic  mSecondUiLogic = new UiSecondViewLogic();
            mSecondUiLogic.Open(this, m_iDesigner.m_eSecondViewType, true);
            // Hides this window through the lock counter until something lowers it again; DoOpen
            // resets the counter to 0.
            this.UnVisibleLock++;
        }
        #endregion
        public virtual void InitLogic()
        {
        }
        #region  帮助界面显示UI

        //显示模糊界面
        public void ShowBlurBackGround(Transform _parent, E_BackGroundType eType, bool bShowBlack, bool colorAKey, float colorA)
        {
            // Does nothing unless bShowBlack. Otherwise it replaces any earlier backdrop with a
            // new one under _parent, sets the panel's alpha fields and calls Init again after
            // setting them.
            if (bShowBlack)
            {
                if(m_aBlurObj != null) {
                    CloseBlurBackGround();
                }
                m_aBlurObj = AddPanelWithPathAndLoacalData(strBlurBackgroundPathUi, _parent);

                if (m_aBlurObj != null)
                {
                    BomberUiPanel comp = m_aBlurObj.GetComponent<BomberUiPanel>();
                    if (comp != null)
                    {
                        comp.UiLogic = this;
                        comp.m_setColorA = colorAKey;
                        comp.m_ColorA = colorA;
                        comp.Init();
                    }
                }
            }
        }
        /// <summary>
        /// Always replaces any earlier backdrop and returns the new one, or null if the panel
        /// resource is not loaded.
        /// </summary>
        public GameObject GetBlurBackGround(Transform _parent)
        {
            if (m_aBlurObj != null)
            {
                CloseBlurBackGround();
            }
            m_aBlurObj = AddPanelWithPathAndLoacalData(strBlurBackgroundPathUi, _parent);
            return m_aBlurObj;
        }
        //点击UI之间的移动
        public void ShowBlurBackGround(Transform _parent, bool bIsShow)
        {
            if (bIsShow)
            {
                // Any earlier blur object is returned to the pool first, so a repeated call
                // replaces it.
                RemoveSetBlurBackGround();
                m_aSetBlurObj = AddPanelWithPathAndLoacalData(strSetBlurBackGroundPathUi, _parent);
            }
        }

        //点击UI之间的移动
        public void RemoveSetBlurBackGround()
        {
            // Releases the panel component before returning its object to the pool.
            if (null != m_aSetBlurObj)
            {
                BomberUiPanel comp = m_aSetBlurObj.GetComponent<BomberUiPanel>();
                if (comp != null)
                {
                    comp.Release();
                }

                RemovePanel(m_aSetBlurObj);
                m_aSetBlurObj = null;
            }
        }

        /// <summary>
        /// Unlike RemoveSetBlurBackGround, no panel Release call happens here.
        /// </summary>
        public void CloseBlurBackGround()
        {
            if (null != m_aBlurObj)
            {
                RemovePanel(m_aBlurObj);
                m_aBlurObj = null;
            }
        }
        #endregion
        #region  子Logic

        /// <summary>
        /// Only one child at a time: an existing child is closed first. The child takes this
        /// window's index, and its UI object goes to the designer's SetupAsChild only if it is
        /// already loaded, so a child that is still loading is not set up here.
        /// </summary>
        public void ShowLogicAsChild(BomberUiLogicBase childLogic)
        {
            if (m_childLogic != null)
            {
                m_childLogic.Close();
                m_childLogic = null;
            }

            m_childLogic = childLogic;

            if (m_childLogic != null)
            {
                m_childLogic.UiLogicIndex = this.UiLogicIndex;
                if (m_childLogic.m_objUi != null)
                {
                    m_iDesigner.SetupAsChild(m_childLogic.m_objUi);
                }
            }
        }

        /// <summary>
        /// Drops the reference without closing the child.
        /// </summary>
        public void CleanupChildLogic()
        {
            m_childLogic = null;
        }

        public void CloseChildLogic()
        {
            if (m_childLogic != null)
            {
                m_childLogic.Close();
                CleanupChildLogic();
            }
        }

        public void SetParentLogic(BomberUiLogicBase logic)
        {
            m_parentLogic = logic;
        }
        #endregion

        #region private

        BomberUiLogicBase m_childLogic = null;
        BomberUiLogicBase m_parentLogic = null;
        /// <summary>
        /// Camera mode the designer is shown with; set in DoOpen and changed by
        /// RefreshWindowCameraAttach.
        /// </summary>
        public BomberUiManager.E_AttactCamera AttactCameraType = BomberUiManager.E_AttactCamera.Normal2D;
        private GameObject m_aBlurObj;
        private GameObject m_aSetBlurObj;


        #endregion
        /// <summary>
        /// 设置UI的显示隐藏的标志，不是真的显示隐藏UI
        /// </summary>
        /// <param name="b"> true 显示 false隐藏</param>
        public void SetVisible(bool b)
        {
            vm = b;
            RefreshVisible();
        }

        /// <summary>
        ///  虚函数供重载和刷新UI用
        /// </summary>
        public virtual void RefreshVisible()
        {
           // Overrides that skip the base call also skip the position change, the designer
           // notification and the 3D model refresh.
           OnChangeRefreshVisible();
        }

        public bool IsVisible()
        {
            // Both conditions must hold: vm true with one second-view lock gives false.
            return vm && UnVisibleLock <= 0;
        }
        public bool IsRealVisible()
        {
            return IsVisible() && UILogicManager.Instance.VisibleByControlModel(this);
        }
        /// <summary>
        /// The first call with a designer captures its local position as the show position. Hidden
        /// windows, except at the TheLowestEffect level, move 9999 back on z, and visible ones
        /// return to the show position; for example show (0, 0, 0) while hidden gives (0, 0,
        /// -9999). Then the designer is notified, each attached model refreshed and the manager's
        /// lights refreshed. Without a designer it only returns the visibility.
        /// </summary>
        private bool OnChangeRefreshVisible()
        {
            bool bIsRealVisible = IsRealVisible();

            if (m_iDesigner != null)
            {
                if (m_v3ShowPosition == m_v3Invalid)
                {
                    m_v3ShowPosition = m_iDesigner.transform.localPosition;
                }

                //没打开的时候， 位置放到负数，避免面板在屏幕内，导致遮挡问题。
                //NGUI这样做，C#逻辑层屏蔽更新此接口。
                if (bIsRealVisible == false && UIWindowLevel() != BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_TheLowestEffect)
                {
                    m_iDesigner.transform.localPosition = m_v3ShowPosition + new Vector3(0, 0, -9999);
                    m_v3CurPosition = m_iDesigner.transform.localPosition;
                }
                else
                {
                    m_iDesigner.transform.localPosition = m_v3ShowPosition;
                    m_v3CurPosition = m_iDesigner.transform.localPosition;
                }

                if (m_iDesigner.OnVisibleChangedNotify != null)
                {
                    //通知界面后置界面下和自已的其他组件IsVisible改变。
                    m_iDesigner.OnVisibleChangedNotify(bIsRealVisible);
                }

                for (int i = 0; i < m_lt3DModelAttachmentData.Count; ++i)
                {
                    CUI3DModelAttachmentData tmp = m_lt3DModelAttachmentData[i];
                    if (tmp != null)
                    {
                        BomberUiManager.Instance.Refresh3DSpriteModel(tmp.aUiLogic, tmp.aMode, tmp.transParent, tmp.bBind);
                    }

                }
                UILogicManager.Instance.RefreshLight();
            }

            return bIsRealVisible;
        }



        public delegate void GetPrefabFinish(Transform a);

        /// <summary>
        /// 通过特效id加载特效
        /// </summary>
        /// <param name="EffectID">SourceData 表中的Id</param>

        public void LoadUiEffect(int EffectID, GameObject aTraParent, float fDefaultLocalSacle = 1.0f, GetPrefabFinish callback = null)
        {
            // Looks the id up in SourceData; an unknown id or a null entry does nothing and never
            // calls callback.
            if (aTraParent == null)
            {
                BLog.E(this, "aTraParent is Null");
                return;
            }

            SourceData source = null;

            if (AData<SourceData>.Dict.TryGetValue(EffectID, out source)
                      && source != null)
            {
                PlayEffect(aTraParent, source.SourcePath, fDefaultLocalSacle, callback);
            }
        }
        /// <summary>
        /// Loads the prefab once through GetAsset, spawns a pooled copy under iFather on its layer
        /// at zero position and rotation with uniform scale, and keeps it for Close. callback gets
        /// the instance, or null when the asset is missing or not a GameObject. A null parent or an
        /// empty path returns without calling callback.
        /// </summary>
        public void PlayEffect(GameObject iFather, string prefabPathStr, float fDefaultLocalSacle = 1.0f, GetPrefabFinish callback = null)
        {
            if (iFather == null)
            {
                return;
            }
            else if (prefabPathStr == "")
            {
                return;
            }

            DelegateAssetLoaded assetLoaded = (string path, Object resource) =>
            {
                if (null != resource)
                {
                    GameObject temp = resource as GameObject;
                    if (null == temp)
                    {
                        //调失败回调
                        if (callback != null)
                        {
                            callback(null);
                        }
                        return;
                    }
                    // Spawned without a callback; layer, parent and transform are then set
                    // directly.
                    Transform trans = ResourceManager.Instance.GetPooled(prefabPathStr, ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.identity, iFather.transform, null);
                    if (trans != null)
                    {
                        CEngineTools.ChangeLayer(trans, (iFather.layer));
                        trans.parent = (iFather.transform);
                        trans.localPosition = new Vector3(0, 0, 0);
                        trans.localEulerAngles = new Vector3(0, 0, 0);
                        trans.localScale = new Vector3(fDefaultLocalSacle, fDefaultLocalSacle, fDefaultLocalSacle);
                        m_ltLoadedEffectTransform.Add(trans);
                    }

                    //调成功回调
                    if (callback != null)
                    {
                        callback(trans);
                    }


                }
                else
                {
                    //调失败回调
                    if (callback != null)
                    {
                        callback(null);
                    }
                }

            };

            GetAsset(prefabPathStr, assetLoaded);


        }

        #region 3d场景怎么回到玩家的时间
        /// <summary>
        /// Subscribed in DoOpen to the world's self-enter-scene event; forwards to the designer
        /// when one is bound.
        /// </summary>
        public virtual void OnSelfEnterScene()
        {
            if (m_iDesigner != null)
            {
                m_iDesigner.OnSelfEnterScene();
            }
        }
        #endregion

        /// <summary>
        /// Set through SetID before DoOpen so it goes into the Bind record; Close resets it to 0.
        /// </summary>
        private int _id=0;

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public void SetID(int id)
        {
            _id = id;
        }

        #region Guide

        /// <summary>
        /// Kept so DesignerLoadFinish can attach it to a designer that did not exist yet when
        /// AttachGuide ran.
        /// </summary>
        RENLABEX.Game.GuideItemBase _guideItem = null;
        //引导系统会自身绑定往UI下，做挂接中使用。
        private void _AttachGuide(RENLABEX.Game.GuideItemBase item) {
            // Puts the item under the designer at zero offset and unit scale; skipped while no
            // designer exists.
            if (this.m_iDesigner == null) {
                return;
            }
            item.transform.parent = this.m_iDesigner.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
        }
        /// <summary>
        /// Replaces any current item, then attaches now if the designer is bound; otherwise
        /// DesignerLoadFinish attaches it later.
        /// </summary>
        public void AttachGuide(RENLABEX.Game.GuideItemBase item) {
            if (this._guideItem != null)
            {
                this.DetachGuide();
            }

            this._guideItem = item;
            this._AttachGuide(this._guideItem);

        }
        /// <summary>
        /// Only forgets the item; its transform stays where it was.
        /// </summary>
        public void DetachGuide() {
            this._guideItem = null;
        }
        #endregion

        /// <summary>
        /// GetUIGroup uses these values as bit positions: Default is bit 1, so its mask is 2.
        /// </summary>
        public enum E_UIGroup : int
        {
            AllVisible = -1,//任意时间都不隐藏
            None = 0,
            Default = 1,
            Guide = 2,//引导组
            Task = 3,//任务组,避免任务组内UI覆盖
            CameraAnimation = 4,
            MaskAutoPopUI = 5,

            //自动弹出的层级已经不再三方法组内使用
            FullScene = 29,//替换了原来的VEffect组
            Movie = 30,//过场动画
            Loading = 31,//Loading界面
            E_UIGroup_00001 = 32,
            NotCross = 33,
            E_UIGROUP_RANK3 = 34,
            HeadInfo = 35,

        }

        public enum E_BackGroundType
        {
            None,               //没有任何遮罩，好像暂时没有使用到了
            OnlyShieldClick,    //屏蔽点击，背景发黑
            ShieldAndClickClose,//屏蔽点击，触摸屏蔽层关闭自己
            eBGT_Normal = 3,
            MainWindow = 4,
            R_Style_3 = 5,
            BLACK_CLICK_TRANS = 7,
            BLACK_CLICK_CLOSE = 8,
            CloseMode = 9,
            // The panels' tap-to-close backdrop (NGUIPanelBase) is the declared ShieldAndClickClose; so is the cross-server war's
            // result's (UiNewUnionWarResultDesigner.ClickMyBack).
            Color = ShieldAndClickClose,
            ClickClose = ShieldAndClickClose,
            ClickOffView = 11,
            Opaque = 12,
            EXIT = 13,
        }

        /// <summary>
        /// UIWindowLevel returns one of these. PopUI is the default, and a TheLowestEffect window
        /// is never moved off-screen when hidden.
        /// </summary>
        public enum E_UIWindow_Level : int
        {
            E_UIWindow_Level_TheLowestEffect = -1,
            E_UIWindow_Level_Roam = 0,//任意界面可访问界面
            E_UIWindow_Level_MainUI = 1,//主UI界面
            E_UIWindow_Level_MainUIVirtual = 290,  //虚拟的主UI界面
            E_UIWindow_Level_MainChick = E_UIWindow_Level_MainUIVirtual,//guide mode hides the windows above it
            E_UIWindow_Level_PopUI = 300,//弹出式界面
            E_UIWindow_Level_Guide = 900,//引导界面
            E_UIWindow_Level_Death = 1000,//死亡界面
            E_UIWindow_Level_RollMsg = 1100,//滚动消息界面
            E_UIWindow_Level_Upgrade = 1200,//游戏升级界面
            E_UIWindow_Level_DisConnect = 1300,//断线界面
            E_UIWindow_Level_Loading = 1400,//Loading界面
            E_UIWindow_Level_AheadDownload = 2000,//更新预下载界面
            _300 = 2002,
            TOP = 2003,
            Level_6 = 2004,
            E_UIWINDOW_LEVEL_3 = 2005,
            eUI_Window_Level_SiJi = 2006,
            WinTop = 2007,
            Level_300 = 2008,
            Level4 = 2009,
            Tips = 2010,
            WINDOW_LEVEL_1 = 2011,
            E_UIWindow_Level_Temp = 2012,
            eUWL_Main = 2013,
            LevelIsTip = 2014,
            E_UIWindow_Level_up = 2015,
            E_1 = 2016,
            Windows_Layer_HighLevel = 2017,
            EF = 2018,
            ui_Window_Common = 2019,
            WindowLevelTip03 = 2020,
            UIWindow_Level_4 = 2021,
            eUIWindow_Level3 = 2022,
            UIWIND_LEVEL_POPUP_1 = 2023,
        }
        /// <summary>
        /// OnUiLoaded treats EUi, E3DUi and EEasyTouch as the main window prefab; EPanel and
        /// ETexture entries serve AddPanelWithPath and AddTextureWithPath.
        /// </summary>
        public enum TUiResourceType
        {
            EUi = 0,
            E3DUi = 1,
            EEasyTouch = 2,
            EPanel = 3,
            EUi2 = 4,
            ETexture = 5,            
        }

        /// <summary>
        /// One needed resource. ResObj stays null until its load succeeds, and bNeedLoad false
        /// means a failed load no longer blocks finishing.
        /// </summary>
        public class UiResourcesInfo
        {
            public TUiResourceType eType;
            public string strResourcePath;
            private Object m_resObj = null;
            public Object ResObj { get { return m_resObj; } set { m_resObj = value; } }
            public bool bNeedLoad = true;
            public bool bIsFromResources = false;
        }

        /// <summary>
        /// Arguments replayed to Refresh3DSpriteModel on each visibility refresh.
        /// </summary>
        public class CUI3DModelAttachmentData
        {
            public BomberUiLogicBase aUiLogic = null; //逻辑类
            public CSpriteModel aMode = null; //模型
            public Transform transParent = null; // 往模型上挂挂件
            public bool bBind = false;
        }
        public enum E_HeadInfo_Level
        {
            E_HeadInfo_Level_Item = 0,//道具
            E_HeadInfo_Level_Monster = 1,
            E_HeadInfo_Level_Other = 2,//玩家
            E_HeadInfo_Level_Self = 3,//玩家
        }

        public enum E_SecondViewType
        {
            Default = 0,
            HasTag = 1,
        }

        public delegate void DelegateClose();
        /// <summary>
        /// 关闭的时候调用
        /// </summary>
        public DelegateClose EventClose;

        public delegate void DelegateOpenFinish();
        /// <summary>
        /// Raised one frame after the designer is bound, and only if the window is still showing
        /// then.
        /// </summary>
        public DelegateOpenFinish EventOpenFinish;



    }
}
