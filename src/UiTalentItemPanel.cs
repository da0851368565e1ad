/*
 * Shows one talent node of the talent tree. SetData stores the TalentInfo, casts the panel's
 * UiLogic to UiTalentLogic, draws the icon, lock marker and level label for the unlock state, and
 * hooks the toggle's click. Clicks go to the logic's EventItemClickCallBack unless the item is
 * already selected. UpdateAddLevel adds one level, shows how far it is from the logic's backup
 * copy, writes the info back through UpdateTalentInfo and replays the add-point effect when the
 * level changed. SetData must run before the other methods, because they read the fields it sets.
 * Release clears those fields and the click hook.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiTalentItemPanel : NGUIPanelBase
{
	/// <summary>
	/// 選中特效框
	/// </summary>
	public UISprite m_uiSpriteSelected;	
	/// <summary>
	/// 技能
	/// </summary>
	public UIToggle m_uiToggle;
	
	/// <summary>
	/// 技能图标
	/// </summary>
	public RenlabexUISprite m_uiSpriteIcon;
	/// <summary>
	/// 等级
	/// </summary>
	public UILabel m_uiLabelPoint;
	/// <summary>
	/// 是否激活
	/// </summary>
	public UISprite m_uiSpriteLock;
	
	/// <summary>
	/// 天赋等级节点
	/// </summary>
	[Tooltip("天赋等级节点")]
	[SerializeField] private Transform m_traLevelRoot;
	
	/// <summary>
	/// 上方节点
	/// </summary>
	public Transform m_transUp;
	/// <summary>
	/// 下方节点
	/// </summary>
	public Transform m_transDown;
	
	/// <summary>
	/// 相关节点列表
	/// </summary>
	public GameObject m_ObjAllContentPoint;
	
    /// <summary>
    /// 天赋天裁特效上层
    /// </summary>
    public Transform m_trsEffect;
    /// <summary>
    /// 天赋加点特效
    /// </summary>
    [Header("天赋加点特效")]
    [SerializeField] private GameObject m_objEffect;
	
	private TalentInfo m_aTalentInfo = null;
	private UiTalentLogic m_uiLogic = null;			//逻辑
	private bool m_bIsSelected = false;				//是否选中
    /// <summary>
    /// The level as of SetData or the last played effect. UpdateAddLevel compares against it, so
    /// the effect plays only when the stored level really moved.
    /// </summary>
    private int m_nTalentLevel = -1;                //天赋原等级（用于判断特效）
	
	public void SetData (TalentInfo talentInfo)
	{
		m_aTalentInfo = talentInfo;
		// A direct cast, so a UiLogic of any other type throws InvalidCastException here rather
		// than leaving m_uiLogic null.
		m_uiLogic = (UiTalentLogic)UiLogic;
		// Clears any selection left from earlier data. Without this, OnSkillClick would keep
		// ignoring clicks on a reused item.
		this.isSelected = false;
        m_nTalentLevel = talentInfo.nTalentLevel;
		
		if(m_uiSpriteIcon != null && m_aTalentInfo.sdIcon != null)
		{
			base.SetIcon(m_uiSpriteIcon, m_aTalentInfo.sdIcon, null, false);
		}
		
		//是否解锁标示
		if(m_uiSpriteLock != null)
		{
			m_uiSpriteLock.gameObject.SetActive(!m_aTalentInfo.bIsUnLock);
		}
		
		if(m_aTalentInfo.bIsUnLock)
		{
			//灰化
			if(m_uiSpriteIcon != null)
			{
				m_uiSpriteIcon.gray = false;
			}
			
			//显示等级节点
			if(m_traLevelRoot != null)
			{
				m_traLevelRoot.gameObject.SetActive (true);
			}

			//等级
			if(m_uiLabelPoint != null)
			{
				m_uiLabelPoint.gameObject.SetActive (true);
				//文字颜色
				m_uiLabelPoint.color = Color.white;
				//显示等级
				m_uiLabelPoint.text = m_aTalentInfo.nTalentLevel + "/" + m_aTalentInfo.nMaxLevel;
			}
		}
		else
		{
			//灰化
			if(m_uiSpriteIcon != null)
			{
				m_uiSpriteIcon.gray = true;
			}
			
			// In the locked case the label and level root both depend on the logic's checks. If
			// the label sprite is missing, nothing beyond the graying and lock marker is changed.
			if(m_uiLabelPoint != null)
			{
				//等级不足
				if(m_uiLogic.MoudlePlay.RoleInfo.ComparisonLevel (m_aTalentInfo.nUnlockLevel))
				{
					m_uiLabelPoint.gameObject.SetActive (true);
					//文字颜色
					m_uiLabelPoint.color = Color.red;
					//显示等级
					m_uiLabelPoint.text = m_aTalentInfo.nTalentLevel + "/" + m_aTalentInfo.nMaxLevel;
				}
				else
				{
					// When CheckTalentUpgradeConditions passes, the label and level root are
					// hidden. When it fails, the required player level text from
					// CTools.GetPlayerLevelText is shown in red instead.
					if(m_uiLogic.CheckTalentUpgradeConditions (m_aTalentInfo, true, true, true))
					{
						//隐藏等级节点
						if(m_traLevelRoot != null)
						{
							m_traLevelRoot.gameObject.SetActive (false);
						}
						
						//隐藏文字信息
						m_uiLabelPoint.gameObject.SetActive (false);
					}
					else
					{
						//显示等级节点
						if(m_traLevelRoot != null)
						{
							m_traLevelRoot.gameObject.SetActive (true);
						}
					
						//文字颜色
						m_uiLabelPoint.color = Color.red;
						//显示等级需求
						m_uiLabelPoint.text = CTools.GetPlayerLevelText(m_aTalentInfo.nUnlockLevel);
						m_uiLabelPoint.gameObject.SetActive (true);
					}
				}
			}
		}
		
		//特效
		if(m_objEffect != null)
		{
			// Hides the add-point effect so a rebound item does not keep showing an effect from
			// earlier data.
			m_objEffect.SetActive (false);
		}
		
		//选中
		if(m_uiToggle != null)
		{
			// Assigns rather than adds the handler, so calling SetData again does not stack
			// duplicate click callbacks.
			UIEventListener.Get(m_uiToggle.gameObject).onClick = this.OnSkillClick;
		}
	}
	
	/// <summary>
	/// 技能选中事件
	/// </summary>
	private void OnSkillClick (GameObject go)
	{
		//重复选中，抛弃此次操作
		if(m_bIsSelected) return;	
		
		//点击事件
		if(m_uiLogic != null && m_uiLogic.EventItemClickCallBack != null)
		{
			m_uiLogic.EventItemClickCallBack (base.gameObject);
		}
	}
	
	/// <summary>
	/// 设置相关节点激活状态
	/// </summary>
	public void SetAllObjPoint ()
	{
		//背景
		if(m_ObjAllContentPoint != null)
		{
			m_ObjAllContentPoint.SetActive (false);
		}
		//特效
		if(m_objEffect != null)
		{
			m_objEffect.SetActive (false);
		}
	}
	
	/// <summary>
	/// 更新加等级
	/// </summary>
	public void UpdateAddLevel ()
	{
		// Does nothing until SetData has run, or for a locked talent, or for one already at its
		// maximum level.
		if(m_aTalentInfo == null || m_uiLogic == null) return;
		if(!m_aTalentInfo.bIsUnLock) return;
		if(m_aTalentInfo.IsMaxLevel) return;
		
		// The level is raised on the local info first. The logic's copy is updated below through
		// UpdateTalentInfo.
		m_aTalentInfo.nTalentLevel ++;
		if(m_uiLabelPoint != null)
		{
			//显示等级节点
			if(m_traLevelRoot != null)
			{
				m_traLevelRoot.gameObject.SetActive(true);
			}
			
			//等级
			m_uiLabelPoint.gameObject.SetActive (true);
			//显示等级
            TalentInfo talentBackupInfo = m_uiLogic.GetTalentBackup(m_aTalentInfo.eType, m_aTalentInfo.nTalentId);
            int backupTalentLevel = 0;
            if (talentBackupInfo != null)
            {
                backupTalentLevel = talentBackupInfo.nTalentLevel;
            }
            //当前和备份区别
            int errTalentLevel = m_aTalentInfo.nTalentLevel - backupTalentLevel;
            // The difference from the backup level is never shown below 1. For example, current 4
            // and backup 2 gives 2, while a missing backup counts as 0 and current 3 gives 3; a
            // backup at or above the current level gives 1.
            errTalentLevel = (errTalentLevel <= 0) ? 1 : errTalentLevel;
            // The localized format receives, in order, the new level, the difference from the
            // backup and the maximum level.
            string strTalentLevel = string.Format(CTools.GetTextByStrID(90090517), m_aTalentInfo.nTalentLevel, errTalentLevel, m_aTalentInfo.nMaxLevel);
            m_uiLabelPoint.text = strTalentLevel;
		}
		
		//更新对应的数据
		if(m_uiLogic != null)
		{
			// The returned object replaces the local reference, so the effect check and later
			// reads use the logic's version of the info.
			m_aTalentInfo = m_uiLogic.UpdateTalentInfo (m_aTalentInfo);
		}

        //最后刷新特效
        if (m_nTalentLevel != m_aTalentInfo.nTalentLevel)
        {
            PlaySuccess();
            //重置备份等级
            m_nTalentLevel = m_aTalentInfo.nTalentLevel;
        }		
	}
	
	/// <summary>
	/// 更新解锁激活状态
	/// </summary>
	public void UpdateIsUnlockState ()
	{
		// Reads m_aTalentInfo without a null check, so SetData must have run first. A still locked
		// talent only refreshes the lock marker.
		if(m_aTalentInfo.bIsUnLock)
		{
			//灰化
			if(m_uiSpriteIcon != null)
			{
				m_uiSpriteIcon.gray = false;
			}
			
			//显示等级节点
			if(m_traLevelRoot != null)
			{
				m_traLevelRoot.gameObject.SetActive (true);
			}
			
			//等级
			if(m_uiLabelPoint != null)
			{
				//文字颜色
				m_uiLabelPoint.color = Color.white;
				//显示等级
				m_uiLabelPoint.text = m_aTalentInfo.nTalentLevel + "/" + m_aTalentInfo.nMaxLevel;
				m_uiLabelPoint.gameObject.SetActive (true);
			}
		}
		
		if(m_uiSpriteLock != null)
		{
			m_uiSpriteLock.gameObject.SetActive(!m_aTalentInfo.bIsUnLock);
		}
	}
	
	/// <summary>
	/// 判断是否已达到满级
	/// </summary>
	public bool IsMaxLevel
	{
		get
		{
			if(m_aTalentInfo != null)
			{
				return m_aTalentInfo.IsMaxLevel;
			}
			return false;
		}
	}
	
	/// <summary>
	/// 设置选中状态
	/// </summary>
	public bool isSelected
	{
		set
		{
			if(m_uiToggle != null)
			{
				m_uiToggle.value = value;
			}
			// Also read by OnSkillClick to drop repeat clicks. Setting the toggle value here keeps
			// its visual state matching the flag.
			m_bIsSelected = value;
		}
		get
		{
			return m_bIsSelected;
		}
	}
	
	/// <summary>
	/// 获取天赋信息类
	/// </summary>
	public TalentInfo TalentInfo
	{
		get
		{
			return m_aTalentInfo;
		}
	}
	
	/// <summary>
	/// 获取上方节点坐标
	/// </summary>
	public Vector3 UpPosition
	{
		get
		{
			Vector3 a_PosVec = Vector3.zero;
			if(m_transUp != null)
			{
				a_PosVec = m_transUp.localPosition;
			}
			return a_PosVec;
		}
	}
	
	/// <summary>
	/// 获取下方节点坐标
	/// </summary>
	public Vector3 DownPosition
	{
		get
		{
			Vector3 a_PosVec = Vector3.zero;
			if(m_transDown != null)
			{
				a_PosVec = m_transDown.localPosition;
			}
			return a_PosVec;
		}
	}
	
	/// <summary>
	/// 获取下方节点
	/// </summary>
	public Transform DownTransform
	{
		get
		{
			return m_transDown;
		}
	}
	
	/// <summary>
	/// 获取上方节点
	/// </summary>
	public Transform UpTransform {
		get
		{
			return m_transUp;
		}
	}
	
	/// <summary>
	/// 获取天赋单个物体的宽高(只能是正方形)
	/// </summary>
	public int ItemHeight {
		get
		{
			if (m_uiSpriteSelected != null)
				return m_uiSpriteSelected.height;
			// Falls back to 80 when no selected-frame sprite is assigned. The selected frame's
			// height stands for both sides because the item is square.
			return 80;
		}
	}

	#region Release
	//释放
	public override void Release ()
	{
		if(m_uiToggle != null)
		{
			// Detaches the click handler so a released item no longer calls into the logic.
			UIEventListener.Get(m_uiToggle.gameObject).onClick = null;
		}

		m_aTalentInfo = null;
		m_uiLogic = null;
		
		base.Release ();
	}
	#endregion

	/// <summary>
	/// 播放特效
	/// </summary>
	public void PlaySuccess ()
	{
		if(UiLogic == null)
		{
			return;
		}
		
		//加点特效
		if(m_objEffect != null)
		{
			// Turning the effect off and then on restarts it even while it is still active, so
			// each level-up replays it from the start.
			m_objEffect.SetActive (false);
			m_objEffect.SetActive (true);
		}
	}
}
