/*
 * Drives a screen with two views, a career-transfer view under m_transferRoot and a
 * meridian/acupoint upgrade view under m_upgradeRoot, and switches between them from the role's
 * transfer grade and whether meridians are being activated. Init wires buttons, child panels and
 * logic events, and Release removes the same subscriptions and resets the selection state. The
 * selected transfer id feeds CurSelectedData, which RefreshRightUi, RefreshLeftUi and
 * OnRefreshToggles all read; these three run together after every selection or stage change. In
 * the upgrade view, RefreshRoleMeridiansInfo picks the current acupoint, and the label, red-point,
 * property, fight-value and progress refreshes that follow all read the acupoint and meridian
 * state it stores.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Designer half of the transfer window; it reads game state through UiChangeCareerMainLogic
	/// and CGameMaster, and pushes results into the serialized widgets below.
	/// </summary>
	public class UiChangeCareerMainDesigner : NGUIDesignerBase
	{
		#region UI定义
		[SerializeField][Header("返回按钮")]public GameObject m_uiReturnBtn;
		[SerializeField][Header("转职根节点")]public GameObject m_transferRoot;
		[SerializeField][Header("RP描述")]public UILabel m_uiDespLabel;
		[SerializeField][Header("所有条件已经达成")]public UILabel m_uiCurReqFinishLabel;
		[SerializeField][Header("当前要求内容")]public UILabel m_uiCurReqContentLabel;
		/// <summary>
		/// RefreshLeftUi fills these only when their count equals the number of condition ids that
		/// are not -1; m_reqIconList is indexed in parallel, so it needs at least as many entries.
		/// </summary>
		[SerializeField][Header("需要达成条件集合")]public List<UILabel> m_uiReqLabelOne;
		[SerializeField][Header("条件的Icon集合")]public List<UISprite> m_reqIconList;
		[SerializeField][Header("当前转职角色的图片")]public UITexture m_uiTurnJobTexture;
		/// <summary>
		/// Filled only when the sex-specific effect id array has exactly this many entries; slot i
		/// is active while i is below the current transfer grade.
		/// </summary>
		[SerializeField][Header("三个特效挂点")]public List<UiEffectLoadPanel> m_uirTurnJobEffectList ;
		[SerializeField][Header("转职按钮")]public GameObject m_uiChangeCareerBtn;
		[SerializeField][Header("转职右侧ScrollView")]public UIScrollView m_uiChangeCareerScrollView;
		[SerializeField][Header("当前人物头衔名称根节点")]public GameObject m_uiCurrNameGo;
		[SerializeField][Header("当前人物头衔名称")]public UILabel m_uiCurName;
		[SerializeField][Header("下一阶人物头衔名称")]public UILabel m_uiNextName;
		[SerializeField][Header("最大人物头衔名称")]public UILabel m_uiMaxNameLabel;
		[SerializeField][Header("转职右侧整体table")]public UITable m_changeCareerRightTable;
		[SerializeField][Header("技能特效介绍根节点")]public GameObject m_uiSkillEffectContentRoot;
		[SerializeField][Header("技能特效内容")]public UILabel m_uiSkillEffectContent;
		[SerializeField][Header("强化必杀技能标签")]public UILabel m_uiStrengthenSkillLabel;
		[SerializeField][Header("技能强化图标")]public UISprite m_uiSkillStrengthenSprite;
		[SerializeField][Header("强化技能介绍")]public UILabel m_uiSkillDesc;
		[SerializeField][Header("属性table")]public UITable mPropertyTable;
		[SerializeField][Header("增加功能根节点")]public GameObject mAddFeaturesGo;
		[SerializeField][Header("增加功能标签")]public UILabel mAddFeaturesLabel;
		[SerializeField][Header("转职红点")]public UISprite m_changeCareerRedPoint;
		
		[SerializeField][Header("点穴根节点")]public GameObject m_upgradeRoot;
		/// <summary>
		/// ResetMeridiansState shows only the panel at index meridianSort - 1 and hides the rest.
		/// </summary>
		[SerializeField][Header("经脉Panel")]public List<UiRoleMeridiansItemPanel> m_ltMeridiansPanels = new List<UiRoleMeridiansItemPanel>();
		[SerializeField][Header("打通经脉的要求")]public UILabel m_mediansReqLabel;
		[SerializeField][Header("当前要求内容")]public UILabel m_curReqContent;
		[SerializeField][Header("达成条件内容")]public UILabel m_uiReachReqContentLabel;
		[SerializeField][Header("领取宝箱提示文本")]public UILabel m_uiGetBoxText;
		[SerializeField][Header("点穴右侧ScrollView")]public UIScrollView m_uiAcupointScrollView;
		[SerializeField][Header("当前阶段经脉名称")]public UILabel m_uiCurStage;
		[SerializeField][Header("获得属性Table")]public UITable m_uiAddProTable;
		[SerializeField][Header("每小时获得多少点标签")]public UILabel m_uiGetLabel;
		[SerializeField][Header("当前拥有的点穴币数量")]public UILabel m_uiAcupointCurrencyNum;
		[SerializeField][Header("点穴按钮")]public GameObject m_uiClickAcupointBtn;
		[SerializeField][Header("消耗货币图标")]public UISprite m_uiCostCurrencyIcon;
		[SerializeField][Header("消耗货币数量")]public UILabel m_uiCostCurrencyNum;
		[SerializeField][Header("增加属性按钮")]public GameObject m_uiAddPropBtn;
		[SerializeField][Header("点穴红点")]public UISprite m_acupointRedPoint;
		[SerializeField][Header("战力（200/1000）")]public UILabel m_lbFights;

		/// <summary>
		/// Progress label and slider are written by RefreshProgress as a rounded whole percentage.
		/// </summary>
		[SerializeField][Header("点穴进度文本")]public UILabel progressLabel;
		[SerializeField][Header("点穴进度Slider")]public UISlider progressSlider;
		[SerializeField][Header("完成一条经脉特效")]public Transform lightOneLineEffect;
		#endregion

		#region 扩展
		[Header("转职扩展")]
		[SerializeField][Tooltip("左侧箭头按钮")] public GameObject m_uiLeftBtn;
		[SerializeField][Tooltip("右侧箭头按钮")] public GameObject m_uiRightBtn;
		/// <summary>
		/// Each item reports clicks through EventClickToggle, and OnRefreshToggles gives it its id
		/// from LtCurShowIds by position.
		/// </summary>
		[SerializeField][Tooltip("转职toggle列表")] public List<UiChangeCareerItemPanel> m_ltCareerItems;
		#endregion

		private UiChangeCareerMainLogic m_iUiLogic;
		private UiItemTipsLogic m_aItemTipsLogic;
		/// <summary>
		/// Acupoint the upgrade view acts on; RefreshRoleMeridiansInfo sets it to the first unlit
		/// acupoint, and Release sets it back to null.
		/// </summary>
		private CRoleAcupoint curAcupointInfo;
		private CRoleMeridians curRoleMeridiansInfo;
		private List<UiChangeCareerSkillPropertyItemPanel> aPropItemPanel;
		private RoleBase roleData;
		/// <summary>
		/// Cached by RefreshRightUi and read by RefreshLeftUi, so RefreshRightUi has to run first
		/// for RefreshLeftUi to see the current value.
		/// </summary>
		private bool isRoleMeridians ;
		private RoletransferData currentData;
		/// <summary>
		/// Sum of acupoint counts over all meridians of the selected transfer entry, computed in
		/// SetTheMeridiansUI; zero makes RefreshProgress return early.
		/// </summary>
		private int totalAcupointsCount;
		/// <summary>
		/// Acupoint count of the last meridian found in the SetTheMeridiansUI loop; RefreshProgress
		/// uses it as the size of every earlier meridian.
		/// </summary>
		private int acupointGroupCount;
		private int m_nCurSelectTransCareerId;     // 当前选中的转职ID
		private RoletransferData m_aCurSelectedData; // 当前选中职业的属性表信息
		/// <summary>
		/// Acupoint property rows built by AddSinglePropertiesInfo and updated in place by
		/// RefreshPropertiesInfoByUpgrade, matched on PropId.
		/// </summary>
		private List<UiFuncTemplatePropertyModelPanel> m_ltPropPanel;

		/// <summary>
		/// Lets a Finish meridian status show the transfer view the first time only; it goes false
		/// after the upgrade view has been shown once and back to true in Release.
		/// </summary>
		private bool isFirstShow = true;

		public override void Init()
		{
			// Every later call goes through this cast reference, so UiLogic has to be a
			// UiChangeCareerMainLogic.
			m_iUiLogic = UiLogic as UiChangeCareerMainLogic;
			ToolsForUI.AddClickEvent(m_uiReturnBtn, CloseWindow);

			// Child meridian panels get the shared logic before Init, because Init may depend on
			// it.
			for (int i =0 ; i < m_ltMeridiansPanels.Count;i++)
			{
				m_ltMeridiansPanels[i].UiLogic = this.UiLogic;
				m_ltMeridiansPanels[i].Init();
			}

			#region 监听事件
			// Each handler added here has a matching removal in Release; adding one without
			// removing it would leave this designer subscribed after the window closes.
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.EventRefreshRoleMeridiansInfo += OnEventRefreshRoleMeridiansInfo;
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.EventTurnToNextStage += TurnToChangeCareerStage;
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.EventPlayTurnToNextStageEffect += PlayLightOneLineEffect;
			m_iUiLogic.MoudlePlay.EventCoinNumChanged += CoinNumChanged;
			#endregion

			m_iUiLogic.EventRefreshCurShowIds += OnRefreshToggles;
			ToolsForUI.AddClickEvent(m_uiClickAcupointBtn, OnClickAcupointBtn);
			ToolsForUI.AddClickEvent(m_uiAddPropBtn, OnClickAddPropBtn);
			ToolsForUI.AddClickEvent(m_uiLeftBtn, OnClickLeftBtn);
			ToolsForUI.AddClickEvent(m_uiRightBtn, OnClickRightBtn);
			ToolsForUI.AddClickEvent(m_uiChangeCareerBtn, TurnJob);
			// Null entries in the serialized list are skipped both here and in Release.
			if (m_ltCareerItems != null)
			{
				for (int i = 0; i < m_ltCareerItems.Count; i++)
				{
					if (m_ltCareerItems[i] != null)
					{
						m_ltCareerItems[i].UiLogic = this.UiLogic;
						m_ltCareerItems[i].Init();
						// 监听转职ID切换
						m_ltCareerItems[i].EventClickToggle = OnClickTransCareerToggle;
					}
				}
			}
			#region 展示逻辑处理

				// Grade-refresh and condition-exchange events from the play module keep the view
				// in step with server-side changes.
				m_iUiLogic.MoudlePlay.RefreshRoleTurnJobGrade +=IsTurnJobFinish;
				m_iUiLogic.MoudlePlay.ExchangeTurnJobInfo +=ExchangeTurnJobInfo;
			

			#endregion

			// The line effect starts hidden and is shown only by PlayLightOneLineEffect.
			CommonDesigner.SetObjectVisable(lightOneLineEffect,false);

			// The selection is chosen before base.Init; GetCurSelectTransCareerId reads
			// LtCurShowIds[0] when the role has no transfer id yet.
			m_nCurSelectTransCareerId = this.GetCurSelectTransCareerId();

			base.Init();
		}
		public override void ShowFinished()
		{
			// RefreshRightUi runs first because it sets isRoleMeridians, which RefreshLeftUi
			// reads.
			this.RefreshRightUi();
			this.RefreshLeftUi();
			this.OnRefreshToggles();
			
			// While meridians are being activated, this call may swap back to the upgrade view
			// that RefreshRightUi chose.
			if (m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians)
			{
				RefreshRoleMeridiansInfo(m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.RoleMeridiansInfo);
			}

			base.ShowFinished ();
		}
		/// <summary>
		/// The coin type and the old and new values are ignored; the label is rebuilt from current
		/// item counts whenever any coin changes.
		/// </summary>
		private void CoinNumChanged(E_CoinType coinType, int lastValue ,int newValue)
		{
			if (curAcupointInfo != null)
			{
				if (m_uiAcupointCurrencyNum != null)
				{
					// consume[0] holds the requirement shown in this label, and the format id
					// depends on whether the owned count covers the cost; for example, owning 30
					// against a cost of 50 selects the second format.
					int curCoin = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind (curAcupointInfo.CurAcupointsData.consume[0].nID,true);
					int costCoin = curAcupointInfo.CurAcupointsData.consume [0].nValue;
					if (curCoin>=costCoin) {
						m_uiAcupointCurrencyNum.text = CTools.GetTextByStrID(90171692,curCoin,costCoin);
					} else {
						m_uiAcupointCurrencyNum.text = CTools.GetTextByStrID(90171693,curCoin,costCoin);
					}
				}
				this.SetAcupointBtnRedPoint();
			}
		}




		/// <summary>
		/// Shows the red point only when both consume entries are covered; for example, 120 of 100
		/// and 5 of 10 leaves it hidden. It needs curAcupointInfo to be set and consume to have at
		/// least two entries.
		/// </summary>
		public  void SetAcupointBtnRedPoint()
		{
			int curCoin = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(curAcupointInfo.CurAcupointsData.consume[1].nID,true);
			int costCoin = curAcupointInfo.CurAcupointsData.consume[1].nValue;
			int curCoin1 = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(curAcupointInfo.CurAcupointsData.consume[0].nID,true);
			int costCoin1 = curAcupointInfo.CurAcupointsData.consume[0].nValue;
			if (curCoin >= costCoin && curCoin1 >=costCoin1)
			{
				CommonDesigner.SetObjectVisable(m_acupointRedPoint,true);
			}else
			{
				CommonDesigner.SetObjectVisable(m_acupointRedPoint,false);
			}

		}
		/// <summary>
		/// Fills the upgrade-view text from the current meridian and acupoint, then recomputes the
		/// totals that RefreshProgress uses. It has to run after curRoleMeridiansInfo and
		/// curAcupointInfo are assigned.
		/// </summary>
		public  void SetTheMeridiansUI()
		{
			if (m_mediansReqLabel!=null)
			{
				m_mediansReqLabel.text = CTools.GetTextByStrID(CurSelectedData.acupunctureDescText);
			}
			if (m_curReqContent != null)
			{
				m_curReqContent.text = CTools.GetTextByStrID(curRoleMeridiansInfo.CurMeridiansData.presentCondition,CTools.GetTextByStrID(curAcupointInfo.CurAcupointsData.acupointName));
			}

			if (m_uiReachReqContentLabel != null)
			{
				m_uiReachReqContentLabel.text = CTools.GetTextByStrID(curRoleMeridiansInfo.CurMeridiansData.reachCondition);
			}

			if (m_uiCurStage != null)
			{
				m_uiCurStage.text = CTools.GetTextByStrID(90171694,CTools.GetTextByStrID(curRoleMeridiansInfo.CurMeridiansData.meridianName),CTools.GetTextByStrID(curAcupointInfo.CurAcupointsData.acupointName));
			}

			if (m_uiGetLabel != null)
			{
				m_uiGetLabel.text = CTools.GetTextByStrID(90171756);
			}

			if(m_uiGetBoxText != null)
			{
				m_uiGetBoxText.text = CTools.GetTextByStrID(90171691);
			}

			ItemBaseData itemData;
			// The cost icon and amount come from consume[1], while the owned-count label below
			// uses consume[0].
			if (m_uiCostCurrencyIcon != null && ItemBaseData.Dict.TryGetValue(curAcupointInfo.CurAcupointsData.consume[1].nID,out itemData))
			{
				SetIcon(m_uiCostCurrencyIcon,itemData.icon);
			}

			if (m_uiAcupointCurrencyNum != null)
			{
				int curCoin = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind (curAcupointInfo.CurAcupointsData.consume[0].nID,true);
				int costCoin = curAcupointInfo.CurAcupointsData.consume [0].nValue;
				if (curCoin>=costCoin) {
					m_uiAcupointCurrencyNum.text = CTools.GetTextByStrID(90171692,curCoin,costCoin);
				} else {
					m_uiAcupointCurrencyNum.text = CTools.GetTextByStrID(90171693,curCoin,costCoin);
				}
			}

			if (m_uiCostCurrencyNum != null)
			{
				m_uiCostCurrencyNum.text = curAcupointInfo.CurAcupointsData.consume[1].nValue.ToString();
			}

			//进度条相关
			totalAcupointsCount = 0;
			MeridiansData data = null;
			if (CurSelectedData != null)
			{
				for (int i = 0; i < CurSelectedData.meridianId.Length; i++)
				{
					if (MeridiansData.Dict.TryGetValue(CurSelectedData.meridianId[i], out data))
					{
						acupointGroupCount = data.acupointId.Length;
						totalAcupointsCount += acupointGroupCount;
					}
				}
			}
		}
		public  void RefreshProgress()
		{
			// Guards the division below and leaves the slider unchanged when there are no
			// acupoints.
			if (totalAcupointsCount  == 0)
			{
				return;
			}
			int completeAcupoints = 0;
			int curMeridiansSort = m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.RoleMeridiansInfo.CurMeridiansData.meridianSort;
			int curPointCount = 0;
			// curPointCount becomes the 1-based position of the last lit acupoint, so an unlit gap
			// before it still counts as done.
			for (int i = 0; i < m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.RoleMeridiansInfo.LtRoleAcupoints.Count; i ++)
			{
				if (m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.RoleMeridiansInfo.LtRoleAcupoints[i].LightUpNum > 0)
				{
					curPointCount = i+1;
				}
			}
			// Assumes every earlier meridian has acupointGroupCount acupoints. For example, sort
			// 2, 8 per group and 3 lit gives 8 + 3 = 11 complete acupoints.
			completeAcupoints = (curMeridiansSort- 1)*acupointGroupCount + curPointCount;
			// Adding 0.5 before the floor rounds to the nearest percent; 11 of 24 gives 45.83 +
			// 0.5, which floors to 46, so the slider is set to 0.46.
			double  temp = (float)completeAcupoints / (float)totalAcupointsCount*100f+0.5;
			int value = (int)System.Math.Floor(temp);
			if (progressSlider != null)
			{
				progressSlider.value = value / 100f;
			}
			if (progressLabel != null)
			{
				progressLabel.text  = CTools.GetTextByStrID(90172826, value);
			}
		}

		private void CloseWindow(GameObject go)
		{
			m_iUiLogic.Close ();
		}
		public override void Release()
		{
			// Clears the selection so the next Init recomputes it from the role's current transfer
			// id.
			m_nCurSelectTransCareerId = 0;
			m_aCurSelectedData = null;

			if (m_ltCareerItems != null)
			{
				for (int i = 0; i < m_ltCareerItems.Count; i++)
				{
					if (m_ltCareerItems[i] != null)
					{
						m_ltCareerItems[i].Release();
					}
				}
			}

			for (int i = 0 ; i < m_ltMeridiansPanels.Count;i++)
			{
				m_ltMeridiansPanels[i].Release();
			}

			curAcupointInfo = null;
			// Resetting isFirstShow lets a Finish status open on the transfer view again the next
			// time the window opens.
			isFirstShow = true;
			#region 移除监听
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.EventRefreshRoleMeridiansInfo -= OnEventRefreshRoleMeridiansInfo;
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.EventTurnToNextStage -= TurnToChangeCareerStage;
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.EventPlayTurnToNextStageEffect -= PlayLightOneLineEffect;
			m_iUiLogic.MoudlePlay.EventCoinNumChanged -= CoinNumChanged;
			#endregion

			m_iUiLogic.EventRefreshCurShowIds -= OnRefreshToggles;
			#region  移除展示逻辑处理
			
					m_iUiLogic.MoudlePlay.RefreshRoleTurnJobGrade -= IsTurnJobFinish;
					m_iUiLogic.MoudlePlay.ExchangeTurnJobInfo -= ExchangeTurnJobInfo;
				

			#endregion
			// Destroys both property row lists so the next open rebuilds them instead of updating
			// stale rows.
			ToolsForUI.ClearPanelList(ref aPropItemPanel,m_iUiLogic);
			ToolsForUI.ClearPanelList(ref m_ltPropPanel,UiLogic);
			totalAcupointsCount = 0;
			acupointGroupCount = 0;
			ReleaseLineEffect();
			base.Release();
		}
		




		#region  经脉属性刷新
		private void OnEventRefreshRoleMeridiansInfo(CRoleMeridians info)
		{
			// Refreshes only when the selected transfer entry matches the role's current grade, so
			// browsing another grade's tab is not overwritten by meridian updates.
			int grade = CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade;
			if (grade == CurSelectedData.transferGarde)
			{
				this.RefreshRoleMeridiansInfo(info);
			}
		}
		/// <summary>
		/// 刷新当前选中穴位信息
		/// </summary>
		/// <param name="info">Info.</param>
		public  void RefreshRoleMeridiansInfo(CRoleMeridians info)
		{
			// Three cases: null info or Complete status shows the transfer view; Finish on the
			// first show also shows the transfer view; any other status shows the upgrade view and
			// refreshes it.
			CommonDesigner.SetObjectVisable(lightOneLineEffect,false);
			if (info == null || info.Status == (int)E_RoleMeridiansStatus.Complete)
			{
				CommonDesigner.SetObjectVisable(m_transferRoot,true);
				CommonDesigner.SetObjectVisable(m_upgradeRoot,false);
			}else if (info.Status == (int)E_RoleMeridiansStatus.Finish && isFirstShow)
			{
				CommonDesigner.SetObjectVisable(m_transferRoot,true);
				CommonDesigner.SetObjectVisable(m_upgradeRoot,false);
			}
			else
			{
				CommonDesigner.SetObjectVisable(m_transferRoot,false);
				CommonDesigner.SetObjectVisable(m_upgradeRoot,true);
				curRoleMeridiansInfo = info;
				bool hasCurAcupoint = false;
				// Picks the first acupoint not yet lit; with lit counts [1, 1, 0, 0] that is index
				// 2. If every acupoint is lit, the last one is used.
				for (int i = 0 ; i < info.LtRoleAcupoints.Count ; i++)
				{
					if (info.LtRoleAcupoints[i].LightUpNum == 0)
					{
						curAcupointInfo = info.LtRoleAcupoints[i];
						hasCurAcupoint = true;
						break;
					}
				}
				if (!hasCurAcupoint)
				{
					curAcupointInfo = info.LtRoleAcupoints[info.LtRoleAcupoints.Count - 1];
				}
				// Must run before SetTheMeridiansUI and the later refreshes, which read
				// curRoleMeridiansInfo and curAcupointInfo as set above.
				this.ResetMeridiansState(info.CurMeridiansData.meridianSort);
				SetTheMeridiansUI();
				SetAcupointBtnRedPoint();
				// Once the upgrade view has shown, later Finish updates stay on it instead of
				// jumping back to the transfer view.
				isFirstShow = false;
				RefreshPropertiesInfoByUpgrade();
				RefreshFightPoint();
				RefreshProgress();
			}
		}

		/// <summary>
		/// 升级的时候刷新行为
		/// </summary>
		public void TurnToChangeCareerStage()
		{
			// After a stage change the role's transfer id has moved, so the selection is
			// recomputed before the refreshes read CurSelectedData.
			m_nCurSelectTransCareerId = this.GetCurSelectTransCareerId();

			 // Forces the transfer view first; RefreshRightUi may then switch back through
			 // IsTurnJobFinish.
			 CommonDesigner.SetObjectVisable(m_transferRoot,true);
			 CommonDesigner.SetObjectVisable(m_upgradeRoot,false);
			 RefreshRightUi();
			 RefreshLeftUi();
			 OnRefreshToggles();
			ReleaseLineEffect();
		}
		/// <summary>
		/// 重置打通动画
		/// </summary>
		/// <param name="index">Index.</param>
		public void ResetMeridiansState(int index)
		{
			// index is the 1-based meridianSort, so sort 3 shows panel 2 and hides the others.
			for (int i = 0; i < m_ltMeridiansPanels.Count; i++)
			{
				if (i == index-1)
				{
					CommonDesigner.SetObjectVisable(m_ltMeridiansPanels[i],true);
					// The panel is initialised again and given the logic before SetUp, so SetUp
					// runs on a fresh panel.
					m_ltMeridiansPanels[i].Init();
					m_ltMeridiansPanels[i].m_iLogic = m_iUiLogic;
					m_ltMeridiansPanels[i].SetUp(curRoleMeridiansInfo);
				}else
				{
					CommonDesigner.SetObjectVisable(m_ltMeridiansPanels[i],false);
					// Only hidden panels that still hold meridian data are released.
					if ( m_ltMeridiansPanels[i].RoleMeridiansInfo != null)
					{
						m_ltMeridiansPanels[i].Release();
					}
				}


			}
		}
		#endregion
		/// <summary>
		/// consume[1] is checked first and opens an exchange or source window when it is short;
		/// consume[0] is checked next and shows a notice; only when both are covered is the
		/// acupuncture request sent.
		/// </summary>
		private void OnClickAcupointBtn (GameObject go)
		{
			int curCoin = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind (curAcupointInfo.CurAcupointsData.consume[1].nID,true);
			int costCoin = curAcupointInfo.CurAcupointsData.consume [1].nValue;
			if (curCoin < costCoin) {
				this.OpenCoinExchangeWindow ();
				return;
			}
			int curCoin1 = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind (curAcupointInfo.CurAcupointsData.consume[0].nID,true);
			int costCoin1 = curAcupointInfo.CurAcupointsData.consume [0].nValue;
			if (curCoin1 < costCoin1) {
				m_iUiLogic.MoudlePlay.ShowNotice (90171761, 0);
				return;
			}
			m_iUiLogic.Acupuncture (curAcupointInfo.AcupointId);
		}

		/// <summary>
		/// 打开货币兑换窗口
		/// </summary>
		public void OpenCoinExchangeWindow()
		{
			// Each check is a separate if on consume[1]'s item id, so the exchange, item tip or
			// guild window is chosen by that id; an id that matches none of them opens nothing.
			if (curAcupointInfo.CurAcupointsData.consume[1].nID == (int)E_ItemIdType.BindCoinItemId && CGameMaster.Instance.MoudlePlay.ItemLogic != null && CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
			{
				CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.BindCoinExchange);
			}
			if (curAcupointInfo.CurAcupointsData.consume[1].nID == (int)E_ItemIdType.ExpItemId &&	 CGameMaster.Instance.MoudlePlay.ItemLogic != null && CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
			{
				CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.GoldItemExchange);
			}
			if (curAcupointInfo.CurAcupointsData.consume[1].nID == (int)E_ItemIdType.GirlsExp && ItemBaseData.Dict.ContainsKey(50000002))
			{
				ItemBaseData tmpItemAData = ItemBaseData.Dict[50000002];
				if (tmpItemAData != null)
				{	
					// The tips logic is created on first use and reused on later clicks.
					if (m_aItemTipsLogic == null)
					{
						m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
					}
					m_aItemTipsLogic.OpenWithItemData(tmpItemAData);
				}
			}
			if (curAcupointInfo.CurAcupointsData.consume[1].nID == (int)E_ItemIdType.ExpColonel)
			{
				CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UIForType_GuildDonate);
			}
		}


		/// <summary>
		/// true shows the upgrade view and refreshes it from the logic's meridian info; false shows
		/// the transfer view and turns off highlight effects on acupoint property rows.
		/// </summary>
		private void IsTurnJobFinish(bool isFinish)
		{
			CommonDesigner.SetObjectVisable(m_upgradeRoot, isFinish);
			CommonDesigner.SetObjectVisable(m_transferRoot, !isFinish);
			if (isFinish) {
				RefreshRoleMeridiansInfo(this.m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.RoleMeridiansInfo);
			}else
			{
				if (m_ltPropPanel != null)
				{
					for (int i = 0; i < m_ltPropPanel.Count; i++)
					{
						UiFuncTemplatePropertyModelPanel tmpPanel = m_ltPropPanel[i];
						if (tmpPanel != null)
						{
							tmpPanel.ShowEffect (false);
						}
					}
				}
			}

		}

		private void CurrTurnJobInfoShow()
		{
			int currGrade = CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade;
			// Effect slots are filled only once the role has a transfer grade above zero.
			if (currGrade > 0 && m_uirTurnJobEffectList != null)
			{
				int[] effectIds = CurSelectedData.GetEffectIDBySex(CGameMaster.Instance.MoudlePlay.RoleInfo.Sex);
				if(effectIds != null && effectIds.Length == m_uirTurnJobEffectList.Count)
				{
					for (int i = 0; i < m_uirTurnJobEffectList.Count; i++) 
					{
						UiEffectLoadPanel tmpPanel = m_uirTurnJobEffectList [i];
						tmpPanel.SetEffectIdAndParent (effectIds[i],m_uirTurnJobEffectList [i].gameObject);
						// For example, with grade 2 and three slots, the first two effects are
						// active and the third is hidden.
						tmpPanel.SetActive (i < CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade);
					}
				}

			}
			if (m_uiCurName != null)
			{
				RoletransferData lastData = null;
				// Current title comes from the previous transfer entry; when there is none, the
				// role's base name is used.
				if (RoletransferData.Dict.TryGetValue(CurSelectedData.lastTransGradeId, out lastData) && lastData != null)
				{
					m_uiCurName.text = CTools.GetTextByStrID(lastData.nameId);
				}else
				{
					m_uiCurName.text = CTools.GetTextByStrID(CGameMaster.Instance.MoudlePlay.RoleInfo.RoleBaseData.name_id);
				}
			}
			if (m_uiNextName != null)
			{
				m_uiNextName.text = CTools.GetTextByStrID(CurSelectedData.nameId);
			}
			//转职后拥有的必杀技和特效描述
			if (m_uiStrengthenSkillLabel != null) 
			{
				// The label text depends on whether the selected entry grants a finishing skill,
				// that is, whether slay_skill_id is nonzero.
				m_uiStrengthenSkillLabel.text = CTools.GetTextByStrID( CurSelectedData.slay_skill_id != 0 ?90172038:90172037);
			}
			if (m_uiSkillStrengthenSprite != null) 
			{
				SkillTemplate tmpSkillTemplateData = null;
				if (SkillTemplate.Dict.TryGetValue(CurSelectedData.skillStrengthen, out tmpSkillTemplateData))
				{
					this.SetIcon(m_uiSkillStrengthenSprite, tmpSkillTemplateData.icon);
				}
			}
			if (m_uiSkillDesc != null)
			{
				m_uiSkillDesc.text = CTools.GetTextByStrID(CurSelectedData.skillStrengthenText);
			}
			if (m_uiDespLabel != null)
			{
				m_uiDespLabel.text = CTools.GetTextByStrID (CurSelectedData.roleRpDescText);
			}
			if (m_uiTurnJobTexture != null)
			{
				this.SetTexture(m_uiTurnJobTexture, CurSelectedData.GetUITextureIDBySex (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex));
			}
			//增加描述是否显示
			if(mAddFeaturesGo != null)
			{
				// Text sections with a zero string id are hidden while their label is still
				// filled.
				CommonDesigner.SetObjectVisable(mAddFeaturesGo, CurSelectedData.roleStrengthen != 0);
				if(mAddFeaturesLabel != null)
				{
					mAddFeaturesLabel.text = CTools.GetTextByStrID(CurSelectedData.roleStrengthen);
				}
			}
			if(m_uiSkillEffectContentRoot != null)
			{
				CommonDesigner.SetObjectVisable(m_uiSkillEffectContentRoot, CurSelectedData.skillEffectDesc != 0);
				if(m_uiSkillEffectContent != null)
				{
					m_uiSkillEffectContent.text = CTools.GetTextByStrID(CurSelectedData.skillEffectDesc);
				}
			}
			// The max-title label replaces the current/next pair only when the role sits exactly
			// at the selected grade and that grade is the highest.
			TheMaxTurnJobLevel(!((currGrade == CurSelectedData.transferGarde) && CurSelectedData.IsTransGradeMax == true));
		}

		private void ExchangeTurnJobInfo()
		{
			RefreshLeftUi();
			// A change in condition status updates both the condition list and the transfer
			// button's red point.
			RefreshRedPoint();
		}

		private void RefreshRedPoint()
		{
			// The red point shows only when every condition value is nonzero; an empty dictionary
			// also shows it.
			bool b = true;
			foreach (var v in m_iUiLogic.MoudlePlay.m_TurnJobInfo.Values)
			{
				if (v == 0)
				{
					b = false;
				}
			}
			CommonDesigner.SetObjectVisable(m_changeCareerRedPoint,b);
		}
		private void ShowRightDownProp()
		{
			// Rows are rebuilt from scratch only when the entry has property additions; otherwise
			// the existing rows stay.
			if (mPropertyTable != null && CurSelectedData.propAddition.Count > 0)
			{
				ToolsForUI.ClearPanelList(ref aPropItemPanel,m_iUiLogic);
				ToolsForUI.AddPanelList<UiChangeCareerSkillPropertyItemPanel>(ref aPropItemPanel,m_iUiLogic,CurSelectedData.propAddition.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/TransferAttributesView_AddAttributesModel.prefab",mPropertyTable.transform,delegate(UiChangeCareerSkillPropertyItemPanel item, int idx) { item.UiLogic = m_iUiLogic;item.Init();
						item.SetData(CurSelectedData.propAddition[idx].nID, CurSelectedData.propAddition[idx].nValue);});

				// The table and scroll view are repositioned after the row count changes, so the
				// layout matches the new content.
				mPropertyTable.Reposition();
			}
			if (m_changeCareerRightTable != null)
			{
				m_changeCareerRightTable.Reposition();
			}
			if (m_uiChangeCareerScrollView != null)
			{
				m_uiChangeCareerScrollView.ResetPosition();
			}
		}

		private void TheMaxTurnJobLevel(bool isShow = false)
		{
			// true shows the current/next title pair; false shows the max-title label with the
			// selected entry's name.
			if (isShow)
			{
				CommonDesigner.SetObjectVisable(m_uiCurrNameGo,true);
				CommonDesigner.SetObjectVisable(m_uiMaxNameLabel,false);
			}else
			{
				CommonDesigner.SetObjectVisable(m_uiCurrNameGo,false);
				CommonDesigner.SetObjectVisable(m_uiMaxNameLabel,true);
				m_uiMaxNameLabel.text = CTools.GetTextByStrID(CurSelectedData.nameId);
			}
		}
		private void TurnJob(GameObject go)
		{
			bool b = true;
			Dictionary<int, int>.ValueCollection reqStatus = m_iUiLogic.MoudlePlay.m_TurnJobInfo.Values;
			// Same all-nonzero rule as RefreshRedPoint; any unfinished condition shows a notice
			// and stops here.
			foreach (var v in reqStatus)
			{
				if (v == 0)
				{
					b = false;
				}
			}
			if (b == false)
			{
				m_iUiLogic.MoudlePlay.ShowNotice(90172036);
				return;
			}

			int strID = CurSelectedData.slay_skill_id != 0 ? 90172017 : 90172016;

			// The request is sent only from the confirm callback, and the prompt text depends on
			// whether a finishing skill is granted.
			m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID (strID),() => {m_iUiLogic.SendTurnJob();});
		}

		public void OnClickAddPropBtn (GameObject go)
		{
			// Does nothing before an acupoint has been picked by RefreshRoleMeridiansInfo.
			if (curAcupointInfo == null)
			{
				return;
			}
			m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.UiAcupointAddPropLogic.Open(curAcupointInfo.AcupointId);
		}

		/// <summary>
		/// 刷新战力值
		/// </summary>
		public  void RefreshFightPoint()
		{
			// The power value from the awarded properties and career type is truncated to an int
			// for display.
			if (m_lbFights != null)
			{
				m_lbFights.text = ((int)CTools.GetGsValueByProperty(m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.GetAllPropertiesAwarded(),CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType)).ToString();
			}
		}


		/// <summary>
		/// 打通经脉的特效
		/// </summary>
		public void PlayLightOneLineEffect(int effectId)
		{
			CommonDesigner.SetObjectVisable(lightOneLineEffect, true);
			if (lightOneLineEffect != null && lightOneLineEffect.GetComponent<UiEffectLoadPanel>() != null)
			{
				UiEffectLoadPanel effectLoadPanel = lightOneLineEffect.GetComponent<UiEffectLoadPanel>();
				effectLoadPanel.SetEffectIdAndParent(effectId);
				// Switching the effect off and then on restarts it, even when it is already
				// showing.
				effectLoadPanel.SetActive(false);
				effectLoadPanel.SetActive(true);

			}
		}
		/// <summary>
		/// 释放特效
		/// </summary>
		public void ReleaseLineEffect()
		{

			// Hides the effect holder and releases its loaded effect; it is called on stage change
			// and in Release.
			CommonDesigner.SetObjectVisable(lightOneLineEffect, false);
			if (lightOneLineEffect != null && lightOneLineEffect.GetComponent<UiEffectLoadPanel>() != null)
			{
				lightOneLineEffect.GetComponent<UiEffectLoadPanel>().Release();
			}
		}
		#region 转职/点穴逻辑处理


		/// <summary>
		/// 当前选择转职数据
		/// </summary>
		public RoletransferData CurSelectedData
		{
			get
			{
				// Reloads from RoletransferData.Dict only when the cached entry's id differs from
				// the selected id. A missing id sets the cache to null, so callers can receive
				// null.
				if (null == m_aCurSelectedData || m_aCurSelectedData.iId != m_nCurSelectTransCareerId)
				{
					RoletransferData.Dict.TryGetValue(m_nCurSelectTransCareerId, out m_aCurSelectedData);	// 如果当前选中的对象数据与状态数据的ID不一样，则更换数据引用
				}

				return m_aCurSelectedData;
			}
		}

		/// <summary>
		/// 刷新所有toggle信息
		/// </summary>
		private void OnRefreshToggles()
		{
			// Toggle items beyond the length of LtCurShowIds keep their previous data.
			if (m_ltCareerItems != null && m_iUiLogic.LtCurShowIds != null)
			{
				for (int i = 0; i < m_ltCareerItems.Count; i++)
				{
					if (m_ltCareerItems[i] != null && m_iUiLogic.LtCurShowIds.Count > i)
					{
						m_ltCareerItems[i].SetData(m_iUiLogic.LtCurShowIds[i]);
						m_ltCareerItems[i].RefreshToggleSelect(m_nCurSelectTransCareerId);
					}
				}
			}
			// The arrows are shown only when the logic reports more ids to the left or right.
			CommonDesigner.SetObjectVisable(m_uiLeftBtn, m_iUiLogic.IsHaveLeftCareerId());
			CommonDesigner.SetObjectVisable(m_uiRightBtn, m_iUiLogic.IsHaveRightCareerId());

		}




		/// <summary>
		/// 刷新左侧点穴条件和转职条件
		/// </summary>
		private void RefreshLeftUi()
		{
			// Nothing is refreshed when the selected id has no table entry.
			if (CurSelectedData == null)
			{
				return;
			}
			int curGrade = CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade;	// 当前拥有转职等级
			Dictionary<int, int> reqStatus = CGameMaster.Instance.MoudlePlay.m_TurnJobInfo;	// 所有的条件完成状态
			int[] reqCond = CurSelectedData.reachCondition;	// 条件ID集合

			// Each kept condition stores its original array index in nValue, and that index is the
			// key into reqStatus; for example, [101, -1, 103] gives (101, 0) and (103, 2).
			List<IdAndIntValue> conds = new List<IdAndIntValue>();
			IdAndIntValue tmpValue = null;
			for (int i = 0; i < reqCond.Length; i++)
			{
				if (reqCond[i] != -1)
				{
					tmpValue = new IdAndIntValue();
					tmpValue.nID = reqCond[i];
					tmpValue.nValue = i;
					conds.Add(tmpValue);
				}
			}
			// 刷新条件描述
			int curContent = 0;
			// Labels are written only when the condition count matches the label count exactly.
			if (m_uiReqLabelOne != null && conds.Count == m_uiReqLabelOne.Count)
			{
				for (int j = 0; j < conds.Count; j++) 
				{
					UILabel tmpLabel = m_uiReqLabelOne [j];
					if (tmpLabel != null)
					{
						int a = conds [j].nID;
						// At or above the selected grade, every condition uses the done format.
						// Exactly one grade below, each condition uses its own status, or all are
						// greyed while meridians are activating. Further below, all use the
						// pending format. curContent keeps the first unfinished condition id, or a
						// fixed placeholder.
						int strId = 0;
						//判定当前已经完成的等级为最高等级直接所有条件改变为已经完成
						if(curGrade >=  CurSelectedData.transferGarde)
						{
							strId = 90171707;
						}
						// 判定当前一转的条件情况
						else if (curGrade == CurSelectedData.transferGarde-1)
						{
							//如果已经开始转职则置灰色
							if(isRoleMeridians)
							{
								strId = 90171708;
								curContent = 90172827;
							}
							else if (reqStatus.ContainsKey(conds[j].nValue))
							{
								//如果条件完成值不为0则表示完成
								if (reqStatus[conds[j].nValue]!=0)
								{
									strId = 90171707;
								}
								//否则为未完成状态
								else
								{
									strId = 90171708;
									if(curContent == 0)
									{
										curContent = a;
									}
								}
							}
						}else
						{
							strId = 90171708;
							if(curContent == 0)
							{
								curContent = 90172827;
							}
						}
						if (strId != 0)
						{
							tmpLabel.text = CTools.GetTextByStrID(strId, CTools.GetTextByStrID(a));
						}else
						{
							tmpLabel.text = CTools.GetTextByStrID(a);
						}
						// The tick icon shows only for the done format.
						CommonDesigner.SetObjectVisable(m_reqIconList[j],strId == 90171707);
					}
				}
			}
			//转职当前内容
			if (m_uiCurReqContentLabel != null)
			{
				m_uiCurReqContentLabel.text = CTools.GetTextByStrID(curContent);
			}
			//显示当前条件达成
			if (m_uiCurReqFinishLabel != null) 
			{
				m_uiCurReqFinishLabel.text = CTools.GetTextByStrID(90172546);
			}
			//转职完成后显示
			CommonDesigner.SetObjectVisable(m_uiCurReqFinishLabel,curGrade >= CurSelectedData.transferGarde);
			//最大等级名称
			if (m_uiMaxNameLabel != null)
			{
				m_uiMaxNameLabel.text = CTools.GetTextByStrID(CurSelectedData.nameId);
			}
			//最大等级判断
			bool isMaxTransJob = ((curGrade == CurSelectedData.transferGarde) && CurSelectedData.IsTransGradeMax == true);
			// The max-title label and the current-name group are shown in opposite states.
			CommonDesigner.SetObjectVisable(m_uiMaxNameLabel,isMaxTransJob);

			CommonDesigner.SetObjectVisable(m_uiCurrNameGo,!isMaxTransJob);

		}
		/// <summary>
		/// 刷新右侧转职图以及战力描述
		/// </summary>
		private void RefreshRightUi ()
		{
			// The activation flag is cached here for RefreshLeftUi, which has to run after this
			// method.
			this.isRoleMeridians = m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians;
			int curGrade = CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade;	// 当前拥有转职等级
			//因为status有可能会没有值所以在退出的时候还需要进行一次判定
			if (curGrade == CurSelectedData.transferGarde-1 && this.isRoleMeridians == false)
			{
				CommonDesigner.SetObjectVisable(m_uiChangeCareerBtn, true);
				RefreshRedPoint();
			}else
			{
				CommonDesigner.SetObjectVisable(m_uiChangeCareerBtn, false);
			}
			// The upgrade view applies only when the role is at the selected grade and is
			// activating meridians.
			if (curGrade == CurSelectedData.transferGarde && this.isRoleMeridians == true)
			{
				IsTurnJobFinish(true);
			}else
			{
				IsTurnJobFinish(false);
			}
			CurrTurnJobInfoShow();
			ShowRightDownProp();
		}

		/// <summary>
		/// 选中某个转职Item
		/// </summary>
		/// <param name="nTransCareerId">N trans career identifier.</param>
		private void OnClickTransCareerToggle(int nTransCareerId)
		{
			// Clicking the already selected entry does nothing.
			if (m_nCurSelectTransCareerId == nTransCareerId)
			{
				return;	// 当前已选中目标返回
			}
			RoletransferData tmpData = null;
			if (RoletransferData.Dict.TryGetValue(nTransCareerId, out tmpData) && tmpData != null)
			{
				// A target may be up to two grades above the current one, or one while activating
				// meridians; for example, grade 1 without activation allows up to grade 3.
				int reqTransGrade = 2;
				if (m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians)
				{
					reqTransGrade = 1;
				}
				if (tmpData.transferGarde > m_iUiLogic.MoudlePlay.RoleInfo.CurrTurnJobGrade+reqTransGrade)
				{
					m_iUiLogic.MoudlePlay.ShowNotice(90172803);
					// Refreshing the toggles puts the visual selection back on the previously
					// selected entry.
					this.OnRefreshToggles();
					return;
				}
				m_nCurSelectTransCareerId = nTransCareerId;
				this.RefreshRightUi();
				this.RefreshLeftUi();
				OnRefreshToggles();
			}
		}

		/// <summary>
		/// 点击向左多选按钮
		/// </summary>
		private void OnClickLeftBtn(GameObject go)
		{
			m_iUiLogic.OnClickLeftBtn();
		}

		/// <summary>
		/// 点击向右多选按钮
		/// </summary>
		private void OnClickRightBtn(GameObject go)
		{
			m_iUiLogic.OnClickRightBtn();
		}

		/// <summary>
		/// 初始化当前选中的转职ID
		/// </summary>
		private int GetCurSelectTransCareerId()
		{
			// The role's own transfer id is the starting point of the selection.
			int nTransCareerId = m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.CurTransCareerId;	// 先读取当前人物的职业ID

			// 如果人物ID不为0，则选中当前转职或下一级可转职业
			if (nTransCareerId != 0)
			{
				// 先检测当前职业的下一个转职ID，是否能转职，如果可以则显示下一级的转职职业，如果不可，则显示当前职业
				RoletransferData tmpData = null;
				RoletransferData.Dict.TryGetValue(nTransCareerId, out tmpData);

				// When the role is not activating meridians and a next grade exists, the next
				// grade is preselected so it can be worked toward.
				if (!m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians
				    && tmpData != null && tmpData.nextTransGradeId != 0)
				{
					nTransCareerId = tmpData.nextTransGradeId;
				}
			}
			// 否则转职ID为0，选中第一个
			else
			{
				// Needs LtCurShowIds to have at least one entry.
				nTransCareerId = m_iUiLogic.LtCurShowIds[0];	// 默认选中第一个
			}
			
			return nTransCareerId;
		}
		#endregion
		/// <summary>
		/// 根据进阶数值来刷新属性
		/// </summary>
		private void RefreshPropertiesInfoByUpgrade()
		{
			if (m_uiAddProTable == null)
			{
				return;
			}
			// Rows are matched by PropId; properties that have no row yet are appended.
			List<TempPropDetail> _List = m_iUiLogic.GetPropDetailsList();
			// 已有的额条目做刷新
			for (int i = 0;i < _List.Count;i++)
			{
				bool _isFind = false;
				if (m_ltPropPanel != null)
				{
					for (int n = 0; n < m_ltPropPanel.Count; n++)
					{
						if (m_ltPropPanel[n].PropId == _List[i].PropId)
						{
							_isFind = true;
							// A higher value triggers the highlight effect and resets AddVal. For
							// example, CurVal 100 and AddVal 5 with new value 120 and change 8
							// gives effect on, AddVal 0 and CurVal 120; the next check then sets
							// AddVal to 8.
							if (_List[i].PropValue > m_ltPropPanel[n].CurVal)
							{
								m_ltPropPanel[n].ShowEffect(true);
								m_ltPropPanel[n].AddVal = 0;
								m_ltPropPanel[n].CurVal = (int)_List[i].PropValue;
							}
							if ((int)_List[i].ChangeValue != m_ltPropPanel[n].AddVal)
							{
								m_ltPropPanel[n].AddVal = (int)_List[i].ChangeValue;
								m_ltPropPanel[n].CurVal = (int)_List[i].PropValue;
							}
							break;
						}
					}
				}
				if (!_isFind)
				{
					AddSinglePropertiesInfo(_List[i]);
				}
			}
			// The table is repositioned after any rows are appended, and the scroll view is reset
			// to the top.
			m_uiAddProTable.Reposition();
			if (m_uiAcupointScrollView != null)
			{
				m_uiAcupointScrollView.ResetPosition();
			}
		}
		/// <summary>
		///增加单条显示属性(点穴专用)
		/// </summary>
		/// <param name="_PropDetail"></param>
		private void AddSinglePropertiesInfo(TempPropDetail _PropDetail, bool bShowEffect = false)
		{
			GameObject _PropPanel = null;
			UiFuncTemplatePropertyModelPanel _Panel = null;
			// Loads one row prefab under the property table; a null result adds nothing.
			_PropPanel = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/TransferAttributesView_ContentListModel.prefab",  m_uiAddProTable.transform);
			if(_PropPanel == null)
			{
				return;
			}
			_Panel = _PropPanel.GetComponent<UiFuncTemplatePropertyModelPanel>();
			// A row without the property panel component is removed again, so it is not left in
			// the table.
			if(_Panel == null)
			{
				UiLogic.RemovePanel(_PropPanel);
				return;
			}
			_Panel.SetUp(_PropDetail);
			// Position and scale are reset so the table layout alone decides where the row goes.
			_Panel.transform.localPosition = Vector3.zero;
			_Panel.transform.localScale = Vector3.one;
			_Panel.ShowEffect(bShowEffect);
			// The list is created lazily on the first row and is cleared in Release.
			if (null == m_ltPropPanel)
			{
				m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
			}
			m_ltPropPanel.Add(_Panel);
		}
	}
}
