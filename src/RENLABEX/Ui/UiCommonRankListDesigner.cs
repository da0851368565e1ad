/*
 * Drives a ranking window: a left column of first-level category tabs built from three parallel
 * tables, a right scrolling list of ranked entries, a row describing the viewer or the viewer's
 * union, and either three top-entry panels or a single first-place 3D model. Init builds the tabs,
 * opens the tab that holds the logic's current rank, and wires the buttons and the list's cell
 * callback. The logic object calls SetData through EventSetData when rank data arrives. SetData
 * sets the column headers and the self row, then rebuilds the list cells, the top panels and the
 * model. Release destroys the model and unhooks that callback.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiCommonRankListDesigner : NGUIDesignerBase 
	{
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("左边页签ScrollView")]
		private UIScrollView m_uiClassifyListView;

        /// <summary>
        /// Not serialized. ResetPosition looks it up once on the left ScrollView's GameObject and
        /// caches it. It stays null if that object has no SpringPanel, and then the scroll-to-tab
        /// step is skipped.
        /// </summary>
        SpringPanel m_uiSpringPanel;
        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("左边页签ScrollView挂点")]
		private UITable m_uiClassifyListTable;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("右边排行ScrollView")]
		private UIScrollView m_uiRankListView;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("右边排行ScrollView挂点")]
		private RENLABEXListControl m_uiRankListViewTable;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("名字")]
		private UILabel m_uiName;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("等级")]
		private UILabel m_uiLevel;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("mvp")]
		public UILabel m_uiMvptimes;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("我的箭头")]
		private UISprite m_uiMyJianTou;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("我的排名")]
		private UILabel m_uiMyrank;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("我的名字")]
		private UILabel m_uiMyName;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("我的阵营图标")]
		private UISprite m_uiMyCampIcon;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("我的等级")]
		private UILabel m_uiMyinfo;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("南派按钮")]
		private UIToggle m_uiSouthButton;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("北派按钮")]
		private UIToggle m_uiNorthButton;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("前三挂点")]
		private UITable m_uiTopThreeTable;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("空列表提示")]
		private UnityEngine.GameObject m_uiEmptyListTips;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("奖励说明按钮")]
		private UnityEngine.GameObject m_uiRewardButton;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("右下角刷新提示")]
		private UILabel m_uiRefresh;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("标题文本")]
		private UILabel m_uiTitleTxt;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一的部分挂点")]
		private UnityEngine.GameObject m_uiFirstRoot;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一的模型")]
		private UnityEngine.Transform m_uiFirstModelTrans;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一的名字")]
		private UILabel m_uiFirstNameLabel;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一的数值文本")]
		private UILabel m_uiFirstValue;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一的点击事件")]
		private UnityEngine.GameObject m_uiFirstClickObj;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一的旋转")]
		private CompUITouchSpinNew m_uiFirstSpin;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("第一没有时候的挂点")]
		private UnityEngine.GameObject m_uiFirstEmptyObj;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("南北派标签总挂点")]
		private UnityEngine.GameObject m_uiNSHangingPoint;

        [UnityEngine.SerializeField][UnityEngine.TooltipAttribute("工会标签总挂点")]
		private UnityEngine.GameObject m_uiUnionHangingPoint;

		/// <summary>
		/// The single first-place model shown for RT_TopModel. This designer owns it: SetData
		/// destroys it before loading a new one, and Release destroys it too.
		/// </summary>
		CSpriteModel spriteModel;

		/// <summary>
		/// arrName, arrTipsName and arrTipsRank are parallel by index. arrName.Count (six) sets how
		/// many first-level tabs are created, and tab i gets arrName[i] as its title,
		/// arrTipsName[i] as its sub-entry texts and arrTipsRank[i] as the ranks those sub-entries
		/// select.
		/// </summary>
		List<int> arrName = new List<int> { 90095065, 90095064, 90095066, 90095067, 90095068, 90099636 };
		/// <summary>
		/// Each row here has the same length as the matching row of arrTipsRank (5, 4, 5, 3, 4, 1),
		/// so sub-entry j's text id lines up with rank j. SetData also reuses these ids as the
		/// third column header.
		/// </summary>
		List<List<int>> arrTipsName = new List<List<int>> {
			new List<int> { 90095049, 90095050, 90095052, 90095053, 90099223 },
			new List<int> { 90095045, 90095046, 90095047, 90161534 },
			new List<int> { 90095054, 90095947, 90095948, 90161004, 90171055 },
			new List<int> { 90095059, 90095061, 90095062 },
			new List<int> { 90095063, 90100353, 90171467, 90175296 },
			new List<int> { 90099637 },
		};
		/// <summary>
		/// Text id passed to the explanation window together with rankRewardData when the reward
		/// button is pressed.
		/// </summary>
		public int m_nRankingInstructions=90095026;
		List<List<E_Rank>> arrTipsRank = new List<List<E_Rank>> {
			new List<E_Rank> { E_Rank.RT_Boss, E_Rank.RT_MonthBoss, E_Rank.RT_MyUnion2, E_Rank.RT_Skill, E_Rank.RT_FormUnion },
			new List<E_Rank> { E_Rank.RANK_101_LEVEL, E_Rank.RT_Equip, E_Rank.RT_MyUnion, E_Rank.RT_TopModel },
			new List<E_Rank> { E_Rank.RT_SignTheDayCount, E_Rank.RT_OverallGradeSouth, E_Rank.RT_SatisfactionRateSouth, E_Rank.RT_FashionSkin, E_Rank.RT_GraduateSouth },
			new List<E_Rank> { E_Rank.RANK_201_ALL_POWER, E_Rank.RT_RoadSouth, E_Rank.RT_TheDivineTree },
			new List<E_Rank> { E_Rank.RT_VIP, E_Rank.RT_Samsara, E_Rank.RT_Trans, E_Rank.RT_EvilProtect },
			new List<E_Rank> { E_Rank.RT_Radio },
		};

		/// <summary>
		/// Set in Init from UiLogic. Every other method here reads it, so they all assume Init has
		/// already run.
		/// </summary>
		UiCommonRankListLogic m_Logic;

		       //整个列表的数据类
		private List<CommonRankListData> m_aCommonRankListData;

		/// <summary>
		/// Passed by ref to every first-level tab's SetData, so all tabs share this one list of
		/// second-level panels.
		/// </summary>
		List<UiRankBookMarkOnePanel> m_arrRankBookMarkOnePanel = new List<UiRankBookMarkOnePanel>();
		List<UiRankBookMarkTwoPanel> m_arrRankBookMarkTwoPanel = new List<UiRankBookMarkTwoPanel> ();
		/// <summary>
		/// Tracks the list cells currently bound to data. OnSetupCell adds a cell at most once and
		/// OnReleasePanel removes it.
		/// </summary>
		List<UiRankListPlayerModelPanel> m_arrRankListPlayerModelPanel = new List<UiRankListPlayerModelPanel> ();
		/// <summary>
		/// Rebuilt on every SetData call: the old panels are handed back to the logic and the list
		/// is cleared before three new panels are added.
		/// </summary>
		List<UiRankListTopThreeModelPanel> m_arrRankListTopThreeModelPanel = new List<UiRankListTopThreeModelPanel> ();

		/// <summary>
		/// Cached third-column header text from the last SetTipsTxt call whose id was found. Every
		/// top-three panel receives it.
		/// </summary>
		string mvpStr=string.Empty;
		public override void Init ()
		{

			// The cast comes first because every handler below reads m_Logic. Assigning
			// EventSetData lets the logic push new rank data into SetData.
			m_Logic = (UiCommonRankListLogic)UiLogic;
			m_Logic.EventSetData = SetData;

			if (m_uiClassifyListTable != null) {
				
				// Creates one first-level tab per arrName entry. ToolsForUI calls
				// RankBookMarkOnePanelCall with each tab's index to fill that tab.
				ToolsForUI.AddPanelList<UiRankBookMarkOnePanel> (ref m_arrRankBookMarkOnePanel, m_Logic, arrName.Count,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_ClassifyList1.prefab",
					m_uiClassifyListTable.transform, RankBookMarkOnePanelCall);

				// Finds the group and position in arrTipsRank of the rank the logic already holds,
				// so the window opens on that tab and sub-entry.
				int nIndexOne = -1;
				int nIndexTwo = -1;
				for (int i = 0; i < arrTipsRank.Count; i++)
				{
					for (int j = 0; j < arrTipsRank[i].Count; j++)
					{
						if (arrTipsRank[i][j] == m_Logic.rank)
						{
							nIndexOne = i;
							nIndexTwo = j;
							break;
						}
						if (nIndexOne != -1)
							break;
					}

				}

				// A rank that is in no group, such as RT_Road or any rank handled only by
				// SetData's switch, opens the first tab on its first sub-entry.
				if (nIndexOne == -1)
				{
					nIndexOne = 0;
					nIndexTwo = 0;
				}


				// The sub-entry index is set before BoxToggle, which is called with no GameObject,
				// so the tab opens on that entry. ResetPosition then lays out the table and
				// scrolls the chosen tab into view.
				m_arrRankBookMarkOnePanel [nIndexOne].nSelectIndex = nIndexTwo;
				m_arrRankBookMarkOnePanel [nIndexOne].BoxToggle (null);
				ResetPosition (m_arrRankBookMarkOnePanel [nIndexOne].gameObject);


				if (m_uiClassifyListView != null) {
					m_uiClassifyListView.ResetPosition ();
				}
			}

			if (m_uiRankListViewTable!=null) {
				// The list control calls OnSetupCell for each row it shows. The callback is
				// registered only when the control exists, and OnSetupCell relies on that when it
				// parents new cells under the control.
				m_uiRankListViewTable.EventSetupObj = OnSetupCell;
			}
			if (m_uiSouthButton != null) {
				UIEventListener.Get (m_uiSouthButton.gameObject).onClick = SouthButton;
			}
			if (m_uiNorthButton != null) {
				UIEventListener.Get (m_uiNorthButton.gameObject).onClick = NorthButton;
			}
			if (m_uiRewardButton != null) {
				UIEventListener.Get (m_uiRewardButton.gameObject).onClick = RewardButton;
			}

			// base.Init runs last, after the tabs, the selection and the handlers are in place.
			base.Init ();
		}

		//配置刷新时间，请看配置表
		public void SetRefresh()
		{
			// Picks the refresh hint for the current rank: RT_Samsara and RT_Trans share one text
			// and RT_Radio has its own. For other ranks, rankRewardData decides. With no reward
			// data, or with an nProvide other than 1 or 7, the label keeps its previous text.
			if (m_uiRefresh != null) {
				if (m_Logic.rank == E_Rank.RT_Samsara) {
					m_uiRefresh.text = CTools.GetTextByStrID (90100352);
				} else if (m_Logic.rank == E_Rank.RT_Trans) {
					m_uiRefresh.text = CTools.GetTextByStrID (90100352);
				} else if (m_Logic.rank == E_Rank.RT_Radio) {
					m_uiRefresh.text = CTools.GetTextByStrID (90161147);
				} else if (m_Logic.rankRewardData != null) {
					// Both conditions must hold, so an nRefresh of 0 with text 90097402 missing
					// falls through to the template branch below.
					if (m_Logic.rankRewardData.nRefresh == 0 && AData<TxtData>.Dict.ContainsKey (90097402)) {
						string strText = AData<TxtData>.Dict [90097402].Txt;
						m_uiRefresh.text = strText;
					}
					else
					{
						if (AData<TxtData>.Dict.ContainsKey (90094961)) {
							string strText = AData<TxtData>.Dict [90094961].Txt;
							// The template's {0} gets the refresh count and {1} gets a text chosen
							// by nProvide. For nRefresh 3 and nProvide 7, {0} becomes "3" and {1}
							// becomes the text of 90094967.
							strText = strText.Replace ("{0}", m_Logic.rankRewardData.nRefresh.ToString ());

							if (m_Logic.rankRewardData.nProvide == 1) {
								if (AData<TxtData>.Dict.ContainsKey (90094968)) {
									m_uiRefresh.text = strText.Replace ("{1}", AData<TxtData>.Dict [90094968].Txt);
								}
							}
							if (m_Logic.rankRewardData.nProvide == 7) {
								if (AData<TxtData>.Dict.ContainsKey (90094967)) {
									m_uiRefresh.text = strText.Replace ("{1}", AData<TxtData>.Dict [90094967].Txt);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 点击问号好
		/// </summary>
		/// <param name="go"></param>
		void RewardButton(GameObject go)
		{
			// RT_Samsara and RT_Radio show a notice instead of the explanation window and never
			// need rankRewardData. RT_Samsara falls back to another text id when 90100369 is
			// missing.
			if (m_Logic.rank == E_Rank.RT_Samsara) {
				if(AData<TxtData>.Dict.ContainsKey(90100369))
					m_Logic.MoudlePlay.ShowNotice(AData<TxtData>.Dict[90100369].Txt);
				else
					m_Logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID (90190103));
				return;
			}else if(m_Logic.rank == E_Rank.RT_Radio){
				m_Logic.MoudlePlay.ShowNotice(90161146);
				return;
			}

			// Other ranks open the explanation window only when the logic holds reward data for
			// them.
			if(m_Logic.rankRewardData == null)
				return ;
			m_Logic.MoudlePlay.RankExplainWindowLogic.SetData (m_Logic.rankRewardData,m_nRankingInstructions);
		}

		/// <summary>
		/// 北派
		/// </summary>
		/// <param name="go"></param>
		void NorthButton(GameObject go)
		{
			// Both camp buttons and SetCampAndSendToRequestRankList make the same request with no
			// argument, and the clicked GameObject is not passed on.
			m_Logic.SendToRequestRankList ();
		}

		/// <summary>
		/// 南派
		/// </summary>
		/// <param name="go"></param>
		void SouthButton(GameObject go)
		{
            m_Logic.SendToRequestRankList();
        }

		public void SetCampAndSendToRequestRankList()
		{
			m_Logic.SendToRequestRankList ();
		}

		public override void ShowFinished ()
		{

			base.ShowFinished ();
			// Both camp toggles are cleared after base.ShowFinished, each time the window finishes
			// showing.
			if (m_uiSouthButton != null) {
				m_uiSouthButton.Set (false);
			}

			if (m_uiNorthButton != null) {
				m_uiNorthButton.Set (false);
			}
		}


		public void RestPositionTwo()
		{
			// Lays out the tab table again and snaps the left ScrollView back to its start.
			// ResetPosition uses this when the selected tab sits near the top.
			if (m_uiClassifyListTable != null) {
				m_uiClassifyListTable.Reposition ();
			}

			if (m_uiClassifyListView != null) {
				m_uiClassifyListView.ResetPosition ();
			}
		}

		void  ResetPosition(GameObject go)
		{
			if (m_uiClassifyListTable != null) {
				m_uiClassifyListTable.Reposition ();
			}

			// Tabs above a local y of -440 just reset the view. For lower tabs the SpringPanel
			// target becomes -y + 233 (248 - 15). For a tab at y -500 that is 733, and the spring
			// starts only when that target is below the view's current y.
			if (go.transform.localPosition.y > -440) {
				RestPositionTwo ();
			} else if (m_uiClassifyListView != null) {
				if(m_uiSpringPanel==null)
				{
					m_uiSpringPanel = m_uiClassifyListView.gameObject.GetComponent<SpringPanel>();
				}

				if(m_uiSpringPanel!=null)
				{
					if(-go.transform.localPosition.y+248-15<m_uiClassifyListView.transform.localPosition.y)
					{
						m_uiSpringPanel.target = new Vector3(0,-go.transform.localPosition.y+248-15,0);
						m_uiSpringPanel.enabled = true;
					}
				}
			}

			// When the tab for go is now selected, every other first-level tab is deselected so
			// only one stays open. A go that is not a first-level tab skips this step.
			var selectedPanel = m_arrRankBookMarkOnePanel.Find(delegate( UiRankBookMarkOnePanel p ){
				return p.gameObject == go ;});

			if (selectedPanel != null) {
				if (selectedPanel.SelectFlag) {
					for (int i = 0; i < m_arrRankBookMarkOnePanel.Count; i++) {
						if (m_arrRankBookMarkOnePanel [i].gameObject != go) {
							m_arrRankBookMarkOnePanel [i].SelectFlag = false;
						}
					}
				}
			}


		}

		private float GetVerticalBar(float Y)
		{
			// Turns a y offset into a fraction of the tab table's current height. A height of zero
			// gives an infinite or NaN float rather than an exception.
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiClassifyListTable.transform);
			float bar = Y / bounds.size.y;

			return bar;
		}

		/// <summary>
		/// 一级标签call
		/// </summary>
		/// <param name="aPanel">APanel.</param>
		/// <param name="nIndex">N index.</param>
		void RankBookMarkOnePanelCall(UiRankBookMarkOnePanel aPanel ,int nIndex)
		{
			// A tab whose title id is missing from the text table gets no data. ResetPosition is
			// handed to the tab as its callback.
			if (AData<TxtData>.Dict.ContainsKey (arrName [nIndex])) {
				
				aPanel.SetData (AData<TxtData>.Dict [arrName [nIndex]].Txt, arrTipsName [nIndex],arrTipsRank [nIndex],ref m_arrRankBookMarkTwoPanel,ResetPosition,this);
			}
		}

		void SetTipsTxt(int mvp,int name=90095069, int level=90095045)
		{
			// Each label is written only when its id exists. The mvp id names the third column;
			// name and level default to the usual first two headers. For RANK_101_LEVEL, SetData
			// passes arrTipsName[1][0], which is 90095045, the same id as the level default.
			if (m_uiName != null && AData<TxtData>.Dict.ContainsKey(name))
				m_uiName.text = AData<TxtData>.Dict[name].Txt;
			if (m_uiLevel != null && AData<TxtData>.Dict.ContainsKey(level))
				m_uiLevel.text = AData<TxtData>.Dict[level].Txt;
			if (m_uiMvptimes != null && AData<TxtData>.Dict.ContainsKey(mvp))
				m_uiMvptimes.text = AData<TxtData>.Dict[mvp].Txt;

			// The self row is refreshed only when the mvp id exists, so a missing id leaves the
			// previous self row on screen.
			if (AData<TxtData>.Dict.ContainsKey (mvp)) {
				mvpStr = AData<TxtData>.Dict [mvp].Txt;
				SetSelfData (AData<TxtData>.Dict [mvp].Txt);
                    
			}
		}

		//自己的信息
		void SetSelfData(string mvp )
		{
          
			//判断是否是工会排行榜
			if ((m_Logic.rank > E_Rank.RT_BasicUnion && m_Logic.rank < E_Rank.RT_EndUnion) || m_Logic.rank == E_Rank.RT_Radio) {
                    //自己的工会信息
                if (m_Logic.m_nUnionName == string.Empty) {
                    // Union ranks are those strictly between RT_BasicUnion and RT_EndUnion, plus
                    // RT_Radio. A viewer with no union name gets the placeholder row instead.
                    SetNull ();
                    return;
                }
						
                    //设置排名
                if (m_uiMyrank != null) {
                    // m_nIsInRank chooses between the numeric self rank and a fixed not-ranked
                    // text. If that text id is missing, the label keeps its old value.
                    if (m_Logic.m_nIsInRank) {
                        m_uiMyrank.text = m_Logic.m_nSelfRank.ToString ();
                    } else {
                        if (AData<TxtData>.Dict.ContainsKey (90095071))
                            m_uiMyrank.text = AData<TxtData>.Dict [90095071].Txt;
                    }
                }
						
                //设置等级信息
                if (m_uiMyinfo != null) {
                    // Union rows show the raw number and use the union name in place of the player
                    // name. The camp icon is hidden.
                    m_uiMyinfo.text = m_Logic.m_nSelfRankNember.ToString ();
                }
						
                //设置工会名称
						
                if (m_uiMyName != null) {
                    m_uiMyName.text = m_Logic.m_nUnionName;
                }
                if (m_uiMyCampIcon != null) {
                    m_uiMyCampIcon.gameObject.SetActive (false);
                }
				 

			} else {
                //自己的信息
                if (m_uiMyName != null) {
                    // Player ranks show the viewer's name, the arrow, and an honor icon built from
                    // the viewer's honor level and role id.
                    m_uiMyName.text = m_Logic.MoudlePlay.World.Self.Name;
                }
						
                if (m_uiMyJianTou != null) {
                    m_uiMyJianTou.gameObject.SetActive (true);;
                }
                    
							
                if (m_uiMyCampIcon != null) {
                    var spriteBase = m_Logic.MoudlePlay.World.Self;
                    if (spriteBase != null) {
                        CommonDesigner.SetObjectVisable (m_uiMyCampIcon.gameObject, true);
                        SetHonorIconByID (m_uiMyCampIcon, spriteBase.HonorLevel, spriteBase.DataRoleBase.iId);

                    }
                }
						
                //设置排名
                if (m_uiMyrank != null) {
                    if (m_Logic.m_nIsInRank) {
                        m_uiMyrank.text = m_Logic.m_nSelfRank.ToString ();
                    } else {
                        if (AData<TxtData>.Dict.ContainsKey (90095071))
                            m_uiMyrank.text = AData<TxtData>.Dict [90095071].Txt;
                    }
                }

                //设置等级信息
                if (m_uiMyinfo != null) {
                    if (m_Logic.rank == E_Rank.RANK_101_LEVEL) {

                        // For the level rank, a positive m_nRankPara2 uses one text, zero passes the
                        // literal "60" to the other text, and a negative value passes the viewer's
                        // own number instead.
                        if (m_Logic.m_nRankPara2 > 0) {
                            m_uiMyinfo.text = CTools.GetTextByStrID (90098105, m_Logic.m_nRankPara2.ToString ());
                        } else if (m_Logic.m_nRankPara2 == 0) {
                            m_uiMyinfo.text = CTools.GetTextByStrID (90098421, "60");
                        } else {
                            m_uiMyinfo.text = CTools.GetTextByStrID (90098421, m_Logic.m_nSelfRankNember.ToString ());
                        }
                    } else if (m_Logic.rank == E_Rank.RT_Samsara) {
                        // RT_Samsara and RT_Trans turn a stored level id into a 1-based count from
                        // the table's start id. An id equal to the start shows "1", start + 2
                        // shows "3", and anything below the start shows "0".
                        m_uiMyinfo.text = m_Logic.m_nSelfRankNember >= RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID ? (m_Logic.m_nSelfRankNember - RENLABEX.Data.SamsaraLevelData.nSamsaraLevelStartID + 1).ToString () : "0";
                    } else if (m_Logic.rank == E_Rank.RT_Trans) {
                        m_uiMyinfo.text = m_Logic.m_nSelfRankNember >= RENLABEX.Data.TransmigrationLevelData.nTransmigrationLevelStartID ? (m_Logic.m_nSelfRankNember - RENLABEX.Data.TransmigrationLevelData.nTransmigrationLevelStartID + 1).ToString () : "0";
                    } else {
                        // All other player ranks show the number unchanged.
                        m_uiMyinfo.text = m_Logic.m_nSelfRankNember.ToString ();
                    }
						
                }
			}



		}

        /// <summary>
        /// 默认是空的信息
        /// </summary>
		void SetNull()
		{
			// Hides the arrow and the icon and writes "---" into rank, name and info. This is used
			// when a union ranking has no union for the viewer.
			if (m_uiMyJianTou != null) {
				m_uiMyJianTou.gameObject.SetActive (false);
			}

			if (m_uiMyCampIcon != null) {
				m_uiMyCampIcon.gameObject.SetActive (false);
			}


			if (m_uiMyrank != null) {
				m_uiMyrank.text = "---";
			}

			if (m_uiMyName != null) {
				m_uiMyName.text = "---";
			}

			if (m_uiMyinfo != null) {
				m_uiMyinfo.text = "---";
			}

            
		}

        /// <summary>
        /// 关键设置按钮
        /// </summary>
        public void SetData()
        {
            // Gets the entries for the logic's current camp. A null result returns before anything
            // changes, while an empty list still clears and rebuilds everything below.
            m_aCommonRankListData = m_Logic.GetRankListDataByCamp ();

			//整个列表信息
            if (m_aCommonRankListData == null)
                return;
            // Chooses the column headers for each rank. Several ranks share one header id, such as
            // RT_SkillUnion with RT_MyUnion2, and the South variants with their base ranks. The
            // grouped cases at the end fall through to default, which leaves the headers and the
            // self row as they were.
            switch (m_Logic.rank) {
			case E_Rank.RANK_101_LEVEL:
				SetTipsTxt (arrTipsName [1] [0]);
                    break;
			case E_Rank.RT_Equip:
				SetTipsTxt (arrTipsName [1] [1]);
                    break;
			case E_Rank.RT_MyUnion:
				SetTipsTxt (arrTipsName [1] [2]);
                    break;
			case E_Rank.RT_TopModel:
				SetTipsTxt (arrTipsName [1] [3]);
                    break;
            case E_Rank.RT_Boss:
				SetTipsTxt (arrTipsName [0] [0]);
                    break;
            case E_Rank.RT_MonthBoss:
				SetTipsTxt (arrTipsName [0] [1]);
                    break;
            case E_Rank.RT_SkillUnion:
				SetTipsTxt (arrTipsName [0] [2]);
                    break;
			case E_Rank.RT_MyUnion2:
				SetTipsTxt (arrTipsName [0] [2]);
                    break;
			case E_Rank.RT_Skill:
				SetTipsTxt (arrTipsName [0] [3]);
                    break;
			case E_Rank.RT_FormUnion:
				SetTipsTxt (arrTipsName [0] [4]);
                    break;
            case E_Rank.RT_SignTheDayCount:
				// This group of ranks also replaces the default name header with 90095070.
				SetTipsTxt (arrTipsName [2] [0], 90095070);
                    break;
            case E_Rank.RT_OverallGrade:
				SetTipsTxt (arrTipsName [2] [1], 90095070);
                    break;
            case E_Rank.RT_SatisfactionRate:
				SetTipsTxt (arrTipsName [2] [2], 90095070);
                    break;
            case E_Rank.RT_OverallGradeSouth:
				SetTipsTxt (arrTipsName [2] [1], 90095070);
                    break;
            case E_Rank.RT_Graduate:
				SetTipsTxt (arrTipsName [2] [4], 90095070);
                    break;
            case E_Rank.RT_SatisfactionRateSouth:
				SetTipsTxt (arrTipsName [2] [2], 90095070);
                    break;
            case E_Rank.RT_FashionSkin:
				SetTipsTxt (arrTipsName [2] [3], 90095070);
                    break;
            case E_Rank.RT_FashionSkinSouth:
				// Shares the column text of RT_FashionSkin.
				SetTipsTxt (arrTipsName [2] [3], 90095070);
                    break;
            case E_Rank.RT_GraduateSouth:
				SetTipsTxt (arrTipsName [2] [4], 90095070);
                    break;
            case E_Rank.RANK_201_ALL_POWER:
				SetTipsTxt (arrTipsName [3] [0]);
                    break;
            case E_Rank.RT_Road:
				SetTipsTxt (arrTipsName [3] [1]);
                    break;
            case E_Rank.RT_RoadSouth:
				SetTipsTxt (arrTipsName [3] [1]);
                    break;
			case E_Rank.RT_TheDivineTree:
				SetTipsTxt (arrTipsName [3] [2]);
                    break;
			case E_Rank.RT_VIP:
				SetTipsTxt (arrTipsName [4] [0]);
                    break;
            case E_Rank.RT_Samsara:
				SetTipsTxt (arrTipsName [4] [1]);
                    break;
            case E_Rank.RT_Trans:
				SetTipsTxt (arrTipsName [4] [2]);
                    break;
            case E_Rank.RT_EvilProtect:
				SetTipsTxt (arrTipsName [4] [3]);
                    break;
            case E_Rank.RT_Radio:
				// RT_Radio uses 90099636 as its name header, the same id as its tab title in
				// arrName.
				SetTipsTxt (arrTipsName [5] [0], 90099636);
                    break;
				case E_Rank.RT_NeighborDamage:
				case E_Rank.RT_FriendDamage:
				case E_Rank.RT_BattleDamage:
				case E_Rank.RT_YesterdayBoss:
				case E_Rank.RT_SupportYesterdayBoss:
				case E_Rank.RT_DestroyManorDamage:
				case E_Rank.RT_SupportDestroyManorDamage:
				case E_Rank.RT_OutDamage:
				case E_Rank.RT_StorageDamage:
				case E_Rank.RT_InnerDefence:
				case E_Rank.RT_UnionBossDamage:
				case E_Rank.RT_RoomComplete:
            default:
                break;
            }
                

            //设置列表
            if (m_uiRankListViewTable != null) {
                // Existing cells go back through OnReleasePanel before the new count is set.
                // Refresh then binds the shown rows again through OnSetupCell.
                m_uiRankListViewTable.Release (OnReleasePanel);
                m_uiRankListViewTable.RefreshCellCount (m_aCommonRankListData.Count, true, true);
                m_uiRankListViewTable.Refresh (true);
            }

            if (m_uiRankListView != null) {
				m_uiRankListView.ResetPosition ();
            }

            if (m_uiEmptyListTips != null) {
                m_uiEmptyListTips.SetActive (m_aCommonRankListData.Count <= 0);
            }

            // The previous top-three panels and first-place model are removed first, so repeated
            // SetData calls neither stack panels nor keep old models alive.
            for (int i = 0; i < m_arrRankListTopThreeModelPanel.Count; i++) {
                if (m_arrRankListTopThreeModelPanel [i] != null) {

					m_Logic.RemovePanel (m_arrRankListTopThreeModelPanel [i].gameObject);
                }
            }
            m_arrRankListTopThreeModelPanel.Clear ();

            //清除模型
            if (spriteModel != null) {
                spriteModel.Destroy ();
                spriteModel = null;
            }


			// RT_TopModel shows one 3D model of the first entry instead of the top-three table.
			// With no entries, the empty placeholder is shown instead.
			if (m_Logic.rank == E_Rank.RT_TopModel) {
                //第一
                if (m_uiTopThreeTable != null) {
                    m_uiTopThreeTable.gameObject.SetActive (false);
                } 

                if (m_aCommonRankListData.Count > 0) {
                    if (m_uiFirstRoot != null) {
                        m_uiFirstRoot.SetActive (true);
                    }

                    if (m_uiFirstEmptyObj != null)
                        m_uiFirstEmptyObj.SetActive (false);
                    CommonRankListData aData = m_aCommonRankListData [0];
                        
                    // A null avatar or missing model anchor makes LoadCSpriteModel return null.
                    // spriteModel then stays null, while the name and value are still shown.
                    spriteModel = LoadCSpriteModel (m_uiFirstModelTrans, aData.aAvatar,m_uiFirstSpin);
                    if (m_uiFirstNameLabel != null) {
                        m_uiFirstNameLabel.text = aData.m_sName;
                    }

                    if (m_uiFirstValue != null) {
                        m_uiFirstValue.text = aData.m_sRankNember;
                    }
                        

                } else {
                    if (m_uiFirstRoot != null) {
                        m_uiFirstRoot.SetActive (false);
                    }

                    if (m_uiFirstEmptyObj != null)
                        m_uiFirstEmptyObj.SetActive (true);
                }

            } else {
                if (m_uiFirstRoot != null) {
                    m_uiFirstRoot.SetActive (false);
                }
                
				if (m_uiFirstEmptyObj != null)
					m_uiFirstEmptyObj.SetActive (false);

                if (m_uiTopThreeTable != null) {
                    m_uiTopThreeTable.gameObject.SetActive (true);
					// Three panels are always added: from the union prefab for union ranks and
					// RT_Radio, and from the player prefab otherwise. RankListTopThreeModelCall
					// fills slots past the list's end with null.
					if (((m_Logic.rank > E_Rank.RT_BasicUnion && m_Logic.rank < E_Rank.RT_EndUnion) || m_Logic.rank == E_Rank.RT_Radio)) {
                        //添加前三的panel
                        ToolsForUI.AddPanelList<UiRankListTopThreeModelPanel> (ref m_arrRankListTopThreeModelPanel, m_Logic,
                            3,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_top3_union.prefab",
                            m_uiTopThreeTable.transform, RankListTopThreeModelCall);
                    } else {//添加前三的panel
                        ToolsForUI.AddPanelList<UiRankListTopThreeModelPanel> (ref m_arrRankListTopThreeModelPanel, m_Logic,
                            3,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_top3_player.prefab",
                            m_uiTopThreeTable.transform, RankListTopThreeModelCall);
                    }
                    m_uiTopThreeTable.Reposition ();
                }

            }
            //标题label
            if (m_uiTitleTxt != null && m_Logic.rankRewardData != null) {
                // Reads rankRewardData only when it exists, like SetRefresh and RewardButton.
                m_uiTitleTxt.text = CTools.GetTextByStrID (m_Logic.rankRewardData.nText4);
            }
                

            // Every SetData call hides the camp-tab group and shows the union-tab group, whatever
            // the rank.
            if (m_uiNSHangingPoint != null) {
                m_uiNSHangingPoint.SetActive (false);
            }

            if (m_uiUnionHangingPoint != null) {
                m_uiUnionHangingPoint.SetActive (true);
            }
        }



		/// <summary>
        /// 排行榜的回调
        /// </summary>
        /// <param name="aPanel">A panel.</param>
        /// <param name="nIndex">N index.</param>
        void RankListTopThreeModelCall(UiRankListTopThreeModelPanel aPanel ,int nIndex)
        {
            // With two entries, slots 0 and 1 get their entries and slot 2 gets null. Every slot
            // gets the same mvpStr header.
            if (m_aCommonRankListData.Count > nIndex) {
                aPanel.SetData (mvpStr,nIndex,m_aCommonRankListData [nIndex]);
            } else {
                aPanel.SetData (mvpStr,nIndex,null);
            }
        }
		void OnReleasePanel(GameObject aObj)
		{
			// Objects without a cell component skip the release and the list removal, but they are
			// still handed to the logic.
			var tmp = aObj.GetComponent<UiRankListPlayerModelPanel> ();
			if (tmp != null) {
				tmp.Release ();
				m_arrRankListPlayerModelPanel.Remove (tmp);
			}
			m_Logic.RemovePanel(aObj);
		}
		private GameObject OnSetupCell(int nIndex)
		{
			GameObject aObj = null;
			// Reuses a pooled cell when the control has one; otherwise it loads a new cell prefab
			// under the list control.
			if (m_uiRankListViewTable != null && m_uiRankListViewTable.CellQueue.Count > 0) {
				aObj = m_uiRankListViewTable.CellQueue.Dequeue();
			}
			if (aObj == null) {
				aObj = m_Logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/CommonRankList_PlayerModel.prefab",m_uiRankListViewTable.transform);
			}
			if (aObj != null) {
				UiRankListPlayerModelPanel panel = aObj.GetComponent<UiRankListPlayerModelPanel> ();
				panel.UiLogic = m_Logic;
				// A reused cell may already be tracked, so it is added only once. nIndex must be
				// below m_aCommonRankListData.Count.
				if (!m_arrRankListPlayerModelPanel.Contains(panel))
					m_arrRankListPlayerModelPanel.Add(panel); 
				panel.SetData(m_aCommonRankListData[nIndex]);
			}
			return aObj;
		}


		        /// <summary>
        /// 释放
        /// </summary>
		public override void Release ()
		{
			// The model is destroyed and EventSetData cleared before base.Release, so the logic
			// stops calling SetData on this released designer.
			if (spriteModel != null) {
				spriteModel.Destroy();
                spriteModel = null;
			}
			m_Logic.EventSetData = null;

			base.Release ();
		}

        /// <summary>
        /// 加载spritemodel模型
        /// </summary>
        /// <returns>The CS prite model.</returns>
        /// <param name="attachment">Attachment.</param>
        /// <param name="avatar">Avatar.</param>
        /// <param name="touchSpin">Touch spin.</param>
        private CSpriteModel LoadCSpriteModel(Transform attachment,CAvatar avatar,CompUITouchSpinNew touchSpin = null)
        {
			// Returns null without loading when there is no anchor or no avatar. The spin
			// control's rotation is reset before the new model loads.
			if (attachment == null || avatar==null)
                return null ;
            if (touchSpin != null) {
                touchSpin.ResetQuaternion();
            }
            RENLABEX.Engine.CSpriteModel model = CTools.LoadPlayerSpriteModel (CTools.E_SpriteModelType.UI, avatar);

			// The callback is set only when a model was loaded.
			if (model != null) model.EventOnModelFinish = () => {
				return;
			};
            if (model != null) {
                // The model is attached under the anchor only when loading succeeded. The caller
                // owns the returned model; SetData and Release destroy it.
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic,model, attachment);
            }


            return model ; 

        }

	}
}
