/*
 * Shows the result screen after a mount is obtained or moves up a grade: a 3D mount model on a
 * stage model, status and name labels, a set of UI effects, and a property list that slides in.
 * ShowFinished builds the model, and once the model reports it is loaded, OnModelFinsh starts the
 * effects and a timer that binds the background collider's click. For Mount_Success the first
 * click runs a tween that moves the model, effect root and property root, then fills and animates
 * the property list; a second click closes the window. For any other status the first click closes
 * it. Init saves the parents and positions that the effect and property roots lose when they are
 * moved under the UI cameras, and Release puts them back, tears down models, effects and timers,
 * and rewinds the tweens.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using static TimeCallBack;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑升阶、获得新坐骑面板
    /// </summary>
    public class UiMountUpgrateSuccessDesigner : NGUIDesignerBase
    {
        //坐骑升阶时或获得新坐骑时 展示的
        [SerializeField, Tooltip("面板名字")]
        private UILabel m_uiLabelStatusName;

        [SerializeField, Tooltip("坐骑name")]
        private UILabel m_uiLabelMountName;

        [SerializeField, Tooltip("坐骑等阶")]
        private UILabel m_uiLabelMountOrdrer;

        [SerializeField, Tooltip("坐骑模型挂点")]
        private Transform m_traMountModelGua;

        [SerializeField, Tooltip("坐骑描述")]
        private UILabel m_uiLabelMountDes;

        [SerializeField, Tooltip("升阶成功属性")]
        private UiMountProertyListPanel m_traMountOrderProperty;

        [SerializeField, Tooltip("bgColldier")]
        private GameObject m_objBgCollider;

        [SerializeField, Tooltip("坐骑模型tween动画")]
        private TweenPosition m_tweenMountPos;

        [SerializeField, Tooltip("获得和成功过特效")]
        private Transform m_traGetAndSuccessEffwect;

        [SerializeField, Tooltip("坐骑属性Pos动画")]
        private TweenPosition m_uiMountPropPos;

        [SerializeField, Tooltip("坐骑属性缩放动画")]
        private TweenScale m_uiMountPropScale;

        [SerializeField, Tooltip("坐骑台子模型挂点")]
        private Transform m_traMountStageModelGua;

        [SerializeField, Tooltip("属性UiRoot")]
        private Transform m_traPropertyRoot;

        [SerializeField, Tooltip("坐骑升阶成功root（需要有位移的）")]
        private Transform m_traNeedMoveEffectRoot;

        [SerializeField, Tooltip("阶级区别显示")]
        private UILabel m_uiLabelOrderName;

        /// <summary>
        /// Typed view of UiLogic, set in Init; ShowFinished and SetSuccessModel read it without a
        /// null check, so Init must run first.
        /// </summary>
        private UiMountUpgrateSuccessLogic m_iUiLogic;

        /// <summary>
        /// The mount model currently shown; its load-finished event starts the effect sequence.
        /// </summary>
        private CSpriteModel m_aMountModel;

        /// <summary>
        /// Length of the mount position tween, read in Init and reused as the duration of the timer
        /// that moves the effect and property roots alongside it.
        /// </summary>
        private float m_floAnimTime = 0.0f;

        /// <summary>
        /// Original parent of m_traPropertyRoot, saved before SetSuccessModel moves the root under
        /// Camera2DTop so that Release can put it back.
        /// </summary>
        private Transform m_traPropertyRootParent = null;

        /// <summary>
        /// Original parent of the success effect root, which SetSuccessEffect moves under camera
        /// objects.
        /// </summary>
        private Transform m_traEffectRootParent = null;

        /// <summary>
        /// Start position of m_traNeedMoveEffectRoot; the move timer shifts it, and Release resets
        /// it to this value.
        /// </summary>
        private Vector3 m_ve3DefaultPos = Vector3.zero;
        /// <summary>
        /// Each flag is passed by ref to the load and remove calls for one effect id, 91101154,
        /// 91101155 and 91101156 in that order.
        /// </summary>
        private bool m_bMountSuccessKey = false;
        private bool m_bMountSuccessEffect1Key = false;
        private bool m_bMountSuccessEffect2Key = false;
        
        /// <summary>
        /// Click state of the background for Mount_Success: true means the next click runs the move
        /// and shows properties, false means the next click closes.
        /// </summary>
        private bool m_bIsShowProperty = true;

        /// <summary>
        /// Kept so Release can remove this handler from the tween's onFinished list.
        /// </summary>
        private EventDelegate aEventDl;

        /// <summary>
        /// Delay timer that binds the background click once the success effects have started.
        /// </summary>
        Timer m_uiTimer = new Timer();
        /// <summary>
        /// Grade row of the current mount grade, set in SetupUpgrateSuccess and passed to the
        /// property list in TweenFinish.
        /// </summary>
        private MountGrateData m_MountGrateData = null;

        /// <summary>
        /// Start local position of the property root, restored in Release.
        /// </summary>
        private Vector3 m_vectPropertyPos = Vector3.zero;
        /// <summary>
        /// Stage model created by SetMountStageModel and destroyed through DestoryTaiziModel.
        /// </summary>
        private CSpriteModel m_MountTaiZiModel;

        /// <summary>
        /// Drives the per-frame factor callback that moves the effect and property roots during the
        /// mount tween.
        /// </summary>
        private Timer m_uiEffectMoveTimer = new Timer();
        /// <summary>
        /// The property panel shares this window's logic and starts hidden; TweenFinish turns it
        /// on.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iUiLogic = (UiMountUpgrateSuccessLogic)UiLogic;
            }

            if(m_traMountOrderProperty != null)
            {
                m_traMountOrderProperty.UiLogic = UiLogic;
                m_traMountOrderProperty.Init();
                m_traMountOrderProperty.gameObject.SetActive(false);
            }

            if (m_traGetAndSuccessEffwect != null)
            {
                m_traGetAndSuccessEffwect.gameObject.SetActive(true);
                // Saved before SetSuccessEffect re-parents this root, so Release can restore it.
                m_traEffectRootParent = m_traGetAndSuccessEffwect.parent;
            }

            if (m_tweenMountPos != null)
                m_floAnimTime = m_tweenMountPos.duration;

            if(m_traNeedMoveEffectRoot != null)
            {
                m_ve3DefaultPos = m_traNeedMoveEffectRoot.localPosition;
            }

            if (m_traPropertyRoot != null)
            {
                m_vectPropertyPos = m_traPropertyRoot.localPosition;
                m_traPropertyRootParent = m_traPropertyRoot.parent;
            }
            
            // Starts in the state where the first click shows the properties.
            m_bIsShowProperty = true;

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // The model is built before the labels below are set; SetSuccessModel also fills the
            // name labels through SetupUpgrateSuccess.
            SetSuccessModel(m_iUiLogic.nMountId);

            // Both known statuses set their own title and enable the background collider; any
            // other status leaves both untouched.
            switch (m_iUiLogic.eMountStatusType)
            {
                case E_MountStatusType.Mount_Success:
                    if (m_uiLabelStatusName != null)
                    {
                        m_uiLabelStatusName.text = CTools.GetTextByStrID(90092171);//"恭喜您获得新坐骑";
                    }
                    if (m_objBgCollider != null)
                        m_objBgCollider.gameObject.SetActive(true);
                    break;
                case E_MountStatusType.Mount_Advance:
                    if (m_uiLabelStatusName != null)
                    {
                        m_uiLabelStatusName.text = CTools.GetTextByStrID(90092170);//"恭喜您坐骑升阶成功";
                    }
                    if (m_objBgCollider != null)
                        m_objBgCollider.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// IsUpgrate is true only when OnModelFinsh sees Mount_Success; that value picks the extra
        /// effects here and which click handler the timer binds.
        /// </summary>
        private void SetSuccessEffect(bool IsUpgrate = false)
        {
            if(m_traGetAndSuccessEffwect != null)
            {
                // The effect root goes under Camera2DTop with layer 23 for effect 91101154; when
                // IsUpgrate is true it is then moved again under Camera3DHigh with layer 22 before
                // effects 91101155 and 91101156 load.
                m_traGetAndSuccessEffwect.transform.parent = BomberUiManager.Instance.Camera2DTop.gameObject.transform;

                CEngineTools.ChangeLayer(m_traGetAndSuccessEffwect, 23);

                LoadUiEffect(91101154, m_traGetAndSuccessEffwect, ref m_bMountSuccessKey);
            }

            if (IsUpgrate)
            {
                m_traGetAndSuccessEffwect.transform.parent = BomberUiManager.Instance.Camera3DHigh.gameObject.transform;

                CEngineTools.ChangeLayer(m_traGetAndSuccessEffwect, 22);
                if (m_traGetAndSuccessEffwect != null)
                {
                    LoadUiEffect(91101155, m_traGetAndSuccessEffwect, ref m_bMountSuccessEffect1Key);
                }
                if (m_traNeedMoveEffectRoot != null)
                {
                    LoadUiEffect(91101156, m_traNeedMoveEffectRoot, ref m_bMountSuccessEffect2Key);
                }
            }

            // Turning the root off and on again makes the effect objects under it start from an
            // inactive state.
            if (m_traGetAndSuccessEffwect != null)
            {
                m_traGetAndSuccessEffwect.gameObject.SetActive(false);
                m_traGetAndSuccessEffwect.gameObject.SetActive(true);
            }

            // When the timer fires, the callback stops the timer so it runs only once, then binds
            // the background click: OnClickShowProperty when IsUpgrate is true, otherwise
            // OnClickClose. No click is bound before then.
            DelegateNormalCallBack aBack = delegate (object iTarget)
            {
                m_uiTimer.StopAllSelf();
                if(IsUpgrate)
                {
                    UIEventListener.Get(m_objBgCollider.gameObject).onClick = OnClickShowProperty;
                }
                else
                {
                    UIEventListener.Get(m_objBgCollider.gameObject).onClick = OnClickClose;
                }
            };

            m_uiTimer.BeginForNormalCallBack(3f, aBack);
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.Close();
        }

        /// <summary>
        /// First click: removes effect 91101155 and starts the move; the flag then points to
        /// closing, so the next click closes the window.
        /// </summary>
        private void OnClickShowProperty(GameObject go)
        {
            if (m_bIsShowProperty)
            {
                m_bIsShowProperty = false;
                if (m_traGetAndSuccessEffwect != null)
                {
                    RemoveUiEffect(91101155, m_traGetAndSuccessEffwect, ref m_bMountSuccessEffect1Key);
                }
                
                MoveMountPosForward();

            }
            else
            {
                m_bIsShowProperty = true;
                OnClickClose(null);
            }
        }

        private void MoveMountPosForward()
        {
            if (m_tweenMountPos != null)
            {
                // Each call appends a new handler, and the field keeps only the latest one for
                // Release to remove.
                aEventDl = new EventDelegate(TweenFinish);
                EventDelegate.Add(m_tweenMountPos.onFinished, aEventDl);

                // The tween is played forward and then reset to its start, so it runs from its
                // beginning.
                m_tweenMountPos.PlayForward();

                m_tweenMountPos.ResetToBeginning();

                //位置变化
                DelegateFactorCallBack aFactorBack = delegate (object iTarget, float fFactor)
                {
                    // Each tick lerps from the root's current x, not from a fixed start, so the
                    // motion is eased. For example, with x = 0, a target of 100 and factor 0.5, x
                    // becomes 50; at factor 0.6 it becomes 50 + 0.6 × 50 = 80. At factor 1 it
                    // reaches the target. The effect root moves only while a mount model exists.
                    if(m_traNeedMoveEffectRoot != null && m_aMountModel != null)
                    {
                        float move = Mathf.Lerp(m_traNeedMoveEffectRoot.localPosition.x, m_tweenMountPos.to.x, fFactor);

                        m_traNeedMoveEffectRoot.localPosition = new Vector3(move, m_traNeedMoveEffectRoot.localPosition.y, m_traNeedMoveEffectRoot.localPosition.z);
                    }

                    if(m_traPropertyRoot != null)
                    {
                        float move = Mathf.Lerp(m_traPropertyRoot.localPosition.x, m_tweenMountPos.to.x, fFactor);

                        m_traPropertyRoot.localPosition = new Vector3(move, m_traPropertyRoot.localPosition.y, m_traPropertyRoot.localPosition.z);
                    }
                };

                // Uses the mount tween's duration, so the roots and the model finish moving
                // together.
                m_uiEffectMoveTimer.BeginForFactorCallBack(m_floAnimTime, aFactorBack, null);
            }
        }

        /// <summary>
        /// Runs when the mount tween finishes: it shows the property panel, replays its position
        /// and scale tweens from the start, and fills it from the saved grade data with the given
        /// prefab path.
        /// </summary>
        void TweenFinish()
        {
            if (m_traMountOrderProperty != null)
                m_traMountOrderProperty.gameObject.SetActive(true);

            //数值变化效果
            if(m_uiMountPropPos != null)
            {
                m_uiMountPropPos.enabled = true;
                m_uiMountPropPos.PlayForward();
                m_uiMountPropPos.ResetToBeginning();
            }

            if (m_uiMountPropScale != null)
            {
                m_uiMountPropScale.enabled = true;
                m_uiMountPropScale.PlayForward();
                m_uiMountPropScale.ResetToBeginning();
            }

            if (m_traMountOrderProperty != null)
                m_traMountOrderProperty.OrderSuccessProperty(m_MountGrateData, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AdvanceSucceedWindow/Mounts_AdvanceSucceed_AttributeModel.prefab");
        }

        /// <summary>
        /// Rewinds the property tweens to their start state; Release calls it so the next showing
        /// begins from the beginning.
        /// </summary>
        void SetDefalutTween()
        {
            if (m_uiMountPropPos != null)
            {
                m_uiMountPropPos.enabled = true;
                m_uiMountPropPos.ResetToBeginning();
                m_uiMountPropPos.PlayReverse();
            }

            if (m_uiMountPropScale != null)
            {
                m_uiMountPropScale.enabled = true;
                m_uiMountPropScale.ResetToBeginning();
                m_uiMountPropScale.PlayReverse();
            }
        }

        /// <summary>
        /// Fills the name, grade and description labels from the shown mount's data and the current
        /// mount system info; a null aMountData leaves every label as it was.
        /// </summary>
        public void SetupUpgrateSuccess(MountBaseData aMountData)
        {
            if (aMountData != null)
            {
                // is_spirit is read as a flag: 0 means an ordinary mount and any other value a
                // spirit mount. That choice picks which name source and which grade caption are
                // used.
                bool IsSpirit = aMountData.is_spirit == 0 ? false : true;

                switch (m_iUiLogic.eMountStatusType)
                {
                    case E_MountStatusType.Mount_Success:
                        //这是获得坐骑面板
                        if (m_uiLabelMountName != null)
                        {
                            CMountSystemInfo aMountInfo = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo;

                            if (aMountInfo != null)
                            {
                                int mountGrade = aMountInfo.nGrade;

                                // A grade of 0 hides the grade label and leaves the name label
                                // untouched in this branch.
                                if (mountGrade != 0)
                                {
                                    m_uiLabelMountOrdrer.gameObject.SetActive(true);
                                    // The grade table is read with the indexer, so the current
                                    // grade is expected to have a row.
                                    MountGrateData aMountGrate = LiteExtra.AData<MountGrateData>.Dict[mountGrade];

                                    if (aMountGrate != null)
                                    {
                                        m_MountGrateData = aMountGrate;
                                        m_uiLabelMountName.text = aMountGrate.name;

                                        if (IsSpirit)
                                        {
                                            // For a spirit mount in this case, the spirit grade
                                            // name comes from the mount's own grade_id and
                                            // replaces the grade name set just above; if that id
                                            // has no row, the grade name stays.
                                            int nextGradeId = aMountData.grade_id;
                                            MountBaseSpiritGradeData aMountSpiritGradeInfo = null;
                                            if (LiteExtra.AData<MountBaseSpiritGradeData>.Dict.TryGetValue(nextGradeId, out aMountSpiritGradeInfo))
                                            {
                                                m_uiLabelMountName.text = aMountSpiritGradeInfo.GradeName;
                                            }
                                            
                                            if (null != m_uiLabelOrderName)
                                            {
                                                m_uiLabelOrderName.text = CTools.GetTextByStrID(90162754);//"灵力";	
                                            }
                                        }
                                        else
                                        {
                                            if (null != m_uiLabelOrderName)
                                            {
                                                m_uiLabelOrderName.text = CTools.GetTextByStrID(90192624);//"阶级";	
                                            }
                                            m_uiLabelMountName.text = aMountGrate.name;
                                        }
                                    }
                                }
                                else
                                {
                                    m_uiLabelMountOrdrer.gameObject.SetActive(false);
                                }
                            }
                        }
                        break;
                    // The grade data is saved for the property list whenever a row is found, but
                    // the name comes from the spirit grade or the mount itself, not from the grade
                    // row.
                    case E_MountStatusType.Mount_Advance:
                        if (m_uiLabelMountName != null)
                        {
                            CMountSystemInfo aMountInfo = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo;
                            if (aMountInfo != null)
                            {
                                int mountGrade = aMountInfo.nGrade;

                                if (mountGrade != 0)
                                {
                                    m_uiLabelMountOrdrer.gameObject.SetActive(true);
                                    MountGrateData aMountGrate = LiteExtra.AData<MountGrateData>.Dict[mountGrade];

                                    if (aMountGrate != null)
                                    {
                                        m_MountGrateData = aMountGrate;
                                    }
                                }
                                else
                                {
                                    m_uiLabelMountOrdrer.gameObject.SetActive(false);
                                }
                                m_uiLabelMountName.gameObject.SetActive(true);
                                if (IsSpirit)
                                {
                                    // The spirit grade used here is the mount system's current
                                    // spirit grade id minus one; for example, a current id of 12
                                    // looks up row 11.
                                    int nextGradeId = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId - 1;
                                    MountBaseSpiritGradeData aMountSpiritGradeInfo = null;
                                    if (LiteExtra.AData<MountBaseSpiritGradeData>.Dict.TryGetValue(nextGradeId, out aMountSpiritGradeInfo))
                                    {
                                        m_uiLabelMountName.text = aMountSpiritGradeInfo.GradeName;
                                    }

                                    if (null != m_uiLabelOrderName)
                                    {
                                        m_uiLabelOrderName.text = CTools.GetTextByStrID(90162754);//"灵力";	
                                    }
                                }
                                else
                                {
                                    if (null != m_uiLabelOrderName)
                                    {
                                        m_uiLabelOrderName.text = CTools.GetTextByStrID(90192624);//"阶级";	
                                    }
                                    // An ordinary mount that moved up a grade shows the mount's
                                    // own name.
                                    m_uiLabelMountName.text = aMountData.name;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                
                // The description is set for every status, including ones the switch skips.
                if (m_uiLabelMountDes != null)
                {
                    m_uiLabelMountDes.text = aMountData.rpDes;
                }
            }
        }

        /// <summary>
        /// Clears any earlier models and effects, builds the mount model for nMountId, fills the
        /// labels, adds the stage model, and moves the property root under Camera2DTop. Nothing
        /// from the mount table runs when no model attach point is set or when the id has no row.
        /// </summary>
        private void SetSuccessModel(int nMountId)
        {
            if(m_traMountModelGua != null)
            {
                DestoryMountModel();

                if(m_aMountModel != null)
                {
                    m_aMountModel.Destroy();
                }

                MountBaseData aMountData = null;

                // With no modHD no model is created, so OnModelFinsh is not raised from here, and
                // the effects and the click binding in SetSuccessEffect are not set up by this
                // path.
                if(LiteExtra.AData<MountBaseData>.Dict.TryGetValue(nMountId, out aMountData))
                {
                    if(!string.IsNullOrEmpty(aMountData.modHD))
                    {
                        CSpriteModel aSpriteModel = (m_aMountModel = new CSpriteModel(null));
                        m_aMountModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Scene;
                        // The finish handler is attached before Create so the load-finished event
                        // reaches OnModelFinsh.
                        m_aMountModel.EventOnModelFinish += OnModelFinsh;
                        m_aMountModel.Create("MountModel" + nMountId, aMountData.modHD, true, 0);

                        // Attaches the model to the model attach point under this window's logic.
                        BomberUiManager.Instance.Attach3DSpriteModel(m_iUiLogic, aSpriteModel, m_traMountModelGua.transform, true);
                    }

                    SetupUpgrateSuccess(aMountData);
                }
            }
            
            // The stage model is rebuilt on every call, whether or not a mount model was made.
            SetMountStageModel();

            if(m_traPropertyRoot != null)
            {
                // The layer change goes with the re-parent so the property root draws with
                // Camera2DTop; Release restores the saved parent and position.
                m_traPropertyRoot.transform.parent = BomberUiManager.Instance.Camera2DTop.transform;

                CEngineTools.ChangeLayer(m_traPropertyRoot.transform, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
            }
        }

        private void SetMountStageModel()
        {
            if (m_traMountStageModelGua != null)
            {
                // The stage model's path comes from source row 91000639 via the indexer, so that
                // row is expected to exist.
                string strResource = LiteExtra.AData<SourceData>.Dict[91000639].SourcePath;
                CSpriteModel tempModel = null;
                CSpriteModel aSpriteModel = (tempModel = new CSpriteModel(null));

                tempModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Scene;
                m_MountTaiZiModel = tempModel;
                tempModel.Create("MountStageModel", strResource, false, 20);

                if(tempModel != null)
                {
                    BomberUiManager.Instance.Attach3DSpriteModel(m_iUiLogic, aSpriteModel, m_traMountStageModelGua.transform, true);
                }
            }
        }

        void OnModelFinsh()
        {
            // Passes true only for Mount_Success, which loads the extra effects and binds the
            // show-properties click.
            if (m_iUiLogic != null)
                SetSuccessEffect(m_iUiLogic.eMountStatusType == E_MountStatusType.Mount_Success);
        }

        /// <summary>
        /// 销毁台子模型
        /// </summary>
        void DestoryTaiziModel()
        {
            // Destroys the stage model and clears the field, so a repeated call does nothing.
            if(m_MountTaiZiModel != null)
            {
                m_MountTaiZiModel.Destroy();
                m_MountTaiZiModel = null;
            }
        }

        /// <summary>
        /// 销毁坐骑显示模型
        /// </summary>
        void DestoryMountModel()
        {
            // Destroys the mount model and clears the field, then removes all three success
            // effects and the stage model; SetSuccessModel and Release both rely on this to start
            // from nothing.
            if(m_aMountModel != null)
            {
                m_aMountModel.Destroy();
                m_aMountModel.EventOnModelFinish = OnModelFinsh;
                m_aMountModel = null;
            }

            if(m_traGetAndSuccessEffwect != null)
            {
                RemoveUiEffect(91101154, m_traGetAndSuccessEffwect, ref m_bMountSuccessKey);
                RemoveUiEffect(91101155, m_traGetAndSuccessEffwect, ref m_bMountSuccessEffect1Key);
            }

            if (m_traNeedMoveEffectRoot != null)
            {
                RemoveUiEffect(91101156, m_traNeedMoveEffectRoot, ref m_bMountSuccessEffect2Key);
            }

            DestoryTaiziModel();
        }

        /// <summary>
        /// Undoes what showing the window did, in order: models and effects, the property panel,
        /// the mount tween and its handler, moved roots and parents, timers, the background click,
        /// the click state and the property tweens.
        /// </summary>
        public override void Release()
        {
            DestoryMountModel();
            
            if(m_traMountOrderProperty != null)
            m_traMountOrderProperty.Release();

            // The handler is removed before the tween is rewound, so its reverse play does not
            // reach TweenFinish.
            if(m_tweenMountPos != null)
            {
                if (aEventDl != null)
                    EventDelegate.Remove(m_tweenMountPos.onFinished, aEventDl);
                m_tweenMountPos.enabled = true;
                m_tweenMountPos.ResetToBeginning();
                m_tweenMountPos.PlayReverse();
            }
            
            // Put back first, because the move timer changes these positions while the window is
            // shown.
            if(m_traNeedMoveEffectRoot != null)
            {
                m_traNeedMoveEffectRoot.localPosition = m_ve3DefaultPos;
            }

            if (m_traPropertyRootParent != null && m_traPropertyRoot != null)
            {
                m_traPropertyRoot.parent = m_traPropertyRootParent;

                m_traPropertyRoot.localPosition = m_vectPropertyPos;
            }
            
            if (m_traEffectRootParent != null && m_traGetAndSuccessEffwect != null)
            {
                m_traGetAndSuccessEffwect.parent = m_traEffectRootParent;
            }

            // Stopping both timers keeps a pending callback from rebinding the click or moving
            // roots after release.
            m_uiTimer.StopAllSelf();
            m_uiEffectMoveTimer.StopAllSelf();
            if (m_objBgCollider != null)
            UIEventListener.Get(m_objBgCollider.gameObject).onClick = null;

            // The click state is left false here; Init is what sets it back to true.
            m_bIsShowProperty = false;

            SetDefalutTween();

            aEventDl = null;

            base.Release();
        }
    }

}
