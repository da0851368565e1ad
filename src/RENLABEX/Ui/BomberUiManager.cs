/*
 * Finds the five UI cameras by object name on first use and caches each one, along with the
 * transform above it as that camera's root. Windows are then parented, layered and shown under the
 * root chosen by an E_AttactCamera value. The singleton constructor reads every camera property
 * once so the roots get cached, then hides all roots. Update, which the caller must run each
 * frame, switches a root back on only while its first child has children. A name-keyed dictionary
 * tracks live BomberUiPanel instances. The 3D sprite model methods either move a model under a 3D
 * UI camera or hand it to a CUI3dModelAttach component that keeps it over a 2D UI anchor.
 */
using UnityEngine;   
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class BomberUiManager
    {
        private static BomberUiManager _instance = null;
        #region camera		
        private Camera m_2dCamera = null;
        private Camera m_3dCamera = null;
        private Camera m_2dHighCamera = null;
        private Camera m_3dHighCamera = null;
        private Camera m_2dTopCamera = null;
        /// <summary>
        /// Each root is the parent transform of its camera and is filled in only when the matching
        /// camera property first finds that camera; until then it stays null and GetUIRoot returns
        /// null for that type.
        /// </summary>
        private Transform m_trs2DRoot = null;
        private Transform m_trs3DRoot = null;
        private Transform m_trs2DRootH = null;
        private Transform m_trs3DRootH = null;
        private Transform m_trs2DRootT = null;

        /// <summary>
        /// Only the first five values map to a camera and a root in GetUICamera and GetUIRoot;
        /// Default, E_UiCan3DHigh and E_UiCan3D2TopCamera fall through both switches and yield
        /// null.
        /// </summary>
        public enum E_AttactCamera
        {
            Normal2D,
            Hight2D,
            Top2D,
            Normal3D,
            Hight3D,
            Default = 5,
            E_UiCan3DHigh = 6,
            E_UiCan3D2TopCamera = 7,
        }

        public Camera Camera2D
        {
            get
            {
                // Unity's null check also treats a destroyed camera as null, which sends this
                // getter, like the four below, back to GameObject.Find. Find only returns active
                // objects, so the camera must be active the first time it is read; once the
                // constructor has hidden the roots, a camera not cached by then cannot be found
                // again.
                if (null == m_2dCamera)
                {
                    GameObject obj = GameObject.Find("2dUI Camera");
                    if (null == obj)
                    {
                        return null;
                    }
                    // This is the only place m_trs2DRoot is set, which is why the constructor
                    // reads the property before hiding the roots.
                    m_trs2DRoot = obj.transform.parent;
                    m_2dCamera = (Camera)obj.GetComponent(typeof(Camera));
                }
                return m_2dCamera;
            }
        }

        public Camera Camera3D
        {
            get
            {
                if (null == m_3dCamera)
                {
                    GameObject obj = GameObject.Find("3dUI Camera");
                    if (null == obj)
                    {
                        return null;
                    }
                    m_trs3DRoot = obj.transform.parent;
                    m_3dCamera = (Camera)obj.GetComponent(typeof(Camera));
                }
                return m_3dCamera;
            }
        }

        public Camera Camera2DHigh
        {
            get
            {
                if (null == m_2dHighCamera)
                {
                    GameObject obj = GameObject.Find("2dUI High Camera");
                    if (null == obj)
                    {
                        return null;
                    }
                    m_trs2DRootH = obj.transform.parent;
                    m_2dHighCamera = (Camera)obj.GetComponent(typeof(Camera));
                }
                return m_2dHighCamera;
            }
        }

        public Camera Camera3DHigh
        {
            get
            {
                if (null == m_3dHighCamera)
                {
                    GameObject obj = GameObject.Find("3dUI High Camera");
                    if (null == obj)
                    {
                        return null;
                    }
                    m_trs3DRootH = obj.transform.parent;
                    m_3dHighCamera = (Camera)obj.GetComponent(typeof(Camera));
                }
                return m_3dHighCamera;
            }
        }

        public Camera Camera2DTop
        {
            get
            {
                if (null == m_2dTopCamera)
                {
                    GameObject obj = GameObject.Find("2dUI Top Camera");
                    if (null == obj)
                    {
                        return null;
                    }
                    m_trs2DRootT = obj.transform.parent;
                    m_2dTopCamera = (Camera)obj.GetComponent(typeof(Camera));
                }
                return m_2dTopCamera;
            }
        }
        #endregion camera

        /// <summary>
        /// Maps a panel type name, as produced by BomberUiPanel, to the live panels of that type in
        /// registration order.
        /// </summary>
        MELRATRADictionary<string, List<BomberUiPanel>> m_mapDesigner = new MELRATRADictionary<string, List<BomberUiPanel>> ();

        private BomberUiManager ()
        {
            // These checks have empty bodies; reading each property is what runs its
            // GameObject.Find lookup and fills the root field used below, and without them the
            // roots would still be null and none would be hidden.
            if (null != Camera2D)
            {
            }
            if (null != Camera3D)
            {
            }
            if (null != Camera2DHigh)
            {
            }
            if (null != Camera3DHigh)
            {
            }
            if (null != Camera2DTop)
            {
            }

            // Every root that was found starts hidden; Update turns a root back on once it holds
            // content.
            if (null != m_trs2DRoot)
            {
                m_trs2DRoot.gameObject.SetActive(false);
            }
            if (null != m_trs3DRoot)
            {
                m_trs3DRoot.gameObject.SetActive(false);
            }
            if (null != m_trs2DRootH)
            {
                m_trs2DRootH.gameObject.SetActive(false);
            }
            if (null != m_trs3DRootH)
            {
                m_trs3DRootH.gameObject.SetActive(false);
            }
            if (null != m_trs2DRootT)
            {
                m_trs2DRootT.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Not thread-safe; the first read builds the manager, which searches the scene for the
        /// cameras, so the first access must come after the UI cameras exist and are active.
        /// </summary>
        public static BomberUiManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BomberUiManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Goes through the lazy properties, so a camera that is not cached yet is looked up again;
        /// unmapped enum values return null.
        /// </summary>
        public Camera GetUICamera(E_AttactCamera eCameraType)
        {
            Camera cCamera = null;
            switch (eCameraType)
            {
                case E_AttactCamera.Normal2D:
                    cCamera = Camera2D;
                    break;
                case E_AttactCamera.Hight2D:
                    cCamera = Camera2DHigh;
                    break;
                case E_AttactCamera.Top2D:
                    cCamera = Camera2DTop;
                    break;
                case E_AttactCamera.Normal3D:
                    cCamera = Camera3D;
                    break;
                case E_AttactCamera.Hight3D:
                    cCamera = Camera3DHigh;
                    break;
            }

            return cCamera;
        }

        /// <summary>
        /// Unlike GetUICamera, this returns the cached fields directly, so a root stays null until
        /// its camera property has been read once.
        /// </summary>
        public Transform GetUIRoot(E_AttactCamera eCameraType)
        {
            Transform cRoot = null;
            switch (eCameraType)
            {
                case E_AttactCamera.Normal2D:
                    cRoot = m_trs2DRoot;
                    break;
                case E_AttactCamera.Hight2D:
                    cRoot = m_trs2DRootH;
                    break;
                case E_AttactCamera.Top2D:
                    cRoot = m_trs2DRootT;
                    break;
                case E_AttactCamera.Normal3D:
                    cRoot = m_trs3DRoot;
                    break;
                case E_AttactCamera.Hight3D:
                    cRoot = m_trs3DRootH;
                    break;
            }
            return cRoot;
        }

        /// <summary>
        /// A root counts as open only when its first child has at least one child. For example,
        /// with one window parented there, the root and its camera are switched on, and after that
        /// window is removed both are switched off on the next call. The root must have at least
        /// one child for GetChild(0) to succeed.
        /// </summary>
        public void CalcUIRootActive(E_AttactCamera eCameraType)
        {
            Transform trans = GetUIRoot(eCameraType);
            if (null == trans)
            {
                return;
            }
            bool isOpen = trans.GetChild(0).childCount > 0;
            trans.gameObject.SetActive(isOpen);
            GetUICamera(eCameraType).gameObject.SetActive(isOpen);            
        }

        /// <summary>
        /// Returns false for a null object or when the needed 2D camera is missing, otherwise true.
        /// Only the EUi resource type is reparented; EEasyTouch and other types just activate the
        /// root and return true.
        /// </summary>
        public bool Show(GameObject objUi, BomberUiLogicBase.TUiResourceType eUiType, E_AttactCamera eCameraType = E_AttactCamera.Normal2D)
        {
            if (null == objUi)
            {
                return false;
            }
            Transform objCurRoot = GetUIRoot (eCameraType);
            // The root is switched on at once so the window shows before Update next recalculates
            // which roots are active.
            objCurRoot.gameObject.SetActive(true);

            switch (eUiType)
            {
                case BomberUiLogicBase.TUiResourceType.EUi:
                    {
                        // Hight2D and Top2D each have their own camera and layer. Every other
                        // value, including the 3D types, goes under Camera2D on the UI layer,
                        // while the root activated above is still the one for the given type.
                        if (eCameraType == E_AttactCamera.Hight2D)
                        {
                            if (null == Camera2DHigh)
                            {
                                return false;
                            }
                            if (objUi.layer != (int)PublicConst.E_Layer.Layer_2DUiHigh)
                            {
                                CEngineTools.ChangeLayer(objUi.transform, (int)PublicConst.E_Layer.Layer_2DUiHigh);
                            }
                            // Assigning transform.parent keeps the world position, so the local
                            // position is saved and written back to keep the window's offset
                            // relative to its new camera, and the scale is reset to one.
                            Vector3 v3Pos = objUi.transform.localPosition;
                            objUi.transform.parent = Camera2DHigh.transform;
                            objUi.transform.localPosition = v3Pos;
                            objUi.transform.localScale = Vector3.one;
                        }
                        else if (eCameraType == E_AttactCamera.Top2D)
                        {
                            if (null == Camera2DTop)
                            {
                                return false;
                            }
                            if (objUi.layer != (int)PublicConst.E_Layer.Layer_2DUiTop)
                            {
                                CEngineTools.ChangeLayer(objUi.transform, (int)PublicConst.E_Layer.Layer_2DUiTop);
                            }
                            Vector3 v3Pos = objUi.transform.localPosition;                            
                            objUi.transform.parent = Camera2DTop.transform;
                            objUi.transform.localPosition = v3Pos;
                            objUi.transform.localScale = Vector3.one;
                        }
                        else
                        {
                            if (null == Camera2D)
                            {
                                return false;
                            }
                            if (objUi.layer != (int)PublicConst.E_Layer.Layer_UI)
                            {
                                CEngineTools.ChangeLayer(objUi.transform, (int)PublicConst.E_Layer.Layer_UI);
                            }
                            Vector3 v3Pos = objUi.transform.localPosition;
                            objUi.transform.parent = Camera2D.transform;
                            objUi.transform.localPosition = v3Pos;
                            objUi.transform.localScale = Vector3.one;
                        }
                    }
                    break;
                case BomberUiLogicBase.TUiResourceType.EEasyTouch:
                    {

                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Returns the first registered panel for that type name, or null when the name is unknown
        /// or its list is empty.
        /// </summary>
        public BomberUiPanel GetBomberPanelByName(string strTypeName)
        {
            if (m_mapDesigner.ContainsKey(strTypeName))
            {
                List<BomberUiPanel> lis= m_mapDesigner[strTypeName];
                if (lis != null && lis.Count > 0)
                {
                    return lis[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Panels with the same type name share one list, so several instances can be registered at
        /// once. A null panel is ignored, and a panel added twice appears twice because List.Add
        /// does not check for duplicates.
        /// </summary>
        public void AddBomberPanel(string strTypeName, BomberUiPanel panel)
        {
            if (panel == null)
            {
                return;
            }
            if (m_mapDesigner.ContainsKey(strTypeName))
            {
                List<BomberUiPanel> lis = m_mapDesigner[strTypeName];
                if (lis == null)
                {
                    lis = new List<BomberUiPanel> ();
                }
                lis.Add(panel);
            }
            else
            {
                List<BomberUiPanel> lis = new List<BomberUiPanel>();
                lis.Add(panel);
                m_mapDesigner.Add(strTypeName, lis);
            }
        }

        /// <summary>
        /// Removes one occurrence of the panel; the key and its list stay in the dictionary even
        /// when the list becomes empty, which GetBomberPanelByName treats as no panel.
        /// </summary>
        public void RemoveBomberPanel(string strTypeName, BomberUiPanel panel)
        {
            if (m_mapDesigner.ContainsKey(strTypeName))
            {
                List<BomberUiPanel> lis = m_mapDesigner[strTypeName];
                if (lis != null)
                {
                    lis.Remove(panel);
                }
            }
        }

        /// <summary>
        /// The ray is always built from Camera2D, even for the high layers, and reaches
        /// float.MaxValue, so any collider on those layers under the screen point counts as a hit;
        /// returns false when Camera2D is missing.
        /// </summary>
        public bool CanRayCastUi(Vector3 _pos)
        {
            if (null == Camera2D)
            {
                return false;
            }
            RaycastHit hitInfo;
            //只取UI、2DHighUI或者3DHighUI
            if (Physics.Raycast(this.Camera2D.ScreenPointToRay(_pos), out hitInfo, float.MaxValue, LayerMask.GetMask("UI") | LayerMask.GetMask("2DHighUI") | LayerMask.GetMask("3DHighUI")))
            {
                return true;
            }
            return false;
        }

        public delegate void DelegateModelLoaded(Transform go);
        public DelegateModelLoaded OnModelLoaded = null;

        /// <summary>
        /// Returns at once when the logic or model is null or the model is destroyed. The window is
        /// forced visible during the refresh and its earlier visibility is restored afterwards, so
        /// callers see no visibility change. The model, logic, parent and bind flag are recorded on
        /// the logic through Add3DMoudel.
        /// </summary>
        public void Attach3DSpriteModel(BomberUiLogicBase _UiLogic, CSpriteModel aModel, Transform _ParentTs, bool bBind = false)
        {
            if (null == _UiLogic || null == aModel || aModel.IsDestroy) { return; }

            if (null != aModel)
            {
                bool nScreenVisible = _UiLogic.WindowVisible;
                _UiLogic.SetVisible(true);
                Refresh3DSpriteModel(_UiLogic, aModel, _ParentTs, bBind);

                BomberUiLogicBase.CUI3DModelAttachmentData cAttachData = new BomberUiLogicBase.CUI3DModelAttachmentData();
                cAttachData.aMode = aModel;
                cAttachData.aUiLogic = _UiLogic;
                cAttachData.transParent = _ParentTs;
                cAttachData.bBind = bBind;
                _UiLogic.Add3DMoudel(cAttachData);

                _UiLogic.SetVisible(nScreenVisible);
            }
			
			// Refresh3DSpriteModel already sets IsHave3DModel when it succeeds, so this block only
			// runs when the refresh returned early, for example because _ParentTs is null.
			if( !_UiLogic.IsHave3DModel )
			{
				_UiLogic.IsHave3DModel = true;
				
				UILogicManager.Instance.RefreshOtherUICameraAttach( _UiLogic, false );
			}
        }

        /// <summary>
        /// Without bBind, the model is first fitted to the parent. For Normal2D or Hight2D it is
        /// then moved under the matching 3D UI camera at the parent's world position and given that
        /// camera's layer; for other types it stays fitted to the parent. With bBind, a
        /// CUI3dModelAttach on the parent keeps the model following the parent instead.
        /// </summary>
        public void Refresh3DSpriteModel(BomberUiLogicBase _UiLogic, CSpriteModel aModel, Transform _ParentTs, bool bBind = false)
        {
            if (null == _UiLogic || null == aModel || null == _ParentTs) { return; }

            if(aModel.IsDestroy)
            {
                return;
            }

            // A Top2D window first closes the Normal2D-camera windows that hold 3D models, and
            // only then places its own model.
            if (_UiLogic.AttactCameraType == E_AttactCamera.Top2D)
            {
                UILogicManager.Instance.CloseHave3DModelByCameraType(BomberUiManager.E_AttactCamera.Normal2D);
            }

            if (null != aModel)
            {
                if (!bBind)
                {
                    aModel.RootFitTo(_ParentTs, true);
                    if (_UiLogic.AttactCameraType == E_AttactCamera.Normal2D)
                    {
                        aModel.RootFitTo(Camera3D.transform, false);
                        aModel.Position = _ParentTs.position;
                        if ((int)PublicConst.E_Layer.Layer_3DUI != aModel.ObjRoot.layer)
                        {
                            CEngineTools.ChangeLayer(aModel.TransRoot, (int)PublicConst.E_Layer.Layer_3DUI);
                        }
                    }
                    else if (_UiLogic.AttactCameraType == E_AttactCamera.Hight2D)
                    {
                        aModel.RootFitTo(Camera3DHigh.transform, false);
                        aModel.Position = _ParentTs.position;
                        if ((int)PublicConst.E_Layer.Layer_3DUiHigh != aModel.ObjRoot.layer)
                        {
                            CEngineTools.ChangeLayer(aModel.TransRoot, (int)PublicConst.E_Layer.Layer_3DUiHigh);
                        }
                    }
                }
                else if (null != aModel.TransRoot)
                {
                    // A component flagged bIsNeedReplace has already been destroyed by its own
                    // OnDespawned. Destroy only takes effect at the end of the frame, so a fresh
                    // component is added rather than reusing the old one.
                    CUI3dModelAttach attach = _ParentTs.gameObject.GetComponent<CUI3dModelAttach>();
                    if (null == attach)
                    {
                        attach = _ParentTs.gameObject.AddComponent<CUI3dModelAttachImp>();
                    }
                    else if (attach.bIsNeedReplace)
                    {
                        attach.bIsNeedReplace = false;
                        attach = _ParentTs.gameObject.AddComponent<CUI3dModelAttachImp>();
                    }

                    if (null != attach)
                    {
                        attach.trsParent = _ParentTs;
                        attach.trsRoot = aModel.TransRoot;
                        // cameraParent is the nearest camera above the parent. For camera types
                        // other than Normal2D and Hight2D, cameraTarget is not set here, so a new
                        // component skips its transform update because its target is null.
                        attach.cameraParent = _ParentTs.GetComponentInParent<Camera>();

                        if (_UiLogic.AttactCameraType == E_AttactCamera.Normal2D)
                        {
                            aModel.RootFitTo(Camera3D.transform, false);
                            attach.cameraTarget = Camera3D;
                            if ((int)PublicConst.E_Layer.Layer_3DUI != aModel.ObjRoot.layer)
                            {
                                CEngineTools.ChangeLayer(aModel.TransRoot, (int)PublicConst.E_Layer.Layer_3DUI);
                            }
                        }
                        else if (_UiLogic.AttactCameraType == E_AttactCamera.Hight2D)
                        {
                            aModel.RootFitTo(Camera3DHigh.transform, false);
                            attach.cameraTarget = Camera3DHigh;
                            if ((int)PublicConst.E_Layer.Layer_3DUiHigh != aModel.ObjRoot.layer)
                            {
                                CEngineTools.ChangeLayer(aModel.TransRoot, (int)PublicConst.E_Layer.Layer_3DUiHigh);
                            }
                        }

                        // DoStart applies the parent transform right away instead of waiting for
                        // the parent to change.
                        attach.DoStart();
                    }
                }
            }
			
			// The logic is marked, and the other windows' camera attachment refreshed, only the
			// first time this logic receives a model.
			if( !_UiLogic.IsHave3DModel )
			{
				_UiLogic.IsHave3DModel = true;
				
				UILogicManager.Instance.RefreshOtherUICameraAttach( _UiLogic, false );
			}
        }

        public void UnLoadModel(Transform _ModelTs)
        {
            if (null == _ModelTs)
            {
                return;
            }

            // Hands the model back to the UI pool rather than destroying it.
            PoolFactory.PoolUi.Despawn(_ModelTs, null, true, true);
        }

        /// <summary>
        /// Not a MonoBehaviour, so this must be called every frame from outside; each call
        /// re-evaluates all five roots in turn.
        /// </summary>
        public void Update()
        {
            CalcUIRootActive(E_AttactCamera.Normal2D);
            CalcUIRootActive(E_AttactCamera.Normal3D);
            CalcUIRootActive(E_AttactCamera.Hight2D);
            CalcUIRootActive(E_AttactCamera.Hight3D);
            CalcUIRootActive(E_AttactCamera.Top2D);
        }
    }
}
