/*
 * Shows one page of sub-type buttons for the current item type. ChangeType picks the page,
 * rebuilds the pooled panels sized by GetCount and fills each panel from the logic's sort data,
 * offset by the page. A click on a panel passes only its sub type out through EventChooseSubType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class BlackMarketBuyMoudleSubTypeSelect : BlackMarketMoudleBase
    {
        [SerializeField]
        [Tooltip("盛放类型的Tabel")]
        private UITable m_aPanelTabel;

        public delegate void DelegateChooseSubType(int nType);
        public DelegateChooseSubType EventChooseSubType;

        private List<UiBlackMarketSubTypePanel> m_ltSubTypeList;
        private int m_nPage = 0;
        /// <summary>
        /// Turns the on-page index into a list index. For example, on page 2, panel 0 maps to entry
        /// 6. Out-of-range or null entries leave the panel as it is.
        /// </summary>
        private void UpdatePanel(UiBlackMarketSubTypePanel aPanel, int nIndex)
        {
            int nIndex2 = nIndex + (m_nPage - 1) * CONST_TYPE_PER_PAGE;
            if (m_iLogic != null && m_iLogic.CurrentType.m_ltSortDatas != null)
            {
                if (nIndex2 < m_iLogic.CurrentType.m_ltSortDatas.Count && m_iLogic.CurrentType.m_ltSortDatas[nIndex2] != null)
                {
                    aPanel.InitUi(m_iLogic.CurrentType.m_ltSortDatas[nIndex2].sort, m_iLogic.CurrentType.m_ltSortDatas[nIndex2].sub_type,
                                  ClickType, m_iLogic.m_eBlackMarketType);
                }
            }
        }

        /// <summary>
        /// The type argument is dropped; listeners receive only the sub type.
        /// </summary>
        private void ClickType(int nType, int nSubType)
        {
            if (EventChooseSubType != null)
            {
                EventChooseSubType(nSubType);
            }
        }

        /// <summary>
        /// 每页显示最多几个.
        /// </summary>
        const int CONST_TYPE_PER_PAGE = 6;

        /// <summary>
        /// Pages are 1-based. The panels are cleared before they are added, so each call rebuilds
        /// the page from scratch. Nothing happens when the table or the logic is missing, but
        /// m_nPage is still updated.
        /// </summary>
        public void ChangeType(EItemUsageType eCurrType, int nPage = 1)
        {
            m_nPage = nPage;
            if (m_aPanelTabel && m_iLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltSubTypeList, m_iLogic);
                ToolsForUI.AddPanelList(ref m_ltSubTypeList, m_iLogic, GetCount()
                                        , "Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_ClassifyList_model.prefab"
                                        , m_aPanelTabel.transform, UpdatePanel);
                m_aPanelTabel.Reposition();
            }
        }

        /// <summary>
        /// The number of panels on the current page, capped at 6 and never negative. For example,
        /// with 14 entries, page 3 gives min(6, 14 - 12) = 2, and page 4 gives 0.
        /// </summary>
        private int GetCount()
        {
            if (m_iLogic != null && m_iLogic.CurrentType.m_ltSortDatas != null)
            {
                return Math.Max(0, Math.Min(CONST_TYPE_PER_PAGE,
                                                m_iLogic.CurrentType.m_ltSortDatas.Count - (m_nPage - 1) * CONST_TYPE_PER_PAGE));
            }
            return 0;
        }

        public override void Realease()
        {
            if (m_iLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltSubTypeList, m_iLogic);
            }
            base.Realease();
        }
    }
}
