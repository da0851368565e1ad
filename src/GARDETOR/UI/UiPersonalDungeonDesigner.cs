/*
 * Drives the personal dungeon window. It has a left list of grade cells and a detail area for the
 * current grade: name, description, picture, recommended level, reward items, key count, death
 * count and first-clear reward state. Init wires the buttons, subscribes SetUI,
 * SetDungeonGradeData and RefreshRedPoint to events on the logic object, then fills everything
 * once through SetUI. Release unsubscribes the same handlers. SetUI rebuilds the list and then
 * calls SetDungeonGradeData for the current grade, while list cells are built on demand by
 * SetupObj and torn down by OnReleasePanel. The first-clear reward button either claims at once or
 * opens a message box, depending on the grade's state.
 */
using RENLABEX.Ui;
using RENLABEX.Game;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GARDETOR.UI {
	
	public class UiPersonalDungeonDesigner : NGUIDesignerBase {
	
	    [SerializeField]
	    [HeaderAttribute("左侧列表挂点")]
	    private RENLABEXListControl m_uiListControl;
	
	    [SerializeField]
	    [HeaderAttribute("阶级")]
	    private UILabel m_uiUnionDungeonLv;
	
        [SerializeField]
        [HeaderAttribute("推荐等级")]
        private UILabel m_uiRecommendLevel;
	
	    [SerializeField]
	    [HeaderAttribute("地宫说明")]
	    private UILabel m_uiDungeonDes;
	
        [SerializeField]
        [HeaderAttribute("奖励")]
        private UITable m_uiRewardTable;
	
	    [SerializeField]
	    [HeaderAttribute("排行按钮")]
	    private GameObject m_uiDungeonRank;
	
	    [SerializeField]
	    [HeaderAttribute("前往按钮")]
	    private GameObject m_uiGoToDungeonButton;

 	    [SerializeField]
 	    [HeaderAttribute("玩法说明按钮")]
 	    private GameObject m_uiDescriptionButton;

	    [SerializeField]
	    [HeaderAttribute("关闭")]
	    private GameObject m_uiCloseButton;

	    [SerializeField]
	    [HeaderAttribute("通关奖励")]
	    private GameObject m_uiClearanceReward;

	    [SerializeField]
	    [HeaderAttribute("通关宝箱红点")]
	    private GameObject m_uiClearanceRewardRedPoint;

	    [SerializeField]
	    [HeaderAttribute("地宫钥匙数量")]
	    private UILabel m_uiDuneonKeyL;

	    [SerializeField]
	    [HeaderAttribute("地宫死亡次数")]
	    private UILabel m_uiDuneonDieL;
	
	    [SerializeField]
	    [HeaderAttribute("当前地宫贴图")]
	    private UITexture m_uiCurDungeonTex;

      	[SerializeField]
      	[HeaderAttribute("钥匙部分根结点，已使用不显示")]
      	private GameObject m_uiShowKeysRoot;

      	[SerializeField]
      	[HeaderAttribute("死亡次数根结点，已使用显示")]
      	private GameObject m_uiShowDieRoot;



        /// <summary>
        /// Typed view of UiLogic, set in Init; every refresh and click handler below reads grade
        /// data and the play module through it.
        /// </summary>
        private UiPersonalDungeonLogic m_uiLogic;

        /// <summary>
        /// Cleared, open and received flags for the grade last passed to SetDungeonGradeData.
        /// OnClearanceRewardBtnClick reads the cleared and received flags later, so they describe
        /// the last refreshed grade, not necessarily the logic's current one.
        /// </summary>
        private bool bIsClearance = false;

        private bool bIsOpen = false;

        private bool bIsReceive = false;

        /// <summary>
        /// Reward item panels created by the last SetDungeonGradeData call, kept so the next call
        /// can remove them before building new ones.
        /// </summary>
        private List<UinonBossRewardItemPanel> m_arrUinonBossRewardItemPanel = new List<UinonBossRewardItemPanel>();

        public override void Init()
		{
            m_uiLogic = UiLogic as UiPersonalDungeonLogic;
            ToolsForUI.AddClickEvent(m_uiGoToDungeonButton, OnGotoDungeonBtnClick);
            ToolsForUI.AddClickEvent(m_uiDescriptionButton, OnExplainBtnClick);
            ToolsForUI.AddClickEvent(m_uiCloseButton, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiDungeonRank, OnDungeonRankButtonClick);
            ToolsForUI.AddClickEvent(m_uiClearanceReward, OnClearanceRewardBtnClick);
            // Each handler is removed before it is added, so a repeated Init leaves exactly one
            // subscription per event, matching the single removal in Release.
            m_uiLogic.EventRefreshDungeonGradeData -= SetDungeonGradeData;
            m_uiLogic.EventRefreshDungeonGradeData += SetDungeonGradeData;
            m_uiLogic.MoudlePlay.LogicPersonalDungeon.EventFirestRewardCallBack -= RefreshRedPoint;
            m_uiLogic.MoudlePlay.LogicPersonalDungeon.EventFirestRewardCallBack += RefreshRedPoint;
            m_uiLogic.EventRefreshData -= SetUI;
            m_uiLogic.EventRefreshData += SetUI;

            // The list and detail area are filled before base.Init runs.
            SetUI();
			base.Init();

		}
		
		public override void Release()
		{
			if(m_uiListControl != null) {
				// Each live cell is handed to OnReleasePanel, which releases its panel component
				// and removes the object.
				m_uiListControl.Release(OnReleasePanel);
			}
            if (m_uiLogic != null)
            {
                m_uiLogic.EventRefreshDungeonGradeData -= SetDungeonGradeData;
                m_uiLogic.MoudlePlay.LogicPersonalDungeon.EventFirestRewardCallBack -= RefreshRedPoint;
                m_uiLogic.EventRefreshData -= SetUI;
            }
			base.Release ();
        }
		
		//刷新左侧列表
		private void SetUI() {		
		    if(m_uiListControl != null) {
		        // The setup callback is assigned before RefreshCellCount so the list can build its
		        // cells through SetupObj.
		        m_uiListControl.EventSetupObj = SetupObj;
		        m_uiListControl.RefreshCellCount(m_uiLogic.LtPersonalDungeonGradeInfo.Count, true);
                // Scrolls to the current grade's position in the grade list; IndexOf gives -1 when
                // the current grade is not in that list.
                m_uiListControl.GotoIndex(m_uiLogic.LtPersonalDungeonGradeInfo.IndexOf(m_uiLogic.CurPersonalDungeonGradeData));
		    }

            if(m_uiDuneonKeyL != null)
            {
                // The number before the slash is fixed at 1; only the item count after it comes
                // from the player's items.
                m_uiDuneonKeyL.text = "1/" + m_uiLogic.MoudlePlay.ItemLogic.GetItemCount(50002149).ToString();
            }

            if(m_uiDuneonDieL != null)
            {
                // Puts death_time - DieNum - 1 over death_time - 1 into the text template; for
                // example death_time 4 with DieNum 1 gives "2/3", and DieNum 0 gives "3/3".
                m_uiDuneonDieL.text = CTools.GetTextByStrID(90175299, (m_uiLogic.CurPersonalDungeonGradeData.GradeData.death_time - m_uiLogic.CurPersonalDungeonGradeData.DieNum - 1) + "/" + (m_uiLogic.CurPersonalDungeonGradeData.GradeData.death_time - 1));
            }

            // The detail area is then redrawn for the logic's current grade; a null grade makes
            // that call return without changes.
            SetDungeonGradeData(m_uiLogic.CurPersonalDungeonGradeData);
		}

        /// <summary>
        /// Redraws the detail area for one grade; it is called from SetUI and from the logic's
        /// grade data event, and a null grade leaves the area as it was.
        /// </summary>
        private void SetDungeonGradeData(CPersonalDungeonMainInfo data)
        {
            if (data == null) {
                return ;
            }

            // The three flags come from the dungeon logic by grade ID and are cached in fields for
            // the reward button handler.
            bIsClearance = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsClearance(data.GradeId);
            bIsOpen = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsOpen(data.GradeId);
            bIsReceive = m_uiLogic.MoudlePlay.LogicPersonalDungeon.IsReceive(data.GradeId);

            // Exactly one of the key section and the death section is shown: keys while the grade
            // is not open, deaths once it is.
            CTools.SetActive(m_uiShowKeysRoot, !bIsOpen);
            CTools.SetActive(m_uiShowDieRoot, bIsOpen);

            if (m_uiUnionDungeonLv != null)
            {
                m_uiUnionDungeonLv.text = CTools.GetTextByStrID(data.GradeData.name);
            }

            if (m_uiDungeonDes != null)
            {
                m_uiDungeonDes.text = CTools.GetTextByStrID(data.GradeData.desc);
            }

            if (m_uiCurDungeonTex != null)
            {
                SetTexture(m_uiCurDungeonTex, data.GradeData.pic2);
            }

            if(m_uiRecommendLevel != null)
            {
                // Levels above 60 use a second inner template with the excess, so 75 is shown as
                // 15 in that template, while 60 and below use the plain level.
                if(data.GradeData.recommend_level > 60)
                {
                    //转生等级
                    m_uiRecommendLevel.text = CTools.GetTextByStrID(90161001, CTools.GetTextByStrID(90161008, (data.GradeData.recommend_level - 60).ToString()));
                }
                else
                {
                    m_uiRecommendLevel.text = CTools.GetTextByStrID(90161001, CTools.GetTextByStrID(90161007, data.GradeData.recommend_level.ToString()));
                }
            }

            if(m_uiClearanceRewardRedPoint != null)
            {
                // The red point and the reward button read the logic's current grade rather than
                // the data argument. The point shows only when the first reward is unclaimed and
                // progress is at least 1; the button shows whenever the reward is unclaimed.
                CTools.SetActive(m_uiClearanceRewardRedPoint, !m_uiLogic.CurPersonalDungeonGradeData.BFirstReward && m_uiLogic.CurPersonalDungeonGradeData.ProgressNum >= 1);
            }

            if(m_uiClearanceReward != null)
            {
                CTools.SetActive(m_uiClearanceReward, !m_uiLogic.CurPersonalDungeonGradeData.BFirstReward);
            }

            if(m_uiRewardTable != null)
            {
                //清空旧数据
                if(m_arrUinonBossRewardItemPanel != null)
                {
                    for (int i = 0; i < m_arrUinonBossRewardItemPanel.Count; ++i)
                    {
                        // Old reward panels are removed first so repeated refreshes do not stack
                        // items in the table.
                        m_uiLogic.RemovePanel(m_arrUinonBossRewardItemPanel[i].gameObject);
                    }
                    m_arrUinonBossRewardItemPanel.Clear();
                }

                //创建新的自身奖励
                List<PersonalDungeonReward> arrReward = data.GradeData.reward_show;
                if(arrReward != null)
                {
                    for (int i = 0; i < arrReward.Count; ++i)
                    {
                        // One reward prefab instance is added under the table per reward_show
                        // entry, then reset to local origin and unit scale.
                        GameObject oneReward = m_uiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab", m_uiRewardTable.transform);
                        if (oneReward != null)
                        {
                            oneReward.gameObject.transform.localPosition = Vector3.zero;
                            oneReward.gameObject.transform.localScale = Vector3.one;
                            UinonBossRewardItemPanel personalDungeonRewardItemPanel = oneReward.GetComponent<UinonBossRewardItemPanel>();
                            if (personalDungeonRewardItemPanel != null)
                            {
                                personalDungeonRewardItemPanel.SetData(arrReward[i], false);
                                if (m_arrUinonBossRewardItemPanel == null)
                                {
                                    m_arrUinonBossRewardItemPanel = new List<UinonBossRewardItemPanel>();
                                }
                                m_arrUinonBossRewardItemPanel.Add(personalDungeonRewardItemPanel);
                            }
                            else
                            {
                                // An instance without the reward item component is discarded and
                                // not tracked.
                                m_uiLogic.RemovePanel(oneReward);
                            }
                        }
                    }
                    // Lays out the newly added children; this runs only when reward_show is not
                    // null.
                    m_uiRewardTable.Reposition();
                }
            }
        }

        /// <summary>
        /// List callback that returns a filled cell for nIndex, or null if the prefab lacks
        /// UiPersonalDungeonPanel. Recycled cells from CellQueue are reused before a new prefab
        /// instance is loaded.
        /// </summary>
        private GameObject SetupObj(int nIndex)
		{
            GameObject uiObj = null;
            if (m_uiListControl != null &&  m_uiListControl.CellQueue.Count > 0) { //节省性能
                uiObj = m_uiListControl.CellQueue.Dequeue();
            }
            if (uiObj == null) {
                uiObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/SecretCaveMainWindow_leftListModel.prefab", m_uiListControl.transform); 

			}
			if(uiObj != null) {
                UiPersonalDungeonPanel panel = uiObj.GetComponent<UiPersonalDungeonPanel>();
                if(panel == null) {
                    UiLogic.RemovePanel(uiObj);
                    return null;
                }
                panel.UiLogic = UiLogic;

                // Each cell, new or recycled, gets the logic and is initialized again before its
                // data is set. The data comes from the dungeon logic's grade list at nIndex, so
                // nIndex must lie within that list.
                panel.Init();

                //设置数据
                panel.SetData(m_uiLogic.MoudlePlay.LogicPersonalDungeon.LtPersonalDungeonGradeInfo[nIndex]);
			}
			return uiObj;
		}

        /// <summary>
        /// Releases the cell's panel component when one is present; the object is removed either
        /// way.
        /// </summary>
        private void OnReleasePanel(GameObject aObj)
        {
            UiPersonalDungeonPanel personalDungeonPanel = aObj.GetComponent<UiPersonalDungeonPanel>();
            if (personalDungeonPanel != null)
            {
                personalDungeonPanel.Release();
            }
            m_uiLogic.RemovePanel(aObj);
        }

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        //玩法说明
        private void OnExplainBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.EID_HELP_PERSONAL_DUNGEON);
            }
        }

        private void OnGotoDungeonBtnClick(GameObject go) 
        {
            if(m_uiLogic != null)
            {
                m_uiLogic.GotoDungeon();
            }
        }

        private void OnDungeonRankButtonClick(GameObject go)
        {
            m_uiLogic.MoudlePlay.OpenUiForType(E_UIForType.EUIFT_Rank, 701, 0);
        }

        //领取通关奖励
        private void OnClearanceRewardBtnClick(GameObject go)
        {
            // Same condition as the red point: an unclaimed first reward with progress of at least
            // 1 sends the claim request at once.
            if (!m_uiLogic.CurPersonalDungeonGradeData.BFirstReward && m_uiLogic.CurPersonalDungeonGradeData.ProgressNum >= 1)
            {
                m_uiLogic.MoudlePlay.LogicPersonalDungeon.SendGainPDFirestReward(m_uiLogic.CurPersonalDungeonGradeData.GradeId);
            }
            else
            {
                // Otherwise a message box lists the grade's first_reward items. Its button has no
                // action and the default text, unless the cached flags say the grade is cleared
                // and not yet received; in that case the button claims the reward and closes the
                // box.
                UiMessageBoxWithItemLogic.DelegateBtnCallback delegateBtnCallback = null;
                int nStrID = 90100343;
                if(bIsClearance && !bIsReceive)
                {
                    delegateBtnCallback = () =>
                    {
                        m_uiLogic.MoudlePlay.LogicPersonalDungeon.SendGainPDFirestReward(m_uiLogic.CurPersonalDungeonGradeData.GradeId);
                        m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.Close();
                    };

                    nStrID = 90100346;
                }

                UiMessageBoxWithItemLogic.BtnDesc btnDesc = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(nStrID), delegateBtnCallback );

                m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90100341), string.Empty, CTools.GetTextByStrID(90100342, CTools.GetTextByStrID(m_uiLogic.CurPersonalDungeonGradeData.GradeData.name)), m_uiLogic.CurPersonalDungeonGradeData.GradeData.first_reward, btnDesc);
            }
        }


        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
        }

        /// <summary>
        /// Handler for the first-reward callback. It repeats the red point and reward button rules
        /// from SetDungeonGradeData for the current grade and redraws nothing else.
        /// </summary>
        private void RefreshRedPoint()
        {
            if (m_uiClearanceRewardRedPoint != null)
            {
                CTools.SetActive(m_uiClearanceRewardRedPoint, !m_uiLogic.CurPersonalDungeonGradeData.BFirstReward && m_uiLogic.CurPersonalDungeonGradeData.ProgressNum >= 1);
            }

            if (m_uiClearanceReward != null)
            {
                CTools.SetActive(m_uiClearanceReward, !m_uiLogic.CurPersonalDungeonGradeData.BFirstReward);
            }
        }
	}
}
