/*
 * Shows the top five guilds from LogicFieldBoss.BossUnionInfo in a left-side list, plus a separate
 * row for the player's own guild. Init assigns SetData as the EventAttackerBossUpData handler,
 * which replaces any handler already there, and Release clears it. Rows are pooled: they are
 * created on demand, reused on later updates and hidden when there are more rows than entries.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiFieldBossLeftListwindowPanel : UiMainWndLeftSubPanel
    {
        public List<WorldBossUnionInfo> BossUnionInfo;
        [SerializeField]
        [Header ("排名挂点")]
        private UITable m_uiRankList = null;
        [SerializeField]
        [Header ("我自己排名挂点")]
        private UiFieldBossLeftListModelPanel m_uiMyRank = null;
        [SerializeField]
        [Header ("没用工会挂点")]
        private GameObject m_uiNoUnion = null;

        /// <summary>
        /// Pool of ranking rows in display order, where index j shows entry j.
        /// </summary>
        private List<UiFieldBossLeftListModelPanel> m_arrFieldBossLeftListModelPanel = null;
        public override void Init()
        {
            base.Init();
            CGameMaster.Instance.MoudlePlay.LogicFieldBoss.EventAttackerBossUpData = SetData;
            SetData();
        }

        public void SetData()
        {
            BossUnionInfo = CGameMaster.Instance.MoudlePlay.LogicFieldBoss.BossUnionInfo;
            if (m_arrFieldBossLeftListModelPanel == null)
            {
                m_arrFieldBossLeftListModelPanel = new List<UiFieldBossLeftListModelPanel>();
            }

            // All pooled rows are hidden first, so rows beyond the current entry count stay hidden
            // after the list shrinks.
            for (int i = 0; i < m_arrFieldBossLeftListModelPanel.Count; i++)
            {
                m_arrFieldBossLeftListModelPanel[i].SetActive(false);
            }
            if (BossUnionInfo != null && BossUnionInfo.Count > 0 && m_uiRankList != null)
            {

                bool bFoundMyUnion = false;
                for (int j = 0; j < BossUnionInfo.Count; j++)
                {
                    // For example, with 8 entries and 3 pooled rows, rows 0 to 2 are reused, rows
                    // 3 and 4 are created, and entries 5 to 7 are only checked for the player's
                    // own guild. This means the own-guild row can appear even when that guild
                    // ranks below the top five.
                    if (j < 5)
                    {
                        if (m_arrFieldBossLeftListModelPanel.Count < j + 1)
                        {
                            GameObject tempObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_GuMuXiongXie_listModel.prefab", m_uiRankList.transform);
                            if (tempObj != null)
                            {
                                tempObj.transform.localPosition = Vector3.zero;
                                tempObj.transform.localScale = Vector3.one;
                                UiFieldBossLeftListModelPanel uiFieldBossLeftListModelPanel = tempObj.GetComponent<UiFieldBossLeftListModelPanel>();
                                if (uiFieldBossLeftListModelPanel != null)
                                {
                                    uiFieldBossLeftListModelPanel.SetData(BossUnionInfo[j]);
                                    m_arrFieldBossLeftListModelPanel.Add(uiFieldBossLeftListModelPanel);
                                }
                            }
                        }else
                        {
                            m_arrFieldBossLeftListModelPanel[j].gameObject.SetActive(true);
                            m_arrFieldBossLeftListModelPanel[j].SetData(BossUnionInfo[j]);
                        }
                    }

                    // Guilds are matched by name. When the own guild is not in the list,
                    // m_uiMyRank is hidden and the no-guild marker is shown.
                    if (m_uiMyRank != null && BossUnionInfo[j].unionName == CGameMaster.Instance.MoudlePlay.World.Self.UnionName)
                    {
                        bFoundMyUnion = true;
                        m_uiMyRank.SetData(BossUnionInfo[j]);
                    }
                }

                if (m_uiNoUnion != null)
                {
                    m_uiNoUnion.SetActive(!bFoundMyUnion);
                }

                if (m_uiMyRank != null)
                {
                    m_uiMyRank.SetActive(bFoundMyUnion);
                }

            }else
            {
                if (m_uiNoUnion !=null)
                {
                    m_uiNoUnion.SetActive(true);
                }

                if (m_uiMyRank != null)
                {
                    m_uiMyRank.SetActive(false);
                }
            }

            // Re-lays out the table after rows have been shown, hidden or added.
            if (m_uiRankList != null)
            {
                m_uiRankList.Reposition();
            }

        }
     
        public override void Show()
        {
            base.Show();
        }
        public override void Release()
        {
            // Assigning null removes the handler, so later updates do not call into this released
            // panel.
            CGameMaster.Instance.MoudlePlay.LogicFieldBoss.EventAttackerBossUpData = null;
            base.Release();
        }
    }
}
