/*
 * Builds one character model in the scene and keeps everything attached to it in step: a root
 * object, a "Local" child under it, and a pooled body prefab placed under that child, with weapon,
 * wing and fashion parts hung on the body's attachment points. ChangeAvatar hands the body, weapon
 * and wing slots to CAvatarData loaders and starts a slot only when no other slot is loading;
 * OnAvatarLoadFinish places each result, SetupModel wires up a new body, and CheckMoudleDownload
 * starts the next waiting slot or, when none waits, raises EventOnAllModelLoadFinish. Animation
 * calls go to every animator of the body, with single clips and whole controllers swapped in
 * through asynchronous loads whose completion raises the model and animation events. The same
 * object also tracks reference-counted art effects, replacement materials with their backups,
 * dynamic colliders, a shadow plane and a projector, and Destroy releases all of these before
 * destroying the root.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Engine
{
    /// <summary>
    /// Works with or without an owning CSprite. When none is given, the constructor picks UI load
    /// priority, GetAnimationPath and GetRevertAniCrlPath return empty strings, and
    /// AnimatorFunction plays states directly instead of loading missing clips on demand.
    /// </summary>
    public class CSpriteModel
    {
        #region general var
        public delegate void DelegateOnMountAniClipLoadFinish();
        public delegate void DelegateOnAnimFinish();
        public delegate void DelegateOnModelFinish();
        public delegate void DelegateOnAllModelLoadFinish();
        public delegate void DelegateRealShowChange(bool bRealShow);
        /// <summary>
        /// Null for models not owned by a sprite. Most branches below test for null before reading
        /// SpriteType, and player sprites are cast to CPlayerSpriteBase to read career and sex.
        /// </summary>
        private CSprite m_aSprite = null;
        /// <summary>
        /// m_objRoot is the object that Position, the rotation setters and Visible act on.
        /// m_objLocal is its child named "Local", under which the body, the shadow plane, the
        /// "ColliderDynamic" object and effects without an attachment point are placed.
        /// </summary>
        private GameObject m_objRoot = null;
        private Transform m_transjRoot = null;
        private GameObject m_objLocal = null;
        private Transform m_transjLocal = null;
        private GameObject m_objCollider = null;
        /// <summary>
        /// Animators taken from the body's AnimatorListControlerBase in SetupModel. It is null when
        /// no body is set up or the body lacks that component, and then every Animator* method
        /// returns without doing anything.
        /// </summary>
        private Animator[] m_arrAnimator = null;
        /// <summary>
        /// Same length and index order as m_arrAnimator. An entry is null when that animator has no
        /// AnimatorHelperBase, and AnimatorFunction then skips that animator unless
        /// m_bReplacedController is set.
        /// </summary>
        private AnimatorHelperBase[] m_arrAnimatorHelper = null;
        /// <summary>
        /// The pooled body instance from m_resourceBody. m_transHostModel is its transform and the
        /// parent that AvatarAttach falls back to.
        /// </summary>
        private GameObject m_objHostModel = null;
        private Transform m_transHostModel = null;
        /// <summary>
        /// Found lazily by AniEffectEvt somewhere under the root and kept once found.
        /// </summary>
        private AniEventProxyBase m_cAniEffectEvt = null;
        /// <summary>
        /// Set by Destroy and cleared by Create. Load callbacks test it so that results arriving
        /// after Destroy are dropped.
        /// </summary>
        private bool m_bIsDestroy = false;
        /// <summary>
        /// The body's AttachmentBase, which maps an attachment type to the objects that weapons,
        /// wings and effects are hung on. It is null until a body with that component is set up.
        /// </summary>
        private AttachmentBase m_aAttachment = null;
        private bool m_bLoadingMountAniClip = false; //坐骑是否正在加载动画片段
        /// <summary>
        /// Raised by the IsLoadingMountAniClip setter when loading ends and then cleared, so each
        /// handler added through ReplaceRideAnimation runs at most once.
        /// </summary>
        public DelegateOnMountAniClipLoadFinish EventOnMountAniClipLoadFinish;
        /// <summary>
        /// Raised at the end of SetupModel or, when controllers are still loading, by the
        /// ReverCrlNow callback once the last load is done. Unlike EventOnAnimFinish it is not
        /// cleared after it fires.
        /// </summary>
        public DelegateOnModelFinish EventOnModelFinish;
        /// <summary>
        /// Raised once a controller replacement pass has finished, or at once when there are no
        /// animators, and then set to null.
        /// </summary>
        public DelegateOnAnimFinish EventOnAnimFinish;
        /// <summary>
        /// Raised by CheckMoudleDownload when no avatar slot is still waiting to start.
        /// </summary>
        public DelegateOnAllModelLoadFinish EventOnAllModelLoadFinish;
        public DelegateRealShowChange EventRealShowChange;
        /// <summary>
        /// Load priority for every load started here. The constructor sets UI for a model without a
        /// sprite and SelfSceneItem for the local player's own sprite.
        /// </summary>
        public ResourceManager.E_LoadPRI ResourcePRI = ResourceManager.E_LoadPRI.Default;
        public ResourceManager.E_ResourcePersistType ResourcePersistType = ResourceManager.E_ResourcePersistType.Temp;
        /// <summary>
        /// All renderers under the body, attached parts included. It is refreshed whenever parts
        /// are attached and is the list that material replacement walks.
        /// </summary>
        private Renderer[] m_arrMeshRenderer = null;
        /// <summary>
        /// Renderers of the body captured in SetupModel, only when CanChangeShaderPara allows it.
        /// These are the renderers that receive the shared MaterialPropertyBlock.
        /// </summary>
        private Renderer[] m_arrBodyRenderer = null;
        private Renderer[] m_arrWeaponRender = null;
        private static int stc_nCurFrameCount;
        #endregion

        #region Composition
        /// <summary>
        /// One loader per slot. Each holds the requested paths, the tint values for the body and a
        /// Stage that ChangeAvatar and CheckMoudleDownload read so the slots load one after
        /// another.
        /// </summary>
        private CAvatarData m_aAvatarBody = new CAvatarData(E_AvatarType.E_AvatarType_Body);
        private CAvatarData m_aAvatarWeapon = new CAvatarData(E_AvatarType.E_AvatarType_Weapon);
        private CAvatarData m_aAvatarWing = new CAvatarData(E_AvatarType.E_AvatarType_Wing);
        /// <summary>
        /// Double buffers for the multi-part avatars. Parts arrive one at a time in the NewLoad
        /// lists, parked away from the model. When the slot's Stage becomes Loaded, the Trans list
        /// is released and refilled from the NewLoad list, so the previous set stays in place until
        /// the slot reports Loaded.
        /// </summary>
        private List<ResourceHelper> m_ltNewLoadBodyAttach = new List<ResourceHelper>();
        private List<ResourceHelper> m_ltTransBodyAttach = new List<ResourceHelper>();
        private List<ResourceHelper> m_ltNewLoadWeapon = new List<ResourceHelper>();
        private List<ResourceHelper> m_ltTransWeapon = new List<ResourceHelper>();
        /// <summary>
        /// Path and pooled transform of the current body. HaveBody tests it, and it is the resource
        /// released when a new body replaces it.
        /// </summary>
        private ResourceHelper m_resourceBody = null;
        /// <summary>
        /// Path and pooled transform of the current wing, hung on the ChestWing point.
        /// </summary>
        private ResourceHelper m_resourceWing = null;
        /// <summary>
        /// Mount type whose ride clips are in the override controllers; 0 means none.
        /// ClearOverrideController sets it back to 0, so the same type can be loaded again
        /// afterwards.
        /// </summary>
        public int m_nCurReplaceAniHourseType = 0; //当前替换的骑乘类型
        /// <summary>
        /// Pool tag used for the body, weapons, wing and attachments. Effects and the shadow plane
        /// use the Effect tag instead.
        /// </summary>
        private ResourceManager.E_ResourceTag m_eResourcePooledTag = ResourceManager.E_ResourceTag.Player;
        private string m_strAnimationPathBase = "Assets/Source_Char/Animation/"; //动画路径
        /// <summary>
        /// Set by Create. It makes SetupModel replace controllers with the paths from
        /// GetRevertAniCrlPath.
        /// </summary>
        private bool m_bRevertAniControl = false;
        private bool m_bLoadAsync = true;//默认用异步加载模型，但是为自己时不用异步加载

        //针对界面上的模型单独固定模型动画；与上面的区别开来
        private bool m_bLoveUIAniControl = false;
        /// <summary>
        /// Career and sex for the UI controller path. CreateUISprie sets them before Create, so
        /// SetupModel finds them when the body arrives.
        /// </summary>
        private int mLoveCarreer = 0;
        private E_Sex mLoveSex;

        /// <summary>
        /// Set when a player's controllers were swapped for the one at m_strReloadedControllerPath.
        /// SetupModel and ClearRevertCrl use the pair to put the previous controllers back.
        /// </summary>
        private bool m_bReloadedController = false;
        private string m_strReloadedControllerPath = "";

        /// <summary>
        /// ChangeAvatar sets this from whether the body path is empty. While it is false, HaveBody
        /// is true without a body, so effects can still be added.
        /// </summary>
        private bool m_bNeedBody = true;//应该有没有body，这串资源，有些时候他期待没有body
        #endregion

        #region ModelTimeCall
        TimeCallBack.Timer modelTimer = new TimeCallBack.Timer();
        #endregion

        #region SetShader
        #endregion

        #region Shadow
        /// <summary>
        /// Starts at Low, so a first ApplyShadow(Low) returns at once and loads no shadow plane.
        /// </summary>
        private ShadowManager.E_ShdowType m_eShadowType = ShadowManager.E_ShdowType.Low;
        private Transform m_trsShadowPlane = null;
        #endregion

        #region overrideAnimatorController
        /// <summary>
        /// Found or added on the body by BodyPropertySetter. SetupModel resets it, so the next read
        /// looks at the new body.
        /// </summary>
        private ShaderPropertySetter _bodyPropertySetter;
        /// <summary>
        /// UV animation components disabled by DisableUVAni. They are kept so that EnableUVAni
        /// re-enables exactly the same set.
        /// </summary>
        private UVAniBase[] _uvs;
        /// <summary>
        /// True only while SetupModel is starting controller replacement. While it is set,
        /// IsAnimatorControllerReplacedYet is false, which stops a load callback that completes
        /// inside that window from raising EventOnModelFinish before SetupModel does.
        /// </summary>
        private bool m_bStartReplaceAnimatorController = false;
        /// <summary>
        /// Set once a player's controller has been reloaded from the new path. While it is true,
        /// AnimatorFunction skips the AnimatorHelperBase checks and calls every animator directly.
        /// </summary>
        private bool m_bReplacedController = false;
        /// <summary>
        /// Reusable value holders. The Animator* wrappers write their values into these and pass
        /// the holders through param3array instead of boxing new values on each call.
        /// </summary>
        private RefValueType<float> refFloat1Value = new RefValueType<float>();
        private RefValueType<float> refFloat2Value = new RefValueType<float>();
        private RefValueType<int> refIntValue = new RefValueType<int>();
        private RefValueType<bool> refBoolValue = new RefValueType<bool>();
        /// <summary>
        /// Every state name reported by the animator helpers. It is built on the first
        /// AnimatorRandomPlay call and reused afterwards.
        /// </summary>
        private List<string> ltAnimatorName;
        private System.Random aRandomAnimator;
        /// <summary>
        /// Shared argument array filled by the Animator* wrappers. Its length is always 3, so the
        /// length checks in AnimatorFunction pass for these calls, and slots a wrapper does not
        /// write keep values from earlier calls.
        /// </summary>
        private object[] param3array = new object[3];
        #endregion

        #region ReplaceAnimationClip
        /// <summary>
        /// Suffix of the override slot names in the controllers. A clip for state "attack" goes
        /// into slot "attack_none", and mount clips go into "drive_none", "left_none", "right_none"
        /// and "drivestand_none".
        /// </summary>
        private string m_strAniNull = "_none";
        /// <summary>
        /// Keyed by state name. The value holds the slot name and the loaded clip path, which
        /// RestoreAnimationClip clears and releases.
        /// </summary>
        private Dictionary<string, CReplaceClipInfo> m_DicReplaceAnimation = new Dictionary<string, CReplaceClipInfo>();//需要变化的动作
        /// <summary>
        /// Mount clips currently in the override controllers, keyed by loaded clip name such as
        /// "drive03". Each value holds its slot name and path.
        /// </summary>
        private Dictionary<string, CReplaceClipInfo> m_DicReplaceRideAnimation =
            new Dictionary<string, CReplaceClipInfo>();
        /// <summary>
        /// One override controller per animator, at the same index, wrapping that animator's
        /// controller. Null entries mark animators without a controller.
        /// </summary>
        private AnimatorOverrideController[] m_arrOverrideController;
        /// <summary>
        /// Mount clips still loading. CheckRideClipLoadFinish removes each one as it arrives and
        /// ends IsLoadingMountAniClip when the list is empty.
        /// </summary>
        private List<CLoadingRideClip> m_ltRideClip = new List<CLoadingRideClip>();
        /// <summary>
        /// Base names of the four mount clips. ReplaceRideAnimation appends the two-digit mount
        /// type to pick the files.
        /// </summary>
        private string[] m_arrClipName = { "drive", "left", "right", "drivestand" };
        #endregion

        #region RevertAnimatorController
        /// <summary>
        /// Original controller and loaded controller path for each requested path. Entries are
        /// added as loads finish, and ClearRevertCrl empties the map after restoring the originals.
        /// </summary>
        private Dictionary<string, CRevertControlInfo> m_dicReverAniCrlInfo = new Dictionary<string, CRevertControlInfo>();
        /// <summary>
        /// Controller paths still loading. A path appears once for each animator that requested it.
        /// </summary>
        private List<string> _RevertWaits = new List<string>();
        /// <summary>
        /// True once a controller replacement pass has no loads left.
        /// </summary>
        private bool _RevertInit = false;
        public bool RevertControllerInit
        {
            get { return _RevertInit; }
        }
        #endregion
        #region SetCollider

        #endregion
        #region VarDynamicCollider
        /// <summary>
        /// Returned unchanged by GetBodyColliderSize; nothing in this class writes it.
        /// </summary>
        private Vector3 vCollider = new Vector3(0, 1.7f, 0);//默认的碰撞大小
        public ResourceManager.E_ResourceTag ResourceTag
        {
            get { return m_eResourcePooledTag; }
            set { m_eResourcePooledTag = value; }
        }
        /// <summary>
        /// Last tag handed out. It is incremented before use, so the first collider gets tag 1, and
        /// tags are never reused within one model.
        /// </summary>
        private int m_nColliderTag = 0;
        /// <summary>
        /// Every collider request, including entries whose collider was not made because of missing
        /// parameters.
        /// </summary>
        private List<CColliderHelper> m_ltColliders = new List<CColliderHelper>();
        #endregion

        #region Material
        /// <summary>
        /// Path of the replacement material in use and of the one still loading; an empty string
        /// means none. OnMaterialLoaded discards any load whose path is not m_strNeedMaterialPath.
        /// </summary>
        private string m_strCurMaterialPath = "";
        private string m_strNeedMaterialPath = "";
        private MaterialPropertyBlock m_aMaterialPropertyBlock = null;
        /// <summary>
        /// Created on first use and shared by all body renderers. Every value set on it stays set
        /// and is sent again on each ApplyMaterialPropertyBlock.
        /// </summary>
        private MaterialPropertyBlock UseMaterialPropertyBlock
        {
            get
            {
                if (m_aMaterialPropertyBlock == null)
                {
                    m_aMaterialPropertyBlock = new MaterialPropertyBlock();
                }
                return m_aMaterialPropertyBlock;
            }
        }
        /// <summary>
        /// Replacement material currently applied, or waiting for a body when none exists yet. A
        /// non-null value means a replacement is active and m_dictMaterialBack holds the originals.
        /// </summary>
        private Material m_aReplaceMaterial = null;

        /// <summary>
        /// Original sharedMaterial of each renderer. It is recorded only when the first replacement
        /// is applied, so later replacements keep the real originals.
        /// </summary>
        private MELRATRADictionary<Renderer, Material> m_dictMaterialBack = new MELRATRADictionary<Renderer, Material>(null);
        #endregion

        #region ArtEffect
        /// <summary>
        /// Active effects, one entry per path. Each entry owns its list node and removes itself
        /// through it.
        /// </summary>
        private LinkedList<ArtEffectData> m_ltArtEffect = new LinkedList<ArtEffectData>();
        /// <summary>
        /// Angle from the latest AddArtEffect. ReBind and AssignToAttachment read it and set it
        /// back to zero.
        /// </summary>
        private Vector3 m_v3EffectAngle = Vector3.zero;
        /// <summary>
        /// Scratch list for DelEffectsByTag, cleared after each use.
        /// </summary>
        private List<ArtEffectData> ltDelEffects = new List<ArtEffectData>();

        /// <summary>
        /// Holding plays the effect's "work" state. Leave plays "leave" and detaches the effect
        /// once that state has run.
        /// </summary>
        enum E_EffectState
        {
            Holding,
            Leave,
        }

        /// <summary>
        /// One effect path attached to the model. It holds the pooled instances (one per attachment
        /// point), the reference count from repeated AddArtEffect calls, optional timed removal,
        /// and the Holding and Leave states used when the effect supports them.
        /// </summary>
        class ArtEffectData
        {
            #region Effect
            private E_EffectState m_eCurState = E_EffectState.Holding;//目前状态   

            /// <summary>
            /// Raised by each AddArtEffect of the same path and lowered by DelArtEffect and by the
            /// destroy timer. Removal starts when it reaches zero.
            /// </summary>
            private int m_nRef = 0;//引用计数

            private string m_strEffectPath = "";//路径

            /// <summary>
            /// Delay handed to TimeCallBack before OnCallBackDestroy runs, taken from EffectConfig
            /// or DestroyByTimeBase.
            /// </summary>
            private float m_fDestroyTime = 0f;

            /// <summary>
            /// Animators found in instances while SupportMechanism was set. ChangeState plays
            /// "work" or "leave" on them.
            /// </summary>
            private List<Animator> m_ltAnimators;

            /// <summary>
            /// Pooled instances, in the order their attachment points were listed. RefreshBind
            /// pairs them with roots by index.
            /// </summary>
            private List<Transform> m_ltTransEffect;

            public int Tag { get; set; }

            /// <summary>
            /// Created once with this entry as its value, so the entry can be removed from
            /// m_ltArtEffect without a search.
            /// </summary>
            private LinkedListNode<ArtEffectData> m_aNode;
            #endregion

            private Vector3 offsetScale = Vector3.one;

            /// <summary>
            /// Objects used only as keys for TimeCallBack, so the destroy timer and the leave timer
            /// can be stopped independently.
            /// </summary>
            private object m_objDestroyTimer = new object();
            private object m_objLeaveTimer = new object();

            /// <summary>
            /// A new entry is neither loaded nor timed. Loaded is set when the first load result
            /// for its path arrives.
            /// </summary>
            public ArtEffectData(string strPath)
            {
                m_strEffectPath = strPath;
                Loaded = false;
                DestroyByTime = false;
                m_aNode = new LinkedListNode<ArtEffectData>(this);
            }

            #region common PR

            public LinkedListNode<ArtEffectData> Node
            {
                get
                {
                    return m_aNode;
                }
            }

            public bool DestroyByTime { get; set; }

            public Vector3 OffSetScale
            {
                get
                {
                    return offsetScale;
                }
                set
                {
                    offsetScale = value;
                }
            }

            public Vector3 OffSetPos { get; set; }

            public bool SupportMechanism { get; set; }

            public string StrPath
            {
                get { return m_strEffectPath; }
            }

            public int Ref
            {
                get { return m_nRef; }
            }

            public bool Loaded { get; set; }

            public TAttachmentType AttachType { get; set; }

            public bool Bind { get; set; }

            public E_EffectState CurState
            {
                get
                {
                    return m_eCurState;
                }
            }
            #endregion

            /// <summary>
            /// Stores the delay and starts the timer at once. ArtEffectLoadFinish calls this while
            /// it reads the effect's settings.
            /// </summary>
            public void SetupDestroyTime(float fDestroyTime)
            {
                m_fDestroyTime = fDestroyTime;

                UpdateDestroyTime();
            }

            /// <summary>
            /// Starts a one-shot callback to OnCallBackDestroy after m_fDestroyTime under the
            /// m_objDestroyTimer key. AddArtEffect calls it again when the same path is added while
            /// the effect is live.
            /// </summary>
            public void UpdateDestroyTime()
            {
                TimeCallBack.BeginForNormalCallBack(m_objDestroyTimer, m_fDestroyTime, new TimeCallBack.DelegateNormalCallBack(OnCallBackDestroy), TimeCallBack.E_Style.E_Style_Once);
            }

            public void AddRef()
            {
                ++m_nRef;
            }

            /// <summary>
            /// Turns each live instance off and on, so its components start over when the same
            /// effect is added again.
            /// </summary>
            public void Reset()
            {
                if (m_ltTransEffect != null)
                {
                    for (int i = 0; i < m_ltTransEffect.Count; ++i)
                    {
                        if (m_ltTransEffect[i])
                        {
                            m_ltTransEffect[i].gameObject.SetActive(false);
                            m_ltTransEffect[i].gameObject.SetActive(true);
                        }
                    }
                }
            }

            public void SubRef()
            {
                --m_nRef;
            }

            /// <summary>
            /// Returns every instance to the Effect pool and stops both timers. The entry itself
            /// stays in the list, so callers also call DetachDataNodeFromList when they are done
            /// with it.
            /// </summary>
            public void DetachTransfrom()
            {
                if (m_ltTransEffect != null)
                {
                    for (int i = 0; i < m_ltTransEffect.Count; ++i)
                    {
                        if (m_ltTransEffect[i] != null)
                        {
                            ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, m_ltTransEffect[i]);
                        }
                    }
                }
                // The resource is released once per entry, and only after the load has
                // finished.
                if (Loaded)
                {
                    ResourceManager.Instance.ReleaseResource(m_strEffectPath);
                }

                TimeCallBack.StopAllSelf(m_objLeaveTimer);
                TimeCallBack.StopAllSelf(m_objDestroyTimer);
            }

            /// <summary>
            /// Holding cancels a pending leave timer and restarts "work". Leave plays "leave" and
            /// schedules OnCallBackLeaveAfter, passing the length of the first animator's current
            /// state as the delay; a state 1.2 long gives a delay of 1.2.
            /// </summary>
            public void ChangeState(E_EffectState eState)
            {
                switch (eState)
                {
                    case E_EffectState.Holding:
                        {
                            TimeCallBack.StopAllSelf(m_objLeaveTimer);
                            for (int i = 0; i < m_ltAnimators.Count; ++i)
                                m_ltAnimators[i].Play("work");
                            m_eCurState = E_EffectState.Holding;
                        }
                        break;
                    case E_EffectState.Leave:
                        {
                            for (int i = 0; i < m_ltAnimators.Count; ++i)
                                m_ltAnimators[i].Play("leave");

                            // With no animators no timer is set. The entry then stays attached in
                            // Leave until AddArtEffect brings it back or DelEffectsByTag or
                            // ClearEffect removes it.
                            if (m_ltAnimators.Count > 0)
                            {
                                AnimatorStateInfo ani = m_ltAnimators[0].GetCurrentAnimatorStateInfo(0);

                                TimeCallBack.BeginForNormalCallBack(m_objLeaveTimer, ani.length, new TimeCallBack.DelegateNormalCallBack(OnCallBackLeaveAfter), TimeCallBack.E_Style.E_Style_Once);
                            }

                            m_eCurState = E_EffectState.Leave;
                        }
                        break;
                    default:
                        {
                            TimeCallBack.StopAllSelf(m_objLeaveTimer);
                        }
                        break;
                }
            }

            /// <summary>
            /// Removes the entry from whichever list holds its node. The List check makes a second
            /// call, or a call after ClearEffect, do nothing.
            /// </summary>
            public void DetachDataNodeFromList()
            {
                if (m_aNode != null && m_aNode.List != null)
                {
                    m_aNode.List.Remove(m_aNode);
                }
            }

            /// <summary>
            /// Runs once the count has run out. Effects that support the states fade out through
            /// Leave; all others are detached and removed at once.
            /// </summary>
            public void CheckAndEnterMechanism()
            {
                if (SupportMechanism)
                {
                    if (m_eCurState != E_EffectState.Leave)
                    {
                        ChangeState(E_EffectState.Leave);
                    }
                }
                else
                {
                    DetachTransfrom();

                    DetachDataNodeFromList();
                }
            }

            /// <summary>
            /// Each timer run takes one reference. Removal starts only when the count is at or
            /// below zero, so an effect still held by other AddArtEffect calls stays attached.
            /// </summary>
            private void OnCallBackDestroy(object iTarget)
            {
                SubRef();

                if (m_nRef <= 0)
                {
                    CheckAndEnterMechanism();
                }
            }

            /// <summary>
            /// Runs after the leave state has played: the instances go back to the pool and the
            /// entry leaves the list.
            /// </summary>
            private void OnCallBackLeaveAfter(object iTarget)
            {
                DetachTransfrom();

                DetachDataNodeFromList();
            }

            public void SetupPos()
            {
            }

            /// <summary>
            /// Moves instance i to root i; roots beyond the number of instances are ignored.
            /// Instances are reparented only when Bind is set, and are placed at the root's
            /// position plus OffSetPos.
            /// </summary>
            public void RefreshBind(List<GameObject> arrRoot, Vector3 v3Angle = default(Vector3))
            {

                if (arrRoot == null || m_ltTransEffect == null)
                {
                    return;
                }

                try
                {
                    for (int i = 0; i < arrRoot.Count; i++)
                    {
                        if (i < m_ltTransEffect.Count)
                        {

                            if (Bind)
                                m_ltTransEffect[i].transform.parent = arrRoot[i].transform;

                            m_ltTransEffect[i].position = arrRoot[i].transform.position + OffSetPos;

                            // A non-zero angle supplies only the y rotation; x and z come from the
                            // root. For example, angle (0, 90, 0) with root angles (10, 30, 5)
                            // gives (10, 90, 5).
                            if (v3Angle != Vector3.zero)
                            {
                                Vector3 Newv3Angle = v3Angle;
                                Newv3Angle.x = arrRoot[i].transform.eulerAngles.x;
                                Newv3Angle.z = arrRoot[i].transform.eulerAngles.z;
                                m_ltTransEffect[i].eulerAngles = Newv3Angle;
                            }
                            else
                            {
                                m_ltTransEffect[i].eulerAngles = arrRoot[i].transform.eulerAngles;
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }

            /// <summary>
            /// Adds one pooled instance. When SupportMechanism is already set, the first Animator
            /// in the instance's children is kept for the Holding and Leave states.
            /// </summary>
            public void AddEffectTrs(Transform trs)
            {
                if (m_ltTransEffect == null)
                {
                    m_ltTransEffect = new List<Transform>();
                }

                if (m_ltAnimators == null)
                {
                    m_ltAnimators = new List<Animator>();
                }

                m_ltTransEffect.Add(trs);

                if (SupportMechanism)
                {
                    Animator aniator = trs.GetComponentInChildren(typeof(Animator)) as Animator;

                    if (aniator != null)
                    {
                        m_ltAnimators.Add(aniator);
                    }
                }
            }
        }
        #endregion
        #region Reflect
        #endregion
        /// <summary>
        /// A model with no sprite loads at UI priority and keeps the defaults for everything else.
        /// The local player's sprite gets SelfSceneItem priority.
        /// </summary>
        public CSpriteModel(CSprite aSprite = null)
        {
            m_aSprite = aSprite;
            if (m_aSprite == null)
            {
                ResourcePRI = ResourceManager.E_LoadPRI.UI;
                return;
            }
            if (m_aSprite.BeSelf())
            {
                ResourcePRI = ResourceManager.E_LoadPRI.SelfSceneItem;
            }
        }

        public bool IsSprite
        {
            get
            {
                return m_aSprite != null;
            }
        }

        public bool IsDestroy
        {
            get
            {
                return m_bIsDestroy;
            }
        }

        /// <summary>
        /// True once a body is set up, or when the last body request had an empty path so no body
        /// is expected. AddArtEffect does nothing while this is false.
        /// </summary>
        public bool HaveBody
        {
            get
            {
                if (m_resourceBody != null)
                {
                    return true;
                }
                else if (!m_bNeedBody)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsLoadingMountAniClip
        {
            get
            {
                return m_bLoadingMountAniClip;
            }
            // Clearing the flag runs EventOnMountAniClipLoadFinish and then drops it. Setting the
            // flag to true raises nothing.
            set
            {
                m_bLoadingMountAniClip = value;

                if (!m_bLoadingMountAniClip)
                {
                    if (EventOnMountAniClipLoadFinish != null)
                    {
                        EventOnMountAniClipLoadFinish();
                        EventOnMountAniClipLoadFinish = null;
                    }
                }
            }
        }

        public GameObject ObjRoot
        {
            get { return m_objRoot; }
        }

        public Transform TransRoot
        {
            get { return m_transjRoot; }
        }

        public GameObject HostModel
        {
            get { return m_objHostModel; }
        }

        /// <summary>
        /// Reads and sets the root's own active flag. With no root, the getter returns false and
        /// the setter does nothing.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (m_objRoot != null)
                {
                    return m_objRoot.activeSelf;
                }
                return false;
            }
            set
            {
                if (m_objRoot != null)
                {
                    m_objRoot.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Local position of the body under its parent. Without a body, the getter returns (-99999,
        /// -99999, -99999) and the setter does nothing.
        /// </summary>
        public Vector3 ModelLocalPosition
        {
            get
            {
                if (m_transHostModel != null)
                {
                    return m_transHostModel.localPosition;
                }
                return new Vector3(-99999f, -99999f, -99999f);
            }
            set
            {
                if (m_transHostModel != null)
                {
                    m_transHostModel.localPosition = value;
                }
            }
        }

        /// <summary>
        /// Sends the message to the object of each animator, so the receivers are components on
        /// those objects rather than on the root.
        /// </summary>
        public void SendMessageToBodyctrl(string strFunName, System.Object obj, SendMessageOptions options)
        {
            if (m_arrAnimator != null)
            {
                for (int i = 0; i < m_arrAnimator.Length; ++i)
                {
                    if (m_arrAnimator[i] == null)
                        continue;

                    m_arrAnimator[i].gameObject.SendMessage(strFunName, obj, options);
                }
            }
        }

        /// <summary>
        /// Returns (-99999, -99999, -99999) when there is no root, as after Destroy.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot.position;
                }
                return new Vector3(-99999f, -99999f, -99999f);
            }
            set
            {
                if (m_transjRoot != null)
                {
                    m_transjRoot.position = value;
                }
            }
        }

        public Vector3 EularAngle
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot.localEulerAngles;
                }
                return Vector3.zero;
            }
            set
            {
                if (m_transjRoot != null)
                {
                    m_transjRoot.localEulerAngles = value;
                }
            }
        }

        public Vector3 WorldEularAngle
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot.eulerAngles;
                }
                return Vector3.zero;
            }
            set
            {
                if (m_transjRoot != null)
                {
                    m_transjRoot.eulerAngles = value;
                }
            }

        }

        public void SetRotate(Vector3 v3Rotate)
        {
            if (m_transjRoot != null)
            {
                m_transjRoot.eulerAngles = v3Rotate;
            }
        }

        public void SetLocalRotate(Vector3 v3Rotate)
        {
            if (m_transjRoot != null)
            {
                m_transjRoot.localEulerAngles = v3Rotate;
            }
        }

        public Vector3 TransForward
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot.forward;
                }
                return Vector3.zero;
            }
        }

        public Vector3 TransEularRotate
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot.eulerAngles;
                }

                return Vector3.zero;
            }
        }

        /// <summary>
        /// Turns the root toward the point and then keeps only its yaw, with pitch and roll set to
        /// zero. A target straight above the model therefore changes only the y angle.
        /// </summary>
        public void LookAt(Vector3 v3)
        {
            if (m_transjRoot != null)
            {
                m_transjRoot.LookAt(v3);

                v3.x = v3.z = 0;

                v3.y = m_transjRoot.eulerAngles.y;

                m_transjRoot.eulerAngles = v3;
            }
        }

        /// <summary>
        /// Unlike LookAt, this keeps the full rotation toward the point, pitch and roll included.
        /// </summary>
        public void LookAtAllEuler(Vector3 v3)
        {
            if (m_transjRoot != null)
            {
                m_transjRoot.LookAt(v3);
            }
        }

        public Transform ModelTransform
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot;
                }
                return null;
            }
        }

        /// <summary>
        /// Scale of the root object, or Vector3.zero when there is no root.
        /// </summary>
        public Vector3 TransScale
        {
            get
            {
                if (m_objRoot)
                {
                    return m_objRoot.transform.localScale;
                }
                return Vector3.zero;
            }
            set
            {
                if (m_objRoot)
                {
                    m_objRoot.transform.localScale = value;
                }
            }
        }

        public Quaternion TransRotation
        {
            get
            {
                if (m_transjRoot != null)
                {
                    return m_transjRoot.rotation;
                }
                return Quaternion.identity;
            }
            set
            {
                if (m_transjRoot != null)
                {
                    m_transjRoot.rotation = value;
                }
            }
        }

        /// <summary>
        /// Builds the asset path of an animation clip. Players use the career and sex folder unless
        /// the sprite is in the E_ChangeAvata secondary state. Monsters, cars and transformed
        /// players look in an "animation" folder beside the body prefab. Other sprite types, and a
        /// missing sprite, give an empty string, which callers treat as nothing to load.
        /// </summary>
        private string GetAnimationPath(string strAniName, string HorseAniPerfix = "")
        {
            if (m_aSprite == null)
            {
                return "";
            }
            string strPath = "";
            switch (m_aSprite.SpriteType)
            {
                case CSprite.ESpriteType.PlayerSelf:
                case CSprite.ESpriteType.PlayerOther:
                case CSprite.ESpriteType.PlayerRobot:
                    //添加一个后缀来匹配新的动作,但注意对当前不同的旧职业动作依然有效
                    if (!m_aSprite.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata))
                    {
                        CPlayerSpriteBase aPlayerSpriteBase = (CPlayerSpriteBase)m_aSprite;
                        if (aPlayerSpriteBase != null)
                        {
                            // A name containing "new" carries a folder suffix between index 3 and
                            // its first underscore: "new01_attack" gives "_01". A career 2 male
                            // then gets
                            // "Assets/Source_Char/Animation/player/ZJ_xieling/package_char_animation_ZJ_xieling_01/animation/new01_attack.anim".
                            // The name needs an underscore at index 3 or later for Substring to
                            // succeed.
                            if (strAniName.Contains("new"))
                            {
                                int nIndex = strAniName.IndexOf("_");
                                string newSexCarrer = "_" + strAniName.Substring(3, nIndex - 3);
                                strPath = m_strAnimationPathBase + "player/" + GetPathWithSexAndCareer(aPlayerSpriteBase.DataRoleBase.career, aPlayerSpriteBase.Sex) + newSexCarrer + "/animation/" + strAniName + ".anim";
                            }
                            else if (!string.IsNullOrEmpty(HorseAniPerfix) && HorseAniPerfix.Contains("new") == true)
                            {
                                int nIndex = HorseAniPerfix.IndexOf("_");
                                string newSexCarrer = "_" + HorseAniPerfix.Substring(3, nIndex - 3);
                                strPath = m_strAnimationPathBase + "player/" + GetPathWithSexAndCareer(aPlayerSpriteBase.DataRoleBase.career, aPlayerSpriteBase.Sex) + newSexCarrer + "/animation/" + strAniName + ".anim";
                            }
                            else
                            {
                                strPath = m_strAnimationPathBase + "player/" + GetPathWithSexAndCareer(aPlayerSpriteBase.DataRoleBase.career, aPlayerSpriteBase.Sex) + "/animation/" + strAniName + ".anim";
                            }
                        }
                    }
                    else
                    {
                        // Uses the folder of the body prefab path plus "/animation/". A body at
                        // "a/b/m1.prefab" and clip "attack" give "a/b/animation/attack.anim".
                        int nIndex = m_aAvatarBody.AvatarPathData1.AvatarPath.LastIndexOf("/");
                        strPath = m_aAvatarBody.AvatarPathData1.AvatarPath.Substring(0, nIndex) + "/animation/" + strAniName + ".anim";
                    }
                    break;
                case CSprite.ESpriteType.Monster:
                case CSprite.ESpriteType.Car:
                    {
                        int nIndex = m_aAvatarBody.AvatarPathData1.AvatarPath.LastIndexOf("/");
                        strPath = m_aAvatarBody.AvatarPathData1.AvatarPath.Substring(0, nIndex) + "/animation/" + strAniName + ".anim";
                    }
                    break;
            }
            return strPath;
        }

        /// <summary>
        /// Builds a controller path for players only. Controller "base" for a career 3 female gives
        /// "Assets/Source_Char/Animation/player/N_ZJ_banshan/package_char_animation_N_ZJ_banshan/controller/base_revert.controller".
        /// Other sprite types give an empty string, and RevertAnimatorController then skips the
        /// animator.
        /// </summary>
        private string GetRevertAniCrlPath(string strCrlName)
        {
            if (m_aSprite == null)
            {
                return "";
            }
            string strPath = "";
            switch (m_aSprite.SpriteType)
            {
                case CSprite.ESpriteType.PlayerSelf:
                case CSprite.ESpriteType.PlayerOther:
                case CSprite.ESpriteType.PlayerRobot:
                    CPlayerSpriteBase aPlayerSpriteBase = (CPlayerSpriteBase)m_aSprite;
                    if (aPlayerSpriteBase != null)
                    {
                        strPath = m_strAnimationPathBase + "player/" + GetPathWithSexAndCareer(aPlayerSpriteBase.DataRoleBase.career, aPlayerSpriteBase.Sex) + "/controller/" + strCrlName + "_revert.controller";
                    }
                    break;
            }
            return strPath;
        }

        /// <summary>
        /// Returns "&lt;folder&gt;/package_char_animation_&lt;folder&gt;", where the folder is the
        /// career name with "N_" in front for E_Sex_Girl. Career 1 male gives
        /// "ZJ_mojin/package_char_animation_ZJ_mojin" and career 1 female gives
        /// "N_ZJ_mojin/package_char_animation_N_ZJ_mojin". Career 4 and unlisted careers give an
        /// empty folder name.
        /// </summary>
        private string GetPathWithSexAndCareer(int nCareer, E_Sex eSex)
        {
            string strCareer = "";
            switch (nCareer)
            {
                case 1:
                    strCareer = "ZJ_mojin";
                    break;
                case 2:
                    strCareer = "ZJ_xieling";
                    break;
                case 3:
                    strCareer = "ZJ_banshan";
                    break;
                case 4:
                    strCareer = "";
                    break;
            }
            if (eSex != E_Sex.E_Sex_Boy && eSex == E_Sex.E_Sex_Girl)
            {
                strCareer = "N_" + strCareer;
            }
            strCareer = strCareer + "/package_char_animation_" + strCareer;
            return strCareer;
        }

        /// <summary>
        /// Uses the same folder rule as GetPathWithSexAndCareer with "package_char_controller_" in
        /// place of the animation prefix. Career 2 male gives
        /// "ZJ_xieling/package_char_controller_ZJ_xieling".
        /// </summary>
        private string GetControllerPathWithSexAndCareer(int nCareer, E_Sex eSex)
        {
            string strCareer = "";
            switch (nCareer)
            {
                case 1:
                    strCareer = "ZJ_mojin";
                    break;
                case 2:
                    strCareer = "ZJ_xieling";
                    break;
                case 3:
                    strCareer = "ZJ_banshan";
                    break;
                case 4:
                    strCareer = "";
                    break;
            }
            if (eSex != E_Sex.E_Sex_Boy && eSex == E_Sex.E_Sex_Girl)
            {
                strCareer = "N_" + strCareer;
            }
            strCareer = strCareer + "/package_char_controller_" + strCareer;
            return strCareer;
        }

        /// <summary>
        /// Builds the objects and starts loading the body at once, with no weapon or wing paths and
        /// no tint.
        /// </summary>
        public void Create(string strName, string strPath, bool bResident = false, int nLayer = 0)
        {
            Create(strName, bResident, nLayer);
            ChangeAvatar(E_AvatarType.E_AvatarType_Body, strPath, "", "");
        }

        /// <summary>
        /// Stores the UI controller settings first, because SetupModel reads them when the body
        /// arrives.
        /// </summary>
        public void CreateUISprie(string strName, bool bResident, int nLayer, int carerr, E_Sex _sex, bool bForceSync = false, bool _bLoveUIAniControl = false)
        {
            m_bLoveUIAniControl = _bLoveUIAniControl;
            mLoveCarreer = carerr;
            mLoveSex = _sex;
            Create(strName, bResident, nLayer, bForceSync);
        }

        /// <summary>
        /// A repeat call keeps the existing root objects and only updates the load mode and the
        /// revert flag. After Destroy the root is null, so new objects are made.
        /// </summary>
        public void Create(string strName, bool bResident = false, int nLayer = 0, bool bForceSync = false, bool bRevertAniControl = false)
        {
            // Loads for the local player, or when forced, are synchronous; all other loads stay
            // asynchronous.
            if (m_aSprite != null && m_aSprite.SpriteType == CSprite.ESpriteType.PlayerSelf)
            {
                m_bLoadAsync = false;
            }
            if (bForceSync == true)
            {
                m_bLoadAsync = false;
            }

            m_bRevertAniControl = bRevertAniControl;

            if (m_objRoot == null)
            {
                m_objRoot = new GameObject("sprite" + strName);
                m_transjRoot = m_objRoot.transform;

                m_objLocal = new GameObject("Local");
                m_transjLocal = m_objLocal.transform;
                m_transjLocal.parent = m_transjRoot;

                // A resident root survives scene loads.
                if (bResident)
                {
                    GameObject.DontDestroyOnLoad(m_objRoot);
                }

                m_objRoot.layer = nLayer;

                // Empty holder under Local. RemoveDynamicCollider and SetDynamicColliderEnable
                // return early once Destroy has cleared it.
                m_objCollider = new GameObject("ColliderDynamic");
                m_objCollider.transform.parent = m_transjLocal;
            }
            m_bIsDestroy = false;
        }

        /// <summary>
        /// Apply Shadow effect
        /// </summary>
        /// <param name="eType"></param>
        public void ApplyShadow(ShadowManager.E_ShdowType eType)
        {
            // Low loads a shadow plane prefab from the SourceData entry with key 91000358. Height
            // moves the model to layer 16 and any other type to layer 10, and both remove the
            // plane. Low does not change the layer.
            if (m_eShadowType == eType)
                return;

            m_eShadowType = eType;

            if (eType == ShadowManager.E_ShdowType.Low)
            {
                SourceData soueceData;

                if (AData<SourceData>.Dict.ContainsKey(91000358))
                {
                    soueceData = AData<SourceData>.Dict[91000358];

                    if (soueceData != null)
                    {
                        ResourceManager.Instance.LoadResource(soueceData.SourcePath, ResourcePersistType, new ResourceManager.DelegateResourceLoaded(OnShadowPlaneLoaded));
                    }
                }
            }
            else
            {
                if (eType == ShadowManager.E_ShdowType.Height)
                {
                    ChangeLayer(16);
                    DestoryShadowPanel();
                }
                else
                {
                    ChangeLayer(10);
                    DestoryShadowPanel();
                }
            }
        }

        /// <summary>
        /// Returns the plane to the Effect pool and releases the resource loaded through the same
        /// SourceData entry. Does nothing when no plane is shown.
        /// </summary>
        private void DestoryShadowPanel()
        {
            if (m_trsShadowPlane != null)
            {
                SourceData soueceData = AData<SourceData>.Dict[91000358];
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect, m_trsShadowPlane);
                ResourceManager.Instance.ReleaseResource(soueceData.SourcePath);
                m_trsShadowPlane = null;
            }
        }

        /// <summary>
        /// Drops the result, releasing the resource, when the model was destroyed or the shadow
        /// type changed during the load. Otherwise a pooled instance goes under Local at scale 2,
        /// on layer 17, tagged "LayerMark".
        /// </summary>
        private void OnShadowPlaneLoaded(string strPath, UnityEngine.Object obj)
        {
            if (IsDestroy || m_eShadowType != ShadowManager.E_ShdowType.Low)
            {
                ResourceManager.Instance.ReleaseResource(strPath);
                return;
            }

            GameObject objModel = obj as GameObject;
            if (objModel == null)
            {
                return;
            }

            Transform trans = ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.Effect);
            trans.parent = m_transjLocal;
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            trans.localScale = new Vector3(2.0f, 2.0f, 2.0f);
            CEngineTools.ChangeLayer(trans, 17);
            trans.tag = "LayerMark";
            m_trsShadowPlane = trans;
        }

        /// <summary>
        /// Tears the model down in order. Colliders are unregistered, UV animation is re-enabled,
        /// mount and state clips and swapped controllers are restored, and the shadow plane is
        /// removed. EventOnModelFinish and EventOnAnimFinish are dropped before the effects and
        /// avatar parts are returned, and the root is destroyed last.
        /// </summary>
        public void Destroy()
        {
            m_bIsDestroy = true;

            for (int i = 0; i < m_ltColliders.Count; i++)
            {
                if (m_ltColliders[i] != null)
                {
                    if (m_ltColliders[i].collider != null)
                    {
                        m_ltColliders[i].collider.UnRegiste();
                    }
                }
            }
            //强制关闭UVAni，预防被缓存
            EnableUVAni();
            // Restoring clips and controllers needs m_arrAnimator, which is cleared further down.
            ClearOverrideController();

            m_bReplacedController = false;

            ClearRevertCrl();

            //阴影的清除
            DestoryShadowPanel();

            EventOnModelFinish = null;
            EventOnAnimFinish = null;
            ClearEffect();
            ClearAvatar();
            m_transHostModel = null;
            m_arrAnimator = null;

            m_objHostModel = null;

            m_transjRoot = null;

            //脚本本身在资源池里边，还会回调，显示为null，故添加一个延迟删除

            if (Application.isPlaying)
            {
                // In play mode the root is destroyed after 0.1 seconds; outside play mode
                // DestroyImmediate is used.
                UnityEngine.Object.Destroy(m_objRoot, 0.1f);
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(m_objRoot);
            }
            m_objCollider = null;

            m_objRoot = null;
        }

        /// <summary>
        /// Empties both override clip sets and the pending mount loads, resets the mount type and
        /// drops the override controllers. A later InitOverrideController builds new ones.
        /// </summary>
        public void ClearOverrideController()
        {
            RestoreAnimationClip();
            RestoreRideAnimationClip();
            m_ltRideClip.Clear();

            m_nCurReplaceAniHourseType = 0;

            m_arrOverrideController = null;
        }

        public Renderer[] GetMeshRendererArrary()
        {
            return m_arrMeshRenderer;
        }

        /// <summary>
        /// Null without a body. Otherwise it is the body's ShaderPropertySetter, added when missing
        /// and cached until SetupModel sets up another body.
        /// </summary>
        public ShaderPropertySetter BodyPropertySetter
        {
            get
            {
                if (m_transHostModel == null)
                {
                    return null;
                }
                if (_bodyPropertySetter == null)
                {
                    _bodyPropertySetter = m_transHostModel.GetComponent<ShaderPropertySetter>();

                    if (_bodyPropertySetter == null)
                    {
                        _bodyPropertySetter = m_transHostModel.gameObject.AddComponent<ShaderPropertySetter>();
                    }
                }

                return _bodyPropertySetter;
            }
        }

        /// <summary>
        /// Needs a body. Disables every UVAniBase under it and keeps the array for EnableUVAni.
        /// </summary>
        public void DisableUVAni()
        {
            _uvs = m_transHostModel.GetComponentsInChildren<UVAniBase>();
            if (_uvs != null)
            {
                for (int i = 0; i < _uvs.Length; i++)
                {
                    _uvs[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// Re-enables the components stored by DisableUVAni and forgets them. Without an earlier
        /// DisableUVAni it does nothing.
        /// </summary>
        public void EnableUVAni()
        {
            if (_uvs != null)
            {
                for (int i = 0; i < _uvs.Length; i++)
                {
                    _uvs[i].enabled = true;
                }
            }
            _uvs = null;
        }

        /// <summary>
        /// True for models without a sprite and for player and monster sprites. Other sprites get
        /// no body renderer list in SetupModel and are turned away by SetShaderVarible.
        /// </summary>
        public bool CanChangeShaderPara()
        {
            return m_aSprite == null || (m_aSprite != null && (m_aSprite is CPlayerSpriteBase || m_aSprite is CMonsterSprite));
        }

        /// <summary>
        /// True when SetupModel is not in the middle of starting replacements and no controller
        /// load is pending. SetupModel and the ReverCrlNow callback both check it before raising
        /// EventOnModelFinish.
        /// </summary>
        private bool IsAnimatorControllerReplacedYet()
        {
            return !m_bStartReplaceAnimatorController && _RevertWaits.Count <= 0;
        }

        /// <summary>
        /// Wires up a newly loaded body. It takes a pooled instance, swaps in its animators and
        /// controllers, places it under Local, reads and applies its tint values, and re-attaches
        /// parts already loaded. It then applies mount clips for mounted players, raises
        /// EventOnModelFinish when no controller load is pending, re-applies a replacement material
        /// and starts the next waiting avatar slot.
        /// </summary>
        private void SetupModel(string strPath, UnityEngine.Object objModel)
        {
            if (objModel == null)
                return;

            if (m_bIsDestroy)
            {
                return;
            }

            m_resourceBody = new ResourceHelper();
            m_resourceBody.strPath = strPath;
            m_resourceBody.trs = ResourceManager.Instance.GetPooled(strPath, m_eResourcePooledTag);
            m_transHostModel = m_resourceBody.trs;

            if (m_transHostModel == null)
            {
                LiteCommon.BLog.E("This m_transHostModel Is Null!!!!  strPath : " + strPath + "; m_eResourcePooledTag : " + m_eResourcePooledTag);
                return;
            }

            m_objHostModel = m_transHostModel.gameObject;

            // Bodies without AnimatorListControlerBase get no animators, so the Animator* methods
            // do nothing for them.
            AnimatorListControlerBase anim = m_transHostModel.GetComponent<AnimatorListControlerBase>();

            if (anim != null)
            {
                // These calls act on the previous body's animators and override controllers, which
                // are still referenced here. Its clips and controllers are therefore released
                // before m_arrAnimator is replaced.
                ClearOverrideController();

                if (m_bReloadedController)
                {
                    ClearRevertCrl();
                }

                m_arrAnimator = anim.GetAnimatorList();

                // There are three ways to replace controllers: by revert path (Create with
                // bRevertAniControl), by the UI path (CreateUISprie), or, for player sprites whose
                // body path contains "player", by the career and sex controller path. The start
                // flag stays set while these start their loads.
                if (m_bRevertAniControl)
                {
                    m_bStartReplaceAnimatorController = true;
                    RevertAnimatorController();
                }

                //this is just for the love ui sprite
                if (m_bLoveUIAniControl)
                {
                    m_bStartReplaceAnimatorController = true;
                    RevertLoveUIAnimatorController(mLoveCarreer, mLoveSex);
                }

                if (!m_bRevertAniControl && !m_bLoveUIAniControl && m_aSprite!=null && strPath.Contains("player"))
                {
                    CSprite.ESpriteType aESpriteType = m_aSprite.SpriteType;
                    if (aESpriteType == CSprite.ESpriteType.PlayerSelf || aESpriteType == CSprite.ESpriteType.PlayerOther || aESpriteType == CSprite.ESpriteType.PlayerRobot)
                    {
                        m_bStartReplaceAnimatorController = true;
                        RevertAnimatorControllerWithNewPathForPlayer();
                        m_bReplacedController = true;
                    }
                }

                // From this point, a controller load callback may raise EventOnModelFinish.
                m_bStartReplaceAnimatorController = false;

                // Wraps the current controllers now. When controller loads finish, the ReverCrlNow
                // callback wraps the new controllers again.
                InitOverrideController();

                if (m_arrAnimator != null && m_arrAnimator.Length > 0)
                {
                    m_arrAnimatorHelper = new AnimatorHelperBase[m_arrAnimator.Length];
                    for (int i = 0; i < m_arrAnimator.Length; i++)
                    {
                        if (m_arrAnimator[i] != null)
                        {
                            m_arrAnimatorHelper[i] = m_arrAnimator[i].GetComponent<AnimatorHelperBase>();
                        }
                    }
                }
            }
            else
            {
                ClearOverrideController();
                if (m_bReloadedController)
                {
                    ClearRevertCrl();
                }
                m_arrAnimator = null;
                m_arrAnimatorHelper = null;
            }
            // The body sits at the origin of Local with no rotation and unit scale.
            m_transHostModel.parent = m_transjLocal;
            m_transHostModel.localPosition = Vector3.zero;
            m_transHostModel.localEulerAngles = Vector3.zero;
            m_transHostModel.localScale = Vector3.one;

            if (CanChangeShaderPara())
            {
                m_arrBodyRenderer = m_transHostModel.GetComponentsInChildren<Renderer>();
                for (int i = 0; m_arrBodyRenderer != null && i < m_arrBodyRenderer.Length; i++)
                {
                    // Reads sharedMaterial, so the values are those of the material asset, taken
                    // from the last body material that has _ReplacedScale1. They become the
                    // *_CurSet values that ClearAvatar and DetachAvatar write back before the body
                    // returns to the pool.
                    Material aMaterial = m_arrBodyRenderer[i].sharedMaterial;
                    if (aMaterial != null)
                    {
                        if (aMaterial.HasProperty("_ReplacedScale1"))
                        {
                            m_aAvatarBody.m_fScale1_CurSet = aMaterial.GetFloat("_ReplacedScale1");
                            if (aMaterial.HasProperty("_ReplacedColor1"))
                            {
                                m_aAvatarBody.m_v4ColorPart1_CurSet = aMaterial.GetVector("_ReplacedColor1");
                            }
                            if (aMaterial.HasProperty("_ReplacedScale2"))
                            {
                                m_aAvatarBody.m_fScale2_CurSet = aMaterial.GetFloat("_ReplacedScale2");
                            }
                            if (aMaterial.HasProperty("_ReplacedColor2"))
                            {
                                m_aAvatarBody.m_v4ColorPart2_CurSet = aMaterial.GetVector("_ReplacedColor2");
                            }
                        }
                    }
                }
                // Writes the requested tints into the property block without applying them, then
                // applies once. A tint whose w is zero or less, such as the default (-1, -1, -1,
                // -1), is skipped by DesignColorAvatar.
                DesignColorAvatar(E_AvatarType.E_AvatarType_Body, 0, m_aAvatarBody.m_fScale1, m_aAvatarBody.m_v4ColorPart1, false);
                DesignColorAvatar(E_AvatarType.E_AvatarType_Body, 1, m_aAvatarBody.m_fScale2, m_aAvatarBody.m_v4ColorPart2, false);
                ApplyMaterialPropertyBlock();
            }

            m_aAttachment = m_objHostModel.GetComponent<AttachmentBase>();

            // Parts already loaded are hung on the new body here. Those that arrived while there
            // was no body were hidden by AvatarAttach and become active again once a point list
            // exists.
            for (int i = 0; i < m_ltTransWeapon.Count; ++i)
            {
                if (m_ltTransWeapon[i] != null)
                {
                    if (m_ltTransWeapon[i].trs != null)
                    {
                        AssignToAttachmentBase aAssignToAttachmentBase = m_ltTransWeapon[i].trs.gameObject.GetComponent<AssignToAttachmentBase>();
                        if (aAssignToAttachmentBase != null)
                        {
                            AvatarAttach(aAssignToAttachmentBase.EToAttachmentType, m_ltTransWeapon[i].trs);
                        }
                    }
                }
            }

            for (int i = 0; i < m_ltTransBodyAttach.Count; ++i)
            {
                if (m_ltTransBodyAttach[i] != null)
                {
                    if (m_ltTransBodyAttach[i].trs != null)
                    {
                        AssignToAttachmentBase aAssignToAttachmentBase = m_ltTransBodyAttach[i].trs.gameObject.GetComponent<AssignToAttachmentBase>();
                        if (aAssignToAttachmentBase != null)
                        {
                            AvatarAttach(aAssignToAttachmentBase.EToAttachmentType, m_ltTransBodyAttach[i].trs);
                        }
                    }
                }
            }

            if (m_resourceWing != null)
            {
                AvatarAttach(TAttachmentType.ChestWing, m_resourceWing.trs);
            }

            // Parts and body take the root's layer. m_arrMeshRenderer is read after attaching, so
            // it includes the parts.
            CEngineTools.ChangeLayer(m_transHostModel, m_objRoot.layer);
            m_arrMeshRenderer = m_transHostModel.GetComponentsInChildren<Renderer>();
            _bodyPropertySetter = null;


            if (m_aSprite != null)
            {
                if (m_aSprite.SpriteType == CSprite.ESpriteType.PlayerSelf || m_aSprite.SpriteType == CSprite.ESpriteType.PlayerOther || m_aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
                {
                    // A player already on a mount gets the mount clips for the new body.
                    // ReplaceRideAnimation returns early when m_nCurReplaceAniHourseType already
                    // matches, but ClearOverrideController has set that field to 0 above.
                    CPlayerController aPlayerController = ((CPlayerSpriteBase)m_aSprite).Controller as CPlayerController;
                    if (aPlayerController.VehicleActor is CMountSprite)
                    {
                        CMountSprite aCMount = aPlayerController.VehicleActor as CMountSprite;
                        if (aCMount != null)
                        {
                            ReplaceRideAnimation(aPlayerController.GetMultiMountHourseType(), null, aCMount.HorseAniPerfix);
                        }
                    }
                }
            }

            if (EventOnModelFinish != null && IsAnimatorControllerReplacedYet())
            {
                EventOnModelFinish();
            }

            // Re-applies an active replacement material to the new renderer list.
            ResetCurMaterial();

            CheckMoudleDownload();
        }

        /// <summary>
        /// Sets layer nLayer through CEngineTools, starting at the root.
        /// </summary>
        public void ChangeLayer(int nLayer)
        {
            CEngineTools.ChangeLayer(m_transjRoot, nLayer);
        }

        /// <summary>
        /// Unparents the body and leaves it where it is in the world; Synthesis puts it back under
        /// Local.
        /// </summary>
        public void Isolate()
        {
            if (m_transHostModel != null)
            {
                m_transHostModel.parent = null;
            }
        }

        public void Synthesis()
        {
            if (m_transHostModel != null && m_transjLocal != null)
            {
                m_transHostModel.parent = m_transjLocal;
            }
        }

        /// <summary>
        /// Moves the body straight under the root, bypassing Local, and resets its local pose.
        /// </summary>
        public void Fit()
        {
            if (m_transHostModel != null)
            {
                m_transHostModel.parent = m_transjRoot;
                m_transHostModel.localPosition = Vector3.zero;
                m_transHostModel.localRotation = Quaternion.identity;
                m_transHostModel.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Parents the root. With bResetData it snaps to the parent's origin with identity rotation
        /// and unit scale; otherwise it keeps its world pose.
        /// </summary>
        public void RootFitTo(Transform transParent, bool bResetData = true)
        {
            if (m_transjRoot != null)
            {
                m_transjRoot.parent = transParent;
                if (bResetData)
                {
                    m_transjRoot.localPosition = Vector3.zero;
                    m_transjRoot.localRotation = Quaternion.identity;
                    m_transjRoot.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Plays a random state taken from all helpers' names, each list entry with equal chance,
        /// so a name listed by two helpers is twice as likely. The list is built on the first call,
        /// and the method does nothing when no helper reports a name.
        /// </summary>
        public void AnimatorRandomPlay()
        {
            if (ltAnimatorName == null)
            {
                ltAnimatorName = new List<string>();
                List<string> state;
                if (m_arrAnimatorHelper != null)
                {
                    for (int i = 0; i < m_arrAnimatorHelper.Length; i++)
                    {
                        if (m_arrAnimatorHelper[i] != null)
                        {
                            state = m_arrAnimatorHelper[i].GetAllAnimatorName();
                            if (state != null && state.Count > 0)
                            {
                                ltAnimatorName.AddRange(state);
                            }
                        }
                    }
                }
            }
            if (ltAnimatorName.Count <= 0)
            {
                return;
            }
            if (aRandomAnimator == null)
            {
                aRandomAnimator = new System.Random();
            }
            AnimatorPlay(ltAnimatorName[aRandomAnimator.Next(0, ltAnimatorName.Count)]);
        }

        /// <summary>
        /// Each wrapper writes into the shared holders and param3array and calls AnimatorFunction,
        /// which applies the value to every animator.
        /// </summary>
        public void AnimatorSetFloat(string strKey, float fValue)
        {
            param3array[0] = strKey;
            refFloat1Value.Assign(fValue);
            param3array[1] = refFloat1Value;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSetFloat, param3array);
        }

        public void AnimatorSetInt(string strKey, int nValue)
        {
            param3array[0] = strKey;
            refIntValue.Assign(nValue);
            param3array[1] = refIntValue;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSetInt, param3array);
        }

        /// <summary>
        /// fSpeed becomes each animator's speed before the state check, so a state that is then
        /// skipped still changes the speed.
        /// </summary>
        public void AnimatorPlay(string strName, float fSpeed = 1.0f)
        {
            param3array[0] = strName;
            refFloat1Value.Assign(fSpeed);
            param3array[1] = refFloat1Value;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorPlay, param3array);
        }

        public void AnimatorSetTrigger(string strKey)
        {
            param3array[0] = strKey;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSetTrigger, param3array);
        }

        public void AnimatorSetBool(string strKey, bool bValue)
        {
            param3array[0] = strKey;
            refBoolValue.Assign(bValue);
            param3array[1] = refBoolValue;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSetBool, param3array);
        }

        /// <summary>
        /// Plays the state at normalized time 1, the end of its clip.
        /// </summary>
        public void AnimatorPlayLastFrame(string strName)
        {
            param3array[0] = strName;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorPlayLastFrame, param3array);
        }

        /// <summary>
        /// fTimePoint is a normalized time: 0.5 starts the state half way through.
        /// </summary>
        public void AnimatorPlaySomeFrameForTimePoint(string strName, float fTimePoint)
        {
            param3array[0] = strName;
            refFloat1Value.Assign(fTimePoint);
            param3array[1] = refFloat1Value;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorPlaySomeFrameForTimePoint, param3array);
        }

        /// <summary>
        /// fFade is passed to Animator.CrossFade as the transition duration with layer -1 and time
        /// offset 0. fSpeed is set on each animator first.
        /// </summary>
        public void AnimatorCrossFade(string strName, float fFade, float fSpeed = 1.0f)
        {
            param3array[0] = strName;
            refFloat1Value.Assign(fFade);
            param3array[1] = refFloat1Value;
            refFloat2Value.Assign(fSpeed);
            param3array[2] = refFloat2Value;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorCrossFade, param3array);
        }

        public void AnimatorSpeed(float fSpeed)
        {
            refFloat1Value.Assign(fSpeed);
            param3array[0] = refFloat1Value;
            AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSpeed, param3array);
        }



        /// <summary>
        /// 播放某个动画
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public void AnimatorFunction(E_AnimatorFunctionType eType, params object[] arrParams)
        {
            // Applies one operation to every non-null animator. Unless m_bReplacedController is
            // set, each animator is first checked against the AnimatorHelperBase at the same index
            // for the state or parameter, and is skipped when the helper is missing or reports no
            // match. A return inside a case stops the loop for all remaining animators, while
            // continue skips only the current one.
            if (m_arrAnimator == null)
                return;

            for (int i = 0; i < m_arrAnimator.Length; ++i)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                switch (eType)
                {
                    case E_AnimatorFunctionType.E_AnimatorPlay:
                        {
                            if (arrParams.Length < 1)
                            {
                                LiteCommon.BLog.E("AnimatorPlay Error:  arrParams.Length < 1 ");
                                return;
                            }
                            RefValueType<float> aSpeed = arrParams[1] as RefValueType<float>;
                            if (aSpeed != null)
                            {
                                m_arrAnimator[i].speed = aSpeed.ToValue();
                            }
							
                            string strState = arrParams[0] as string;


                            // The animator is skipped when the helper check fails (without
                            // m_bReplacedController) or when the state name is "0".
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasState(strState)) || !(strState != "0"))
                                continue;

                            if (m_aSprite != null)
                            {
                                if (m_aSprite.SpriteType == CSprite.ESpriteType.Monster || m_aSprite.SpriteType == CSprite.ESpriteType.Car || m_aSprite.SpriteType == CSprite.ESpriteType.PlayerOther ||
                                    m_aSprite.SpriteType == CSprite.ESpriteType.PlayerSelf || m_aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
                                {
                                    // For players, monsters and cars, a state with no entry in
                                    // m_DicReplaceAnimation whose name contains none of "stand",
                                    // "run" or "stiff" is not played directly.
                                    // ReplaceAnimationClip loads its clip into the "<state>_none"
                                    // slot and plays it when the load finishes. For example, the
                                    // first AnimatorPlay("skill1") loads skill1.anim; once the
                                    // entry exists, later calls play at once.
                                    if (!m_DicReplaceAnimation.ContainsKey(strState)
                                        && !strState.Contains("stand") && !strState.Contains("run") && !strState.Contains("stiff"))
                                    {
                                        ReplaceAnimationClip(strState, -1, 0.0f);
                                        continue;
                                    }
                                    else
                                        m_arrAnimator[i].Play(strState);
                                }
                                else
                                    m_arrAnimator[i].Play(strState);
                            }
                            else
                                m_arrAnimator[i].Play(strState);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorSetFloat:
                        {
                            if (arrParams.Length < 2)
                            {
                                return;
                            }
                            // A float whose holder is missing is set to 0.
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasFloat((string)arrParams[0])))
                                continue;
                            RefValueType<float> aVar = arrParams[1] as RefValueType<float>;
                            float fValue = aVar != null ? aVar.ToValue() : 0.0f;

                            m_arrAnimator[i].SetFloat((string)arrParams[0], fValue);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorSetInt:
                        {
                            if (arrParams.Length < 2)
                            {
                                LiteCommon.BLog.E("E_AnimatorSetInt Error:  arrParams.Length < 2 ");
                                return;
                            }
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasInt((string)arrParams[0])))
                                continue;
                            RefValueType<int> aVar = arrParams[1] as RefValueType<int>;
                            int fValue = aVar != null ? aVar.ToValue() : 0;
                            m_arrAnimator[i].SetInteger((string)arrParams[0], fValue);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorSetTrigger:
                        {
                            if (arrParams.Length < 1)
                            {
                                return;
                            }
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasTrigger((string)arrParams[0])))
                                continue;
                            m_arrAnimator[i].SetTrigger((string)arrParams[0]);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorSetBool:
                        {
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasBool((string)arrParams[0])))
                                continue;
                            RefValueType<bool> aVar = arrParams[1] as RefValueType<bool>;
                            m_arrAnimator[i].SetBool((string)arrParams[0], aVar.ToValue());
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorPlayLastFrame:
                        {
                            string strState = arrParams[0] as string;

                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasState(strState)))
                                continue;

                            if (m_aSprite != null)
                            {
                                if (m_aSprite.SpriteType == CSprite.ESpriteType.Monster || m_aSprite.SpriteType == CSprite.ESpriteType.Car || m_aSprite.SpriteType == CSprite.ESpriteType.PlayerOther ||
                                    m_aSprite.SpriteType == CSprite.ESpriteType.PlayerSelf || m_aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
                                {
                                    if (!m_DicReplaceAnimation.ContainsKey(strState)
                                       && !strState.Contains("stand") && !strState.Contains("run") && !strState.Contains("stiff"))
                                    {
                                        // Follows the same rule as AnimatorPlay, with the loaded
                                        // clip started at normalized time 1.
                                        ReplaceAnimationClip(strState, -1, 1.0f);
                                        continue;
                                    }
                                    else
                                        m_arrAnimator[i].Play(strState, -1, 1.0f);
                                }
                                else
                                    m_arrAnimator[i].Play(strState, -1, 1.0f);
                            }
                            else
                                m_arrAnimator[i].Play(strState, -1, 1.0f);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorCrossFade:
                        {
                            // The speed comes from slot 2 and the fade length from slot 1. Without
                            // m_bReplacedController, a missing fade value makes the animator be
                            // skipped.
                            RefValueType<float> aSpeed = arrParams[2] as RefValueType<float>;
                            if (aSpeed != null)
                            {
                                m_arrAnimator[i].speed = aSpeed.ToValue();
                            }
                            string strState = arrParams[0] as string;
                            aSpeed = arrParams[1] as RefValueType<float>;
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasState(strState) || aSpeed == null))
                                continue;

                            m_arrAnimator[i].CrossFade(strState, aSpeed.ToValue(), -1, 0f);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorPlaySomeFrameForTimePoint:
                        {
                            string strState = arrParams[0] as string;
                            if (!m_bReplacedController && (m_arrAnimatorHelper[i] == null || !m_arrAnimatorHelper[i].HasState(strState)))
                                continue;

                            RefValueType<float> aValue = arrParams[1] as RefValueType<float>;
                            m_arrAnimator[i].Play(strState, -1, aValue != null ? aValue.ToValue() : 1.0f);
                        }
                        break;
                    case E_AnimatorFunctionType.E_AnimatorSpeed:
                        {
                            if (arrParams.Length < 1)
                            {
                                return;
                            }
                            RefValueType<float> aSpeed = arrParams[0] as RefValueType<float>;
                            // A missing speed resets the animator to speed 1.
                            m_arrAnimator[i].speed = aSpeed != null ? aSpeed.ToValue() : 1.0f;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gives each animator that has a controller a fresh AnimatorOverrideController wrapping it
        /// and installs it, so clips can be assigned per slot. Earlier override controllers are
        /// dropped.
        /// </summary>
        private void InitOverrideController()
        {
            if (m_arrAnimator == null)
                return;

            m_arrOverrideController = null;
            m_arrOverrideController = new AnimatorOverrideController[m_arrAnimator.Length];

            for (int i = 0; i < m_arrAnimator.Length; i++)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrAnimator[i].runtimeAnimatorController == null)
                    continue;

                m_arrOverrideController[i] = new AnimatorOverrideController(m_arrAnimator[i].runtimeAnimatorController);

                m_arrAnimator[i].runtimeAnimatorController = m_arrOverrideController[i];
            }
        }

        /// <summary>
        /// Requests the UI controller for each animator that has a controller. With no animators,
        /// or when no request is outstanding after the loop, the pass ends at once: _RevertInit is
        /// set and EventOnAnimFinish is raised. Otherwise the last ReverCrlNow callback does this.
        /// </summary>
        private void RevertLoveUIAnimatorController(int nCareer, E_Sex eSex)
        {
            if (m_arrAnimator == null)
            {
                _RevertInit = true;
                if (EventOnAnimFinish != null)
                {
                    EventOnAnimFinish();
                    EventOnAnimFinish = null;
                }
                return;
            }
            m_dicReverAniCrlInfo.Clear();
            _RevertWaits.Clear();
            for (int i = 0; i < m_arrAnimator.Length; i++)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrAnimator[i].runtimeAnimatorController == null)
                    continue;

                string path = GetUIRevertAniCrlPath(m_arrAnimator[i].runtimeAnimatorController.name, nCareer, eSex);
                if (!string.IsNullOrEmpty(path))
                    ReverCrlNow(path, m_arrAnimator[i]);
            }
            if (_RevertWaits.Count <= 0)
            {
                _RevertInit = true;
                if (EventOnAnimFinish != null)
                {
                    EventOnAnimFinish();
                    EventOnAnimFinish = null;
                }
            }
        }

        private string GetUIRevertAniCrlPath(string strCrlName, int nCareer, E_Sex eSex)
        {
            string strCareer = "";
            switch (nCareer)
            {
                case 1:
                    strCareer = "ZJ_mojin";
                    break;
                case 2:
                    strCareer = "ZJ_xieling";
                    break;
                case 3:
                    strCareer = "ZJ_banshan";
                    break;
                case 4:
                    strCareer = "";
                    break;
            }

            if (eSex != E_Sex.E_Sex_Boy && eSex == E_Sex.E_Sex_Girl)
            {
                strCareer = "N_" + strCareer;
            }

            // Career 1 female gives
            // "Assets/Source_Char/Animation/player/N_ZJ_mojin/package_char_animation_N_ZJ_mojin_01/controller/N_ZJ_mojin.controller".
            string strPath = m_strAnimationPathBase + "player/" + GetPathWithSexAndCareer(nCareer, eSex) + "_01/controller/" + strCareer + ".controller";

            return strPath;
        }

        /// <summary>
        /// Follows the same pattern as RevertLoveUIAnimatorController, with the path built from
        /// each controller's name through GetRevertAniCrlPath.
        /// </summary>
        private void RevertAnimatorController()
        {
            if (m_arrAnimator == null)
            {
                _RevertInit = true;
                if (EventOnAnimFinish != null)
                {
                    EventOnAnimFinish();
                    EventOnAnimFinish = null;
                }
                return;
            }
            m_dicReverAniCrlInfo.Clear();
            _RevertWaits.Clear();
            for (int i = 0; i < m_arrAnimator.Length; i++)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrAnimator[i].runtimeAnimatorController == null)
                    continue;

                string path = GetRevertAniCrlPath(m_arrAnimator[i].runtimeAnimatorController.name);
                if (!string.IsNullOrEmpty(path))
                    ReverCrlNow(path, m_arrAnimator[i]);
            }
            if (_RevertWaits.Count <= 0)
            {
                _RevertInit = true;
                if (EventOnAnimFinish != null)
                {
                    EventOnAnimFinish();
                    EventOnAnimFinish = null;
                }
            }
        }

        /// <summary>
        /// Player version: every animator gets the same career and sex controller, and the path is
        /// remembered for ClearRevertCrl. Career 1 male gives
        /// "Assets/Source_Char/Animation/player/ZJ_mojin/package_char_controller_ZJ_mojin/controller.controller".
        /// </summary>
        private void RevertAnimatorControllerWithNewPathForPlayer()
        {
            if (m_arrAnimator == null)
            {
                _RevertInit = true;
                if (EventOnAnimFinish != null)
                {
                    EventOnAnimFinish();
                    EventOnAnimFinish = null;
                }
                return;
            }
            m_dicReverAniCrlInfo.Clear();
            _RevertWaits.Clear();
            for (int i = 0; i < m_arrAnimator.Length; i++)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrAnimator[i].runtimeAnimatorController == null)
                    continue;

                string path = "";
                CPlayerSpriteBase aCPlayerSpriteBase = (CPlayerSpriteBase)m_aSprite;
                if (aCPlayerSpriteBase != null)
                {
                    path = m_strAnimationPathBase + "player/" + GetControllerPathWithSexAndCareer(aCPlayerSpriteBase.DataRoleBase.career, aCPlayerSpriteBase.Sex) + "/controller.controller";
                }

                if (!string.IsNullOrEmpty(path))
                {
                    m_bReloadedController = true;
                    m_strReloadedControllerPath = path;
                    ReverCrlNow(path, m_arrAnimator[i]);
                }
            }
            if (_RevertWaits.Count <= 0)
            {
                _RevertInit = true;
                if (EventOnAnimFinish != null)
                {
                    EventOnAnimFinish();
                    EventOnAnimFinish = null;
                }
            }
        }

        /// <summary>
        /// Loads a controller and puts it on the animator when it arrives, keeping the previous
        /// controller for ClearRevertCrl. The path is added to _RevertWaits before loading and
        /// removed in the callback even when the load fails, so a failure still lets the pass end.
        /// List.Remove takes out one occurrence, so when several animators ask for one path, all
        /// their callbacks must run before the count reaches zero.
        /// </summary>
        public void ReverCrlNow(string strRevertPath, Animator aFromAnimator)
        {
            _RevertWaits.Add(strRevertPath);

            ResourceManager.DelegateResourceLoaded loadCallback = new ResourceManager.DelegateResourceLoaded((strPath, objCrl) =>
            {
                _RevertWaits.Remove(strRevertPath);
                if (objCrl == null)
                {
                    ResourceManager.Instance.ReleaseResource(strPath);
                }
                else
                {
                    RuntimeAnimatorController aCrl = objCrl as RuntimeAnimatorController;
                    CRevertControlInfo aInfo = new CRevertControlInfo();
                    // The previous controller is whatever the animator holds when the callback
                    // runs. For a load that finishes after SetupModel, that is the override
                    // wrapper made by InitOverrideController.
                    aInfo.aOldControl = aFromAnimator.runtimeAnimatorController;
                    aInfo.strNewControlPath = strPath;
                    m_dicReverAniCrlInfo[strRevertPath] = aInfo;

                    aFromAnimator.runtimeAnimatorController = null;
                    aFromAnimator.runtimeAnimatorController = aCrl;
                }
                if (_RevertWaits.Count <= 0)
                {
                    _RevertInit = true;
                    if (EventOnAnimFinish != null)
                    {
                        EventOnAnimFinish();
                        EventOnAnimFinish = null;
                    }

                    // When SetupModel has already left its replacement window, the model-finished
                    // event is raised here, and then the new controllers get override wrappers.
                    if (IsAnimatorControllerReplacedYet() && EventOnModelFinish != null)
                    {
                        EventOnModelFinish();
                    }
                    InitOverrideController();
                }
            });
            ResourceManager.Instance.LoadResource(strRevertPath, ResourcePersistType, loadCallback, null, false, ResourcePRI, false);
        }

        /// <summary>
        /// For each animator whose current mode path has a record, puts back the original
        /// controller and releases the loaded one, then resets every mode flag and the UI career.
        /// Returns at once when nothing is recorded.
        /// </summary>
        private void ClearRevertCrl()
        {
            if (m_arrAnimator == null || m_dicReverAniCrlInfo.Count <= 0)
                return;
            for (int i = 0; i < m_arrAnimator.Length; i++)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrAnimator[i].runtimeAnimatorController == null)
                    continue;

                string path = "";

                if (m_bLoveUIAniControl)
                {
                    path = GetUIRevertAniCrlPath(m_arrAnimator[i].runtimeAnimatorController.name, mLoveCarreer, mLoveSex);
                }
                else if (m_bRevertAniControl)
                    path = GetRevertAniCrlPath(m_arrAnimator[i].runtimeAnimatorController.name);
                else if(m_bReloadedController)
                    path = m_strReloadedControllerPath;


                // The lookup key is rebuilt from the current mode and controller name, the same
                // way the request built it.
                if (m_dicReverAniCrlInfo.ContainsKey(path))
                {
                    CRevertControlInfo aInfo = m_dicReverAniCrlInfo[path];
                    m_arrAnimator[i].runtimeAnimatorController = null;
                    m_arrAnimator[i].runtimeAnimatorController = aInfo.aOldControl;
                    ResourceManager.Instance.ReleaseResource(aInfo.strNewControlPath);
                }
            }
            m_dicReverAniCrlInfo.Clear();
            mLoveCarreer = 0;
            m_bRevertAniControl = false;
            m_bLoveUIAniControl = false;
            m_bReloadedController = false;
            m_strReloadedControllerPath = "";
        }

        /// <summary>
        /// Loads the clip for a state and, when it arrives, puts it in slot "&lt;state&gt;_none" of
        /// every override controller and plays the state at the given layer and normalized time.
        /// The new entry in m_DicReplaceAnimation makes AnimatorPlay play the state directly next
        /// time. Nothing happens when GetAnimationPath returns an empty path.
        /// </summary>
        private void ReplaceAnimationClip(string strClipName, int nLayer = -1, float fNormalizedTime = 0.0f)
        {
            if (m_bIsDestroy || m_arrAnimator == null || m_arrOverrideController == null)
                return;
            string ClipNullName = strClipName + m_strAniNull;
            ResourceManager.DelegateResourceLoaded loadCallback = new ResourceManager.DelegateResourceLoaded((strPath, aClip) =>
            {
                if (aClip == null || m_arrAnimator == null || m_arrOverrideController == null)
                {
                    ResourceManager.Instance.ReleaseResource(strPath);
                    return;
                }
                for (int i = 0; i < m_arrAnimator.Length; ++i)
                {
                    if (m_arrAnimator[i] == null)
                        continue;

                    if (m_arrOverrideController[i] == null)
                        continue;

                    AnimationClip aNewClip = (AnimationClip)aClip;

                    CReplaceClipInfo aReplaceInfo = new CReplaceClipInfo();

                    aReplaceInfo.strReplaceClipName = ClipNullName;
                    aReplaceInfo.strClipPath = strPath;
                    m_DicReplaceAnimation[strClipName] = aReplaceInfo;

                    if (aNewClip != null)
                    {
                        m_arrOverrideController[i][ClipNullName] = aNewClip;
                        m_arrAnimator[i].Play(strClipName, nLayer, fNormalizedTime);
                    }
                }
            });
            string strAniPath = GetAnimationPath(strClipName);
            if (!string.IsNullOrEmpty(strAniPath))
            {
                ResourceManager.Instance.LoadResource(strAniPath, ResourcePersistType, loadCallback);
            }
        }

        /// <summary>
        /// Clears every replaced state slot in each override controller and releases each clip path
        /// once per animator.
        /// </summary>
        private void RestoreAnimationClip()
        {
            if (m_arrAnimator == null || m_arrOverrideController == null || m_DicReplaceAnimation.Count <= 0)
                return;

            for (int i = 0; i < m_arrAnimator.Length; ++i)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrOverrideController[i] == null)
                    continue;

                if (m_arrOverrideController[i].runtimeAnimatorController == null)
                    continue;

                // Current float, int and bool values are saved before the slots change and written
                // back afterwards; trigger values are not kept.
                AnimatorControllerParameter[] aPara = new List<AnimatorControllerParameter>(m_arrAnimator[i].parameters).ToArray();
                PreloadAnimatorParameters(m_arrAnimator[i], aPara);
                using (Dictionary<string, CReplaceClipInfo>.Enumerator aEnumerator = m_DicReplaceAnimation.GetEnumerator())
                {
                    while (aEnumerator.MoveNext())
                    {
                        CReplaceClipInfo aClipInfo = aEnumerator.Current.Value;
                        m_arrOverrideController[i][aClipInfo.strReplaceClipName] = null;
                        ResourceManager.Instance.ReleaseResource(aClipInfo.strClipPath);
                    }
                }
                RestoreAnimatorParameters(m_arrAnimator[i], aPara);
            }

            m_DicReplaceAnimation.Clear();
        }

        /// <summary>
        /// Saves the animator's current values into the default fields of the parameter entries;
        /// other parameter types are left alone.
        /// </summary>
        private void PreloadAnimatorParameters(Animator aAnimator, AnimatorControllerParameter[] arrPara)
        {
            if (aAnimator == null || arrPara == null)
                return;

            for (int i = 0; i < arrPara.Length; i++)
            {
                if (arrPara[i] == null)
                {
                    continue;
                }
                switch (arrPara[i].type)
                {
                    case AnimatorControllerParameterType.Float:
                        arrPara[i].defaultFloat = aAnimator.GetFloat(arrPara[i].name);
                        break;
                    case AnimatorControllerParameterType.Int:
                        arrPara[i].defaultInt = aAnimator.GetInteger(arrPara[i].name);
                        break;
                    case AnimatorControllerParameterType.Bool:
                        arrPara[i].defaultBool = aAnimator.GetBool(arrPara[i].name);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the values saved by PreloadAnimatorParameters back to the animator.
        /// </summary>
        private void RestoreAnimatorParameters(Animator aAnimator, AnimatorControllerParameter[] arrPara)
        {
            if (aAnimator == null || arrPara == null)
                return;

            for (int i = 0; i < arrPara.Length; i++)
            {
                if (arrPara[i] == null)
                {
                    continue;
                }
                switch (arrPara[i].type)
                {
                    case AnimatorControllerParameterType.Float:
                        aAnimator.SetFloat(arrPara[i].name, arrPara[i].defaultFloat);
                        break;
                    case AnimatorControllerParameterType.Int:
                        aAnimator.SetInteger(arrPara[i].name, arrPara[i].defaultInt);
                        break;
                    case AnimatorControllerParameterType.Bool:
                        aAnimator.SetBool(arrPara[i].name, arrPara[i].defaultBool);
                        break;
                }
            }
        }

        /// <summary>
        /// 替换坐骑动作
        /// </summary>
        /// <param name="nHourseType">坐骑型号ID（01，02，03）</param>
        /// <returns>true:需要替换 false:不需要替换</returns>
        public bool ReplaceRideAnimation(int nHourseType, DelegateOnMountAniClipLoadFinish onLoad = null, string HorseAniPerfix = "")
        {
            // Replaces the four mount clips with those for nHourseType, returning false when that
            // type is already applied. The type becomes two digits: 3 gives "03", so the files are
            // drive03, left03, right03 and drivestand03, placed in slots drive_none, left_none,
            // right_none and drivestand_none.
            if (m_nCurReplaceAniHourseType == nHourseType)
            {
                return false;
            }
            m_nCurReplaceAniHourseType = nHourseType;

            m_ltRideClip.Clear();

            IsLoadingMountAniClip = true;

            string strHourseType = nHourseType.ToString("00");

            // The handler is added before loading, so it runs when the last clip arrives. Setting
            // IsLoadingMountAniClip to true above raised nothing.
            EventOnMountAniClipLoadFinish += onLoad;

            // Old mount clips are cleared and released before the new loads start.
            RestoreRideAnimationClip();

            for (int i = 0; i < m_arrClipName.Length; ++i)
            {
                CLoadingRideClip aLoadingClip = new CLoadingRideClip();
                aLoadingClip.strOriginalClipName = m_arrClipName[i] + m_strAniNull;
                aLoadingClip.strWillClipName = m_arrClipName[i] + strHourseType;
                aLoadingClip.strWillClipPath = GetAnimationPath(aLoadingClip.strWillClipName, HorseAniPerfix);
                m_ltRideClip.Add(aLoadingClip);
            }

            // Loads run from a copy, because CheckRideClipLoadFinish removes entries from
            // m_ltRideClip as each clip arrives, which may happen during this loop.
            CLoadingRideClip[] arrNeedLoadClip = new CLoadingRideClip[m_ltRideClip.Count];
            m_ltRideClip.CopyTo(arrNeedLoadClip);

            for (var i = 0; i < arrNeedLoadClip.Length; i++)
            {
                ReplaceRideAnimation(arrNeedLoadClip[i].strOriginalClipName, arrNeedLoadClip[i].strWillClipName, arrNeedLoadClip[i].strWillClipPath);
            }

            return true;
        }

        /// <summary>
        /// Loads one mount clip and puts it into the named slot of every override controller. A
        /// clip whose path is empty, or whose load fails, never reaches CheckRideClipLoadFinish, so
        /// its entry stays in m_ltRideClip and the loading flag stays set until ClearRideState.
        /// </summary>
        public void ReplaceRideAnimation(string strOriginalClipName, string strCurClipName, string strAniPath)
        {
            if (m_bIsDestroy || m_arrAnimator == null || m_arrOverrideController == null)
                return;
            ResourceManager.DelegateResourceLoaded loadCallback = new ResourceManager.DelegateResourceLoaded((strPath, aClip) =>
            {
                if (aClip == null || m_arrAnimator == null || m_arrOverrideController == null)
                {
                    ResourceManager.Instance.ReleaseResource(strPath);
                    return;
                }

                for (int i = 0; i < m_arrAnimator.Length; ++i)
                {
                    if (m_arrAnimator[i] == null)
                        continue;

                    if (m_arrOverrideController[i] == null)
                        continue;

                    AnimationClip aNewClip = (AnimationClip)aClip;

                    CReplaceClipInfo aReplaceInfo = new CReplaceClipInfo();
                    aReplaceInfo.strClipPath = strPath;
                    aReplaceInfo.strReplaceClipName = strOriginalClipName;

                    m_DicReplaceRideAnimation[strCurClipName] = aReplaceInfo;
                    m_arrOverrideController[i][strOriginalClipName] = aNewClip;
                }

                CheckRideClipLoadFinish(strPath);
            });

            if (!string.IsNullOrEmpty(strAniPath))
            {
                ResourceManager.Instance.LoadResource(strAniPath, ResourcePersistType, loadCallback);
            }
        }

        /// <summary>
        /// Does for the mount slots what RestoreAnimationClip does for state slots, without saving
        /// parameters.
        /// </summary>
        private void RestoreRideAnimationClip()
        {
            if (m_arrAnimator == null || m_arrOverrideController == null || m_DicReplaceRideAnimation.Count <= 0)
                return;

            for (int i = 0; i < m_arrAnimator.Length; ++i)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                if (m_arrOverrideController[i] == null)
                    continue;

                if (m_arrOverrideController[i].runtimeAnimatorController == null)
                    continue;

                using (Dictionary<string, CReplaceClipInfo>.Enumerator aEnumerator = m_DicReplaceRideAnimation.GetEnumerator())
                {
                    while (aEnumerator.MoveNext())
                    {
                        CReplaceClipInfo aClipInfo = aEnumerator.Current.Value;
                        m_arrOverrideController[i][aClipInfo.strReplaceClipName] = null;
                        ResourceManager.Instance.ReleaseResource(aClipInfo.strClipPath);
                    }
                }
            }

            m_DicReplaceRideAnimation.Clear();
        }

        /// <summary>
        /// Removes the first pending entry with this path. When none remain, loading ends and
        /// EventOnMountAniClipLoadFinish runs once.
        /// </summary>
        private void CheckRideClipLoadFinish(string strPath)
        {
            for (int i = 0; i < m_ltRideClip.Count; ++i)
            {
                if (m_ltRideClip[i].strWillClipPath.Equals(strPath))
                {
                    m_ltRideClip.RemoveAt(i);
                    break;
                }
            }

            if (m_ltRideClip.Count <= 0)
            {
                IsLoadingMountAniClip = false;
            }
        }

        /// <summary>
        /// Forgets pending mount loads and ends loading at once, which runs any pending mount
        /// handler now.
        /// </summary>
        public void ClearRideState()
        {
            m_ltRideClip.Clear();
            IsLoadingMountAniClip = false;
        }

        /// <summary>
        /// 重置Trigger
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public void AnimatorResetTrigger(string strKey)
        {
            if (m_arrAnimator == null)
                return;

            for (int i = 0; i < m_arrAnimator.Length; ++i)
            {
                if (m_arrAnimator[i] == null)
                    continue;

                // ResetTrigger is called only when the animator has a parameter of that name, of
                // any type.
                for (int j = 0; j < m_arrAnimator[i].parameters.Length; j++)
                {
                    if (m_arrAnimator[i].parameters[j].name == strKey)
                    {
                        m_arrAnimator[i].ResetTrigger(strKey);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the attachment points of a type, or null when there is no body or no
        /// AttachmentBase.
        /// </summary>
        public List<GameObject> GetAttachments(TAttachmentType eType)
        {
            if (m_objHostModel == null)
            {
                return null;
            }
            if (m_aAttachment == null)
            {
                return null;
            }
            return m_aAttachment.GetAttachmentsByType(eType);
        }

        /// <summary>
        /// 获取挂点上的装备
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public Transform GetAttachment(TAttachmentType eType)
        {
            if (m_objHostModel == null)
            {
                return null;
            }
            if (m_aAttachment == null)
            {
                return null;
            }
            // Only the first point of the type counts; an empty list or a null first entry gives
            // null.
            List<GameObject> itemList = m_aAttachment.GetAttachmentsByType(eType);
            if (itemList != null && itemList.Count > 0 && itemList[0] != null)
            {
                return itemList[0].transform;
            }
            return null;
        }

        public Vector3 GetBodyColliderSize()
        {
            return vCollider;
        }


        /// <summary>
        /// 隐藏
        /// </summary>
        /// <param name="bVisible"></param>
        public void ChangeVisible(bool bVisible)
        {
            // Hides the body by scaling it to zero and shows it by scaling it to one, leaving
            // objects active. Any other scale set on the body is replaced by one on show.
            if (m_objRoot == null)
            {
                return;
            }
            if (!bVisible)
            {
                if (m_transHostModel != null)
                {
                    m_transHostModel.localScale = Vector3.zero;
                }
            }
            else
            {
                if (m_transHostModel != null)
                {
                    m_transHostModel.localScale = Vector3.one;
                }
            }
        }




        /// <summary>
        /// 创建一个动态Collider。
        /// </summary>
        /// <param name="nColliderType"></param>
        /// <param name="eLayer"></param>
        /// <param name="aActor"></param>
        /// <param name="fParams"></param>
        /// <returns></returns>
        public int CreateDynamicCollider(int nColliderType, PublicConst.E_Layer eLayer, CActor aActor, params float[] fParams)
        {
            // Collider kinds by nColliderType: 1 is a sphere of radius p0; 2 a square box p0 by
            // p0; 3 a box p0 by p1; 4 a sphere of radius p0 with InSphereTest; 1000 a touch box p0
            // by p1. For example (3, layer, actor, 2, 4) makes a 2 by 4 box following TransRoot.
            // Types 1 to 3 with too few values, and unknown types, still use up a tag and add an
            // entry without a collider; only a type of 0 or less returns -1.
            if (nColliderType <= 0)
            {
                return -1;
            }

            ++m_nColliderTag;

            CColliderHelper helper = new CColliderHelper();
            helper.nTag = m_nColliderTag;

            ISimpleCollider aCollider = null;

            switch (nColliderType)
            {
                case 1:
                    {
                        if (fParams.Length < 1)
                        {
                            break;
                        }
                        aCollider = new SimpleSphereCollider()
                        {
                            Radius = fParams[0],
                            TransParent = TransRoot,
                        };
                    }
                    break;
                case 2:
                {
                    if (fParams.Length < 1)
                    {
                        break;
                    }
                    aCollider = new Simple2DBoxCollider()
                    {
                        Size = new Vector2(fParams[0], fParams[0]),
                        TransParent = TransRoot,
                    };
                }
                break;
                case 3:
                {
                    if (fParams.Length < 2)
                    {
                        break;
                    }
                    aCollider = new Simple2DBoxCollider()
                    {
                        Size = new Vector2(fParams[0], fParams[1]),
                        TransParent = TransRoot,
                    };
                }
                break;
                case 4:
                {
                    //又是一个圆
                    aCollider = new SimpleSphereCollider()
                    {
                        InSphereTest = true,
                        Radius = fParams[0],
                        TransParent = TransRoot,
                    };
                }
                break;
                case 1000:
                    {
                        aCollider = new SimpleTouchBoxCollider()
                        {
                            Size = new Vector2(fParams[0], fParams[1]),
                            TransParent = TransRoot,
                        };
                    }
                    break;
            }

            // The collider is registered at once with the given layer and actor.
            if (aCollider != null)
            {
                ColliderInfo aCreateCollider = new ColliderInfo(aCollider, (int)eLayer);
                aCreateCollider.Actor = aActor;
                aCreateCollider.Registe();
                helper.collider = aCreateCollider;
            }
            m_ltColliders.Add(helper);

            return m_nColliderTag;
        }

        /// <summary>
        /// 删除一个动态Collider
        /// </summary>
        /// <param name="nTag"></param>
        public void RemoveDynamicCollider(int nTag)
        {
            // Unregisters and removes the first entry with the tag. Entries without a collider are
            // left in the list. Does nothing after Destroy.
            if (m_objCollider == null)
            {
                return;
            }
            for (int i = 0; i < m_ltColliders.Count; ++i)
            {
                if (m_ltColliders[i] == null)
                {
                    continue;
                }
                if (m_ltColliders[i].nTag != nTag)
                {
                    continue;
                }
                if (m_ltColliders[i].collider == null)
                {
                    continue;
                }
                m_ltColliders[i].collider.UnRegiste();
                m_ltColliders.RemoveAt(i);
                break;
            }
        }

        /// <summary>
        /// Registers or unregisters the collider with the tag without removing its entry, so the
        /// same tag can be switched again later.
        /// </summary>
        public void SetDynamicColliderEnable(int nTag, bool bEnable)
        {
            if (m_objCollider == null)
            {
                return;
            }
            for (int i = 0; i < m_ltColliders.Count; ++i)
            {
                if (m_ltColliders[i] == null)
                {
                    continue;
                }
                if (m_ltColliders[i].nTag != nTag)
                {
                    continue;
                }
                if (m_ltColliders[i].collider == null)
                {
                    break;
                }
                if (bEnable)
                {
                    m_ltColliders[i].collider.Registe();
                }
                else
                {
                    m_ltColliders[i].collider.UnRegiste();
                }
                break;
            }
        }

        /// <summary>
        /// Counts entries, including those without a collider.
        /// </summary>
        public bool IsHaveDynamicCollider()
        {
            return m_ltColliders.Count > 0;
        }

        public AniEventProxyBase AniEffectEvt
        {
            get
            {
                if (m_cAniEffectEvt == null && m_objRoot != null)
                {
                    m_cAniEffectEvt = m_objRoot.gameObject.GetComponentInChildren<AniEventProxyBase>();
                }
                return m_cAniEffectEvt;
            }
        }

        /// <summary>
        /// 脱离当前模型体
        /// </summary>
        public void DetachAvatar()
        {
            // Unparents the body and every part, leaving them where they are in the world, after
            // writing the tint values read in SetupModel back into the body materials. Nothing
            // goes back to the pool here; OnAvatarLoadFinish releases the old body right after
            // calling this.
            if (m_resourceBody != null)
            {
                if (m_arrBodyRenderer != null)
                {
                    for (int i = 0, count = m_arrBodyRenderer.Length; i < count; ++i)
                    {
                        if (m_arrBodyRenderer[i] != null)
                        {
                            // Renderer.material gives each renderer its own material instance, so
                            // these writes affect only that renderer. In this method the other
                            // values are written only for materials that have _ReplacedScale1.
                            if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedScale1"))
                            {
                                m_arrBodyRenderer[i].material.SetFloat("_ReplacedScale1", m_aAvatarBody.m_fScale1_CurSet);
                                if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedScale2"))
                                {
                                    m_arrBodyRenderer[i].material.SetFloat("_ReplacedScale2", m_aAvatarBody.m_fScale2_CurSet);
                                }
                                if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedColor1"))
                                {
                                    m_arrBodyRenderer[i].material.SetVector("_ReplacedColor1", m_aAvatarBody.m_v4ColorPart1_CurSet);
                                }
                                if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedColor2"))
                                {
                                    m_arrBodyRenderer[i].material.SetVector("_ReplacedColor2", m_aAvatarBody.m_v4ColorPart2_CurSet);
                                }
                            }
                        }
                    }
                }

                if (m_resourceBody.trs != null)
                {
                    m_resourceBody.trs.parent = null;
                }
            }

            if (m_ltTransWeapon != null)
            {
                for (int i = 0; i < m_ltTransWeapon.Count; ++i)
                {
                    if (m_ltTransWeapon[i] != null)
                    {
                        if (m_ltTransWeapon[i].trs != null)
                        {
                            m_ltTransWeapon[i].trs.parent = null;
                        }
                    }
                }
            }

            if (m_ltTransBodyAttach != null)
            {
                for (int i = 0; i < m_ltTransBodyAttach.Count; ++i)
                {
                    if (m_ltTransBodyAttach[i] != null)
                    {
                        if (m_ltTransBodyAttach[i].trs != null)
                        {
                            m_ltTransBodyAttach[i].trs.parent = null;
                        }
                    }
                }
            }

            if (m_resourceWing != null)
            {
                if (m_resourceWing.trs != null)
                {
                    m_resourceWing.trs.parent = null;
                }
            }
        }

        /// <summary>
        /// 清理当前模型体
        /// </summary>
        public void ClearAvatar()
        {
            // Notifies the sprite that its body is going and puts back original materials. It then
            // writes the saved tint values back, returns body, weapons, fashion parts and wing to
            // the pool along with their resources, and resets all three slots and the renderer
            // lists. Parts still waiting in the NewLoad lists are released as well.
            if (m_aSprite != null && m_aSprite.EnentOnUnBodyLoaded != null)
            {
                m_aSprite.EnentOnUnBodyLoaded(m_aSprite);
            }

            RecoverMaterial();

            if (m_resourceBody != null)
            {
                if (m_arrBodyRenderer != null)
                {
                    for (int i = 0, count = m_arrBodyRenderer.Length; i < count; ++i)
                    {
                        if (m_arrBodyRenderer[i] != null)
                        {
                            if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedScale1"))
                            {
                                m_arrBodyRenderer[i].material.SetFloat("_ReplacedScale1", m_aAvatarBody.m_fScale1_CurSet);
                            }
                            if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedScale2"))
                            {
                                m_arrBodyRenderer[i].material.SetFloat("_ReplacedScale2", m_aAvatarBody.m_fScale2_CurSet);
                            }
                            if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedColor1"))
                            {
                                m_arrBodyRenderer[i].material.SetVector("_ReplacedColor1", m_aAvatarBody.m_v4ColorPart1_CurSet);
                            }
                            if (m_arrBodyRenderer[i].material.HasProperty("_ReplacedColor2"))
                            {
                                m_arrBodyRenderer[i].material.SetVector("_ReplacedColor2", m_aAvatarBody.m_v4ColorPart2_CurSet);
                            }
                        }
                    }
                }
                if (m_resourceBody.trs != null)
                {
                    // The body's resource is released only when its pooled transform exists.
                    ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_resourceBody.trs);
                    ResourceManager.Instance.ReleaseResource(m_resourceBody.strPath);
                }
                m_resourceBody = null;
            }

            for (int i = 0; i < m_ltTransWeapon.Count; ++i)
            {
                if (m_ltTransWeapon[i] != null)
                {
                    ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransWeapon[i].trs);
                    ResourceManager.Instance.ReleaseResource(m_ltTransWeapon[i].strPath);
                }
            }
            m_ltTransWeapon.Clear();

            for (int i = 0; i < m_ltNewLoadWeapon.Count; ++i)
            {
                if (m_ltNewLoadWeapon[i] != null)
                {
                    ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltNewLoadWeapon[i].trs);

                    ResourceManager.Instance.ReleaseResource(m_ltNewLoadWeapon[i].strPath);
                }
            }
            m_ltNewLoadWeapon.Clear();

            for (int i = 0; i < m_ltTransBodyAttach.Count; ++i)
            {
                if (m_ltTransBodyAttach[i] != null)
                {
                    ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransBodyAttach[i].trs);

                    ResourceManager.Instance.ReleaseResource(m_ltTransBodyAttach[i].strPath);
                }
            }
            m_ltTransBodyAttach.Clear();

            for (int i = 0; i < m_ltNewLoadBodyAttach.Count; ++i)
            {
                if (m_ltNewLoadBodyAttach[i] != null)
                {
                    ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltNewLoadBodyAttach[i].trs);

                    ResourceManager.Instance.ReleaseResource(m_ltNewLoadBodyAttach[i].strPath);
                }
            }
            m_ltNewLoadBodyAttach.Clear();

            if (m_resourceWing != null)
            {
                ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_resourceWing.trs);
                ResourceManager.Instance.ReleaseResource(m_resourceWing.strPath);

                m_resourceWing = null;
            }

            m_aAvatarBody.Clear();
            m_aAvatarWeapon.Clear();
            m_aAvatarWing.Clear();
            m_aAttachment = null;
            m_arrMeshRenderer = null;
            m_arrBodyRenderer = null;
            m_arrWeaponRender = null;

            // ClearOverrideController works on m_arrAnimator, which ClearAvatar leaves in place.
            ClearOverrideController();
        }

        public void ChangeAvatar(E_AvatarType eType, string strPath, string strPath2 = null, string strPath3 = null)
        {
            // The default tints have w = -1, so DesignColorAvatar ignores them and the body keeps
            // its material values.
            ChangeAvatar(eType, strPath, strPath2, strPath3, 0.0f, new Vector4(-1, -1, -1, -1), 0.0f, new Vector4(-1, -1, -1, -1));
        }

        public void ChangeAvatar(E_AvatarType eType, string strPath, string strPath2, string strPath3, float fScale1, Vector4 v4Color1, float fScale2, Vector4 v4Color2)
        {
            // Records a new path set for a slot and starts loading it unless another slot is
            // loading; in that case the data waits and CheckMoudleDownload starts it later. An
            // empty path removes the slot's current parts instead. For the body, that removes only
            // its fashion attachments, and the body itself stays.
            if (eType == E_AvatarType.E_AvatarType_Body)
            {
                if (string.IsNullOrEmpty(strPath))
                {
                    m_bNeedBody = false;
                }
                else
                {
                    m_bNeedBody = true;
                }
            }
            // UI models driven by the UI controller ignore weapon changes.
            if (m_bLoveUIAniControl && eType == E_AvatarType.E_AvatarType_Weapon)
            {
                return;
            }

            if (string.IsNullOrEmpty(strPath))
            {
                switch (eType)
                {
                    case E_AvatarType.E_AvatarType_Weapon:
                        for (int i = 0; i < m_ltTransWeapon.Count; ++i)
                        {
                            if (m_ltTransWeapon[i] != null)
                            {
                                RecoverMaterialOne(m_ltTransWeapon[i].trs);

                                if (m_ltTransWeapon[i].trs != null)
                                {
                                    ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransWeapon[i].trs);
                                }
                                ResourceManager.Instance.ReleaseResource(m_ltTransWeapon[i].strPath);
                            }
                        }
                        m_ltTransWeapon.Clear();
                        m_aAvatarWeapon.Clear();
                        break;
                    case E_AvatarType.E_AvatarType_Wing:
                        if (m_resourceWing != null)
                        {
                            RecoverMaterialOne(m_resourceWing.trs);

                            if (m_resourceWing.trs != null)
                            {
                                ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_resourceWing.trs);
                            }
                            ResourceManager.Instance.ReleaseResource(m_resourceWing.strPath);

                            m_resourceWing = null;
                        }
                        m_aAvatarWing.Clear();
                        break;
                    case E_AvatarType.E_AvatarType_Body:
                        if (m_ltTransBodyAttach.Count > 0)
                        {
                            for (int i = 0; i < m_ltTransBodyAttach.Count; ++i)
                            {
                                if (m_ltTransBodyAttach[i] != null)
                                {
                                    RecoverMaterialOne(m_ltTransBodyAttach[i].trs);

                                    if (m_ltTransBodyAttach[i].trs != null)
                                    {
                                        ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransBodyAttach[i].trs);
                                    }
                                    ResourceManager.Instance.ReleaseResource(m_ltTransBodyAttach[i].strPath);
                                }
                            }
                        }
                        m_ltTransBodyAttach.Clear();
                        break;
                }
                return;
            }

            CAvatarData aData = null;
            switch (eType)
            {
                case E_AvatarType.E_AvatarType_Body:
                    aData = m_aAvatarBody;
                    // Body tint values are stored with the paths, so SetupModel applies them when
                    // the body arrives.
                    m_aAvatarBody.SetData(strPath, strPath2, strPath3);
                    m_aAvatarBody.m_fScale1 = fScale1;
                    m_aAvatarBody.m_fScale2 = fScale2;
                    m_aAvatarBody.m_v4ColorPart1 = v4Color1;
                    m_aAvatarBody.m_v4ColorPart2 = v4Color2;
                    if (m_aAvatarWeapon.Stage == E_LoadStage.Loading || m_aAvatarWing.Stage == E_LoadStage.Loading)
                    {
                        //加载中
                        return;
                    }
                    break;
                case E_AvatarType.E_AvatarType_Weapon:
                    aData = m_aAvatarWeapon;
                    m_aAvatarWeapon.SetData(strPath, strPath2, strPath3);
                    if (m_aAvatarBody.Stage == E_LoadStage.Loading || m_aAvatarWing.Stage == E_LoadStage.Loading)
                    {
                        //加载中
                        return;
                    }
                    break;
                case E_AvatarType.E_AvatarType_Wing:
                    aData = m_aAvatarWing;
                    m_aAvatarWing.SetData(strPath, strPath2, strPath3);
                    if (m_aAvatarWeapon.Stage == E_LoadStage.Loading || m_aAvatarBody.Stage == E_LoadStage.Loading)
                    {
                        //加载中
                        return;
                    }
                    break;
            }
            if (aData != null)
            {
                // OnAvatarLoadFinish is the callback. Loading is asynchronous unless Create chose
                // synchronous loads.
                aData.StartLoad(ResourcePersistType, new CAvatarData.OnAvatarLoaded(OnAvatarLoadFinish), m_bLoadAsync, ResourcePRI);
            }
        }

        //obj 带有 AssignToAttachment
        private void OnAvatarLoadFinish(string strPath, UnityEngine.Object objModel, CAvatarData avatar)
        {
            // Routes a loaded object by slot. In the body slot, an object whose
            // AssignToAttachmentBaseEx has BeBindToFashion is a fashion part, collected and hung
            // on the body once the slot is Loaded; any other body object replaces the current body
            // through SetupModel. Weapon objects on hand, head-back or ride points and wing
            // objects on ChestWing are pooled and attached; anything else is returned at once.
            if (IsDestroy)
            {
                return;
            }
            if (objModel == null)
            {
                return;
            }

            AssignToAttachmentBase aAssign = null;
            GameObject gameObjectModel = objModel as GameObject;
            if (gameObjectModel != null)
            {
                aAssign = gameObjectModel.GetComponent<AssignToAttachmentBase>();
            }

            if (avatar.AvatarType == E_AvatarType.E_AvatarType_Body)
            {
                AssignToAttachmentBaseEx aSlotAssignFlag = aAssign as AssignToAttachmentBaseEx;
                if (aSlotAssignFlag != null && aSlotAssignFlag.BeBindToFashion)
                {
                    Transform aAttach = ResourceManager.Instance.GetPooled(strPath, m_eResourcePooledTag);

                    // Parked at (99999, 99999, 99999) until the swap below hangs it on the body.
                    aAttach.position = new Vector3(99999f, 99999f, 99999f);

                    ResourceHelper aHelper = new ResourceHelper();
                    aHelper.strPath = strPath;
                    aHelper.trs = aAttach;

                    m_ltNewLoadBodyAttach.Add(aHelper);

                    // Old fashion parts are released and the new ones attached only once the body
                    // slot is Loaded. Earlier arrivals wait in m_ltNewLoadBodyAttach.
                    if (m_aAvatarBody.Stage == E_LoadStage.Loaded)
                    {
                        for (int i = 0; i < m_ltTransBodyAttach.Count; ++i)
                        {
                            if (m_ltTransBodyAttach[i] != null)
                            {
                                RecoverMaterialOne(m_ltTransBodyAttach[i].trs);

                                ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransBodyAttach[i].trs);

                                ResourceManager.Instance.ReleaseResource(m_ltTransBodyAttach[i].strPath);
                            }
                        }
                        m_ltTransBodyAttach.Clear();

                        for (int i = 0; i < m_ltNewLoadBodyAttach.Count; ++i)
                        {
                            m_ltTransBodyAttach.Add(m_ltNewLoadBodyAttach[i]);

                            Transform trsNew = m_ltNewLoadBodyAttach[i].trs;

                            if (trsNew != null)
                            {
                                AssignToAttachmentBase aAssignToAttachmentBase = trsNew.GetComponent<AssignToAttachmentBase>();
                                AvatarAttach(aAssignToAttachmentBase.EToAttachmentType, m_ltNewLoadBodyAttach[i].trs);
                            }
                        }
                        m_ltNewLoadBodyAttach.Clear();

                        if (m_transHostModel != null)
                        {
                            m_arrMeshRenderer = m_transHostModel.GetComponentsInChildren<Renderer>();
                        }

                        CheckMoudleDownload();
                    }

                    // Attached parts may bring new renderers, so an active replacement material is
                    // applied again.
                    ResetCurMaterial();

                    return;
                }

                // A new body can arrive after its fashion parts, so pending parts are swapped in
                // here too. With no body set up yet, AvatarAttach hides them until SetupModel
                // re-attaches them.
                if (m_aAvatarBody.Stage == E_LoadStage.Loaded)
                {

                    for (int i = 0; i < m_ltTransBodyAttach.Count; ++i)
                    {
                        if (m_ltTransBodyAttach[i] != null)
                        {
                            RecoverMaterialOne(m_ltTransBodyAttach[i].trs);

                            ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransBodyAttach[i].trs);

                            ResourceManager.Instance.ReleaseResource(m_ltTransBodyAttach[i].strPath);
                        }
                    }
                    m_ltTransBodyAttach.Clear();

                    for (int i = 0; i < m_ltNewLoadBodyAttach.Count; ++i)
                    {
                        m_ltTransBodyAttach.Add(m_ltNewLoadBodyAttach[i]);
                        Transform trsNew = m_ltNewLoadBodyAttach[i].trs;

                        if (trsNew != null)
                        {
                            AssignToAttachmentBase aAssignToAttachmentBase = trsNew.GetComponent<AssignToAttachmentBase>();
                            AvatarAttach(aAssignToAttachmentBase.EToAttachmentType, m_ltNewLoadBodyAttach[i].trs);
                        }
                    }
                    m_ltNewLoadBodyAttach.Clear();

                    if (m_transHostModel != null)
                    {
                        m_arrMeshRenderer = m_transHostModel.GetComponentsInChildren<Renderer>();
                    }
                }

                // The old body loses its effects and replacement material and has its parts
                // unparented by DetachAvatar. It then goes back to the pool before SetupModel
                // takes the new one.
                if (m_resourceBody != null)
                {
                    ClearEffect();
                    RecoverMaterialOne(m_resourceBody.trs);

                    DetachAvatar();
                    if (m_resourceBody.trs != null)
                    {
                        ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_resourceBody.trs);
                        m_resourceBody.trs = null;
                    }

                    ResourceManager.Instance.ReleaseResource(m_resourceBody.strPath);
                    m_resourceBody = null;
                }
                SetupModel(strPath, objModel);
                return;
            }

            // Weapon or wing objects without AssignToAttachmentBase are neither pooled nor
            // attached, and the slot queue moves on.
            if (aAssign == null)
            {
                CheckMoudleDownload();
                return;
            }

            Transform trs = ResourceManager.Instance.GetPooled(strPath, m_eResourcePooledTag);
            switch (aAssign.EToAttachmentType)
            {
                case TAttachmentType.ChestWing:
                    {
                        // A ChestWing object is used only when it came from the wing slot. The
                        // previous wing is released first.
                        if (avatar.AvatarType == E_AvatarType.E_AvatarType_Wing)
                        {
                            if (m_resourceWing != null)
                            {
                                ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_resourceWing.trs);
                                ResourceManager.Instance.ReleaseResource(m_resourceWing.strPath);

                                m_resourceWing = null;
                            }

                            m_resourceWing = new ResourceHelper();
                            m_resourceWing.strPath = strPath;
                            m_resourceWing.trs = trs;

                            AvatarAttach(aAssign.EToAttachmentType, m_resourceWing.trs);

                            if (m_transHostModel != null)
                            {
                                m_arrMeshRenderer = m_transHostModel.GetComponentsInChildren<Renderer>();
                            }
                            CheckMoudleDownload();
                        }
                        else
                        {
                            ReleaseUnusedPart(strPath, trs);
                        }
                    }
                    break;
                case TAttachmentType.HeadBack:
                case TAttachmentType.Hand_Right:
                case TAttachmentType.Hand_Left:
                case TAttachmentType.BackRide:
                case TAttachmentType.ChestRideBack:
                    {
                        // Weapons follow the same collect-then-swap rule as fashion parts, keyed
                        // on m_aAvatarWeapon being Loaded.
                        if (avatar.AvatarType == E_AvatarType.E_AvatarType_Weapon)
                        {
                            Transform Attach = trs;

                            Attach.position = new Vector3(99999f, 99999f, 99999f);

                            ResourceHelper aHelper = new ResourceHelper();
                            aHelper.strPath = strPath;
                            aHelper.trs = Attach;

                            m_ltNewLoadWeapon.Add(aHelper);

                            if (m_aAvatarWeapon.Stage == E_LoadStage.Loaded)
                            {
                                for (int i = 0; i < m_ltTransWeapon.Count; ++i)
                                {
                                    if (m_ltTransWeapon[i] != null)
                                    {
                                        RecoverMaterialOne(m_ltTransWeapon[i].trs);

                                        ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, m_ltTransWeapon[i].trs);

                                        ResourceManager.Instance.ReleaseResource(m_ltTransWeapon[i].strPath);
                                    }
                                }
                                m_ltTransWeapon.Clear();

                                for (int i = 0; i < m_ltNewLoadWeapon.Count; ++i)
                                {
                                    m_ltTransWeapon.Add(m_ltNewLoadWeapon[i]);
                                    Transform trsNew = m_ltNewLoadWeapon[i].trs;

                                    if (trsNew != null)
                                    {
                                        AssignToAttachmentBase aAssignToAttachmentBase = trsNew.GetComponent<AssignToAttachmentBase>();
                                        AvatarAttach(aAssignToAttachmentBase.EToAttachmentType, m_ltNewLoadWeapon[i].trs);
                                    }
                                }
                                m_ltNewLoadWeapon.Clear();

                                if (m_transHostModel != null)
                                {
                                    m_arrMeshRenderer = m_transHostModel.GetComponentsInChildren<Renderer>();
                                }

                                CheckMoudleDownload();
                            }
                        }
                        else
                        {
                            ReleaseUnusedPart(strPath, trs);
                        }
                    }
                    break;
                // Objects for other points go back to the pool and the queue moves on.
                default:
                    ReleaseUnusedPart(strPath, trs);
                    break;
            }

            ResetCurMaterial();
        }

        /// <summary>
        /// Returns an unwanted instance and its resource, then starts the next waiting slot.
        /// </summary>
        private void ReleaseUnusedPart(string strPath, Transform trs)
        {
            if (trs != null)
            {
                ResourceManager.Instance.ReleasePooled(m_eResourcePooledTag, trs);
            }
            ResourceManager.Instance.ReleaseResource(strPath);
            CheckMoudleDownload();
        }

        /// <summary>
        /// Starts the first slot still waiting, in the order body, weapon, wing, and returns. Each
        /// finished load calls back here, so the slots load one after another; when none waits,
        /// EventOnAllModelLoadFinish runs.
        /// </summary>
        private void CheckMoudleDownload()
        {
            if (m_aAvatarBody.Stage == E_LoadStage.Ptr)
            {
                m_aAvatarBody.StartLoad(ResourcePersistType, new CAvatarData.OnAvatarLoaded(OnAvatarLoadFinish), m_bLoadAsync, ResourcePRI);

                return;
            }
            if (m_aAvatarWeapon.Stage == E_LoadStage.Ptr)
            {
                m_aAvatarWeapon.StartLoad(ResourcePersistType, new CAvatarData.OnAvatarLoaded(OnAvatarLoadFinish), m_bLoadAsync, ResourcePRI);

                return;
            }
            if (m_aAvatarWing.Stage == E_LoadStage.Ptr)
            {
                m_aAvatarWing.StartLoad(ResourcePersistType, new CAvatarData.OnAvatarLoaded(OnAvatarLoadFinish), m_bLoadAsync, ResourcePRI);

                return;
            }

            if (EventOnAllModelLoadFinish != null)
            {
                EventOnAllModelLoadFinish();
            }
        }

        private void SetAdditionLayer(Transform trsAddition)
        {
            // Copies the layer of the object's parent down to the object; does nothing without a
            // root.
            if (trsAddition == null || m_objRoot == null)
            {
                return;
            }
            CEngineTools.ChangeLayer(trsAddition, trsAddition.parent.gameObject.layer);
        }

        private void AvatarAttach(TAttachmentType eType, Transform transAvatar)
        {
            // Hangs a part on the first point of its type. Without a body or AttachmentBase, or
            // when the type has no list, the part is hidden. An empty list puts it under the body
            // keeping its world pose, and a null first entry puts it under the body at the origin.
            if (transAvatar == null)
            {
                return;
            }
            if (m_aAttachment == null || m_transHostModel == null)
            {
                transAvatar.gameObject.SetActive(false);
                return;
            }
            List<GameObject> itemPointList = m_aAttachment.GetAttachmentsByType(eType);
            if (itemPointList == null)
            {
                transAvatar.gameObject.SetActive(false);
                return;
            }
            transAvatar.gameObject.SetActive(true);
            if (itemPointList.Count > 0)
            {
                if (itemPointList[0] != null)
                {
                    transAvatar.parent = itemPointList[0].transform;
                }
                else
                {
                    transAvatar.parent = m_transHostModel;
                }
                transAvatar.localPosition = Vector3.zero;
                transAvatar.localScale = Vector3.one;
                transAvatar.localEulerAngles = Vector3.zero;

                SetAdditionLayer(transAvatar);
            }
            else
            {
                transAvatar.parent = m_transHostModel;
            }
        }

        /// <summary>
        /// 宝石、脸色设置
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nIndex">0:第一个部位、1:第二个部位</param>
        /// <param name="fScale">缩放</param>
        /// <param name="v4">颜色</param>
        public void DesignColorAvatar(E_AvatarType eType, int nIndex, float fScale, Vector4 v4, bool bApply = true)
        {
            // Stores the tint for body part nIndex (0 or 1) and writes it into the shared property
            // block; with bApply false the caller applies it later. A color with w of zero or less
            // is ignored. Other avatar types store nothing but are still applied when bApply is
            // set.
            if (v4.w <= 0)
            {
                return;
            }
            if (eType == E_AvatarType.E_AvatarType_Body)
            {
                if (nIndex == 0)
                {
                    m_aAvatarBody.m_fScale1 = fScale;
                    m_aAvatarBody.m_v4ColorPart1 = v4;
                }
                else if (nIndex == 1)
                {
                    m_aAvatarBody.m_fScale2 = fScale;
                    m_aAvatarBody.m_v4ColorPart2 = v4;
                }
                // The values are stored even without body renderers, so SetupModel can apply them
                // later.
                if (m_arrBodyRenderer == null)
                {
                    return;
                }
                int i = m_arrBodyRenderer.Length;
                if (nIndex == 0)
                {
                    for (int j = 0; j < i; ++j)
                    {
                        UseMaterialPropertyBlock.SetFloat("_ReplacedScale1", fScale);

                        UseMaterialPropertyBlock.SetVector("_ReplacedColor1", v4);
                    }
                }
                else if (nIndex == 1)
                {
                    for (int j = 0; j < i; ++j)
                    {
                        UseMaterialPropertyBlock.SetFloat("_ReplacedScale2", fScale);

                        UseMaterialPropertyBlock.SetVector("_ReplacedColor2", v4);
                    }
                }
            }
            if (bApply)
            {
                ApplyMaterialPropertyBlock();
            }
        }

        /// <summary>
        /// Sends the one shared block to every body renderer, so all of them carry the same values.
        /// </summary>
        public void ApplyMaterialPropertyBlock()
        {
            if (m_arrBodyRenderer == null)
            {
                return;
            }
            for (int i = 0; i < m_arrBodyRenderer.Length; ++i)
            {
                if (m_arrBodyRenderer[i] == null)
                {
                    continue;
                }
                m_arrBodyRenderer[i].SetPropertyBlock(UseMaterialPropertyBlock);
            }
        }

        /// <summary>
        /// Sets one float on all body renderers through the block. Needs a body, a renderer list
        /// and a sprite type that CanChangeShaderPara allows.
        /// </summary>
        public void SetShaderVarible(string strVaribleName, float fValue)
        {
            // 限制对自己和玩家的修改
            if (m_transHostModel == null)
            {
                return;
            }
            if (m_arrMeshRenderer == null)
            {
                return;
            }
            if (!CanChangeShaderPara())
            {
                return;
            }
            UseMaterialPropertyBlock.SetFloat(strVaribleName, fValue);
            
            ApplyMaterialPropertyBlock();
        }
        public void SetShaderVarible(string strVaribleName, int nValue)
        {
            // Integers are passed on as floats.
            SetShaderVarible(strVaribleName, (float)nValue);
        }
        public void SetShaderVarible(string strVaribleName, Vector3 v3Value)
        {
            // 限制对自己和玩家的修改
            if (m_transHostModel == null)
            {
                return;
            }
            if (m_arrMeshRenderer == null)
            {
                return;
            }
            if (!CanChangeShaderPara())
            {
                return;
            }
            // The Vector3 is widened to a Vector4 by SetVector.
            UseMaterialPropertyBlock.SetVector(strVaribleName, v3Value);
            ApplyMaterialPropertyBlock();
        }

        #region Material
        private void OnMaterialLoaded(string strResourcePath, UnityEngine.Object objResource)
        {
            // Only the load that matches the pending path is used; results for superseded requests
            // are released. The new path becomes current, and the previous material resource is
            // released after the swap.
            if (m_strNeedMaterialPath != strResourcePath)
            {
                ResourceManager.Instance.ReleaseResource(strResourcePath);
                return;
            }
            m_strNeedMaterialPath = "";
            string strOldMaterialPath = m_strCurMaterialPath;
            m_strCurMaterialPath = strResourcePath;
            if (objResource != null)
            {
                Material aMaterial = objResource as Material;
                if (aMaterial != null)
                {
                    _ChangeMaterial(aMaterial);
                }
            }
            if (!string.IsNullOrEmpty(strOldMaterialPath))
            {
                ResourceManager.Instance.ReleaseResource(strOldMaterialPath);
            }
        }

        /// <summary>
        /// 改变材质
        /// </summary>
        /// <param name="nSourceId"></param>
        public void ChangeMaterial(int nSourceId)
        {
            // Looks the path up in SourceData; an unknown id does nothing.
            SourceData aSourceData = null;
            if (AData<SourceData>.Dict.TryGetValue(nSourceId, out aSourceData))
            {
                ChangeMaterial(aSourceData.SourcePath);
            }
        }

        public void ChangeMaterial(string strMaterialPath)
        {
            // Skips when the path is current with nothing pending, or is already pending. Any
            // other request supersedes a pending one, whose result OnMaterialLoaded then releases.
            if (strMaterialPath == m_strCurMaterialPath && m_strNeedMaterialPath == "")
            {
                return;
            }
            if (m_strNeedMaterialPath == strMaterialPath)
            {
                return;
            }
            m_strNeedMaterialPath = strMaterialPath;
            ResourceManager.Instance.LoadResource(strMaterialPath, ResourcePersistType, new ResourceManager.DelegateResourceLoaded(OnMaterialLoaded));
        }

        /// <summary>
        /// Puts the material on every mesh renderer that shares the body's layer; particle
        /// renderers are stopped instead. Without a body the material is only kept, and
        /// ResetCurMaterial applies it after SetupModel.
        /// </summary>
        private void _ChangeMaterial(Material aMaterial)
        {
            if (m_objHostModel == null)
            {
                m_aReplaceMaterial = aMaterial;
                return;
            }
            if (m_arrMeshRenderer != null)
            {
                for (int i = 0; i < m_arrMeshRenderer.Length; ++i)
                {
                    if (m_arrMeshRenderer[i] == null)
                    {
                        continue;
                    }
                    if (m_arrMeshRenderer[i].gameObject.layer != m_objHostModel.layer)
                    {
                        continue;
                    }
                    // Originals are recorded only by the first replacement, so a second
                    // replacement does not record the first replacement as an original.
                    if (m_aReplaceMaterial == null)
                    {
                        m_dictMaterialBack[m_arrMeshRenderer[i]] = m_arrMeshRenderer[i].sharedMaterial;
                    }
                    ParticleSystem particle = m_arrMeshRenderer[i].GetComponent<ParticleSystem>();
                    if (particle != null)
                    {
                        particle.Stop();
                    }
                    else
                    {
                        m_arrMeshRenderer[i].sharedMaterial = aMaterial;
                    }
                }
            }

            m_aReplaceMaterial = aMaterial;
        }

        /// <summary>
        /// Puts back original materials, restarts stopped particles and releases the current
        /// material. A non-empty path that matches neither the current nor the pending material
        /// makes the call do nothing.
        /// </summary>
        public void RecoverMaterial(string strPath = null)
        {
            if (!string.IsNullOrEmpty(strPath) && strPath != m_strCurMaterialPath && strPath != m_strNeedMaterialPath)
            {
                return;
            }
            if (m_aReplaceMaterial != null && m_arrMeshRenderer != null && m_arrMeshRenderer.Length > 0)
            {
                for (int i = 0; i < m_arrMeshRenderer.Length; ++i)
                {
                    if (m_arrMeshRenderer[i] == null)
                    {
                        continue;
                    }
                    if (!m_dictMaterialBack.ContainsKey(m_arrMeshRenderer[i]))
                    {
                        continue;
                    }
                    ParticleSystem particle = m_arrMeshRenderer[i].GetComponent<ParticleSystem>();
                    if (particle != null)
                    {
                        particle.Play();
                    }
                    else
                    {
                        m_arrMeshRenderer[i].sharedMaterial = m_dictMaterialBack[m_arrMeshRenderer[i]];
                    }
                }
            }

            //清除原有数据
            m_dictMaterialBack.Clear();

            m_aReplaceMaterial = null;
            if (!string.IsNullOrEmpty(m_strCurMaterialPath))
            {
                ResourceManager.Instance.ReleaseResource(m_strCurMaterialPath);
            }
            m_strCurMaterialPath = "";
            m_strNeedMaterialPath = "";
        }

        private void RecoverMaterialOne(Transform trs)
        {
            // Puts back originals only on the skinned mesh renderers of one part being removed and
            // forgets them, so later recovery does not touch renderers that left the model.
            if (m_aReplaceMaterial == null || trs == null)
            {
                return;
            }

            SkinnedMeshRenderer[] renderer = trs.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < renderer.Length; ++i)
            {
                if (m_dictMaterialBack.ContainsKey(renderer[i]))
                {
                    if (renderer[i] != null)
                    {
                        renderer[i].sharedMaterial = m_dictMaterialBack[renderer[i]];
                        m_dictMaterialBack.Remove(renderer[i]);
                    }
                }
            }
        }

        private void ResetCurMaterial()
        {
            // Restores every recorded original, then applies the replacement again from scratch.
            // That records the originals of the current renderer list, newly attached parts
            // included.
            if (m_aReplaceMaterial != null)
            {
                for (int i = 0; i < m_dictMaterialBack.AllElement.Count; i++)
                {
                    if (m_dictMaterialBack.AllElement[i].key != null && m_dictMaterialBack.AllElement[i].value != null)
                    {
                        m_dictMaterialBack.AllElement[i].key.sharedMaterial = m_dictMaterialBack.AllElement[i].value;
                    }
                }

                m_dictMaterialBack.Clear();

                Material aMaterial = m_aReplaceMaterial;
                m_aReplaceMaterial = null;
                _ChangeMaterial(aMaterial);
            }
        }
        #endregion

        #region Projector

        /// <summary>
        /// Projector hung on the root, created by SetupProject and destroyed by DestoryProject.
        /// </summary>
        private GameObject m_objProjRoot;
        private Transform m_trsProjRoot = null;
        private Projector m_aProj = null;

        public Transform TrsProjRoot
        {
            get { return m_trsProjRoot; }
        }

        /// <summary>
        /// Creates the projector at local offset (0, 3, 0) from the root, rotated 90 degrees about
        /// x, orthographic with size 1.8. Later calls only change its material.
        /// </summary>
        public void SetupProject(Material mat)
        {
            if (m_objProjRoot == null)
            {
                m_objProjRoot = new GameObject("Projector");
                m_trsProjRoot = m_objProjRoot.transform;
                m_trsProjRoot.parent = m_transjRoot;
                m_trsProjRoot.localPosition=new Vector3(0,3,0);
                m_trsProjRoot.localEulerAngles = new Vector3(90, 0, 0);
            }
            if (m_aProj == null)
            {
                m_aProj = m_objProjRoot.AddComponent<Projector>();

                m_aProj.orthographic = true;

                m_aProj.orthographicSize = 1.8f;

                m_aProj.ignoreLayers = -1073750273;
            }
            m_aProj.material = mat;
        }

        /// <summary>
        /// Only y and z of the given rotation are used; x is forced to 90 so the projector keeps
        /// the orientation set by SetupProject.
        /// </summary>
        public void SetupProjectRot(Vector3 v3Rot)
        {
            if (m_trsProjRoot != null)
            {
                v3Rot.x = 90;
                m_trsProjRoot.localEulerAngles = v3Rot;
            }
        }

        public void DestoryProject()
        {
            // The references are cleared as well, so the next SetupProject builds a new projector.
            GameObject.Destroy(m_objProjRoot);
            m_objProjRoot = null;
            m_trsProjRoot = null;
            m_aProj = null;
        }

        #endregion

        #region Effect
        /// <summary>
        /// 添加特效
        /// </summary>
        /// <param name="strEffectPath"></param>
        /// <param name="nTag"></param>
        /// <param name="v3Angle"></param>
        /// <param name="bUnNeedLoadRes"></param>
        public void AddArtEffect(string strEffectPath, int nTag = 0, Vector3 v3Angle = default(Vector3),bool bUnNeedLoadRes =false)
        {
            // Needs a body (or no body expected) and a path longer than five characters. A path
            // already present is restarted, re-placed and gains a reference; its timer is
            // restarted when it has one, and a leaving effect is brought back. A new path gets an
            // entry at once, and its instances are made in ArtEffectLoadFinish.
            if (!HaveBody)
            {
                return;
            }

            // A path of five characters or fewer, such as "a.prf", is rejected.
            if (strEffectPath == null || strEffectPath.Length <= 5)
            {
                return;
            }
            // The angle waits in a shared field until ReBind or AssignToAttachment uses it.
            m_v3EffectAngle = v3Angle;

            ArtEffectData eData = GetAssignedArtEffect(strEffectPath);
            if (eData != null)
            {
                eData.Reset();

                ReBind(eData);

                eData.AddRef();

                if (eData.DestroyByTime)
                {
                    eData.UpdateDestroyTime();
                }

                if (eData.SupportMechanism && eData.CurState == E_EffectState.Leave)
                {
                    eData.ChangeState(E_EffectState.Holding);
                }
            }
            else
            {
                eData = new ArtEffectData(strEffectPath);

                eData.AddRef();

                m_ltArtEffect.AddLast(eData.Node);

                eData.Tag = nTag;

                ResourceManager.Instance.LoadResource(strEffectPath, ResourcePersistType, new ResourceManager.DelegateResourceLoaded(ArtEffectLoadFinish), null, true, ResourcePRI, false);
            }
        }

        public void DelArtEffect(string strEffectPath)
        {
            // Takes one reference. At exactly zero, the effect leaves through its states when it
            // supports them; otherwise it is detached and removed. Unknown paths do nothing.
            ArtEffectData eData = GetAssignedArtEffect(strEffectPath);

            if (eData == null)
            {
                return;
            }

            eData.SubRef();

            if (eData.Ref == 0)
            {
                if (eData.SupportMechanism)
                {
                    eData.ChangeState(E_EffectState.Leave);
                }
                else
                {
                    eData.DetachTransfrom();

                    eData.DetachDataNodeFromList();
                }
            }
        }

        //通过tag 清除 effect 
        public void DelEffectsByTag(int nTag)
        {
            // Matches are gathered first and removed afterwards, since removing nodes while
            // enumerating the LinkedList would invalidate the enumerator. Reference counts are
            // ignored.
            using (LinkedList<ArtEffectData>.Enumerator aEnumerator = m_ltArtEffect.GetEnumerator())
            {
                while (aEnumerator.MoveNext())
                {
                    ArtEffectData temp = aEnumerator.Current;
                    if (temp.Tag == nTag)
                    {
                        ltDelEffects.Add(temp);
                    }
                }
            }

            for (int i = 0; i < ltDelEffects.Count; i++)
            {
                ArtEffectData aEffect = ltDelEffects[i];
                aEffect.DetachTransfrom();
                aEffect.DetachDataNodeFromList();
            }

            ltDelEffects.Clear();
        }

        public void ClearEffect()
        {
            // Detaches every effect and empties the list regardless of reference counts; no effect
            // goes through the Leave state.
            using (LinkedList<ArtEffectData>.Enumerator aEnumerator = m_ltArtEffect.GetEnumerator())
            {
                while (aEnumerator.MoveNext())
                {
                    aEnumerator.Current.DetachTransfrom();
                }
            }

            m_ltArtEffect.Clear();
        }

        private ArtEffectData GetAssignedArtEffect(string strResourcePath)
        {
            // Linear search by path; the first match wins.
            if (m_ltArtEffect.Count > 0)
            {
                using (LinkedList<ArtEffectData>.Enumerator aEnumerator = m_ltArtEffect.GetEnumerator())
                {
                    while (aEnumerator.MoveNext())
                    {
                        if (aEnumerator.Current.StrPath == strResourcePath)
                        {
                            return aEnumerator.Current;
                        }
                    }
                }
            }
            return null;
        }

        public void ArtEffectRebind(string str)
        {
            // Re-places the instances of the effect with this path on their current points; an
            // unknown path only resets the stored angle.
            ArtEffectData aData = GetAssignedArtEffect(str);

            ReBind(aData);
        }

        private void ReBind(ArtEffectData effect)
        {
            // Effects without a point type, and models without AttachmentBase, use Local as the
            // only root. All others use the points of their type.
            if (effect != null)
            {
                if (effect.AttachType == TAttachmentType.None || !m_aAttachment)
                {
                    arrAttachTmp.Clear();
                    arrAttachTmp.Add(m_transjLocal.gameObject);
                    effect.RefreshBind(arrAttachTmp, m_v3EffectAngle);
                }
                else
                {
                    List<GameObject> arr = m_aAttachment.GetAttachmentsByType(effect.AttachType);
                    effect.RefreshBind(arr, m_v3EffectAngle);
                }
            }
            m_v3EffectAngle = Vector3.zero;
        }

        /// <summary>
        /// Scratch lists reused between calls; each is cleared around each use.
        /// </summary>
        private List<GameObject> arrAttachTmp = new List<GameObject>();
        private List<Transform> ltTrs = new List<Transform>();


        private void ArtEffectLoadFinish(string strResourcePath, UnityEngine.Object objResource)
        {
            // Builds the instances of an effect once its prefab is loaded. A result with no
            // matching entry, or for an entry already loaded, is released. Settings come from
            // EffectConfig when present, otherwise from DestroyByTimeBase, MechanismEffect and
            // AssignToAttachmentBase. One pooled instance is then made per attachment point of the
            // effect's type, so a type with two points gives two instances.
            if (objResource == null)
            {
                return;
            }
            GameObject aEffect = objResource as GameObject;
            if (aEffect == null)
            {
                return;
            }

            Transform trsEffect = aEffect.transform;
            if (trsEffect == null)
            {
                return;
            }

            ArtEffectData eData = GetAssignedArtEffect(strResourcePath);
            if (eData == null || eData.Loaded)
            {
                ResourceManager.Instance.ReleaseResource(strResourcePath);
                return;
            }
            eData.Loaded = true;

            // With EffectConfig, the timer and state flags are only ever switched on here, never
            // off.
            EffectConfig aEffectConfig = trsEffect.GetComponent<EffectConfig>();
            if (aEffectConfig != null)
            {
                if (aEffectConfig.DestroyByTime)
                {
                    eData.DestroyByTime = aEffectConfig.DestroyByTime;

                    eData.SetupDestroyTime(aEffectConfig.DestroyTime);
                }

                if (aEffectConfig.SupportMechanism)
                {
                    eData.SupportMechanism = aEffectConfig.SupportMechanism;
                }

                eData.OffSetScale = aEffectConfig.OffsetScale;
                eData.OffSetPos = aEffectConfig.OffsetPos;
                eData.AttachType = aEffectConfig.EToAttachmentType;
                eData.Bind = aEffectConfig.BeBindAttachment;
            }
            else
            {
                // These components are disabled on the loaded object, and ArtEffectData does their
                // work instead: timed removal using the stay time, and the Holding and Leave
                // states.
                DestroyByTimeBase aDestroyByTimeBase = trsEffect.GetComponent<DestroyByTimeBase>();
                if (aDestroyByTimeBase != null)
                {
                    aDestroyByTimeBase.enabled = false;
                    eData.DestroyByTime = true;
                    eData.SetupDestroyTime(aDestroyByTimeBase.GetStayTime());
                }
                MechanismEffect aMaterial = trsEffect.GetComponent<MechanismEffect>();
                if (aMaterial != null)
                {
                    aMaterial.enabled = false;
                    eData.SupportMechanism = true;
                }
                // Without AssignToAttachmentBase the effect goes on Local and is parented there.
                AssignToAttachmentBase aAssign = trsEffect.GetComponent<AssignToAttachmentBase>();
                if (aAssign != null)
                {
                    eData.AttachType = aAssign.EToAttachmentType;
                    eData.Bind = aAssign.BeBindAttachment;
                }
                else
                {
                    eData.AttachType = TAttachmentType.None;
                    eData.Bind = true;
                }
            }

            // A point type with no list produces no instances, yet the entry stays marked Loaded.
            if (m_aAttachment)
            {
                if (eData.AttachType != TAttachmentType.None)
                {
                    List<GameObject> arr = m_aAttachment.GetAttachmentsByType(eData.AttachType);
                    if (arr != null)
                    {
                        for (int i = 0; i < arr.Count; ++i)
                        {
                            if (arr[i] != null)
                            {
                                ltTrs.Add(arr[i].transform);
                            }
                        }
                    }
                }
                else
                {
                    ltTrs.Add(m_transjLocal);
                }
            }
            else
            {
                ltTrs.Add(m_transjLocal);
            }

            // Instances are pooled under the Effect tag, the same tag DetachTransfrom returns them
            // to.
            for (int i = 0; i < ltTrs.Count; ++i)
            {
                if (ltTrs[i] != null)
                {
                    Transform cur = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.Effect);

                    AssignToAttachment(eData, ltTrs[i], cur, eData.Bind);
                }
            }
            ltTrs.Clear();
        }

        private void AssignToAttachment(ArtEffectData aData, Transform trsAttachment, Transform effect, bool bBind)
        {
            // Bound effects are parented to the point, with OffSetPos as their local offset and
            // zero local rotation. Unbound ones are only placed at the point's world position plus
            // the offset and take its rotation, or the stored angle combined with the point's x
            // and z.
            if (effect == null)
            {
                return;
            }
            aData.AddEffectTrs(effect);
            if (!bBind)
            {
                effect.localPosition = Vector3.zero;
                effect.localScale = aData.OffSetScale;
                if (m_v3EffectAngle != Vector3.zero)
                {
                    m_v3EffectAngle.x = trsAttachment.eulerAngles.x;
                    m_v3EffectAngle.z = trsAttachment.eulerAngles.z;
                    effect.eulerAngles = m_v3EffectAngle;
                    m_v3EffectAngle = Vector3.zero;
                }
                else
                {
                    effect.eulerAngles = trsAttachment.eulerAngles;
                }
                effect.position = trsAttachment.position + aData.OffSetPos;
            }
            else
            {
                effect.parent = trsAttachment;
                effect.localPosition = Vector3.zero + aData.OffSetPos;
                effect.localScale = aData.OffSetScale;
                effect.localEulerAngles = Vector3.zero;
            }
            effect.gameObject.SetActive(true);

            SetAdditionLayer(effect);
        }
        #endregion

        #region Reflect
        /// <summary>
        /// Path and pooled transform of one part, kept together so both can be released.
        /// </summary>
        class ResourceHelper
        {
            public string strPath = null;
            public Transform trs = null;
        }

        /// <summary>
        /// Record of one replaced clip slot: the slot name to clear and the clip path to release.
        /// </summary>
        class CReplaceClipInfo
        {
            public AnimationClip aClip = null;
            public string strClipPath = "";
            public string strReplaceClipName = "";
        }

        /// <summary>
        /// One pending mount clip: the slot name, the loaded clip name and its path, which
        /// CheckRideClipLoadFinish matches.
        /// </summary>
        class CLoadingRideClip
        {
            public string strOriginalClipName = "";
            public string strWillClipName = "";
            public string strWillClipPath = "";
        }

        /// <summary>
        /// The controller to put back and the path of the loaded controller to release.
        /// </summary>
        class CRevertControlInfo
        {
            public RuntimeAnimatorController aOldControl = null;
            public string strNewControlPath = "";
        }
        #endregion
        #region Collider
        /// <summary>
        /// The tag handed to the caller and the collider made for it, or null when creation failed.
        /// </summary>
        private class CColliderHelper
        {
            public int nTag;
            public ColliderInfo collider = null;
        }
        #endregion
    }
}
