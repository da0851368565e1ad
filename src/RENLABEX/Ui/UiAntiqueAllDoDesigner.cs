/*
 * Lets the player filter antiques by quality and, in Sell mode, by identification state, pick
 * which of the shown antiques to include, and see their combined currency value. showList holds
 * the antiques that pass the current filters, and showDic maps each of them to whether it is
 * selected. Any quality toggle change or identify toggle click runs RefreshQualityChooses, which
 * clears the selections, asks the logic for the filtered list and hands it to RefreshList.
 * RefreshList rebuilds the cells, marks every shown antique selected, sends the selected set to
 * the logic's ChangeMoney and redraws the currency icons from SellMoney. Confirm passes the
 * selected antiques to the logic; cancel and the mask close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAntiqueAllDoDesigner : NGUIDesignerBase
    {
        [Tooltip("标题")]
        [SerializeField]
        UILabel m_uiTitleLabel;

        [Tooltip("古董物品列表ListControl")]
        [SerializeField]
        RENLABEXListControl m_uiAntiqueListControl;

        [Tooltip("滚动区")]
        [SerializeField]
        UIScrollView m_uiScrollView;

        [Tooltip("确定按钮")]
        [SerializeField]
        GameObject m_uiEnterBtn;

        [Tooltip("取消按钮")]
        [SerializeField]
        GameObject m_uiCancelBtn;

        [Tooltip("品质选择Toggle，按品质顺序")]
        [SerializeField]
        UIToggle[] m_uiQualityFilterToggles;

        [Tooltip("鉴定状态选择Toggle")]
        [SerializeField]
        List<ToggleWithPara> m_uiToggleAndPara;

        [Tooltip("估值显示")]
        [SerializeField]
        UITable m_uiCurrencyTable;

        [Tooltip("遮罩")]
        [SerializeField]
        GameObject m_uiBG;

        [Tooltip("最低显示数量")]
        [SerializeField]
        private int m_scrollViewMinCount = 8;
        
        private UiAntiqueAllDoLogic m_aUiLogic;

        private List<CAntiqueItemInfo> showList = new List<CAntiqueItemInfo>();

        /// <summary>
        /// True means selected. It is cleared on every filter change, so its keys are only the
        /// antiques of the current filter.
        /// </summary>
        private Dictionary<CAntiqueItemInfo, bool> showDic = new Dictionary<CAntiqueItemInfo, bool>();

        /// <summary>
        /// Currency icons now in the table; RefreshMoney removes them all before adding new ones.
        /// </summary>
        private List<UiAntiqueCurrencyPanel> currencyPanelList = new List<UiAntiqueCurrencyPanel>();

        public override void Init()
        {
            base.Init();
            // UiLogic must be a UiAntiqueAllDoLogic or this cast throws.
            m_aUiLogic = (UiAntiqueAllDoLogic) UiLogic;

            InitBtn();

            InitQualityToggles();

            InitIdentifyToggles();
            
            // showList is still empty here, so the list starts with zero cells and is filled when
            // ShowFinished applies the filters.
            InitList();
        }


        public override void Release()
        {
            if (m_uiEnterBtn != null)
                UIEventListener.Get(m_uiEnterBtn).onClick = null;
            if (m_uiCancelBtn != null)
                UIEventListener.Get(m_uiCancelBtn).onClick = null;
            if (m_uiBG != null)
                UIEventListener.Get(m_uiBG).onClick = null;
            // Handlers are removed before the toggles are switched off, so switching them off does
            // not trigger a refresh while releasing.
            ReleaseQualityToggles();
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The first filtering happens here, using the toggle defaults chosen in Init.
            RefreshQualityChooses();
        }

        private void InitList()
        {
            if(m_uiAntiqueListControl != null)
            {
                m_uiAntiqueListControl.EventSetupObj = SetUpObj;
                m_uiAntiqueListControl.RefreshCellCount(showList.Count);
            }
        }

        private GameObject SetUpObj(int nIndex)
        {
            if(nIndex >= showList.Count)
                return null;

            GameObject go = null;
            if(m_uiAntiqueListControl.CellQueue.Count > 0 )
            {
                go = m_uiAntiqueListControl.CellQueue.Dequeue();
            }
            else
            {
                go = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/AntiqueTips_itemModel.prefab", m_uiAntiqueListControl.transform);
            }
            
            if(go != null)
            {
                var uiItemPanel = go.GetComponent<UiAntiqueAllDoItemPanel>();
                if(uiItemPanel != null)
                {
                    uiItemPanel.UiLogic = UiLogic;
                    uiItemPanel.Init(m_aUiLogic.MoudlePlay);
                    uiItemPanel.EventAntiqueItemPanel = OnClickItem;
                    uiItemPanel.SetAntiqueData(showList[nIndex], nIndex);
                    // An antique missing from showDic is shown as selected. RefreshList adds every
                    // shown antique as true, so this is only a fallback.
                    if (showDic.ContainsKey(showList[nIndex]))
                    {
                        uiItemPanel.SetToggle(showDic[showList[nIndex]]);
                    }
                    else
                    {
                        uiItemPanel.SetToggle(true);
                    }
                }
                return go;
            }
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefabnot found!!!");
        }

        /// <summary>
        /// Records the new state of one antique, then recomputes the value from every antique still
        /// marked true.
        /// </summary>
        private void OnClickItem(CAntiqueItemInfo info, bool selected)
        {
            if (showDic.ContainsKey(info))
            {
                showDic[info] = selected;
            }
            else
            {
                showDic.Add(info, selected);
            }

            List<CAntiqueItemInfo> infos = new List<CAntiqueItemInfo>();
            foreach (var key in showDic.Keys)
            {
                if(showDic[key])
                    infos.Add(key);
            }
            m_aUiLogic.ChangeMoney(infos);
            
            RefreshMoney();
        }
        #region 按钮相关
        private void InitBtn()
        {
            if (m_uiEnterBtn != null)
                UIEventListener.Get(m_uiEnterBtn).onClick = OnClickEnterBtn;
            if (m_uiCancelBtn != null)
                UIEventListener.Get(m_uiCancelBtn).onClick = OnClickCancelBtn;
            // The mask behaves like the cancel button.
            if (m_uiBG != null)
                UIEventListener.Get(m_uiBG).onClick = OnClickCancelBtn;
        }
        
        private void OnClickEnterBtn(GameObject go)
        {
            List<CAntiqueItemInfo> infos = new List<CAntiqueItemInfo>();
            foreach (var key in showDic.Keys)
            {
                if(showDic[key])
                    infos.Add(key);
            }
            // Only antiques marked true are confirmed; deselected ones stay in showDic as false
            // and are left out.
            m_aUiLogic.OnClickEnterBtn(infos);
        }
        
        private void OnClickCancelBtn(GameObject go)
        {
            m_aUiLogic.Close();
        }
        
        #endregion
        
        #region 品质筛选
        private void InitQualityToggles()
        {
            // The null check sits in the loop condition, so an unassigned array gives no
            // iterations.
            for (int i = 0; m_uiQualityFilterToggles != null && i < m_uiQualityFilterToggles.Length; i++)
            {
                if (m_uiQualityFilterToggles[i] != null)
                {
                    // Handlers are added before the default toggles below are set.
                    EventDelegate.Add(m_uiQualityFilterToggles[i].onChange, RefreshQualityChooses);
                }
            }
            
            // Institute mode pre-selects five qualities and Sell mode two; any other type starts
            // with no quality selected.
            switch (m_aUiLogic.AllDoType)
            {
                case AntiqueAllDoType.institute:
                    SetDefaultToggle(E_Quality.E_PERFECT);
                    SetDefaultToggle(E_Quality.E_SPLENDID);
                    SetDefaultToggle(E_Quality.E_MELLOW);
                    SetDefaultToggle(E_Quality.E_UNPARALLELED);
                    SetDefaultToggle(E_Quality.E_TREASURE);
                    break;
                case AntiqueAllDoType.Sell:
                    SetDefaultToggle(E_Quality.E_PERFECT);
                    SetDefaultToggle(E_Quality.E_SPLENDID);
                    break;
            }
        }

        private void InitIdentifyToggles()
        {
            // Identify toggles are only used in Sell mode. Each one starts on only when its nPara
            // equals IsIdentify, so the Sell filter starts on identified items.
            if (m_aUiLogic.AllDoType == AntiqueAllDoType.Sell && m_uiToggleAndPara != null)
            {
                var toggleCount = m_uiToggleAndPara.Count;
                for (int i = 0; i < toggleCount; i++)
                {
                    var para = m_uiToggleAndPara[i];
                    if (para != null && para.uiToggle != null)
                    {
                        ToolsForUI.AddClickEvent(m_uiToggleAndPara[i].uiToggle, OnClickToggleItem);
                        para.uiToggle.Set((int)AntiqueIdentifyOperatorType.IsIdentify == para.nPara);
                    }
                }
            }
        }

        private void ReleaseQualityToggles()
        {
            for (int i = 0; m_uiQualityFilterToggles != null && i < m_uiQualityFilterToggles.Length; i++)
            {
                if (m_uiQualityFilterToggles[i] != null)
                {
                    EventDelegate.Remove(m_uiQualityFilterToggles[i].onChange, RefreshQualityChooses);
                    m_uiQualityFilterToggles[i].Set(false);
                }
            }
        }

        private void SetDefaultToggle(E_Quality quality)
        {
            // The toggle array must be ordered by quality starting at E_PERFECT, which maps to
            // element 0; qualities outside the array's range are ignored.
            int nIndex = (int)quality - (int)E_Quality.E_PERFECT;
            if (m_uiQualityFilterToggles != null && m_uiQualityFilterToggles.Length > nIndex && nIndex >= 0)
            {
                // Sets both the starting state and the current value of the toggle.
                m_uiQualityFilterToggles[nIndex].startsActive = true;
                m_uiQualityFilterToggles[nIndex].Set(true);
            }
        }

        private void RefreshQualityChooses()
        {
            // Earlier per-item choices are dropped, and RefreshList re-selects every antique that
            // passes the new filter.
            showDic.Clear();
            List<E_Quality> chooses = new List<E_Quality>();
            // This loop has no null checks, so the toggle array and each of its elements must be
            // assigned.
            for (int i = 0; i < m_uiQualityFilterToggles.Length; i++)
            {
                // Element i stands for the quality i steps after E_PERFECT, matching
                // SetDefaultToggle.
                E_Quality check = (E_Quality)(i + (int)E_Quality.E_PERFECT);
                if (m_uiQualityFilterToggles[i].value)
                    chooses.Add(check);
            }

            // Outside Sell mode the logic receives null for operations. In Sell mode with no
            // identify toggle on, it receives an empty list.
            List<int> operations = null;
            if (m_aUiLogic.AllDoType == AntiqueAllDoType.Sell && m_uiToggleAndPara != null)
            {
                operations = new List<int>();
                for (int i = 0; i < m_uiToggleAndPara.Count; i++)
                {
                    var para = m_uiToggleAndPara[i];
                    // Each entry here must have a non-null uiToggle; unlike InitIdentifyToggles
                    // there is no check.
                    if(para.uiToggle.value)
                        operations.Add(para.nPara);
                }
            }

            showList = m_aUiLogic.GetShowItemsByQuality(chooses, operations);
            RefreshList();
        }

        private void OnClickToggleItem(GameObject go)
        {
            RefreshQualityChooses();
        }

        private void RefreshList()
        {
            if(m_uiAntiqueListControl != null)
            {
                m_uiAntiqueListControl.RefreshCellCount(showList.Count);
            }
            
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
            
            // Every antique that passes the filter starts selected, so the value first shown
            // covers all of them.
            for (int i = 0; i < showList.Count; i++)
            {
                if (showDic.ContainsKey(showList[i]))
                {
                    showDic[showList[i]] = true;
                }
                else
                {
                    showDic.Add(showList[i], true);
                }
            }

            List<CAntiqueItemInfo> infos = new List<CAntiqueItemInfo>();
            foreach (var key in showDic.Keys)
            {
                if(showDic[key])
                    infos.Add(key);
            }
            m_aUiLogic.ChangeMoney(infos);
            
            RefreshMoney();
        }

        /// <summary>
        /// Rebuilds the value display: the old icons are removed and one icon is added per currency
        /// key in SellMoney, with its amount cast to int.
        /// </summary>
        private void RefreshMoney()
        {
            if (m_uiCurrencyTable != null)
            {
                for (int i = 0; i < currencyPanelList.Count; i++)
                {
                    m_aUiLogic.RemovePanel(currencyPanelList[i].gameObject);
                }
                currencyPanelList.Clear();
                
                foreach (int key in m_aUiLogic.SellMoney.Keys)
                {
                    var obj = m_aUiLogic.AddPanelWithPathAndLoacalData(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/Icon_model.prefab",
                        m_uiCurrencyTable.transform);
                    if (obj != null)
                    {
                        var uiItemPanel = obj.GetComponent<UiAntiqueCurrencyPanel>();
                        if (uiItemPanel != null)
                        {
                            uiItemPanel.SetUp(key, (int)m_aUiLogic.SellMoney[key]);
                        }
                        currencyPanelList.Add(uiItemPanel);
                    }
                }
                
                // Makes the table lay out the new icons.
                m_uiCurrencyTable.repositionNow = true;
            }
        }
        #endregion
    }
}
