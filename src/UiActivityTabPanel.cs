/*
 * Runs the activity tab: a filtered, scrollable list of activity items, plus an experience reward
 * track with day slots and one week slot. InitLogic must be called first, since Init reads the
 * default filter from the logic. Setup syncs the filter toggles, rebuilds the list and can open
 * one activity's details. SetReward rebuilds the day slots on the progress bar, animates the bar
 * from the old to the new experience and refreshes the week slot. Rebuilding the list also
 * destroys the day slots, so a filter change calls SetReward again; Release stops the bar
 * animation before clearing everything.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LitJson;
using UnityEngine;

	/// <summary>
	/// Pairs a toggle with the filter value it selects. The value is compared with m_nTypeFilter
	/// and with each activity's subclass_type entries, and 0 shows every activity.
	/// </summary>
	[System.Serializable] 
	public class ToggleWithPara
    {
		public int nPara;
		public UIToggle uiToggle;
    }

    public class UiActivityTabPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("活动列表table")]
        UITable m_uiTableActivityList;

        [SerializeField, Tooltip("活动列表scrollView")]
        UIScrollView m_uiScrollView;

        [SerializeField, Tooltip("没有活动时显示")]
        Transform m_traNoActivityInfo;

        [SerializeField, Header("有阅历值信息"), Tooltip("活动阅历奖励table")]
        UITable m_uiTableActivityReward;

        [SerializeField, Tooltip("活动进度")]
        UIProgressBar m_uiProgressBar;

        [SerializeField, Tooltip("周阅历值")]
        UiActivityRewardPanel m_uiActivityRewardPanel;

        [SerializeField, Tooltip("活动子类标签列表")]
        List<ToggleWithPara> m_uiToggleAndPara;

        #region 数据变量
        /// <summary>
        /// Set by InitLogic and dereferenced throughout, so InitLogic must run before any other
        /// call.
        /// </summary>
        UiActivityLogic m_iUiLogic;
        /// <summary>
        /// Item panels of the current list; set to null when the list is cleared and created again
        /// on the next rebuild.
        /// </summary>
        List<UiActivityitemPanel> m_ltActivityitemPanel;

        int m_nTypeFilter = 0; //当前选中的焦点
        E_ActivityType m_eActiveType;

        /// <summary>
        /// Panel whose activity id matched the id given to Setup; cleared on every rebuild and on
        /// Release.
        /// </summary>
        UiActivityitemPanel m_uiActivityPanel = null;

        /// <summary>
        /// Day reward slots in the order of the day reward table, so index i holds slot number i +
        /// 1.
        /// </summary>
        List<UiActivityRewardPanel> m_ltActivityRewardPanel = new List<UiActivityRewardPanel>();

        /// <summary>
        /// Timer for the progress bar animation; stopped before each new animation and on Release.
        /// </summary>
        TimeCallBack.Timer m_uiRewardsTimer = new TimeCallBack.Timer();
        #endregion

        #region UI渲染
        /// <summary>
        /// Wires the week slot and the toggles, then takes the default filter from the logic, which
        /// must already be set.
        /// </summary>
        public override void Init()
        {

			if (m_uiActivityRewardPanel != null)// 活动子界面！
			{
			    m_uiActivityRewardPanel.UiLogic = UiLogic;
                m_uiActivityRewardPanel.InitLoigc(m_iUiLogic);
			}

			if (m_uiToggleAndPara != null)
			{
			    for (int i = 0; i < m_uiToggleAndPara.Count; i++)
			    {
	                ToolsForUI.AddClickEvent(m_uiToggleAndPara[i].uiToggle, OnClickToggleItem);
				}
			}

			m_nTypeFilter = m_iUiLogic.nDefaultTypeFilter;

			base.Init();
		}

		public void InitLogic(UiActivityLogic iUiLogic)
		{
			m_iUiLogic = iUiLogic;
			Init();
		}

		/// <summary>
		/// The toggles are switched on from the current filter, not from eType; eType only chooses
		/// which activity list is shown.
		/// </summary>
		public void Setup(E_ActivityType eType, int nActivityId = 0)
		{
			if (m_uiToggleAndPara != null)
			{
				for (var i = 0; i < m_uiToggleAndPara.Count; i++)
				{
					ToggleWithPara aToggleWithPara = m_uiToggleAndPara[i];
					if (aToggleWithPara.uiToggle != null)
					{
						aToggleWithPara.uiToggle.Set(aToggleWithPara.nPara == m_nTypeFilter);
					}
				}
			}

            SetActivityList(eType, nActivityId);

		    if (m_uiActivityPanel != null)
		    {
                // Opens the detail tips for the panel chosen by nActivityId. The choice is
                // cleared whenever the list is rebuilt.
                OpenActivityDetail(m_uiActivityPanel);
		    }
        }

        //创建活动的item
        //nActivityId == 0 不用选中
        void SetActivityList(E_ActivityType eType, int nActivityId = 0)
        {
			// When the logic, table or scroll view is missing, nothing is rebuilt and the old list
			// stays.
			if (m_iUiLogic != null && m_uiTableActivityList != null && m_uiScrollView != null)
			{
				List<CActivityInfo> ltCactivityInfos =
					GetCurTypeShowActivityList(m_iUiLogic.GetActivityList(eType));
				m_eActiveType = eType;

				if (m_traNoActivityInfo != null)
				{
					if (ltCactivityInfos.Count == 0)
					{
						m_traNoActivityInfo.gameObject.SetActive(true);
					}
					else
					{
						m_traNoActivityInfo.gameObject.SetActive(false);
					}
				}

				if (ltCactivityInfos != null)
				{
				    UiActivityitemPanel panel = null;

				    // This also clears the day reward slots, through RemoveActivityItem.
				    RemoveActivityItem();
				    m_uiActivityPanel = null;

					if (m_ltActivityitemPanel == null)
					{
						m_ltActivityitemPanel = new List<UiActivityitemPanel>();
					}

				    for (int i = 0; i < ltCactivityInfos.Count; i++)
				    {
				        GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventMainWindow_eventlistModel.prefab", m_uiTableActivityList.transform);
				        if (go != null)
				        {
					        panel = go.GetComponent<UiActivityitemPanel>();
					        if (panel != null)
					        {
						        panel.UiLogic = UiLogic;
								panel.InitLogic(m_iUiLogic);
						        panel.Setup(ltCactivityInfos[i], eType, i);
						        // If several activities share the id, the last one wins.
						        if (nActivityId == ltCactivityInfos[i].nActivityId)
						        {
							        m_uiActivityPanel = panel;
						        }

						        panel.EventOnClickGo = OnClickGo;
						        panel.EventOnOpenDetail = OpenActivityDetail;

						        m_ltActivityitemPanel.Add(panel);
					        }
						}
					}

					// Repositions only after all panels are added, so the table lays them out
					// once, then resets the scroll position.
					m_uiTableActivityList.Reposition();
					m_uiScrollView.ResetPosition();
				}
			}
        }

	    void OnClickGo(CActivityInfo aActivityInfo)
	    {
	        if (aActivityInfo != null)
	        {
	            // Jumps that find an NPC, a position or a map close this window first; other jump
	            // types keep it open.
	            if (aActivityInfo.ButtonJumpType.ActivityBtnEvent == E_ActivityBtnType.FindNPC || aActivityInfo.ButtonJumpType.ActivityBtnEvent == E_ActivityBtnType.FindPosition || aActivityInfo.ButtonJumpType.ActivityBtnEvent == E_ActivityBtnType.FindMap)
	            {
                    m_iUiLogic.Close();
                }
                m_iUiLogic.MoudlePlay.LogicActivity.JumpOnClick(aActivityInfo, false);
	        }
	    }

		//赋予item打开活动详细界面
		void OpenActivityDetail(UiActivityitemPanel panel)
	    {
		    // Passes the current activity type and the panel's index along with the activity.
		    if (panel != null && panel.aActivityInfo != null)
		    {
			    m_iUiLogic.OpenDetailTips(panel.aActivityInfo, (int)m_eActiveType, panel.nCurIndex);
		    }
	    }
        #endregion

        #region 阅历值活动相关
	    //生成阅历值
	    public void SetReward()
	    {
	        // Without a progress bar the whole reward track is skipped, the week slot included.
	        if (m_uiProgressBar != null)
	        {
	            RemoveRewardList();

	            if (m_ltActivityRewardPanel == null)
	            {
	                m_ltActivityRewardPanel = new List<UiActivityRewardPanel>();
	            }

	            ActivityReward[] arrDayRewards = GameConfigData.Get().arrActivityDayReward;
	            if (arrDayRewards != null && arrDayRewards.Length > 0)
	            {
		            if (m_uiProgressBar.foregroundWidget != null)
		            {
						// The last entry's nId is taken as the full-bar value; it divides every
						// slot position and the bar value.
						int nMaxDayExp = arrDayRewards[arrDayRewards.Length - 1].nId;
						for (int i = 0; i < arrDayRewards.Length; i++)
						{
							GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData(
								"Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_EventMainWindow/EventWindow_progressbarThumb.prefab",
								m_uiProgressBar.gameObject.transform);

							if (go != null)
							{
								UiActivityRewardPanel rewardPanel = go.GetComponent<UiActivityRewardPanel>();

								if (rewardPanel != null)
								{
									int nDayExpLength = arrDayRewards[i].nId;
									rewardPanel.UiLogic = UiLogic;
									// Each slot sits at width × nId / max × scale; e.g. width 600,
									// max 100, nId 25 and scale 1 give x = 150.
									rewardPanel.transform.localPosition = GetActivityRewardPos(m_uiProgressBar.foregroundWidget.width, nMaxDayExp, nDayExpLength, m_uiProgressBar.backgroundWidget.transform.localScale.x);
									rewardPanel.InitLoigc(m_iUiLogic);
									// Slot numbers are 1-based and the last slot gets the frame;
									// RefreshDayExp and the claimed list use the same numbering.
									rewardPanel.Setup(arrDayRewards[i], i + 1, i + 1 == arrDayRewards.Length);
									rewardPanel.SetDayReward(nDayExpLength);
									m_ltActivityRewardPanel.Add(rewardPanel);
								}
							}
						}

						if (m_iUiLogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
						{
							int nNewExp = m_iUiLogic.nCurRewerdsPos;
							int nOldExp = m_iUiLogic.nOldRewardPos;
							// When the experience is unchanged the bar is set at once, e.g. 30 of
							// max 100 gives 0.3.
							if (nNewExp == nOldExp)
							{
								m_uiProgressBar.value = (float)nNewExp / nMaxDayExp;
								SetCanRewardsEffect(nNewExp);
							}
							else
							{
								// Stops any running animation so two callbacks never drive the bar
								// at once.
								TimeCallBack.StopAllSelf(m_uiRewardsTimer);
								TimeCallBack.DelegateFactorCallBack aCallBack = (iTarget, fFactor) => {
									// Linear blend from old to new: old 20, new 60 and fFactor 0.5
									// give 40, so the bar shows 0.4. Slots whose thresholds are
									// crossed along the way start to glow.
									float value = nOldExp * (1 - fFactor) + nNewExp * fFactor;
									m_uiProgressBar.value = (float)value / nMaxDayExp;
									SetCanRewardsEffect(value);
								};
								TimeCallBack.BeginForFactorCallBack(m_uiRewardsTimer, 2, aCallBack);
							}
						}
					}
	            }

				// The week slot refresh runs even when the day table is empty.
				if (m_uiActivityRewardPanel != null && m_iUiLogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
				{
					int nWeekIndex = m_iUiLogic.MoudlePlay.LogicActivity.aSysActivityInfo.nweekExerienceIndex;
					RefreshWeekExp(nWeekIndex);
				}

			}
        }

	    /// <summary>
	    /// Only turns glows on: a slot glows once the value reaches its threshold, provided it is
	    /// claimable. Slots above the value are left as they are.
	    /// </summary>
	    void SetCanRewardsEffect(float fCurValue)
	    {
		    if (m_ltActivityRewardPanel != null)
		    {
			    for (int i = 0; i < m_ltActivityRewardPanel.Count; i++)
			    {
				    if (fCurValue >= m_ltActivityRewardPanel[i].nCurExp && m_ltActivityRewardPanel[i].bIsCanGetReward)
				    {
					    m_ltActivityRewardPanel[i].SetCanGetRewardsEffect(true);
				    }
			    }
		    }
	    }

        /// <summary>
        /// Marks the slot with 1-based number nIndex as claimed; any other number, 0 included,
        /// changes nothing.
        /// </summary>
        public void RefreshDayExp(int nIndex)
        {
            if (m_ltActivityRewardPanel != null && m_ltActivityRewardPanel.Count > 0)
            {
                for (int i=0; i< m_ltActivityRewardPanel.Count; i++)
                {
                    if (i + 1 == nIndex)
                    {
                        m_ltActivityRewardPanel[i].UiLogic = UiLogic;
						// InitLoigc runs again here, so the lit, dark and frame sprites are hidden
						// before the claimed look is applied.
						m_ltActivityRewardPanel[i].InitLoigc(m_iUiLogic);
                        m_ltActivityRewardPanel[i].ShowGetReward();
                    }
                }
            }
        }

        public void RefreshWeekExp(int nIndex)
        {
            if (m_uiActivityRewardPanel != null && GameConfigData.Get().arrActivityWeekReward != null && GameConfigData.Get().arrActivityWeekReward.Length > 0 && m_iUiLogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
            {
	            // An index equal to the week table length is clamped to the last entry; e.g. with
	            // 3 entries, nIndex 3 shows entry 2 with slot number 3. Larger indices skip the
	            // refresh.
	            int nActivityWeekRewardIndex = nIndex;
	            if (nActivityWeekRewardIndex == GameConfigData.Get().arrActivityWeekReward.Length)
	            {
		            nActivityWeekRewardIndex = GameConfigData.Get().arrActivityWeekReward.Length - 1;
	            }

	            if (nActivityWeekRewardIndex < GameConfigData.Get().arrActivityWeekReward.Length)
	            {
		            m_uiActivityRewardPanel.gameObject.SetActive(true);
		            m_uiActivityRewardPanel.Setup(GameConfigData.Get().arrActivityWeekReward[nActivityWeekRewardIndex], nActivityWeekRewardIndex + 1);//这个要判断阅历值是否可以领取奖励的特效
		            ActivityReward aWeekActivityReward = GameConfigData.Get().arrActivityWeekReward[nActivityWeekRewardIndex];
		            // The unclamped nIndex is passed on, so SetWeekReward treats a value equal to
		            // the length as the end of the table.
		            m_uiActivityRewardPanel.SetWeekReward(m_iUiLogic.MoudlePlay.LogicActivity.aSysActivityInfo.nweekExpertience, aWeekActivityReward, nIndex);
	            }
            }
        }

		/// <summary>
		/// Returns x = widget / nDayExpLength × nDayExpIndex × nScale. SetReward passes the max
		/// threshold as nDayExpLength and the slot's own threshold as nDayExpIndex.
		/// </summary>
		Vector3 GetActivityRewardPos(float widget, int nDayExpLength, int nDayExpIndex, float nScale = 1)
		{
			return new Vector3(((float) widget / nDayExpLength) * nDayExpIndex * nScale, 0, 0);
		}
        #endregion

        #region 释放内存
        /// <summary>
        /// Clears the item panels through ToolsForUI, then the day slots as well.
        /// </summary>
        private void RemoveActivityItem()
	    {
			if (m_ltActivityitemPanel != null)
			{
				ToolsForUI.ClearPanelList(ref m_ltActivityitemPanel, m_iUiLogic);
				m_ltActivityitemPanel = null;
            }

	        RemoveRewardList();
		}

	    /// <summary>
	    /// Null or empty lists are left alone.
	    /// </summary>
	    void RemoveRewardList()
	    {
	        if (m_ltActivityRewardPanel != null && m_ltActivityRewardPanel.Count > 0)
	        {
	            ToolsForUI.ClearPanelList(ref m_ltActivityRewardPanel, m_iUiLogic);
            }
	    }

		/// <summary>
		/// Resets the filter to 0 and stops the bar timer before removing panels, so the animation
		/// callback no longer writes to cleared slots.
		/// </summary>
		public override void Release()
		{
			m_nTypeFilter = 0;
			TimeCallBack.StopAllSelf(m_uiRewardsTimer);
			RemoveActivityItem();
            m_uiActivityPanel = null;
		    if (m_uiActivityRewardPanel != null)
		    {
		        m_uiActivityRewardPanel.Release();
            }
            base.Release();
		}
		#endregion

		#region 分类点击
		/// <summary>
		/// Acts only on a toggle whose value differs from the current filter. Setup gets no
		/// activity id, so no details open, and SetReward rebuilds the day slots removed along with
		/// the list.
		/// </summary>
		void OnClickToggleItem(GameObject go)
		{
			for (var i = 0; i < m_uiToggleAndPara.Count; i++)
			{
				ToggleWithPara aToggleWithPara = m_uiToggleAndPara[i];
				if (aToggleWithPara.uiToggle.gameObject == go)
				{
					if (m_nTypeFilter != aToggleWithPara.nPara)
					{
						m_nTypeFilter = aToggleWithPara.nPara;
						Setup(m_eActiveType);

						//阅历值
						SetReward();
					}
					break;
				}
			}
		}
		#endregion

		#region 过滤界面需要显示的内容
		/// <summary>
		/// Filter 0 returns the given list itself, unfiltered. Otherwise a new list holds each
		/// activity whose subclass_type contains the filter, added once per matching element.
		/// Activities without data or subclasses are dropped.
		/// </summary>
		List<CActivityInfo> GetCurTypeShowActivityList(List<CActivityInfo> _ltActivity)
		{
			if (m_nTypeFilter == 0)
			{
				return _ltActivity;
			}

			List<CActivityInfo> ltInfos = new List<CActivityInfo>();
			if (_ltActivity != null)
			{
				for (var i = 0; i < _ltActivity.Count; i++)
				{
					var aInfo = _ltActivity[i];
					if (aInfo.aActiveData != null && aInfo.aActiveData.subclass_type != null)
					{
						for (var j = 0; j < aInfo.aActiveData.subclass_type.Length; j++)
						{
							if (aInfo.aActiveData.subclass_type[j] == m_nTypeFilter)
							{
								ltInfos.Add(aInfo);
							}
						}
					}
				}
			}

			return ltInfos;
		}
		#endregion
    }
