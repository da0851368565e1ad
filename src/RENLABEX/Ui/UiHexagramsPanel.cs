/*
 * Drives a single rune slot: a lock, two rune icons, a red point, a short spin effect and a
 * persistent "selected" effect. Setup binds a CHexagramsInfo and subscribes itself to that info's
 * update event, so each update re-runs the whole refresh. SetupOpenState picks between the locked,
 * unlocked and empty looks. CheckHadSelect compares the rune that the current plan assigns to
 * SkillID with this slot's id. Both effects are loaded asynchronously at most once, guarded by two
 * flags that Release clears. m_iMoudlePlay must be assigned before Init, and Release undoes the
 * subscriptions and returns the pooled effects.
 */
using System;
using System.Collections.Generic;

using LiteExtra;

using UnityEngine;
using LiteCommon;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Game;

using PathologicalGames;
namespace RENLABEX.Ui
{
	//单个符石
	public class UiHexagramsPanel : NGUIPanelBase
	{
        [SerializeField]
        [Tooltip("碰撞区域")]
        public GameObject m_objCollider;    //触发碰撞区

        [SerializeField]
        [Tooltip("锁")]
        public GameObject m_objLock;        //锁

        [SerializeField]
        [Tooltip("浮石纹路")]
        public UISprite m_runesIcon;     //浮石纹路

        [SerializeField]
        [Tooltip("浮石背景")]
        public UISprite m_runesIconBG;        //浮石背景

        [SerializeField]
        [Tooltip("激活后")]
        public GameObject m_objActive; //激活后

        [SerializeField]
        [Tooltip("激活")]
        public GameObject m_objActiveIng; //激活

        public int m_nHexaPosId;    //位置ID
        public E_CheckSkillPlan CheckPlan;
        public int SkillID;
        private UiCommonRedPointPanel m_uiRedPoint;
        /// <summary>
        /// The component is fetched lazily from the collider object and cached once it is found;
        /// the property returns null while no collider is set.
        /// </summary>
        public UiCommonRedPointPanel m_uiRedPointPanel
        {
            get
            {
                if (m_uiRedPoint == null && m_objCollider != null)
                    m_uiRedPoint = m_objCollider.GetComponent<UiCommonRedPointPanel>();
                return m_uiRedPoint;
            }
        }


        public delegate void DelegateClickHexa(UiHexagramsPanel aHexagramsPanel);
        /// <summary>
        /// Raised by OnClickHexa with this panel as its argument; Release clears it.
        /// </summary>
        public DelegateClickHexa EventClickHexa;

        /// <summary>
        /// Init subscribes to this module's open event, so it must be set before Init runs.
        /// </summary>
        public CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Each flag records that a load of its effect was requested. The load callbacks check the
        /// flag and discard a load that arrives after Release has cleared it.
        /// </summary>
        bool ActiveIngKey = false, objActiveKey = false;
        /// <summary>
        /// These hold the pooled instances spawned under m_objActiveIng and m_objActive.
        /// </summary>
        private GameObject objActiveIng,objActive;
        private CHexagramsInfo m_aHexaInfo;
		public override void Init()
		{
			base.Init();
            ToolsForUI.AddClickEvent(m_objCollider, OnClickHexa);

            // The red point is recomputed whenever the module raises its rune-open event.
            m_iMoudlePlay.EventSkillHxagramsOpen += SetUpSkillHexaRedPoint;
            SetActiveIng(false);
            ActiveIngKey = false;
            objActiveKey = false;
        }


        /// <summary>
        /// 转动效果（奖励获得符石 激活符石旋转效果）
        /// </summary>
        /// <param name="key"></param>
        public void SetActiveIng(bool key)
        {
            // The container's visibility follows the key on every call, but the effect is loaded
            // only on the first true call. ActiveIngKey is not cleared by a false call, so a
            // second true call skips the load.
            if (m_objActiveIng != null)
            {
                m_objActiveIng.SetActive(key);
                if (key && !ActiveIngKey)
                {
                    if (objActiveIng == null)
                    {
                        // If the source table has no entry for this id, nothing is loaded and the
                        // flag stays false.
                        if (AData<SourceData>.Dict.ContainsKey(91100976))
                        {
                            ResourceManager.DelegateResourceLoaded cb_Sub = delegate (string strResourcePath, UnityEngine.Object objResource)
                            {
                                if (objResource != null)
                                {
                                    // A callback that arrives after Release has cleared the flag
                                    // releases the resource instead of spawning it.
                                    if (!ActiveIngKey)
                                    {
                                        ResourceManager.Instance.ReleaseResource(strResourcePath);
                                        return;
                                    }
                                    var tran = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.identity, m_objActiveIng.transform);
                                    if (tran != null)
                                    {
                                        objActiveIng = tran.gameObject;
                                        objActiveIng.transform.parent = m_objActiveIng.transform;
                                        objActiveIng.transform.localScale = Vector3.one;
                                        objActiveIng.transform.localPosition = Vector3.zero;
                                        // Deactivating and then reactivating the instance makes
                                        // Unity run its OnDisable and OnEnable again.
                                        objActiveIng.SetActive(false);
                                        objActiveIng.SetActive(true);
                                    }
                                }
                            };
                            // The flag is set before LoadResource, so a callback fired
                            // synchronously inside that call already sees true and spawns the
                            // effect.
                            ActiveIngKey = true;
                            ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91100976].SourcePath, ResourceManager.E_ResourcePersistType.Persist, cb_Sub);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the spin effect, then hides it 0.5 seconds later through SetActiveB; the object
        /// passed to SetActiveB is ignored.
        /// </summary>
        public void SetActiveA()
        {
            SetActiveIng(true);
            TimeCallBack.BeginForNormalCallBack(this, 0.5f, SetActiveB);
        }

        public void SetActiveB(object o)
        {
            SetActiveIng(false);
        }
		public override void Release()
		{
            CheckPlan = E_CheckSkillPlan.None;
            SkillID = 0;
            EventClickHexa = null;
            // The handlers are removed from the info and the module before m_iMoudlePlay is
            // cleared, so neither keeps calling this panel.
            if (m_aHexaInfo != null)
            {
                m_aHexaInfo.EventInfoUpdate -= Setup;
            }
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.EventSkillHxagramsOpen -= SetUpSkillHexaRedPoint;
            }
            if (objActiveIng != null)
            {
                // The instance goes back to the UI pool and its resource is released by the same
                // path it was loaded with.
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, objActiveIng.transform);
                ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91100976].SourcePath);
                if (objActiveIng != null)
                {
                    objActiveIng.SetActive(false);
                    objActiveIng.transform.parent = null;
                    objActiveIng = null;
                }
            }

            if (objActive != null)
            {
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.UI, objActive.transform);
                ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91100967].SourcePath);
                if (objActive != null)
                {
                    objActive.SetActive(false);
                    objActive.transform.parent = null;
                    objActive = null;
                }
            }
            // Clearing the flags lets a reused panel load its effects again and makes any late
            // load callbacks discard their result.
            ActiveIngKey = false;
            objActiveKey = false;
            m_iMoudlePlay = null;
            base.Release();
		}
		/// <summary>
		/// The handler is removed from the previous info first, so a slot that is rebound to
		/// another rune stops reacting to the old one. Because Setup itself is the handler, each
		/// update rebinds the same info and refreshes the lock, icons and red point. Passing null
		/// shows an empty slot with no lock and no icons.
		/// </summary>
		public void Setup(CHexagramsInfo aHexaInfo)
		{
            if (m_aHexaInfo != null)
            {
                m_aHexaInfo.EventInfoUpdate -= Setup;
            }
            m_aHexaInfo = aHexaInfo;
            if (m_aHexaInfo != null)
			{
				m_aHexaInfo.EventInfoUpdate += Setup;
				SetupOpenState(true);

            }
            else
            {
                SetupOpenState(false);
            }

            // The background uses the rune data's baseid and the pattern uses its veinid.
            if (m_runesIconBG != null && aHexaInfo != null)
            {
                SetIcon(m_runesIconBG, aHexaInfo.DatHexagrams.baseid);
            }
            if (m_runesIcon != null && aHexaInfo != null)
            {
                SetIcon(m_runesIcon, aHexaInfo.DatHexagrams.veinid);
            }

            // Both arguments are ignored by the red-point method, so the zeros have no effect.
            SetUpSkillHexaRedPoint(0, 0);
        }
		public void SetupOpenState(bool canOpen)
		{
			if(m_aHexaInfo != null)
			{
                // The lock shows only when a rune exists but is not yet open; opened runes take
                // the unlocked branch, and null info is shown below as an open empty slot.
                if (!m_aHexaInfo.Open && canOpen)
				{
                    if(m_objLock != null)
                        m_objLock.SetActive(true);

                    if (m_runesIcon != null)
                        ToolsForUI.FastSetActive(m_runesIcon, false);
                    if (m_runesIconBG != null)
                        ToolsForUI.FastSetActive(m_runesIconBG, false);
                }
				else
				{
                    if (m_objLock != null)
                        m_objLock.SetActive(false);

                    if (m_runesIcon != null)
                        ToolsForUI.FastSetActive(m_runesIcon, true);
                    if (m_runesIconBG != null)
                        ToolsForUI.FastSetActive(m_runesIconBG, true);

                }

                // This call is reached only when the info is non-null, so CheckHadSelect can read
                // its id here.
                if (m_objActive != null)
                    CheckHadSelect();
            }
            else
            {
                if (m_objLock != null)
                    m_objLock.SetActive(false);
                if (m_runesIcon != null)
                    ToolsForUI.FastSetActive(m_runesIcon, false);
                if (m_runesIconBG != null)
                    ToolsForUI.FastSetActive(m_runesIconBG, false);
            }
		}
        public void SetUpSkillHexaRedPoint(int nSkillId = 0, int nHxagramId = 0)
        {
            if (m_iMoudlePlay != null)
            {
                // The red point depends only on RoleInfo's check of the current info, which may be
                // null; the two arguments are never used.
                bool bCanOpenHexa = m_iMoudlePlay.RoleInfo.CheckHexagramsInfoState(m_aHexaInfo);
                if (m_uiRedPointPanel != null)
                {
                    m_uiRedPointPanel.RedPointStateChange(bCanOpenHexa);
                }
            }
        }
		public bool IsHave()
		{
			return m_aHexaInfo != null;
		}
		public bool IsActive()
		{
            // The plan's list is scanned for the first entry whose skillId equals SkillID. The
            // result is true only if that entry's hexagramsId equals this slot's id. When no entry
            // matches the skill, the result is false, and this slot's info must be non-null
            // whenever an entry does match.
            bool canActive = false;
            if (m_iMoudlePlay != null)
            {
                List<MoreSkillInfo> CheckHexa = m_iMoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.GetSkillJewelInfo(CheckPlan);
                if (CheckHexa != null)
                {
                    for (int i = 0; i < CheckHexa.Count; i++)
                    {
                        if (CheckHexa[i].skillId == SkillID)
                        {
                            canActive = CheckHexa[i].hexagramsId == this.m_aHexaInfo.m_nID;
                            break;
                        }
                    }
                }
            }
            return  canActive;
		}

        public CHexagramsInfo HexaInfo
        {
            get { return m_aHexaInfo; }
        }

        void OnClickHexa(GameObject go)
        {
            if (EventClickHexa != null)
                EventClickHexa(this);
        }
        /// <summary>
        /// Runs the same test as IsActive, and also loads the selected effect the first time the
        /// test is true and sets m_objActive's visibility. Example: a plan entry {skillId 5,
        /// hexagramsId 3} with SkillID 5 gives true for slot id 3 and false for slot id 4, which
        /// hides m_objActive.
        /// </summary>
        public bool CheckHadSelect()
        {
            bool canActive = false;
            if (m_iMoudlePlay != null)
            {
                List<MoreSkillInfo> CheckHexa = m_iMoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.GetSkillJewelInfo(CheckPlan);
                if (CheckHexa != null)
                {
                    for (int i = 0; i < CheckHexa.Count; i++)
                    {
                        if (CheckHexa[i].skillId == SkillID)
                        {
                            canActive = CheckHexa[i].hexagramsId == m_aHexaInfo.m_nID;
                            break;
                        }
                    }
                }
            }
            // The effect is requested at most once until Release clears objActiveKey.
            if (canActive && !objActiveKey)
            {
                if (objActive == null)
                {
                    if (AData<SourceData>.Dict.ContainsKey(91100967))
                    {

                        ResourceManager.DelegateResourceLoaded cb_Sub = delegate (string strResourcePath, UnityEngine.Object objResource)
                        {
                            if (objResource != null)
                            {
                                if (!objActiveKey)
                                {
                                    ResourceManager.Instance.ReleaseResource(strResourcePath);
                                    return;
                                }
                                var tran = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.UI, Vector3.zero, Quaternion.identity, m_objActive.transform);
                                if (tran != null)
                                {
                                    objActive = tran.gameObject;
                                    objActive.transform.parent = m_objActive.transform;
                                    objActive.transform.localScale = Vector3.one;
                                    objActive.transform.localPosition = Vector3.zero;
                                    objActive.SetActive(false);
                                    objActive.SetActive(true);
                                }
                            }
                        };
                        objActiveKey = true;
                        ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91100967].SourcePath, ResourceManager.E_ResourcePersistType.Persist, cb_Sub);

                    }
                }
            }

            // Visibility is applied on every call, even while the effect is still loading.
            CommonDesigner.SetObjectVisable(m_objActive, canActive);
            return canActive;
        }
	}
}
