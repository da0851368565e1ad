/*
 * Shows the details of one union: its notice text, a basic information panel and one flag row for
 * each demon tower. Data goes through SetData both when the window finishes showing with details
 * already held and whenever the logic raises its details event. A confirmed flag row calls
 * OnClickItemCallback, which starts the battle through the logic and closes this window, the
 * relationship list view and the main frame for WhelpUnion. Release frees the basic panel and the
 * flag panels and unsubscribes from the event.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

/// <summary>
/// UiUnionRelationshipDetail的界面逻辑
/// </summary>
namespace RENLABEX.Ui
{
    public class UiUnionRelationshipDetailDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("关闭")]
        private GameObject m_uiCloseBtn;

        [SerializeField]
        [Tooltip("公告内容")]
        private UILabel m_uiLabelNotice;

        [SerializeField]
        [Tooltip("基本信息panel")]
        private UiUnionBasicInformationPanel m_uiBasicInfoPanel;

        [SerializeField]
        [Tooltip("旗帜的Tabel")]
        private UITable m_uiFlagTable;

        [SerializeField]
        [Tooltip("uiScrollView ")]
        private UIScrollView m_uiScrollView;

        private UiUnionRelationshipDetailLogic m_uiLogic;

        /// <summary>
        /// Flag panels built by the latest SetData call; they are cleared and rebuilt on every call
        /// and cleared again in Release.
        /// </summary>
        private List<UiUnionRelationshipDetailFlagPanel> m_ltFlagPanelList;

        public override void Init()
        {
            // The close button is wired before the logic cast, so it works even when Init returns
            // early.
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickBtn);

            m_uiLogic = UiLogic as UiUnionRelationshipDetailLogic;
            if (m_uiLogic == null)
            {
                return;
            }
            // Each later details event repaints the window through SetData; Release removes this
            // handler.
            m_uiLogic.EventUnionRelationshipDetails += SetData;

            base.Init();
        }

        public override void ShowFinished()
        {
            // With no details held yet, ShowFinished returns before base.ShowFinished and the
            // window waits for the event.
            if (m_uiLogic == null || m_uiLogic.UnionRelationshipDetailsInfo == null)
            {
                return;
            }
            SetData(m_uiLogic.UnionRelationshipDetailsInfo);
            base.ShowFinished();
        }

        /// <summary>
        /// A null union is logged and ignored. Otherwise the basic panel is given the logic and
        /// module, then run through Init and SetBasicInfo on every call. The chat callback is set
        /// after SetBasicInfo.
        /// </summary>
        private void SetData(CUnionInfo unionInfo)
        {
            if (unionInfo == null)
            {
                LiteCommon.BLog.E("unionInfo  is Null");
                return;
            }
            if (m_uiLabelNotice != null)
            {
                m_uiLabelNotice.text = unionInfo.UnionNotice;
            }
            if (m_uiBasicInfoPanel != null)
            {
                m_uiBasicInfoPanel.UiLogic = m_uiLogic;
                m_uiBasicInfoPanel.MoudlePlay = m_uiLogic.MoudlePlay;
                m_uiBasicInfoPanel.Init();
                m_uiBasicInfoPanel.SetBasicInfo(unionInfo);
                m_uiBasicInfoPanel.OnClickChatAction = OnClickChatCallback;
            }

            List<CUnionDemonTowerInfo> towerInfoList = unionInfo.DemonTowerInfo;
            // Example: three tower entries load three flag prefabs under the table, each given its
            // own tower and the same click callback.
            int towerCount = unionInfo.DemonTowerInfo.Count;
            if (m_uiFlagTable != null)
            {
                // Earlier panels are handed back first, so a second SetData call rebuilds the
                // flag entries instead of adding to them.
                ToolsForUI.ClearPanelList(ref m_ltFlagPanelList, m_uiLogic);
                if (m_ltFlagPanelList == null)
                {
                    m_ltFlagPanelList = new List<UiUnionRelationshipDetailFlagPanel>();
                }
                for (int i = 0; i < towerCount; i++)
                {
                    UiUnionRelationshipDetailFlagPanel flagPanel = null;
                    GameObject go = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationDetail_FlagModel.prefab", m_uiFlagTable.transform);
                    // A failed load or a missing panel component skips that tower, so the list can
                    // hold fewer panels than there are towers.
                    if (go != null)
                    {
                        flagPanel = go.GetComponent<UiUnionRelationshipDetailFlagPanel>();
                        if (flagPanel != null)
                        {
                            flagPanel.UiLogic = UiLogic;
                            flagPanel.Init();
                            flagPanel.SetData(towerInfoList[i], OnClickItemCallback);
                            m_ltFlagPanelList.Add(flagPanel);
                        }
                    }
                }
                // Reposition runs once, after every row is added, so the table lays out the full
                // set; ResetPosition then returns the scroll view to its start.
                m_uiFlagTable.Reposition();
            }
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
        }

        private void OnClickChatCallback()
        {
            m_uiLogic.OnClickPrivateChat();
        }

        /// <summary>
        /// The battle is started with the chosen tower before any window closes, and this window
        /// closes before the list view and the main frame.
        /// </summary>
        private void OnClickItemCallback(CUnionDemonTowerInfo obj)
        {
            m_uiLogic.GotoBattle(obj);
            m_uiLogic.Close();
            m_uiLogic.MoudlePlay.UiUnionRelationshipListViewLogic.Close();
            m_uiLogic.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.WhelpUnion);
        }

        public override void Release()
        {
            if (m_uiBasicInfoPanel != null)
            {
                m_uiBasicInfoPanel.Release();
            }
            // Flag panels are returned to the logic before the handler is removed and base.Release
            // runs.
            if (m_ltFlagPanelList != null && m_ltFlagPanelList.Count > 0)
            {
                ToolsForUI.ClearPanelList(ref m_ltFlagPanelList, m_uiLogic);
            }
            if (m_uiLogic != null)
            {
                m_uiLogic.EventUnionRelationshipDetails -= SetData;
            }
            base.Release();
        }

        private void OnClickBtn(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }
    }
}
