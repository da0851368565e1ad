/*
 * Shows the welfare buyback board: today's server level, the player's level, the growth speed, a
 * title with the buyback ratio, and a pooled list with one row per entry in
 * LogicWelfare.AllBuyBackInfo, or an empty-state hint when there are none. Init subscribes
 * UpdateList to LogicWelfare's result notice and draws the board once. Each successful result
 * redraws the whole board through ShowTheDesigner. Release removes that subscription and hands
 * each list row back through ReleaseGiftbagItemsList.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiWelfareBuyBackBoard : UiWelfareBoardBase
        {
            [SerializeField][Header("对应的m_uiScrollView")]
            private UIScrollView m_uiScrollView;

            [SerializeField][Header("活动找回的 ListControl")]
            public RENLABEXListControl m_aListControl;


            [SerializeField][Header("无活动时的提示")]
            private GameObject nothingShow;

            [SerializeField][Header("一行描述")]
            private UILabel m_uiTitleLabel;


            [SerializeField] [Header("当日服务器等级")]
            private UILabel todayServerLevel;
            [SerializeField] [Header("我的等级")]
            private UILabel myLevelLabel;
            [SerializeField] [Header("成长速度")]
            private UILabel expSpeedLabel;
            [SerializeField] [Header("成长问号")]
            private GameObject helpBtn;
            
            private UiWelfareLogic mLogic;
            /// <summary>
            /// Passed to RefreshCellCount as its second argument; it is true only for the first
            /// draw after Init.
            /// </summary>
            private bool bFirstResetposition = true;

            public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
            {
                ToolsForUI.AddClickEvent(helpBtn, OnClickHelpBtn);


                base.Init(iLogic, type);

                mLogic = iLogic;
                // mLogic keeps the logic this handler was added to, so Release removes it from the
                // same LogicWelfare.
                iLogic.MoudlePlay.LogicWelfare.theGetResultNotice += UpdateList;

                // Reset so the first fill after each Init passes true to RefreshCellCount.
                bFirstResetposition = true;

                ShowTheDesigner();
            }

            public override void Release()
            {
                mLogic.MoudlePlay.LogicWelfare.theGetResultNotice -= UpdateList;

                if (m_aListControl != null)
                {
                    m_aListControl.Release(ReleaseGiftbagItemsList);
                }
            }

            void ShowTheDesigner()
            {
                if (todayServerLevel != null)
                {
                    WeightToLevelData mData = m_iLogic.MoudlePlay.GetWeightToLevelData(E_WeightOrLevel.Level, m_iLogic.MoudlePlay.TopGradeLogic.serverLevel);
                    if (mData != null)
                    {
                        // With DisplayPeakLevel 0 the plain DisplayLevel is shown; otherwise the
                        // peak value is formatted with the same text ID used for the player's peak
                        // level below.
                        if (mData.DisplayPeakLevel == 0)
                        {
                            todayServerLevel.text = mData.DisplayLevel.ToString();
                        }
                        else
                        {
                            todayServerLevel.text = CTools.GetTextByStrID(90098169, mData.DisplayPeakLevel);
                        }
                    }
                }

                if (myLevelLabel != null)
                {
                    // Below player_max_level the role level is shown as a plain number; at or
                    // above it the peak level is shown instead. For example, with a maximum of
                    // 100, level 99 shows 99 and level 100 shows the peak level.
                    if (m_iLogic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
                    {
                        myLevelLabel.text = m_iLogic.MoudlePlay.RoleInfo.RoleLevel.ToString();
                    }
                    else
                    {
                        myLevelLabel.text = CTools.GetTextByStrID(90098169, m_iLogic.MoudlePlay.RoleInfo.RolePeakLevel);
                    }
                }

                if (expSpeedLabel != null)
                {
                   expSpeedLabel.text = CTools.GetTextByStrID(90098148, m_iLogic.MoudlePlay.TopGradeLogic.expAddSpeed);
                }

                if (m_uiTitleLabel != null)
                {
                    string theTitleValue = CTools.GetTextByStrID(90097799, GameConfigData.Get().buyback_ratio);
                    m_uiTitleLabel.text = theTitleValue;
                }

                if (m_aListControl != null)
                {
                    m_aListControl.m_uiScrollView = m_uiScrollView;
                }

                if (m_aListControl != null)
                {
                    // The setup callback is assigned before RefreshCellCount, which creates its
                    // rows through SetupObjs.
                    m_aListControl.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(SetupObjs);

                    // With no buyback entries the cell count is cleared and the empty-state hint is shown.
                    if (m_iLogic.MoudlePlay.LogicWelfare != null && m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo != null && m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo.Count > 0)
                    {
                        m_aListControl.RefreshCellCount(m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo.Count, bFirstResetposition, true);
                        if (nothingShow != null)
                        {
                            nothingShow.SetActive(false);
                        }
                    }
                    else
                    {
                        m_aListControl.RefreshCellCount(0, bFirstResetposition, true);
                        if (nothingShow != null)
                        {
                            nothingShow.SetActive(true);
                        }
                    }

                }

                // From here on, redraws such as those from UpdateList pass false until the next
                // Init.
                if (bFirstResetposition)
                {
                    bFirstResetposition = false;
                }
            }

            private GameObject SetupObjs(int nindex)
            {
                GameObject aCell = null;

                // A queued row is reused when one is available; otherwise the row prefab is
                // created under the list control.
                if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
                {
                    aCell = m_aListControl.CellQueue.Dequeue();
                }

                if (aCell == null)
                {
                    string theModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_RewardBacklistModel.prefab";
                    aCell = UiLogic.AddPanelWithPathAndLoacalData(theModelPath, m_aListControl.transform);
                }
                if (aCell != null)
                {
                    UiWelfareBuyBackItemPanel aCompt = aCell.GetComponent<UiWelfareBuyBackItemPanel>();
                    if (aCompt == null)
                    {
                        // A row without UiWelfareBuyBackItemPanel is removed, and this index
                        // yields null.
                        UiLogic.RemovePanel(aCell);
                        return null;
                    }
                    aCompt.UiLogic = m_iLogic;
                    // The index is checked against the current AllBuyBackInfo count, and the entry
                    // against null, before its activity ID and remaining count go to InitData;
                    // otherwise the row is returned without new data.
                    if (m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo.Count > nindex && m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo[nindex] != null)
                    {
                        aCompt.InitData(m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo[nindex].theAciveID, m_iLogic.MoudlePlay.LogicWelfare.AllBuyBackInfo[nindex].theLeftCount);
                    }

                }

                return aCell;
            }

            /// <summary>
            /// Passed to the list control's Release, which calls it once per row: the row panel is
            /// released first, then the object is removed through the logic.
            /// </summary>
            private void ReleaseGiftbagItemsList(GameObject aObj)
            {
                UiWelfareBuyBackItemPanel aDesigner = aObj.GetComponent<UiWelfareBuyBackItemPanel>();
                if (aDesigner != null)
                {
                    aDesigner.Release();
                }

                m_iLogic.RemovePanel(aObj);
            }
            private void OnClickHelpBtn(GameObject go)
            {
                m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain._34_openTierGrowth);
            }

            /// <summary>
            /// Only the result flag is read. On success the labels and the list are all redrawn
            /// from current data; a failed result changes nothing.
            /// </summary>
            private void UpdateList(int _activityID, bool result, int _leftCount)
            {
                if (result)
                {
                    ShowTheDesigner();
                }
            }
        }
    }
}
