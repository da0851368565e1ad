/*
 * Drives one skill icon in an NGUI skill panel: it shows the skill's sprite, lock, level or unlock
 * condition, slot number, strengthen frame and red point, and raises EventClickSkill when clicked.
 * Init must run first because it stores the play module that the red-point check reads and hooks
 * the click handler. Setup subscribes to the skill's EventSkillInfoUpdate. Each update restarts a
 * delayed callback, and that callback plays the success effect when the level has changed and then
 * calls Setup again. The two effects load asynchronously on first use, and Release unsubscribes
 * from the skill and returns those pooled objects.
 */
using System;
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
	public class UiSkillIcon : NGUIPanelBase
	{

		public DelegateClickSkill EventClickSkill;
		public UIToggle m_uiToggle;
		public RenlabexUISprite m_renlabexUiSpriteIcon;
		public GameObject m_objLock;
		public UILabel m_uiLabelLevelOrCondition;
		public Transform m_trsEffectHook;
        [Tooltip("技能位置总挂点")]
        [SerializeField]
		private GameObject m_uiSkillPosition;
        [Tooltip("技能位置显示数字")]
        [SerializeField]
		private UILabel m_uiSkillPositionNember;
		[Header("技能边框")]
        [SerializeField]
		private RenlabexUISprite m_renlabexUiFrameIcon;
		private GameObject m_uiSaoGuangEffect;
		private GameObject m_uiZhuanQuanEffect;
		private UiCommonRedPointPanel m_objRedPoint;
		private GameObject m_objEffect;
		public UiSkillTabType m_aUiSkillTab;
        private CMoudlePlay m_iMoudlePlay;
		private CSkillBase m_aSkillBase;
		private int m_nPosition;
		/// <summary>
		/// Level seen at the last Setup; -1 until the first Setup, so the first delayed update
		/// after Setup compares against a real level.
		/// </summary>
		private int m_nLastLevel = -1;
	    /// <summary>
	    /// Set once the sweep-effect load has been requested, so repeated requests before the
	    /// instance arrives do not start a second load.
	    /// </summary>
	    private bool SaoGuangEffectKey;
	    /// <summary>
	    /// Latest requested sweep-effect visibility, read by the load callback when the pooled
	    /// instance arrives after the request.
	    /// </summary>
	    private bool m_bSaoGuangEffectShown;
		private TimeCallBack.CNormalCallBackInfo m_aCallBackInfo;
		bool objEffectKey;

		/// <summary>
		/// Stores the play module before base.Init, since SetSkillRedPoint dereferences it without
		/// a check, and clears the red point, frame and effects; both load flags are reset so
		/// effects can be requested again after a Release.
		/// </summary>
		public void Init(CMoudlePlay m_moudlePlay)
		{
			m_iMoudlePlay = m_moudlePlay;
		    ToolsForUI.AddClickEvent(gameObject, OnClickIcon);
			m_objRedPoint = gameObject.GetComponent<UiCommonRedPointPanel>();

			if (m_objRedPoint != null)
			{
				m_objRedPoint.m_nRedPointId = 0;
				m_objRedPoint.RedPointStateChange(false);
			}
										
			CommonDesigner.SetObjectVisable(m_renlabexUiFrameIcon, false);

		    SetEffect(false);

		    SaoGuangEffectKey = false;
			objEffectKey = false;
            base.Init();


		}

		/// <summary>
		/// Unsubscribes from the skill before nulling it, then hands the effect instances back to
		/// the pool and releases their source resources, leaving the icon reusable through a new
		/// Init.
		/// </summary>
		public override void Release()
		{
			if (m_objEffect && UiLogic != null)
			{
				UiLogic.RemovePanel(m_objEffect);
				m_objEffect = null;
			}

			if (m_aSkillBase != null)
			{
				m_aSkillBase.EventSkillInfoUpdate -= OnSkillInfoUpdate;
			}

		    EventClickSkill = null;
		    m_aSkillBase = null;

			if (m_uiToggle != null)
			{
				m_uiToggle.Set(false);
			}

		    m_iMoudlePlay = null;
			m_aUiSkillTab = UiSkillTabType.None;

			if (m_uiSaoGuangEffect != null)
			{
				ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.NeverAutoClean, m_uiSaoGuangEffect.transform); 

				if (m_uiSaoGuangEffect != null)
				{
					m_uiSaoGuangEffect.SetActive(false);
					m_uiSaoGuangEffect.transform.parent = null;
					m_uiSaoGuangEffect = null;
				}       
			}

		    if (AData<SourceData>.Dict.ContainsKey(91100986))
		    {
		        ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91100986].SourcePath);
		    }

            if (m_objEffect != null)
			{
				ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.NeverAutoClean, m_objEffect.transform); 

				if (m_objEffect != null)
				{
					m_objEffect.SetActive(false);
					m_objEffect.transform.parent = null;
					m_objEffect = null;
				}       
			}

		    if (AData<SourceData>.Dict.ContainsKey(91100966))
		    {
		        ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91100966].SourcePath);
		    }


			CommonDesigner.SetObjectVisable(m_renlabexUiFrameIcon, false);
            base.Release();
		}

		public CSkillBase SkillBase 
        { 
            get 
            {
				return m_aSkillBase;
			} 
		}

		public delegate void DelegateClickSkill (UiSkillIcon aSkill);

		private void OnClickIcon(GameObject go)
		{
			if (EventClickSkill != null)
			{
				EventClickSkill (this);
			}
		}

		/// <summary>
		/// A null skill or missing sprite shows an empty sprite with the lock and hides the frame;
		/// otherwise the lock is hidden and only non-normal skills are grayed while not open.
		/// </summary>
		public void SetUiSpriteIcon(CSkillBase aSkill)
		{
			if (m_renlabexUiSpriteIcon != null && aSkill != null)
			{
				SetIcon(m_renlabexUiSpriteIcon, aSkill.DatSkill.icon);					
				if (m_objLock)
				{
					m_objLock.SetActive(false);
				}

				if (!aSkill.BeNormalSkill)
				{
					m_renlabexUiSpriteIcon.gray = !aSkill.BeOpen;
				}

				#region 强化边框显示
				RoleBase rb;
				// The job comes from the global game master's role, while the transfer grade below
				// comes from the stored play module; if either lookup fails the method returns and
				// the frame keeps its previous visibility.
				if (AData<RoleBase>.Dict.TryGetValue(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, out rb) == false)
				{
					return;
				}
				RoletransferData rt;
				if (AData<RoletransferData>.Dict.TryGetValue(rb.transferNodeRole[m_iMoudlePlay.RoleInfo.CurrTurnJobGrade], out rt) == false)
				{
					return;
				}
				// The frame is hidden first and shown again only for a strengthened skill.
				CommonDesigner.SetObjectVisable(m_renlabexUiFrameIcon, false);
				// Example: with strengthenSkills {5, 9} and aSkill.nID 9 the frame becomes
				// visible; with nID 7 it stays hidden.
				foreach (int id in rt.strengthenSkills)
				{
					if (aSkill.nID == id)
					{
						CommonDesigner.SetObjectVisable(m_renlabexUiFrameIcon, true);
					}
				}
				#endregion


			}
			else
			{				
				if (m_renlabexUiSpriteIcon != null)
				{					
					m_renlabexUiSpriteIcon.spriteName = string.Empty;
					if (m_objLock)
					{
						m_objLock.SetActive(true);
					}
				}
				CommonDesigner.SetObjectVisable(m_renlabexUiFrameIcon, false);
			}
		}

		/// <summary>
		/// Only the sprite's gray state and the lock object change here: Key false grays the icon,
		/// and the lock is hidden either way.
		/// </summary>
		public void SetUiColliderEnabled(bool Key)
		{
			if (m_renlabexUiSpriteIcon != null)
			{
				m_renlabexUiSpriteIcon.gray = !Key;
                CommonDesigner.SetObjectVisable(m_objLock,false);
			}
		}

		/// <summary>
		/// Unlike Setup, this sets the skill without subscribing to its update event, so the icon
		/// does not refresh when the skill changes; the toggle is allowed to be none and is
		/// switched on.
		/// </summary>
		public void SetJobSkillInfo(CSkillBase aSkillBase, bool bIsEnable = true)
		{
			m_aSkillBase = null;

			if (m_uiToggle != null)
			{
				m_uiToggle.optionCanBeNone = true;
				m_uiToggle.Set(true);
			}

			if (aSkillBase != null)
			{
				if (m_aSkillBase != null)
				{
					m_aSkillBase = null;
				}
				m_aSkillBase = aSkillBase;		
				SetIcon(m_renlabexUiSpriteIcon, aSkillBase.DatSkill.icon);						
			}
			else
			{
				// m_renlabexUiSpriteIcon is used without a null check on this path, unlike
				// SetUiSpriteIcon.
				m_renlabexUiSpriteIcon.spriteName = string.Empty;
			}
			SetUiColliderEnabled(bIsEnable);
		}
		
		/// <summary>
		/// Unsubscribing the previous skill first keeps a single handler attached, including when
		/// SkillInfoUpdate calls Setup again with the same skill.
		/// </summary>
		public void Setup(CSkillBase aSkill)
        {
            if (aSkill == null)
                return;

			m_nLastLevel = aSkill.nLevel;

			if (m_aSkillBase != null)
			{
				m_aSkillBase.EventSkillInfoUpdate -= OnSkillInfoUpdate;
			}

			m_aSkillBase = aSkill;
			aSkill.EventSkillInfoUpdate += OnSkillInfoUpdate;

			//icon显示
            SetUiSpriteIcon(aSkill);
			
			if (m_objLock != null)
            {
				// Overrides the lock state set by SetUiSpriteIcon: the lock is shown whenever the
				// skill is not open, including normal skills.
				m_objLock.SetActive (!aSkill.BeOpen);
			}

			if (m_objRedPoint != null)
			{
				m_objRedPoint.RedPointStateChange(false);
			}

			if (m_uiLabelLevelOrCondition != null)
			{
				// Open or normal skills show their level, while other skills show the level needed
				// to unlock them.
				if (aSkill.BeOpen || aSkill.BeNormalSkill)
				{
					string str = CTools.GetTextByStrID(90090623);
					if (String.IsNullOrEmpty(str) == false)
					{
						try
						{
						    // Level 0 is shown as 1, for example an unlearned normal skill reads
						    // as level 1; if the text cannot be formatted the label falls back to
						    // "1".
						    if (aSkill.nLevel == 0)
						    {
                                m_uiLabelLevelOrCondition.text = string.Format(str, 1);
                            }
						    else
						    {
						        m_uiLabelLevelOrCondition.text = string.Format(str, aSkill.nLevel);    
						    }
						    
						}
						catch (Exception)
						{
                            m_uiLabelLevelOrCondition.text = "1";
						}
					}                    
				    SetSkillRedPoint(aSkill);
				}
				else
				{
					int iCondition = SkillLevelData.GetSkillUnLockNeedLevel(aSkill.nID);
					string str = CTools.GetTextByStrID(90090624);
					if (String.IsNullOrEmpty(str) == false)
					{
						try
						{
							m_uiLabelLevelOrCondition.text = string.Format(str, iCondition);
						}
						catch (Exception)
						{
							BLog.E("string format error:90090624");
						}
					}
				}
			}
		}

		/// <summary>
		/// Only positions 1 to 3 have texts; any other value shows the label with its previous
		/// text.
		/// </summary>
		public void SetNormalSkillPosition(int position)
		{
			if (m_uiSkillPositionNember !=null)
			{
				m_uiSkillPositionNember.gameObject.SetActive(true);
				switch (position)
				{
		            case 1:
                        m_uiSkillPositionNember.text = CTools.GetTextByStrID(90160579);	
					    break;			
		            case 2:
                        m_uiSkillPositionNember.text = CTools.GetTextByStrID(90160580);						    
					    break;			
		            case 3:
                        m_uiSkillPositionNember.text = CTools.GetTextByStrID(90160581);						        	
					    break;				  
		            default:
					    break;
				}
			}
		}

		/// <summary>
		/// Visibility and the number label are refreshed on every call, but the effects are reset
		/// only when the position differs from the stored one; for example, calling with 2 twice
		/// leaves the effects untouched on the second call.
		/// </summary>
		public void SetPosition(int position, bool SetEffectKey)
		{
			if (position == 0)
			{
				if (m_uiSkillPosition != null)
				{
					m_uiSkillPosition.gameObject.SetActive (false);
				}
			}
			else
			{
				if (m_uiSkillPosition != null)
				{
					m_uiSkillPosition.gameObject.SetActive (true);
				}
				if (m_uiSkillPositionNember != null)
				{
					m_uiSkillPositionNember.gameObject.SetActive (true);
					m_uiSkillPositionNember.text = position.ToString ();
				}
			}

			if (m_nPosition == position)
			{
				return;
			}

			m_nPosition = position;
			// SetEffectTwo(false) hides both effects before SetEffect(true) shows them again, so
			// the effects always end matching the new slot.
			SetEffectTwo(false);

			if (SetEffectKey)
			{
				SetEffect(true);
			}
		}

		#region 技能特效
		/// <summary>
		/// With no instance yet, a true request starts the one-time load and the callback shows the
		/// effect if the latest request is still true; a false request before arrival only records
		/// the state.
		/// </summary>
		public void SetSaoGuangEffect(bool key)
		{
			m_bSaoGuangEffectShown = key;
			if (key)
			{
				if (m_uiSaoGuangEffect == null)
				{
				    if (!SaoGuangEffectKey)
				    {
                        if (AData<SourceData>.Dict.ContainsKey(91100986))
                        {
                            // The load completes asynchronously. The latest requested state decides
                            // whether the pooled instance is shown once it arrives.
                            ResourceManager.DelegateResourceLoaded ontemp = delegate (string strResourcePath, UnityEngine.Object objResource)
                            {
                                if (objResource != null)
                                {
                                    Transform aTransform = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.NeverAutoClean, Vector3.zero, Quaternion.identity, transform, null);
                                    if (aTransform != null)
                                    {
                                        m_uiSaoGuangEffect = aTransform.gameObject;
                                        m_uiSaoGuangEffect.transform.parent = transform;
                                        m_uiSaoGuangEffect.transform.localScale = Vector3.one;
                                        m_uiSaoGuangEffect.transform.localPosition = Vector3.zero;
                                        m_uiSaoGuangEffect.SetActive(false);
                                        m_uiSaoGuangEffect.SetActive(m_bSaoGuangEffectShown);
                                    }
                                }
                            };
                            SaoGuangEffectKey = true;
                            ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91100986].SourcePath, ResourceManager.E_ResourcePersistType.OnlyUse, ontemp);
                        }
                    }
				}
				else
				{//显示特效
					// Switching off then on re-activates the object, so its enable logic runs
					// again even if it was already showing.
					m_uiSaoGuangEffect.SetActive(false);
					m_uiSaoGuangEffect.SetActive(key);
				}
			}
			else
			{
				if (m_uiSaoGuangEffect != null)
				{
					m_uiSaoGuangEffect.SetActive(key);
				}	
			}
		}

		//桃子界面特效特殊处理
		public void SetEffectTwo(bool key)
		{
			SetSaoGuangEffect(key);
			if (m_uiZhuanQuanEffect != null)
			{
				m_uiZhuanQuanEffect.SetActive(key);
			}		
		}


		/// <summary>
		/// Effects can only be shown for a skill placed in a slot; position 0 always turns both
		/// off.
		/// </summary>
		public void SetEffect(bool key)
		{
			if (m_nPosition != 0)
			{
				SetSaoGuangEffect(key);
				//转圈特效
				if (m_uiZhuanQuanEffect != null)
				{
					m_uiZhuanQuanEffect.SetActive(false);
					m_uiZhuanQuanEffect.SetActive(key);
				}			
			}
			else
			{//取消特效
				SetSaoGuangEffect(false);
				//转圈特效
				if (m_uiZhuanQuanEffect != null)
				{
					m_uiZhuanQuanEffect.SetActive(false);
				}
			}
		}
		#endregion

		public void SkillRedPoint (CSkillBase aSkill)
		{
			SetSkillRedPoint(aSkill);
		}

		/// <summary>
		/// Only the SkillUpgrade tab computes a red point, from either the level-up check or the
		/// arm check, and also stores it in the skill's bCanLevelUp; every other tab clears the red
		/// point.
		/// </summary>
		public bool SetSkillRedPoint(CSkillBase aSkill)
		{
			bool bRedPoint = false;
			switch (m_aUiSkillTab)
			{
				case UiSkillTabType.SkillUpgrade:
					bRedPoint = m_iMoudlePlay.RoleInfo.CheckSkillLevelUpRedPoint(aSkill) || m_iMoudlePlay.RoleInfo.CheckSkillArmRedPoint(aSkill);
					aSkill.bCanLevelUp = bRedPoint;
					break;
				default:
					break;
			}

			if(m_objRedPoint != null)
			{                
				m_objRedPoint.RedPointStateChange(bRedPoint);
			}

			return bRedPoint;
		}

		/// <summary>
		/// Debounces updates: each update stops the pending callback and starts a new one after the
		/// skill's effect delay, so a burst of updates produces one refresh.
		/// </summary>
		private void OnSkillInfoUpdate(CSkillBase aSkill)
		{
			if (aSkill == null)
				return;

			m_aSkillBase = aSkill;

			if (m_aCallBackInfo != null)
			{
				m_aCallBackInfo.Stop();
				m_aCallBackInfo = null;
			}

			m_aCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, aSkill.m_SkillEffectDelayPlayTime, SkillInfoUpdate);
		}

		private void SkillInfoUpdate(System.Object iTarget)
		{
			// A null callback means it was already stopped or replaced, so a stale timer does
			// nothing.
			if (m_aCallBackInfo == null)
				return;

			if (m_aSkillBase != null)
			{
				// Example: Setup stored level 3 and the skill is now level 4, so the success
				// effect plays once and the stored level becomes 4 before Setup refreshes the
				// icon.
				if (m_nLastLevel != m_aSkillBase.nLevel)
				{
		            PlaySuccess();
					m_nLastLevel = m_aSkillBase.nLevel;
				}
				Setup(m_aSkillBase);
			}

			if (m_aCallBackInfo != null)
			{
				m_aCallBackInfo.Stop();
				m_aCallBackInfo = null;
			}
		}

		/// <summary>
		/// Switches the toggle on and raises the same click event a user tap would.
		/// </summary>
		public void Select()
		{
			if (m_uiToggle != null)
			{
				m_uiToggle.Set (true);
			}
			OnClickIcon(gameObject);
		}

		public void SetTogger(bool key)
		{
			if (m_uiToggle != null)
			{
				m_uiToggle.Set (key);
			}
		}

		/// <summary>
		/// Needs UiLogic; the first call loads the effect and shows it when it arrives, and later
		/// calls restart the existing instance.
		/// </summary>
		public void PlaySuccess()
		{
			if (UiLogic == null)
				return;
			
			if (m_objEffect == null)
			{
			    if (!objEffectKey)
			    {
                    if (AData<SourceData>.Dict.ContainsKey(91100966))
                    {
                        ResourceManager.DelegateResourceLoaded aOnCompleteFun = (strResourcePath, objResource) =>
                        {
                            if (objResource != null)
                            {
                                Transform aTransform =
                                    ResourceManager.Instance.GetPooled(strResourcePath,
                                        ResourceManager.E_ResourceTag.NeverAutoClean, Vector3.zero,
                                        Quaternion.identity, transform);
                                if (aTransform != null)
                                {
                                    m_objEffect = aTransform.gameObject;
                                    m_objEffect.transform.parent = transform;
                                    m_objEffect.transform.localScale = Vector3.one;
                                    m_objEffect.transform.localPosition = Vector3.zero;
                                    m_objEffect.SetActive(false);
                                    m_objEffect.SetActive(true);
                                }
                            }
                        };
                        objEffectKey = true;
                        ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91100966].SourcePath, ResourceManager.E_ResourcePersistType.OnlyUse, aOnCompleteFun);
                    }
                }
				
			}
			else
			{
				m_objEffect.SetActive(false);
				m_objEffect.SetActive(true);
			}
		}
	}
}
