/*
 * Shows one interest entry from a CInterestInfo and its template data: a lock-state sprite, an
 * icon, a name sprite, a picture, a level sub-panel and a table of function buttons built from the
 * template's button list. Init must run before Setup, because Setup passes the cast
 * UiInterestLogic's MoudlePlay to the level panel and to each button. Setup subscribes to the
 * info's EventInfoUpdate, so every update re-runs Setup with the info it carries. Clicking the
 * panel asks the logic to open the detail view for the stored info's ID. Release releases the
 * button panels and drops the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
	public class UiInterestPanel : NGUIPanelBase
	{
		[Tooltip("标识副职业开放状态的图像")]
		public UISprite m_uiSpriteOpenStatus;
		[Tooltip("副职业icon")]
		public UISprite m_uiSpriteInterestIcon;
		[Tooltip("副职业名称艺术字")]
		public UISprite m_uiSpriteInterestName;
		[Tooltip("副职业大图")]
		public UITexture m_uiTextureInterestPic;
		public UiInterestLevelPanel m_aUiInterestLevelPanel;
		public UITable m_uiTableFunctionBtnTable;

		private UiInterestLogic m_aUiInterestLogic;
		private CInterestInfo m_aCurIterestInfo;
		private List<UiFuncBtnPanel> m_ltFuncBtnGroup;

		public override void Init()
		{
			base.Init();
			// The cast yields null when UiLogic is some other type, and the click and full-level
			// handlers then do nothing.
			m_aUiInterestLogic = UiLogic as UiInterestLogic;
			//点击面板打开副职业界面
			ToolsForUI.AddClickEvent(gameObject, OnClickPanel);
		}

		private void OnClickPanel(GameObject go)
		{
			if (m_aUiInterestLogic != null)
			{
				// Uses the info stored by the last Setup that got past its null checks.
				m_aUiInterestLogic.OpenDetial(m_aCurIterestInfo.nID);
			}
		}

		public override void Release()
		{
			ClearFuncBtnGroup();
			m_aUiInterestLogic = null;
			UiLogic = null;
			if (m_aCurIterestInfo != null)
			{
				// Unhooks the handler so later updates of this info no longer re-run Setup on a
				// released panel.
				m_aCurIterestInfo.EventInfoUpdate -= OnInterestUpdate;
				m_aCurIterestInfo = null;
			}
			base.Release();
		}

		

		public CInterestInfo CurInterestInfo
		{
			get
			{
				return m_aCurIterestInfo;
			}
		}

		public void Setup(CInterestInfo aIterestInfo)
		{
			// A null info or one without template data is ignored, so the panel keeps its previous
			// content and subscription.
			if (aIterestInfo == null||aIterestInfo.TemplateData==null)
			{
				return;
			}
			if (m_aCurIterestInfo != null)
			{
				m_aCurIterestInfo.EventInfoUpdate -= OnInterestUpdate;
			}
			InterestData aTemplateData = aIterestInfo.TemplateData;
			if (m_uiSpriteOpenStatus != null)
			{
				int nIconId=0;
				// A state of 0 selects the locked icon, and any other state selects the unlocked
				// one.
				if (aIterestInfo == null || aIterestInfo.nState == 0)
				{
					nIconId = 91201054;//未解锁图标
				}
				else
				{
					nIconId = 91201053;//解锁图标
				}
				SetIcon(m_uiSpriteOpenStatus,nIconId);
			}
			//设置副职业图片
			if (m_uiSpriteInterestIcon != null)
			{
				SetIcon(m_uiSpriteInterestIcon,aTemplateData.icon);
			}
			//设置名称
			if (m_uiSpriteInterestName != null)
			{
				SetIcon(m_uiSpriteInterestName, aTemplateData.name_icon);
			}
			//副职业立绘
			if (m_uiTextureInterestPic != null && aTemplateData.picture != null)
			{
				SetTexture(m_uiTextureInterestPic, aTemplateData.picture);
			}
			if(m_aUiInterestLevelPanel!=null)
            {
				// OnClickFullLevel is handed over as the callback, so the level panel's full-level
				// action routes back to the logic through this panel.
				m_aUiInterestLevelPanel.Setup(aTemplateData, aIterestInfo,m_aUiInterestLogic.MoudlePlay,OnClickFullLevel);
			}

			if(m_uiTableFunctionBtnTable!=null)
			{
				FunctionBtnInfo[] aryFuncBtnGroup = aTemplateData.GetFuncBtnList();
				if (aryFuncBtnGroup != null&&aryFuncBtnGroup.Length>0)
				{
                    // AddPanelList runs this for each created button panel, with nIndex indexing
                    // aryFuncBtnGroup. The panel shares this panel's UiLogic and is initialised
                    // before Setup. Text and background are looked up by ID, and an ID missing
                    // from its table gives an empty string.
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiFuncBtnPanel> aAvatorGroupSetup = (UiFuncBtnPanel aPanel, int nIndex) =>
                    {
                        if (aPanel != null && aryFuncBtnGroup[nIndex] != null)
                        {
                            aPanel.UiLogic = UiLogic;
                            aPanel.Init();
                            TxtData aTxtData = null;
                            AData<TxtData>.Dict.TryGetValue(aryFuncBtnGroup[nIndex].nBtnTxtID, out aTxtData);
                            SourceData aSourceData = null;
                            AData<SourceData>.Dict.TryGetValue(aryFuncBtnGroup[nIndex].nBtnBackgroundSourceID, out aSourceData);
                            aPanel.Setup(m_aUiInterestLogic.MoudlePlay, aryFuncBtnGroup[nIndex].eToUiType, aryFuncBtnGroup[nIndex].nPara1, aryFuncBtnGroup[nIndex].nPara2, aTxtData != null ? aTxtData.Txt : string.Empty, aSourceData != null ? aSourceData.SourcePath : string.Empty);
                        }
                    };
                    // Creates one panel per entry from the prefab under the table and stores them
                    // in m_ltFuncBtnGroup, which ClearFuncBtnGroup releases.
                    ToolsForUI.AddPanelList(ref m_ltFuncBtnGroup,
											UiLogic,
											aryFuncBtnGroup.Length,
											"Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJobWindow/secondaryjob_downbutton.prefab",
											m_uiTableFunctionBtnTable.transform,
                                            aAvatorGroupSetup);
					if(m_uiTableFunctionBtnTable!=null)
					{
						// Lays the newly added buttons out in the table.
						m_uiTableFunctionBtnTable.Reposition();
					}
				}
			}
			// The info is stored only after the views are filled.
			m_aCurIterestInfo = aIterestInfo;
			if(m_aCurIterestInfo!=null)
			{
				m_aCurIterestInfo.EventInfoUpdate += OnInterestUpdate;
			}
		}

        		
		/// <summary>
		/// The event supplies the updated info, which is re-rendered in full.
		/// </summary>
		private void OnInterestUpdate(CInterestInfo aInterestInfo)
		{
			Setup(aInterestInfo);
		}

		/// <summary>
        /// 点击满级事件处理
        /// </summary>
		private void OnClickFullLevel(CInterestInfo aIterestInfo)
		{
            if (m_aUiInterestLogic != null)
            {
				// Forwards the info reported by the level panel.
				m_aUiInterestLogic.OpenAdvLogic(aIterestInfo);
            }		
		}

		private void ClearFuncBtnGroup()
		{
			// ClearPanelList calls OnReleasePanel for each stored button panel.
			ToolsForUI.ClearPanelList(ref m_ltFuncBtnGroup, UiLogic,OnReleasePanel);
		}

		private void OnReleasePanel(UiFuncBtnPanel aPanel, int nIndex)
		{
			if (aPanel != null)
			{
				aPanel.Release();
			}
		}

		
	}
}
