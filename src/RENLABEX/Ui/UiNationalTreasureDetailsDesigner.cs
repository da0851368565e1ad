/*
 * Hosts the treasure details window and routes the logic object's events and the play module's
 * treasure-result events to five child panels: list, check, train, inlay and chart. Handlers
 * forward each event only to the panels that use it and that are assigned. Stage changes are
 * applied here, from leave hooks on the outgoing panel through to the after hook on the incoming
 * one. Init must run before ShowFinished, which opens on the list stage and then triggers the
 * guide. Release frees the child panels first, then removes the handlers in reverse order of
 * subscription.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Game;
	using UnityEngine;

	/*******************************************************
	 *  生成文件，请策划不要修改！！！
	 *******************************************************/
	[BomberUiPanelEditor]
	public class UiNationalTreasureDetailsDesigner : NGUIDesignerBase
	{
		/// <summary>
		/// Panel references are set in the inspector; the forwarding methods below skip any child
		/// panel left unassigned.
		/// </summary>
		[SerializeField]
		[HeaderAttribute("关闭按钮")]
		private GameObject m_objClose;
		[SerializeField]
		[Tooltip("货币挂点")]
		private UiCommonCurrencyPanel m_uiCommonCurrencyPanel;
		[SerializeField]
		[HeaderAttribute("帮助按钮")]
		private GameObject m_objHelp;

		/// <summary>
		/// The list panel alone receives guide disposal and selection; it also gets unlock,
		/// level/grade and red-point updates.
		/// </summary>
		[SerializeField]
		[HeaderAttribute("宝藏列表")]
		private UiNationalTreasureListPanel m_iListPanel;

		// 宝藏查看
		[SerializeField]
		[HeaderAttribute("宝藏查看")]
		private UiNationalTreasureCheckPanel m_iCheckPanel;

		[SerializeField]
		[HeaderAttribute("宝藏培养")]
		private UiNationalTreasureTrainPanel m_iTrainPanel;

		[SerializeField]
		[HeaderAttribute("宝藏镶嵌")]
		private UiNationalTreasureInlayPanel m_iInlayPanel;

		// 宝藏星盘
		[SerializeField]
		[HeaderAttribute("宝藏星盘")]
		private UiNationalTreasureChartPanel m_iChartPanel;

		// Logic文件
		private UiNationalTreasureDetailsLogic m_iLogic;
		
		// 初始化
		public override void Init()
		{
			base.Init();

			// UiLogic is cast directly, so a logic of another type throws here rather than leaving
			// m_iLogic null.
			if (null != UiLogic)
			{
				m_iLogic = (UiNationalTreasureDetailsLogic)UiLogic;
				// Logic里的
				m_iLogic.EventChangeUiStage += OnChangeUiStage;
				m_iLogic.EventDisposeGuide += OnDisposeGuide;
				m_iLogic.EventSelectedNationalTreasureItem += OnSelectedNationalTreasureItem;
				m_iLogic.EventCheckedNationalTreasureItem += OnCheckedNationalTreasureItem;
				// Play的
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventUnlockTreasureResult += OnUnlockTreasureResult;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventUpdateTreasureLevelAndGradeResult += OnUpdateTreasureLevelAndGradeResult;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedTreasureRedPoint += OnChangeTreasureRedPoint;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventInlayTreasureResult += OnInlayTreasureResult;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventPutoffTreasureResult += OnPutoffTreasureResult;
			}

			// Child panels are set up only once the cast has succeeded, and each panel's UiLogic
			// is assigned before its own Init runs.
			if (null != m_iLogic)
			{
				if (null != m_iListPanel)
				{
					m_iListPanel.UiLogic = UiLogic;
					m_iListPanel.Init();
				}
				
				if (null != m_iCheckPanel)
				{
					m_iCheckPanel.UiLogic = UiLogic;
					m_iCheckPanel.Init();
				}
				
				if (null != m_iTrainPanel)
				{
					m_iTrainPanel.UiLogic = UiLogic;
					m_iTrainPanel.Init();
				}
				
				if (null != m_iInlayPanel)
				{
					m_iInlayPanel.UiLogic = UiLogic;
					m_iInlayPanel.Init();
				}

				if (null != m_iChartPanel)
				{
					m_iChartPanel.UiLogic = UiLogic;
					m_iChartPanel.Init();
				}
			}

			// Both click handlers use m_iLogic without checking it, so they depend on the cast
			// above having run.
			ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
			ToolsForUI.AddClickEvent(m_objHelp, OnClickHelp);
		}

		// 释放
		public override void Release()
		{
			// Child panels are released while the logic is still attached, before the handlers are
			// removed and the reference is cleared.
			ReleaseAllPanel();
			
			if (null != UiLogic)
			{
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventInlayTreasureResult -= OnInlayTreasureResult;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventPutoffTreasureResult -= OnPutoffTreasureResult;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedTreasureRedPoint -= OnChangeTreasureRedPoint;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventUpdateTreasureLevelAndGradeResult -= OnUpdateTreasureLevelAndGradeResult;
				m_iLogic.MoudlePlay.NationalTreasureLogic.EventUnlockTreasureResult -= OnUnlockTreasureResult;

				m_iLogic.EventCheckedNationalTreasureItem -= OnCheckedNationalTreasureItem;
				m_iLogic.EventSelectedNationalTreasureItem -= OnSelectedNationalTreasureItem;
				m_iLogic.EventDisposeGuide -= OnDisposeGuide;
				m_iLogic.EventChangeUiStage -= OnChangeUiStage;
				m_iLogic = null;
			}
			
			if (null != m_uiCommonCurrencyPanel)
			{
				m_uiCommonCurrencyPanel.Release();
			}

			base.Release();
		}

		public override void ShowFinished()
		{
			// The currency panel is initialised with the logic before Setup receives the
			// currencies the logic says to show.
			base.ShowFinished();

			if (null != m_uiCommonCurrencyPanel)
			{
				// 货币挂点
				m_uiCommonCurrencyPanel.Init(UiLogic);
				m_uiCommonCurrencyPanel.Setup(m_iLogic.ShowCurrency);
			}

			if (null != UiLogic)
			{
				// The window always opens on the list stage; if the logic's stored stage is
				// already List, OnChangeUiStage returns without calling any panel hook.
				m_iLogic.ChangeUiStage(E_NationalTreasureUIStage.NationalTreasureUIStage_List);

				// Runs after the stage is set, so the list panel is active when it receives the
				// guide index through OnDisposeGuide.
				m_iLogic.DisposeGuide();
			}
		}

		// ----------------------------------------------------------
		
		private UiNationalTreasurePanelBase GetPanelByUiStage(E_NationalTreasureUIStage eUiStage)
		{
			// Any stage not listed maps to null, and every caller skips the hooks for a null
			// panel.
			switch (eUiStage)
			{
				case E_NationalTreasureUIStage.NationalTreasureUIStage_List:
					return m_iListPanel;
				case E_NationalTreasureUIStage.NationalTreasureUIStage_Check:
					return m_iCheckPanel;
				case E_NationalTreasureUIStage.NationalTreasureUIStage_Train:
					return m_iTrainPanel;
				case E_NationalTreasureUIStage.NationalTreasureUIStage_Inlay:
					return m_iInlayPanel;
				case E_NationalTreasureUIStage.NationalTreasureUIStage_Chart:
					return m_iChartPanel;
			}

			return null;
		}

		// 改变阶段
		private void OnChangeUiStage(E_NationalTreasureUIStage eUiStage)
		{
			if(null == m_iLogic)
			{
				return;
			}

			// Re-entering the current stage does nothing, so no leave or enter hooks fire twice.
			if (m_iLogic.NationalTreasureUIStage == eUiStage)
			{
				return;
			}

			// The outgoing panel learns the stage it is leaving for; the stored stage is still the
			// old one here.
			UiNationalTreasurePanelBase iUiNationalTreasureLeave = GetPanelByUiStage(m_iLogic.NationalTreasureUIStage);
			if (null != iUiNationalTreasureLeave)
			{
				iUiNationalTreasureLeave.OnChangedUiStageLeave(eUiStage);
			}
			
			if (E_NationalTreasureUIStage.NationalTreasureUIStage_List == eUiStage)
			{
				// 回到列表界面就关闭查看界面
				if (E_NationalTreasureUIStage.NationalTreasureUIStage_Check != m_iLogic.NationalTreasureUIStage)
				{
					UiNationalTreasurePanelBase iUiNationalTreasureCheckClose = GetPanelByUiStage(E_NationalTreasureUIStage.NationalTreasureUIStage_Check);
					if (null != iUiNationalTreasureCheckClose)
					{
						iUiNationalTreasureCheckClose.OnChangedUiStageLeave(eUiStage);
					}
				}
			}

			// Before and Enter run while the logic still holds the old stage; After runs once the
			// new stage is stored.
			UiNationalTreasurePanelBase iUiNationalTreasure= GetPanelByUiStage(eUiStage);
			if (null != iUiNationalTreasure)
			{
				iUiNationalTreasure.OnChangedUiStageBefore(eUiStage);
				iUiNationalTreasure.OnChangedUiStageEnter(eUiStage);
			}

			m_iLogic.NationalTreasureUIStage = eUiStage;

			if (null != iUiNationalTreasure)
			{
				iUiNationalTreasure.OnChangedUiStageAfter(eUiStage);
			}
		}

		// 销毁引导
		private void OnDisposeGuide(int nGuideTreasureIndex)
		{
			// The guide index goes only to the list panel.
			if (null != m_iListPanel)
			{
				m_iListPanel.OnDisposeGuide(nGuideTreasureIndex);
			}
		}

		// 选中指定宝藏栏位
		private void OnSelectedNationalTreasureItem(int nIdx)
		{
			if (null != m_iListPanel)
			{
				m_iListPanel.OnSelectedNationalTreasureItem(nIdx);
			}
		}

		// 查看指定宝藏栏位
		private void OnCheckedNationalTreasureItem(int nIdx)
		{
			// A checked slot index goes to the four detail panels but not to the list panel.
			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.OnCheckedNationalTreasureItem(nIdx);
			}

			if (null != m_iTrainPanel)
			{
				m_iTrainPanel.OnCheckedNationalTreasureItem(nIdx);
			}
			
			if (null != m_iInlayPanel)
			{
				m_iInlayPanel.OnCheckedNationalTreasureItem(nIdx);
			}
			
			if (null != m_iChartPanel)
			{
				m_iChartPanel.OnCheckedNationalTreasureItem(nIdx);
			}
		}
		
		// 解锁宝藏返回
		private void OnUnlockTreasureResult(bool bResult, int nTreasureDataID)
		{
			// An unlock result affects only the list and check panels.
			if (null != m_iListPanel)
			{
				m_iListPanel.OnUnlockTreasureResult(bResult, nTreasureDataID);
			}

			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.OnUnlockTreasureResult(bResult, nTreasureDataID);
			}
		}

		// 强化/升阶宝藏返回
		private void OnUpdateTreasureLevelAndGradeResult(bool bResult, int nTreasureDataID, bool bAdvance)
		{
			// A level or grade result reaches the list, check and train panels; bAdvance is passed
			// through unchanged.
			if (null != m_iListPanel)
			{
				m_iListPanel.OnUpdateTreasureLevelAndGradeResult(bResult, nTreasureDataID, bAdvance);
			}
			
			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.OnUpdateTreasureLevelAndGradeResult(bResult, nTreasureDataID, bAdvance);
			}
			
			if (null != m_iTrainPanel)
			{
				m_iTrainPanel.OnUpdateTreasureLevelAndGradeResult(bResult, nTreasureDataID, bAdvance);
			}
		}
		
		// 镶嵌宝石返回
		private void OnInlayTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex, int nItemID)
		{
			// Inlay and put-off results both go only to the check and inlay panels, with the same
			// slot indices.
			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.OnInlayTreasureResult(bResult, nTreasureDataID, nGroupIndex, nStoneIndex, nItemID);
			}
			
			if (null != m_iInlayPanel)
			{
				m_iInlayPanel.OnInlayTreasureResult(bResult, nTreasureDataID, nGroupIndex, nStoneIndex, nItemID);
			}
		}
		
		// 卸下宝石返回
		private void OnPutoffTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex)
		{
			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.OnPutoffTreasureResult(bResult, nTreasureDataID, nGroupIndex, nStoneIndex);
			}
			
			if (null != m_iInlayPanel)
			{
				m_iInlayPanel.OnPutoffTreasureResult(bResult, nTreasureDataID, nGroupIndex, nStoneIndex);
			}
		}
		
		// 红点刷新
		private void OnChangeTreasureRedPoint()
		{
			// Red-point changes are pushed to all five panels.
			if (null != m_iListPanel)
			{
				m_iListPanel.OnChangeTreasureRedPoint();
			}

			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.OnChangeTreasureRedPoint();
			}

			if (null != m_iTrainPanel)
			{
				m_iTrainPanel.OnChangeTreasureRedPoint();
			}

			if (null != m_iInlayPanel)
			{
				m_iInlayPanel.OnChangeTreasureRedPoint();
			}

			if (null != m_iChartPanel)
			{
				m_iChartPanel.OnChangeTreasureRedPoint();
			}
		}
		
		/// <summary>
		/// Called from Release before the handlers are removed; unassigned panels are skipped.
		/// </summary>
		private void ReleaseAllPanel()
		{
			if (null != m_iListPanel)
			{
				m_iListPanel.Release();
			}
			
			if (null != m_iCheckPanel)
			{
				m_iCheckPanel.Release();
			}
			
			if (null != m_iTrainPanel)
			{
				m_iTrainPanel.Release();
			}
			
			if (null != m_iInlayPanel)
			{
				m_iInlayPanel.Release();
			}

			if (null != m_iChartPanel)
			{
				m_iChartPanel.Release();
			}
		}

		// 帮助
		private void OnClickHelp(GameObject go)
		{
			// The help action is left entirely to the logic.
			m_iLogic.OnBtnHelpClick();
		}		

		// 关闭
		private void OnClickClose(GameObject go)
		{
			// Close first steps back to the list from any other stage; only a second close from
			// the list closes the window. Both calls go through the play module's treasure logic
			// rather than m_iLogic.
			if (m_iLogic.MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.NationalTreasureUIStage != E_NationalTreasureUIStage.NationalTreasureUIStage_List)
			{
				m_iLogic.MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.ChangeUiStage(E_NationalTreasureUIStage.NationalTreasureUIStage_List);
			}
			else
			{
				m_iLogic.MoudlePlay.NationalTreasureLogic.UINationalTreasureLogic.Close();
			}
		}
	}
}
