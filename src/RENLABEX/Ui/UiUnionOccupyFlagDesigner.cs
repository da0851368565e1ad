/*
 * A panel listing flag entries from the player union's DemonTowerInfo. On ShowFinished, SetData
 * shows the empty-state object when that list is null or empty. Otherwise it clears the previous
 * flag panels, spawns one flag panel per entry under the table, repositions the table and resets
 * the scroll view. Clicking a flag calls GotoBattle with that entry, closes this panel and then
 * closes the union main frame. Release clears the spawned panels, and the close button only closes
 * the panel.
 */
using RENLABEX.Game;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 行会占领旗帜
    /// </summary>
    public class UiUnionOccupyFlagDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 关闭按钮 
        /// </summary> 
        [SerializeField]
        [Tooltip("关闭")]
        GameObject m_uiCloseBtn;

        /// <summary>
        /// 旗帜table
        /// </summary> 
        [SerializeField]
        [Tooltip("旗帜的Tabel")]
        UITable m_uiFlagTable;
        /************************************新增********************************/

        /// <summary>
        /// 旗帜的ScrollView
        /// </summary>
        [SerializeField]
        [Tooltip("旗帜的ScrollView")]
        [Header("新增")]
        UIScrollView m_uiScrollView;

        /// <summary>
        /// 没有旗帜的说明
        /// </summary> 
        [SerializeField]
        [Tooltip("没有旗帜显示的UI")]
        GameObject m_objUnHasFlag;
        #region 私有变量
        /// <summary>
        /// BomberUiLogic
        /// </summary>
        UiUnionOccupyFlagLogic m_uiLogic;

        /// <summary>
        /// 旗帜集合
        /// </summary>
        private List<UiUnionRelationshipDetailFlagPanel> m_ltFlagPanelList;
        #endregion

        #region Message

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // SetData and OnClickItemCallback use this without a null check, so UiLogic must be a
            // UiUnionOccupyFlagLogic by the time the panel is shown.
            m_uiLogic = UiLogic as UiUnionOccupyFlagLogic;

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickBtn);

            base.Init();
        }

        /// <summary>
        /// 显示
        /// </summary>
        public override void ShowFinished()
        {
            SetData();

            base.ShowFinished();
        }

        /// <summary>
        /// 设置设置数据
        /// </summary>
        private void SetData()
        {
            List<CUnionDemonTowerInfo> flagList = m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.DemonTowerInfo;

            // A null list and an empty list both count as having no flags.
            bool UnHasFlag = flagList == null || flagList.Count == 0;
            CommonDesigner.SetObjectVisable(m_objUnHasFlag, UnHasFlag);

            if (UnHasFlag)
            {
                // When there are no flags, nothing else is built.
                return;
            }

            //以下是设置旗帜
            if (m_uiFlagTable != null)
            {
                // Clearing the old panels keeps repeated shows from stacking duplicate flags.
                ToolsForUI.ClearPanelList(ref m_ltFlagPanelList, UiLogic);

                if (m_ltFlagPanelList == null)
                {
                    // The list starts out null, so it is created here on first use.
                    m_ltFlagPanelList = new List<UiUnionRelationshipDetailFlagPanel>();
                }

                for (int i = 0; i < flagList.Count; i++)
                {
                    UiUnionRelationshipDetailFlagPanel uiMemberListItemPanel = null;
                    // Each flag is a new instance of the flag prefab, parented under the table.
                    GameObject go = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationDetail_FlagModel.prefab",
                        m_uiFlagTable.transform);

                    if (go != null)
                    {
                        uiMemberListItemPanel = go.GetComponent<UiUnionRelationshipDetailFlagPanel>();
                        if (uiMemberListItemPanel != null)
                        {
                            // The item gets the shared logic before Init, and then its entry and
                            // the click callback.
                            uiMemberListItemPanel.UiLogic = UiLogic;
                            uiMemberListItemPanel.Init();

                            if (i < flagList.Count)
                            {
                                uiMemberListItemPanel.SetData(flagList[i], OnClickItemCallback);
                            }

                            // Only instances that have the flag component are tracked, and only
                            // tracked panels are cleared later.
                            m_ltFlagPanelList.Add(uiMemberListItemPanel);
                        }
                    }

                }

                // Layout runs once, after all children are added. The scroll view is then reset so
                // it starts at the beginning of the new content.
                m_uiFlagTable.Reposition();
                    if (m_uiScrollView != null)
                    {
                        m_uiScrollView.ResetPosition();
                    }
            }
        }

        /// <summary>
        /// 点击传送
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickItemCallback(CUnionDemonTowerInfo obj)
        {
            // The battle request is sent first. Then this panel closes, and then the union main
            // frame closes.
            m_uiLogic.GotoBattle(obj);
            m_uiLogic.Close();
            m_uiLogic.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }

        public override void Release()
        {
            // Clearing is skipped when no panels were ever built.
            if (m_ltFlagPanelList!= null && m_ltFlagPanelList.Count>0 )
            {
                ToolsForUI.ClearPanelList(ref m_ltFlagPanelList, m_uiLogic);
            }

            base.Release();
        }
        #endregion

        #region Method
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtn(GameObject go)
        {
            if (m_uiLogic != null )
            {
                m_uiLogic.Close();
            }
        }
        #endregion

    }
}
