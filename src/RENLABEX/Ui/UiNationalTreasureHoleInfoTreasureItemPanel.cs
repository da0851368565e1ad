/*
 * Shows one treasure entry in the hole-info list: its small icon, its selection highlight, two
 * five-element icons when its server record has at least two element stone groups, and the names
 * of the stunts it activates when it sits in another treasure's chart hole. Setup does the lookup
 * work. It first searches the local treasures for another one whose server chart has a hole
 * holding this treasure, then collects activated stunts along the chart routes through that hole.
 * Init must run before Setup, because Setup uses the logic reference and the stunt list that Init
 * creates. A click forwards the item index to the logic, or shows a notice when the treasure sits
 * in a treasure other than the one the logic is showing.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureHoleInfoTreasureItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("点击节点")]
        private GameObject m_objBox;
        [SerializeField, Tooltip("宝藏小图标")]
        private UISprite m_sprIcon;
        [SerializeField, Tooltip("选中节点")]
        private GameObject m_objSelect;
        [SerializeField, Tooltip("特技已激活")]
        private GameObject m_objStuntOK;
        [SerializeField, Tooltip("特技名称多个用、分割")]
        private UILabel m_lblStuntName;
        [SerializeField, Tooltip("宝藏五行1")]
        private UISprite m_sprFiveElementIcon1;
        [SerializeField, Tooltip("宝藏五行2")]
        private UISprite m_sprFiveElementIcon2;

        /// <summary>
        /// ID of the other treasure whose chart hole holds this treasure, or 0 when none was found;
        /// Setup writes it, and OnClickBox and the activated marker read it.
        /// </summary>
        private int m_nUseInTreasureID;
        /// <summary>
        /// Index of that hole, or -1 when the treasure is not inlaid.
        /// </summary>
        private int m_nUseInHoleIndex = -1;
        /// <summary>
        /// This entry's position in the list, handed back to the logic on click.
        /// </summary>
        private int m_nIndex = -1;
        /// <summary>
        /// Scratch list of stunt IDs, filled and then cleared within each Setup call; Release sets
        /// it to null, so Init must run again before another Setup.
        /// </summary>
        private List<int> m_ltStuntID;
        private NationalTreasureData m_iData;
        /// <summary>
        /// Only SetSelectState changes this flag; Setup reapplies it to m_objSelect, so the
        /// highlight survives a re-setup.
        /// </summary>
        private bool m_bSelect;
        private UiNationalTreasureHoleInfoLogic m_iLogic;

        public NationalTreasureData TreasureData { get { return m_iData; } }
        public bool Select { get { return m_bSelect; } }

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiNationalTreasureHoleInfoLogic;
            }
            // Release registers null on the same object to detach this handler.
            ToolsForUI.AddClickEvent(m_objBox, OnClickBox);
            if (m_ltStuntID == null)
            {
                m_ltStuntID = new List<int>();
            }
        }

        public override void Release()
        {
            base.Release();
            ToolsForUI.AddClickEvent(m_objBox, null);
            if (m_iLogic != null)
            {
                m_iLogic = null;
            }
            if (m_ltStuntID != null)
            {
                m_ltStuntID.Clear();
                m_ltStuntID = null;
            }
            // Reset here and again at the start of every Setup.
            m_nUseInTreasureID = 0;
            m_nUseInHoleIndex = -1;
        }

        /// <summary>
        /// iData must not be null: its iId is both the server lookup key and the value compared
        /// against each hole's currType.
        /// </summary>
        public void Setup(NationalTreasureData iData, int nIndex)
        {
            m_iData = iData;
            m_nIndex = nIndex;
            m_nUseInTreasureID = 0;
            m_nUseInHoleIndex = -1;

            //外观
            SetIcon(m_sprIcon, iData.nIconMin, null, false);
            //选中
            ToolsForUI.FastSetActive(m_objSelect, m_bSelect);

            //五行属性
            message.Treasure l_iServerData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(iData.iId);
            // Both element icons need two stone groups; with fewer, both sprites are hidden.
            bool l_bHasElements = l_iServerData != null && l_iServerData.elementStoneGroups != null && l_iServerData.elementStoneGroups.Count > 1;
            ToolsForUI.FastSetActive(m_sprFiveElementIcon1.gameObject, l_bHasElements);
            ToolsForUI.FastSetActive(m_sprFiveElementIcon2.gameObject, l_bHasElements);
            if (l_bHasElements)
            {
                // Group 0 drives the first icon and group 1 the second; each group's type is the
                // key into the config's small five-element picture dictionary.
                int l_iType = l_iServerData.elementStoneGroups[0].type;
                SetIcon(m_sprFiveElementIcon1, NationalTreasureConfigData.Get().dicFiveElementsPictureChartMin[l_iType], null, false);
                int l_iType2 = l_iServerData.elementStoneGroups[1].type;
                SetIcon(m_sprFiveElementIcon2, NationalTreasureConfigData.Get().dicFiveElementsPictureChartMin[l_iType2], null, false);
            }

            //是否镶嵌
            foreach (NationalTreasureData l_iLocalData in m_iLogic.MoudlePlay.NationalTreasureLogic.LtNationalTreasureLocal)
            {
                // Skips this treasure itself and any local entry whose arrType has one element or
                // none; only the remaining treasures have their chart holes searched.
                if (l_iLocalData.iId != iData.iId && l_iLocalData.arrType != null && l_iLocalData.arrType.Length > 1)
                {
                    message.Treasure l_iTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(l_iLocalData.iId);
                    if (l_iTreasureData != null)
                    {
                        if (l_iTreasureData.chartInfo != null && l_iTreasureData.chartInfo.holes != null)
                        {
                            foreach (message.StarHole l_iHoleInfo in l_iTreasureData.chartInfo.holes)
                            {
                                // The first hole that is flagged as holding a treasure and whose
                                // currType equals this treasure's ID wins.
                                if (l_iHoleInfo.treasure && l_iHoleInfo.currType == iData.iId)
                                {
                                    m_nUseInTreasureID = l_iLocalData.iId;
                                    m_nUseInHoleIndex = l_iHoleInfo.index;
                                    // This break only leaves the hole loop; the check below stops
                                    // the outer loop once a match has been recorded.
                                    break;
                                }
                            }
                        }
                    }
                    if (m_nUseInTreasureID != 0)
                    {
                        break;
                    }
                }
            }

            //特技
            bool l_bGetStuntData = false;
            // When no match was found, both lookups use ID 0; the stunt section only runs if both
            // lookups return data.
            message.Treasure l_iTreasureData2 = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_nUseInTreasureID);
            NationalTreasureData l_iData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(m_nUseInTreasureID);
            if (l_iTreasureData2 != null && l_iTreasureData2.chartInfo != null && l_iTreasureData2.chartInfo.stuntStocks != null && l_iData != null)
            {
                for (int i = 0; i < l_iTreasureData2.chartInfo.stuntStocks.Count; i++)
                {
                    int l_iStuntID = l_iTreasureData2.chartInfo.stuntStocks[i];
                    // Each route is an array of hole indexes, and only routes that contain the
                    // recorded hole are tested for each stocked stunt. For example, with hole 3
                    // and routes {1,3,5} and {2,4}, only {1,3,5} is tested. A stunt that passes on
                    // any route is added once.
                    for (int a = 0; a < l_iData.arrChartRoute.Length; a++)
                    {
                        for (int b = 0; b < l_iData.arrChartRoute[a].Length; b++)
                        {
                            if (l_iData.arrChartRoute[a][b] == m_nUseInHoleIndex)
                            {
                                if (m_iLogic.MoudlePlay.NationalTreasureLogic.CheckStuntActivateByArrHoleIndex(m_nUseInTreasureID, l_iStuntID, l_iData.arrChartRoute[a]))
                                {
                                    if (!m_ltStuntID.Contains(l_iStuntID))
                                    {
                                        m_ltStuntID.Add(l_iStuntID);
                                    }
                                    l_bGetStuntData = true;
                                }
                            }
                        }
                    }
                }
            }
            // Names of IDs that have stunt data are appended to the shared builder with 、 between
            // them, so two stunts A and B give "A、B".
            for (int i = 0; i < m_ltStuntID.Count; i++)
            {
                NationalTreasureChartStuntData l_iStuntData = null;
                if (m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartStuntData(out l_iStuntData, m_ltStuntID[i]))
                {
                    StringBuilderEx.Instance.Append(l_iStuntData.strActivationEffectName);
                    if (i < m_ltStuntID.Count - 1)
                    {
                        StringBuilderEx.Instance.Append("、");
                    }
                }
            }
            m_ltStuntID.Clear();
            // The activated marker depends only on whether the treasure is inlaid; the label gets
            // text only when at least one stunt passed.
            ToolsForUI.FastSetActive(m_objStuntOK, m_nUseInTreasureID != 0);
            if (m_lblStuntName != null)
            {
                if (l_bGetStuntData)
                {
                    m_lblStuntName.text = StringBuilderEx.Instance.Get();
                }
                else
                {
                    m_lblStuntName.text = string.Empty;
                }
            }
        }

        public void SetSelectState(bool state)
        {
            ToolsForUI.FastSetActive(m_objSelect, state);
            m_bSelect = state;
        }

        private void OnClickBox(GameObject go)
        {
            if (m_iLogic != null)
            {
                // Clicks are blocked only when the treasure sits in a different treasure from the
                // one being viewed; an entry that is not inlaid, or is inlaid in the current
                // treasure, is passed to the logic.
                if (m_nUseInTreasureID != 0 && m_nUseInTreasureID != m_iLogic.TreasureID)
                {
                    NationalTreasureData l_iInTreasure = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(m_nUseInTreasureID);
                    if (l_iInTreasure != null)
                    {
                        m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162191, l_iInTreasure.strName), 0, true, false);
                    }
                    return;
                }
                m_iLogic.OnClickTreasureItem(m_nIndex);
            }
        }

    }
}
