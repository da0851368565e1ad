/*
 * Drives the cross-server battle main window, which moves from difficulty to layer to boss. Init
 * caches the logic's layer list, current layer and first boss, and registers the buttons and the
 * reward-purchase event. ShowFinished sets the cell builders for the layer and boss lists, then
 * builds the difficulty filter. The filter's selection leads to RefreshListControl, which fills
 * both lists and selects the current layer. Selecting a layer starts the once-a-second close
 * countdown and selects its first boss. SetTheBossInfo then rebuilds the reward icons, the labels
 * and the 3D model. Release undoes all of this and resets the flags so the window can be shown
 * again.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Ui;
using System.IO;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiCrossBattleMainDesigner : NGUIDesignerBase
    {
		[SerializeField]
		[Tooltip("背景图")]
		private UITexture m_uiBGIcon = null;

		[SerializeField]
		[Tooltip("过滤弹出菜单")]
		private RENLABEXPopupList m_aFilterList = null;

		[SerializeField]
		[Tooltip("过滤弹出菜单当前文字")]
		private UILabel m_uiLabelFilterTxt = null;

		[SerializeField]
		[Header("返回按钮")]
		private GameObject m_uiBack = null;

		[SerializeField]
		[Header("说明按钮挂点")]
		private GameObject m_uiDescriptionButton = null;


		[SerializeField]
		[Header("上边第几层按钮挂点")]
		private RENLABEXListControl m_uiBtnList = null;

		[SerializeField]
		[Header("左侧列表挂点")]
		private RENLABEXListControl m_uiBossList = null;

		[SerializeField]
		[Header("3D模型挂点")]
		private GameObject m_ui3dModelAttach = null;

		[SerializeField]
		[Header("boss名称")]
		private UILabel m_uiBossName = null;

		[SerializeField]
		[Header("boss描述")]
		private UILabel m_uiBossDescription = null;

		[SerializeField]
		[Header("稀有掉落label")]
		private UILabel m_uiRareLabel = null;

		[SerializeField]
		[Header("参与奖励挂点")]
		private UITable m_uiParticipateTable = null;

		[SerializeField]
		[Header("前往按钮")]
		private GameObject m_uiGoToButton = null;
		
		[SerializeField]
		[Header("倒计时")]
		private UILabel m_uiCountdown = null;

		[SerializeField]
		[Header("倒计时隐藏挂点")]
		private GameObject m_uiCountdownRoot = null;

		[SerializeField]
		[Tooltip("第几层奖励次数label")]
		private UILabel m_uiLayerRewardCountLabel = null;

		[SerializeField]
		[Header("物品获取记录按钮")]
		private GameObject m_uiRecordButton = null;

		[SerializeField]
		[Header("添加奖励次数按钮")]
		private GameObject m_uiAddRewardNumButton = null;

		[SerializeField]
		[Tooltip("添加奖励次数说明label")]
		private UILabel m_uiAddRewardNumLabel = null;

		[SerializeField]
		[Header("前往个人BOSS按钮")]
		private GameObject m_uiGoToSoloBossButton = null;

		/// <summary>
		/// The single boss model on screen; it is destroyed before a new one is created, when going
		/// back, and in Release.
		/// </summary>
		private CSpriteModel m_aSpriteModel;
		UiCrossBattleMainLogic m_iLogic = null;

		//是否第一次初始化面板
		bool isFirstInit=true;
		CHieronInfo m_aCurHieronInfo = null;
		CHieronBossInfo m_aCurBossInfo=null;

		int aBossDataindex = 0;
		/// <summary>
		/// Layer number from belong_layer, treated as 1-based when scrolling: layer 3 scrolls the
		/// button list to index 2, and 0 scrolls to 0.
		/// </summary>
		int aLayerIndex = 0;
		int leftTime = 0;

		/// <summary>
		/// Reward icon panels created by AddPanel; they are removed and the list cleared on each
		/// SetTheBossInfo and in Release.
		/// </summary>
		List<UinonBossRewardItemPanel> m_arrItemCommonPanel = new List<UinonBossRewardItemPanel>();
		int difficultyIndex = 0;
		/// <summary>
		/// The layers shown in the button list; OnSetupLayerBtnCell indexes it directly, so its
		/// count must match the cell count given to the list.
		/// </summary>
		List<CHieronInfo> m_ltHieronInfo = null;
		public override void Init()
		{
			base.Init();
            m_iLogic = (UiCrossBattleMainLogic)UiLogic;
            m_ltHieronInfo = m_iLogic.HieronInfoList;
            m_aCurHieronInfo = m_iLogic.HieronInfo;
            // The logic's HieronInfo must be non-null here; a layer with no bosses leaves the
            // current boss null.
            m_aCurBossInfo = m_iLogic.HieronInfo.BoosInfoList.Count > 0 ? m_iLogic.HieronInfo.BoosInfoList[0] : null;
            // Without map data, aLayerIndex keeps its old value, which is 0 on first use or after
            // Release.
            if (m_aCurHieronInfo.CrossBattleMapData != null)
            {
                aLayerIndex = m_aCurHieronInfo.CrossBattleMapData.belong_layer;
            }

			InitTheEvent();

			// Paired with the removal in Release.
			m_iLogic.MoudlePlay.LogicCrossBattle.EventBuyRewardNumRefresh += OnBuyRewardNumRefresh;
        }

		public override void ShowFinished () 
		{
			base.ShowFinished ();
		
			// The filter is built after the list callbacks are set; its DirectSelect fires
			// OnDifficultyChange, whose first run calls RefreshListControl.
			if (m_uiBtnList != null)
			{
				m_uiBtnList.EventSetupObj = OnSetupLayerBtnCell;
			}
			if (m_uiBossList != null)
			{
				m_uiBossList.EventSetupObj = OnSetupBossCell;
			}
			InitDifficultyFilter ();
			// Reached only when DirectSelect did not run OnDifficultyChange, for example when no
			// option matches the current layer's difficulty, so the lists are still filled once.
			if (isFirstInit)
			{
				RefreshListControl();
			}
		}

		//初始化按钮事件
		private void InitTheEvent()
		{
			ToolsForUI.AddClickEvent(m_uiGoToButton, GoToButton);
			ToolsForUI.AddClickEvent(m_uiDescriptionButton, DescriptionButton);
			ToolsForUI.AddClickEvent(m_uiBack, ClickBack);
			ToolsForUI.AddClickEvent(m_uiRecordButton, OnClickRecordBtn);
			ToolsForUI.AddClickEvent(m_uiAddRewardNumButton, OnClickAddRewardNum);
			ToolsForUI.AddClickEvent(m_uiGoToSoloBossButton, OnClickGoToSoloBossButton);

        }

		void RefreshListControl()
		{
			// Rebuilds the layer buttons and scrolls to the current layer, then rebuilds the boss
			// list. OnClickLayerBtnPanel then starts the countdown and selects the first boss.
			if (m_uiBtnList != null && m_ltHieronInfo != null && m_ltHieronInfo.Count > 0)
			{
                m_uiBtnList.RefreshCellCount (m_ltHieronInfo.Count,true,true);
                m_uiBtnList.GotoIndex(aLayerIndex > 0 ? aLayerIndex - 1 : 0);
            }
			if (m_uiBossList != null && m_aCurHieronInfo != null && m_aCurHieronInfo.BoosInfoList.Count > 0)
			{
                m_uiBossList.RefreshCellCount (m_aCurHieronInfo.BoosInfoList.Count,true,true);
                m_uiBossList.GotoIndex(aBossDataindex);
			}
            OnClickLayerBtnPanel(m_aCurHieronInfo);

        }

		/// <summary>
		/// 初始化难度过滤器.
		/// </summary>
		private void InitDifficultyFilter()
		{
			if (m_aFilterList != null)
			{
				// Options are cleared so showing the window again does not duplicate them; the
				// callback stays detached until every option is added.
				m_aFilterList.Clear();
				m_aFilterList.EventCallBack = null;
			}

			var aFilterOptionInList = new List<DiffValueSetter>();

			DiffValueSetter aTemp;

			CrossDifficultyData crossData = null;
			for (int i = 0; i < m_iLogic.MoudlePlay.LogicCrossBattle.AllHieronInfo.AllDirricultyList.Count; ++i)
			{
				// Difficulty IDs with no CrossDifficultyData entry are dropped from the menu.
				if (CrossDifficultyData.Dict.TryGetValue(m_iLogic.MoudlePlay.LogicCrossBattle.AllHieronInfo.AllDirricultyList[i], out crossData))
				{
					aTemp = new DiffValueSetter()
					{
						m_strName = CTools.GetTextByStrID(crossData.txt_show),
						m_strSelectName = CTools.GetTextByStrID(crossData.txt_show),
						m_nDifficulty = m_iLogic.MoudlePlay.LogicCrossBattle.AllHieronInfo.AllDirricultyList[i],
					};
					aFilterOptionInList.Add(aTemp);
				}
			}
			// Options are ordered by ascending difficulty ID rather than in list order: IDs 3, 1,
			// 2 are shown as 1, 2, 3.
			aFilterOptionInList.Sort((DiffValueSetter a, DiffValueSetter b) => { return a.m_nDifficulty.CompareTo(b.m_nDifficulty); });
			// Index of the option matching the current layer's difficulty; it stays -1 when none
			// matches, and then nothing is selected. The layer's CrossBattleMapData must be
			// non-null here.
			int selectIndex = -1;
			for (int i = 0; i < aFilterOptionInList.Count; i++)
			{
				m_aFilterList.AddItem(aFilterOptionInList[i].m_strName, aFilterOptionInList[i]);
				if (m_aCurHieronInfo.CrossBattleMapData.difficulty == aFilterOptionInList[i].m_nDifficulty)
				{
					selectIndex = i;
				}
			}
			m_aFilterList.EventCallBack = OnDifficultyChange;
			if (selectIndex >= 0)
			{
				m_aFilterList.DirectSelect(selectIndex);
			}


		}

		private void OnDifficultyChange()
		{
			if (m_aFilterList != null && m_uiLabelFilterTxt != null)
			{
				// When the popup data is not a DiffValueSetter, the default struct is used, which
				// gives a null label text and difficulty 0.
				m_uiLabelFilterTxt.text = (m_aFilterList.data is DiffValueSetter ? ((DiffValueSetter)m_aFilterList.data).m_strSelectName : default(DiffValueSetter).m_strSelectName);
			}
			CrossDifficultyData crossData = null;
			if (m_uiBGIcon != null)
			{
				if (CrossDifficultyData.Dict.TryGetValue((m_aFilterList.data is DiffValueSetter ? ((DiffValueSetter)m_aFilterList.data).m_nDifficulty : default(DiffValueSetter).m_nDifficulty), out crossData))
				{
					SetTexture(m_uiBGIcon, crossData.background, false);
				}
			}
			// The first run refreshes with the list and layer cached in Init and clears the flag,
			// so ShowFinished does not refresh a second time.
			if (isFirstInit == true)
			{
				RefreshListControl();
				isFirstInit = false;
			}
			else
            {
                // Later runs fetch the layers for the chosen difficulty. An empty result leaves
                // the current layer, the logic and the lists unchanged.
                m_ltHieronInfo = m_iLogic.MoudlePlay.LogicCrossBattle.AllHieronInfo.GetHieronInfoListByDifficulty((m_aFilterList.data is DiffValueSetter ? ((DiffValueSetter)m_aFilterList.data).m_nDifficulty : default(DiffValueSetter).m_nDifficulty));
                if (m_ltHieronInfo.Count > 0)
                {
                    // The last entry becomes the current layer; with five layers that is index 4.
                    // It is also pushed to the logic before the lists are rebuilt.
                    m_aCurHieronInfo = m_ltHieronInfo[m_ltHieronInfo.Count - 1];
                    m_iLogic.HieronInfo = m_aCurHieronInfo;
                    m_aCurBossInfo = m_iLogic.HieronInfo.BoosInfoList.Count > 0 ? m_iLogic.HieronInfo.BoosInfoList[0] : null;

                    if (m_aCurHieronInfo.CrossBattleMapData != null)
                    {
                        aLayerIndex = m_aCurHieronInfo.CrossBattleMapData.belong_layer;
                    }
                    RefreshListControl();
                }


            }
		}



		/// <summary>
		/// 当前Cell的赋值
		/// </summary>
		/// <returns>The setup cell.</returns>
		/// <param name="nIndex">N index.</param>
		GameObject OnSetupLayerBtnCell (int nIndex)
		{
			// Reuses a pooled cell from CellQueue or creates one from the prefab under the list.
			// An object without UiCrossBattleLayerBtnPanel is removed and null is returned. Init
			// runs before SetData so the selection toggle can compare against the logic.
			GameObject result = null;
			if (m_uiBtnList != null && m_uiBtnList.CellQueue.Count > 0)
			{
				result = m_uiBtnList.CellQueue.Dequeue();
			}
			if(result == null)
			{
				result = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleMainWindow_LevelTitleModel.prefab",m_uiBtnList.transform);
			}
			if(result != null)
			{
				var aCell = result.GetComponent<UiCrossBattleLayerBtnPanel>();
				if(aCell == null)
				{
					UiLogic.RemovePanel(result);
					return null;
				}
				aCell.UiLogic = UiLogic;
				aCell.Init();
				aCell.SetData(m_ltHieronInfo[nIndex]);
				aCell.EventRefreshHieronInfo = OnClickLayerBtnPanel;
			}
			return result;
		}

		/// <summary>
		/// 当前Cell的赋值
		/// </summary>
		/// <returns>The setup cell.</returns>
		/// <param name="nIndex">N index.</param>
		GameObject OnSetupBossCell (int nIndex)
		{
			// Same pooling as the layer cells; nIndex indexes the current layer's BoosInfoList.
			GameObject result = null;
			if (m_uiBossList != null && m_uiBossList.CellQueue.Count > 0)
			{
				result = m_uiBossList.CellQueue.Dequeue();
			}
			if(result == null)
			{
                result = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleMainWindow_GuMulistModel.prefab",m_uiBossList.transform);
			}
			if(result != null)
			{
				var aCell = result.GetComponent<UiCrossBattleBossPanel>();
				if(aCell == null)
				{
					UiLogic.RemovePanel(result);
					return null;
				}
				aCell.UiLogic = UiLogic;
				aCell.Init();
				aCell.SetData(m_aCurHieronInfo.BoosInfoList[nIndex]);
                aCell.EventRefreshBossInfo = OnClickBossPanel;
            }
			return result;
		}

		/// <summary>
		/// 当点击层点按钮时调用
		/// </summary>
		/// <param name="aHieronInfo">A hieron info.</param>
		public void OnClickLayerBtnPanel(CHieronInfo aHieronInfo)
		{
			if(aHieronInfo == null)
			{
				return;
			}
            m_aCurHieronInfo = aHieronInfo;
            // Draws the countdown at once, then every second through a repeating timer that
            // ReFreshTime stops at zero.
            ReFreshTime (null);
            TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(ReFreshTime), TimeCallBack.E_Style.E_Style_Repeat);
            if (m_uiBossList != null && m_aCurHieronInfo != null)
			{
				if(m_iLogic.HieronInfo != aHieronInfo)
				{
					m_iLogic.HieronInfo = aHieronInfo;
				}
				m_uiBossList.RefreshCellCount (m_aCurHieronInfo.BoosInfoList.Count,true,true);
                m_uiBossList.GotoIndex(aBossDataindex);
				// Selects the layer's first boss. OnClickBossPanel ignores this when that boss is
				// already the logic's selection, so the boss details are not rebuilt then.
				OnClickBossPanel(m_aCurHieronInfo.BoosInfoList.Count > 0 ? m_aCurHieronInfo.BoosInfoList[0]:null);

            }

		}

		/// <summary>
		/// 点击Boss图标时调用
		/// </summary>
		public void OnClickBossPanel(CHieronBossInfo aBossInfo)
		{
			if(aBossInfo == null)
			{
				return;
			}
			// Clicking the boss that is already selected does nothing, which avoids rebuilding the
			// rewards and reloading the model.
			if(m_iLogic.CurSelectHieronBossInfo != aBossInfo)
			{
				m_iLogic.CurSelectHieronBossInfo = aBossInfo;
				SetTheBossInfo(aBossInfo);
			}
        }

        //设置boss的信息
        public void SetTheBossInfo(CHieronBossInfo aBossData)
        {
            // Missing boss or reward config is logged and the previous display is kept unchanged.
            if (aBossData == null || aBossData.CurCrossBattleBossData == null || aBossData.CurCrossBattleBossData.show_reward == null)
            {
                BLog.E("配置表找不到相应的数据aBossData：" + (aBossData != null ? (object)aBossData.BossId : "null"));
                return;
            }
			m_aCurBossInfo = aBossData;

			if (m_uiRareLabel != null)
			{
				m_uiRareLabel.text = CTools.GetTextByStrID(90173239);
			}

			int nLength = 0;
			if ( m_arrItemCommonPanel == null )
			{
				m_arrItemCommonPanel = new List<UinonBossRewardItemPanel>();
			}
			// Reward panels from the previously shown boss are removed before new ones are added.
			for (int i = 0; i < m_arrItemCommonPanel.Count; ++i)
			{
				m_iLogic.RemovePanel(m_arrItemCommonPanel[i].gameObject);
			}
			m_arrItemCommonPanel.Clear();
			nLength = aBossData.CurCrossBattleBossData.show_reward.Length;
			// At most 8 rewards are shown; 11 configured IDs show the first 8. IDs with no
			// ItemBaseData are skipped, so fewer icons can appear.
			if(nLength >= 8)
			{
				nLength = 8;
			}
			for(int i = 0; i < nLength; i++)
			{
				ItemBaseData aItemBaseData = null;
				if(m_uiParticipateTable != null && aBossData.CurCrossBattleBossData != null
				   && ItemBaseData.Dict.TryGetValue(aBossData.CurCrossBattleBossData.show_reward[i], out aItemBaseData))
				{
					AddPanel(m_uiParticipateTable, aItemBaseData, 0);
				}
			}

			if(m_uiBossName != null)
			{
				m_uiBossName.text = CTools.GetTextByStrID(aBossData.CurBossData.name_id);
			}

			if(m_uiBossDescription != null)
			{
				m_uiBossDescription.text = CTools.GetTextByStrID(aBossData.CurBossData.des_id);
			}

			if(m_uiRareLabel != null)
			{
				m_uiRareLabel.text = CTools.GetTextByStrID(90173239);
			}

            RefreshRewardNumLabel();
            	
			if(m_ui3dModelAttach != null)
			{
				// The attach point is turned 180 degrees around Y before the model is attached.
				m_ui3dModelAttach.transform.localRotation = Quaternion.Euler(0f , 180f , 0f);
			}
            ReleaseSpriteModel();
            if (m_ui3dModelAttach != null)
			{
                // Scales the attach point evenly by boss_size on all three axes.
                m_ui3dModelAttach.transform.localScale = new Vector3(aBossData.CurCrossBattleBossData.boss_size, aBossData.CurCrossBattleBossData.boss_size, aBossData.CurCrossBattleBossData.boss_size);
                SourceData cSourceData = null;
                // A boss_mod of 0, or one with no SourceData entry, leaves the attach point with
                // no model.
                if (aBossData.CurCrossBattleBossData != null
                    && aBossData.CurCrossBattleBossData.boss_mod != 0
                    && SourceData.Dict.TryGetValue(aBossData.CurCrossBattleBossData.boss_mod, out cSourceData))
                {
                    m_aSpriteModel = new CSpriteModel(null);
                    m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.SceneChangeNotRelease;
                    // Once the model has loaded, OnModelFinish plays its stand animation.
                    m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                    m_aSpriteModel.Create("BossModel", cSourceData.SourcePath, true, 0);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic,m_aSpriteModel, m_ui3dModelAttach.transform,true);
                }
            }
        }

		void OnModelFinish()
		{
			if(m_aSpriteModel != null)
			{
				m_aSpriteModel.AnimatorPlay("stand", 1f);
			}
		}

        //添加panel
        private void AddPanel(UITable aUITable, ItemBaseData aItemBaseData, int index)
        {
            if (aUITable != null && aItemBaseData != null)
            {
                // Creates the reward prefab under the table and resets its scale and position.
                // Only panels that have UinonBossRewardItemPanel get data and are tracked for
                // removal.
                GameObject aPanel = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleMainWindow_RewardModel.prefab", aUITable.gameObject.transform);
                if (aPanel != null)
                {
                    aPanel.transform.localScale = Vector3.one;
                    aPanel.transform.localPosition = Vector3.zero;
                    UinonBossRewardItemPanel ctrl = aPanel.GetComponent<UinonBossRewardItemPanel>();
                    if (ctrl != null)
                    {
                        ctrl.SetData(aItemBaseData, index, 0);
                        m_arrItemCommonPanel.Add(ctrl);
                    }
                }
                // The table is repositioned after each added icon, including when the prefab fails
                // to load.
                aUITable.Reposition();
            }
        }

        public override void Release()
        {
			// Unsubscribes first, then releases both lists, the reward panels, the filter, the
			// timers and the model, and finally resets the fields and flags.
			m_iLogic.MoudlePlay.LogicCrossBattle.EventBuyRewardNumRefresh -= OnBuyRewardNumRefresh;
			if(m_uiBossList != null)
			{
				m_uiBossList.Release(UiLogic);
			}
			if (m_uiBtnList != null)
			{
				m_uiBtnList.Release(UiLogic);
			}
			for(int i = 0; i < m_arrItemCommonPanel.Count; ++i)
			{
				m_iLogic.RemovePanel(m_arrItemCommonPanel[i].gameObject);
			}
			if (m_aFilterList != null)
			{
				m_aFilterList.Clear();
                m_aFilterList.EventCallBack = null;
            }
            m_arrItemCommonPanel.Clear();
			// Stops the repeating countdown started in OnClickLayerBtnPanel.
			TimeCallBack.StopAllSelf(this);
            ReleaseSpriteModel();
			m_ltHieronInfo.Clear();
            m_ltHieronInfo = null;
			m_aCurBossInfo  =null;
			m_arrItemCommonPanel = null;
			aLayerIndex = 0;
			leftTime = 0;
			difficultyIndex = 0;
			// Reset so the next show takes the first-refresh path again.
			isFirstInit=true;
            base.Release();
        }

        public void ReleaseSpriteModel()
        {
            // Does nothing when no model exists, so it can be called repeatedly.
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
        }
		//点击说明
		void DescriptionButton(GameObject go)
		{
			m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Help_CrossServerChallenge);
		}

		//点击返回
		void ClickBack(GameObject go)
		{
            // The model is destroyed before the window closes.
            ReleaseSpriteModel();
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
		}

		//点击前往
		void GoToButton(GameObject go)
		{
            if(m_iLogic != null && m_aCurBossInfo != null)
			{
				m_iLogic.MoudlePlay.LogicCrossBattle.FindBossPath(m_aCurBossInfo);
			}
		}

        /// <summary>
		/// 点击物品获取记录
		/// </summary>
		/// <param name="go">Go.</param>
		private void OnClickRecordBtn(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.LogicCrossBattle.OpenCrossRecord();
            }
        }

        private void ReFreshTime(object iTarget)
        {
            // ReCloseTime is read again on every tick. At zero or below, all of this object's
            // timers stop, the value is clamped to 0 and the countdown root is hidden.
            leftTime = m_aCurHieronInfo.ReCloseTime;
            if (leftTime <= 0)
            {
                TimeCallBack.StopAllSelf(this);
                leftTime = 0;
            }
            if (m_uiCountdown != null)
            {
                m_uiCountdown.text = CTools.GetTextByStrID(90173341, CTools.Get00_00TimeFormat(leftTime));
            }
            CommonDesigner.SetObjectVisable(m_uiCountdownRoot, leftTime > 0);
        }

        private void OnClickAddRewardNum(GameObject go)
        {
            if (m_iLogic != null && m_aCurHieronInfo != null)
            {
                m_iLogic.OnClickAddNumBtn(m_aCurHieronInfo);
            }
        }

        private void OnClickGoToSoloBossButton(GameObject go)
        {
            if (m_iLogic != null && m_aCurHieronInfo != null)
            {
                // Requires CrossBattleMapData; the request argument is its iId minus 12000000.
                int temp = m_aCurHieronInfo.CrossBattleMapData.iId;

                m_iLogic.MoudlePlay.LogicSoloBoss.ReqRoleBossInterface(temp - 12000000);
            }
        }

		private void RefreshRewardNumLabel()
		{
			if (m_aCurHieronInfo != null 
			    && m_aCurHieronInfo.CrossBattleMapData != null )
			{
				if (m_uiLayerRewardCountLabel != null)
				{
					// Remaining count is the maximum plus purchases minus challenges used: 3 + 2 -
					// 4 gives 1.
					m_uiLayerRewardCountLabel.text = CTools.GetTextByStrID(90173242, m_aCurHieronInfo.CrossBattleMapData.belong_layer, m_aCurHieronInfo.nMaxCount + m_aCurHieronInfo.nHaveBuyCount - m_aCurHieronInfo.ChallengeCount);
				}
				
				if (m_uiAddRewardNumLabel != null 
				    && m_aCurHieronInfo.CrossBattleMapData.CostItemNeed != null 
				    && m_aCurHieronInfo.CrossBattleMapData.CostItemNeed.Length > 0)
				{
					// Only the name of the first cost item is shown.
					m_uiAddRewardNumLabel.text = CTools.GetTextByStrID(90175065, m_aCurHieronInfo.CrossBattleMapData.CostItemNeed[0].aItemData.name);
				}
			}
		}

		private void OnBuyRewardNumRefresh(int mapId)
		{
			// Purchase events for other layers are ignored; only the current layer's label is
			// refreshed.
			if (m_aCurHieronInfo != null && m_aCurHieronInfo.MapId == mapId)
			{
				RefreshRewardNumLabel();
			}
		}

		/// <summary>
		/// Payload stored with each filter option and read back through m_aFilterList.data. Both
		/// name fields are filled with the same text.
		/// </summary>
		public struct DiffValueSetter
		{
			public string m_strName;
			public string m_strSelectName;
			public int m_nDifficulty;
		}

    }
}
