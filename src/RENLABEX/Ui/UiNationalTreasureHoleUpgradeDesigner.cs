/*
 * Drives the chart hole upgrade window. It shows the hole's level, experience bar and per-level
 * attributes, and a scrolling list of items that can be selected and swallowed to raise the hole.
 * Init caches the logic, subscribes to material-update and hole-upgrade events, then builds the
 * filter popup, the level info and the item list, in that order. Item data lives in the logic's
 * ItemPackList, which this designer only mirrors. It resizes the list whenever a filter change, a
 * material update or an upgrade result changes that list. Release unsubscribes and frees the list
 * cells and attribute rows before the base release.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNationalTreasureHoleUpgradeDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objClose;
        [SerializeField, Tooltip("孔位等级")]
        private UILabel m_lblHoleLevel;
        [SerializeField, Header("孔位经验条")]
        private UISlider m_sdrHoleExp;
        [SerializeField, Tooltip("孔位经验显示")]
        private UILabel m_lblHoleExp;
        [SerializeField, Tooltip("左侧属性UITable")]
        private UITable m_tableProperty;
        [SerializeField, Tooltip("孔位最大等级提示")]
        private UILabel m_lblHoleMaxLevelTips;
        [SerializeField, Tooltip("孔位满级显示")]
        private GameObject m_objMaxLevel;
        [SerializeField, Tooltip("宝石列表Scroll")]
        public UIScrollView m_uiScrollJewel;
        [SerializeField, Tooltip("宝石无限列表")]
        public RENLABEXListControl m_iRENLABEXListControl;
        [SerializeField, Tooltip("宝石类型列表")]
        private RENLABEXPopupList m_iRENLABEXPopupList;
        [SerializeField, Tooltip("吞噬按钮")]
        private GameObject m_objSwallow;

        /// <summary>
        /// Attribute row panels under m_tableProperty, discarded and rebuilt on every
        /// LoadLevelInfo.
        /// </summary>
        private List<UiNationalTreasurePropertyItemPanel> m_ltPropertyItemPanel;
        private UiNationalTreasureHoleUpgradeLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiNationalTreasureHoleUpgradeLogic;
                // Each subscription is paired with a removal in Release; without those removals
                // the logic's events would keep calling into this designer after it is released.
                m_iLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += OnUpdateMaterial;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult += OnChartHoleUpgradeResult;
            }
            LoadUI();
        }

        public override void Release()
        {
            if (m_iLogic != null)
            {
                // Cleanup runs while m_iLogic is still set, because ClearPanelList receives it;
                // the reference is dropped last.
                ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel, m_iLogic);
                ReleaseListControl();
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult -= OnChartHoleUpgradeResult;
                m_iLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= OnUpdateMaterial;
                m_iLogic = null;
            }
            base.Release();
        }

        private void LoadUI()
        {
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objSwallow, OnClickSwallow);
            LoadPopupList();
            LoadLevelInfo();
            LoadConsumeItemList();
        }

        private void LoadPopupList()
        {
            if (m_iRENLABEXPopupList != null)
            {
                // Old entries and callbacks are cleared before rebuilding, so repeated loads do
                // not duplicate popup items.
                m_iRENLABEXPopupList.Clear();
                m_iRENLABEXPopupList.EventCallBack = null;
            }
            // m_iRENLABEXPopupList is null-checked above but used here without a check.
            for (int i = 0; i < NationalTreasureConfigData.Get().ltChartHoleUpgradeCheckbox.Count; i++)
            {
                IdAndIntValue l_iCheckInfo = NationalTreasureConfigData.Get().ltChartHoleUpgradeCheckbox[i];
                // Items are added in config order, so the index reported by the popup maps back to
                // the same checkbox entry; nValue supplies the display text ID.
                m_iRENLABEXPopupList.AddItem(CTools.GetTextByStrID(l_iCheckInfo.nValue), null);
            }
            m_iRENLABEXPopupList.EventCallBackIndex = OnClickPopupIndex;
        }

        private void OnClickPopupIndex(int nIndex)
        {
            // Rejects indexes outside the config list before indexing it.
            if (nIndex < 0 || nIndex >= NationalTreasureConfigData.Get().ltChartHoleUpgradeCheckbox.Count)
            {
                return;
            }
            IdAndIntValue l_iCurrSelectCheckInfo = NationalTreasureConfigData.Get().ltChartHoleUpgradeCheckbox[nIndex];
            if (l_iCurrSelectCheckInfo == null)
            {
                return;
            }
            // The entry's nID is used as the item level filter for DoSelectByItemLevel, after
            // which the list is resized to the logic's current pack count.
            int l_iSelectLevel = l_iCurrSelectCheckInfo.nID;
            if (m_iLogic != null)
            {
                m_iLogic.DoSelectByItemLevel(l_iSelectLevel);
                if (m_iRENLABEXListControl != null)
                {
                    m_iRENLABEXListControl.RefreshCellCount(m_iLogic.ItemPackList.Count, false, true);
                }
            }
        }

        /// <summary>
        /// Rebuilds the level label, experience bar, max-level state and attribute rows. It returns
        /// early, leaving earlier display values untouched, if the server treasure, its chart, the
        /// hole record, the level-up config for the chart's current level or the hole config is
        /// missing.
        /// </summary>
        private void LoadLevelInfo()
        {
            if (m_iLogic == null)
            {
                return;
            }
            Treasure l_iSvrData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_iLogic.TreasureID);
            if (l_iSvrData == null || l_iSvrData.chartInfo == null)
            {
                return;
            }
            StarHole l_iHoleInfo = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureHole(m_iLogic.TreasureID, m_iLogic.HoleIndex);
            if (l_iHoleInfo == null)
            {
                return;
            }
            NationalTreasureChartLevelUpData l_iTreasureUpLevelUpData;
            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out l_iTreasureUpLevelUpData, m_iLogic.TreasureID, l_iSvrData.chartInfo.level))
            {
                return;
            }
            NationalTreasureChartHoleData l_iHoleData;
            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartHoleData(out l_iHoleData, m_iLogic.TreasureID, m_iLogic.HoleIndex))
            {
                return;
            }
            // Every level from 0 has one experience entry, so the last index is the top level; six
            // entries give max level 5, and no array gives 0.
            int l_iMaxLevel = l_iHoleData.arrLevelUpExp != null ? l_iHoleData.arrLevelUpExp.Length - 1 : 0;

            if (m_lblHoleLevel != null)
            {
                // Shows the hole level over the limit for the chart's current level, or "-" at max
                // level: level 3 with limit 5 gives "3/5", and level 5 of 5 gives "5/-".
                m_lblHoleLevel.text = StringBuilderEx.Instance
                    .Append(l_iHoleInfo.level.ToString())
                    .Append("/")
                    .Append(l_iHoleInfo.level == l_iMaxLevel ? "-" : l_iTreasureUpLevelUpData.nLevelUpLimit.ToString())
                    .Get();
            }
            int l_iExp = l_iHoleInfo.exp;
            int l_iMaxExp = 0;
            // The experience needed comes from the current level's entry, and the shown experience
            // is capped at it: exp 130 against 100 shows "100/100". If the level is outside the
            // array, the need stays 0 and the label reads "exp/0".
            if(l_iHoleData.arrLevelUpExp != null && l_iHoleInfo.level >= 0 && l_iHoleInfo.level < l_iHoleData.arrLevelUpExp.Length)
            {
                l_iMaxExp = l_iHoleData.arrLevelUpExp[l_iHoleInfo.level];
                if(l_iMaxExp > 0)
                {
                    if(l_iExp > l_iMaxExp)
                    {
                        l_iExp = l_iMaxExp;
                    }
                }
            }
            if (m_lblHoleExp != null)
            {
                m_lblHoleExp.text = StringBuilderEx.Instance
                    .Append(l_iExp.ToString())
                    .Append("/")
                    .Append(l_iMaxExp.ToString()).Get();
            }
            if(m_sdrHoleExp != null)
            {
                if(l_iMaxExp > 0)
                {
                    // At max level the bar is shown empty rather than full; it is also empty when
                    // the need is 0, which avoids dividing by zero.
                    if(l_iHoleInfo.level < l_iMaxLevel)
                    {
                        m_sdrHoleExp.value = (float)(l_iExp) / (float)l_iMaxExp;
                    }
                    else
                    {
                        m_sdrHoleExp.value = 0f;
                    }
                }
                else
                {
                    m_sdrHoleExp.value = 0f;
                }
            }

            // At max level, only the max marker is shown; otherwise the tip explains which chart
            // level unlocks more hole levels.
            if (l_iHoleInfo.level == l_iMaxLevel)
            {
                ToolsForUI.FastSetActive(m_objMaxLevel, true);
                ToolsForUI.FastSetActive(m_lblHoleMaxLevelTips, false);
            }
            else
            {
                ToolsForUI.FastSetActive(m_objMaxLevel, false);
                if (m_lblHoleMaxLevelTips != null)
                {
                    NationalTreasureChartLevelUpData l_iLevelUpData;
                    //需要玩家升级的目标级别
                    int l_iUpdateLevel = l_iSvrData.chartInfo.level + 1;
                    if (m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out l_iLevelUpData, m_iLogic.TreasureID, l_iUpdateLevel))
                    {
                        m_lblHoleMaxLevelTips.text = CTools.GetTextByStrID(90162109, l_iUpdateLevel, l_iLevelUpData.nLevelUpLimit);
                    }
                    else
                    {
                        m_lblHoleMaxLevelTips.text = string.Empty;
                    }
                }
            }

            //属性条
            if (m_tableProperty != null)
            {
                // Old rows are cleared first; new rows are created only when ltLevelAttri has an
                // entry for the hole's current level.
                ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel, m_iLogic);
                if(l_iHoleData.ltLevelAttri != null && l_iHoleInfo.level >= 0 && l_iHoleInfo.level < l_iHoleData.ltLevelAttri.Count)
                {
                    List<IdAndIntValue> l_ltProp = l_iHoleData.ltLevelAttri[l_iHoleInfo.level];
                    // The callback runs once for each created row with its index and binds that
                    // row to the matching attribute of the current level.
                    ToolsForUI.AddPanelList(ref m_ltPropertyItemPanel, m_iLogic, l_ltProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab", m_tableProperty.transform, (item, idx) =>
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetItem(l_ltProp[idx]);
                    });
                    // The table needs a reposition after rows are added so that they are laid out.
                    m_tableProperty.Reposition();
                }
            }
        }

        /// <summary>
        /// 加载待吞噬的道具列表
        /// </summary>
        private void LoadConsumeItemList()
        {
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.EventSetupObj = SetUpObj;
                // EventSetupObj is assigned before the refresh, so the list can request cells as
                // soon as it resizes.
                m_iRENLABEXListControl.RefreshCellCount(m_iLogic.ItemPackList.Count, true, true);
            }
        }

        /// <summary>
        /// 设置道具无限列表
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            if (m_iLogic == null)
            {
                return null;
            }
            // Returns null for indexes past the pack list, which can be shorter than the cell
            // count the list still expects.
            if (nIndex >= m_iLogic.ItemPackList.Count)
            {
                return null;
            }
            GameObject l_goRENLABEXPrefab = null;
            // Recycled cells from CellQueue are reused before a new prefab instance is loaded.
            if (m_iRENLABEXListControl.CellQueue.Count > 0)
            {
                l_goRENLABEXPrefab = m_iRENLABEXListControl.CellQueue.Dequeue();
            }
            else
            {
                l_goRENLABEXPrefab = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureHoleLvUpWindow_itemModel.prefab", m_iRENLABEXListControl.transform);
            }
            if (l_goRENLABEXPrefab != null)
            {
                UiBagEquipQuickDecomposeItemPanel l_iItemPanel = l_goRENLABEXPrefab.GetComponent<UiBagEquipQuickDecomposeItemPanel>();
                if (l_iItemPanel != null)
                {
                    l_iItemPanel.UiLogic = m_iLogic;
                    // The cell stores its pack index, which OnClickConsumeItem hands back to the
                    // logic; reapplying bSelect keeps a reused cell's highlight in step with the
                    // data.
                    l_iItemPanel.SetItem(m_iLogic.ItemPackList[nIndex].iBaseCell, nIndex);
                    l_iItemPanel.Selected = m_iLogic.ItemPackList[nIndex].bSelect;
                    l_iItemPanel.OnClickItemPanelEvt = OnClickConsumeItem;
                }
                return l_goRENLABEXPrefab;
            }
            return null;
        }

        /// <summary>
        /// 释放物品无限列表
        /// </summary>
        private void ReleaseListControl()
        {
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.Release(OnItemRelease);
            }
        }

        /// <summary>
        /// Runs for each cell when the list is released; the panel is released and deselected
        /// before the object is removed through UiLogic.
        /// </summary>
        private void OnItemRelease(GameObject aObj)
        {
            UiBagEquipQuickDecomposeItemPanel l_iItemPanel = aObj.GetComponent<UiBagEquipQuickDecomposeItemPanel>();
            if (l_iItemPanel != null)
            {
                l_iItemPanel.Release();
                l_iItemPanel.Selected = false;
            }
            UiLogic.RemovePanel(aObj);
        }

        private void OnClickConsumeItem(UiBagEquipQuickDecomposeItemPanel iItemPanel)
        {
            if (iItemPanel == null)
            {
                return;
            }
            if (m_iLogic != null)
            {
                // The logic toggles selection at the panel's index and returns the pack; the cell
                // copies its flag, and a null result leaves the cell unchanged.
                CItemBasePack iItemPack = m_iLogic.DoSelectOrCancelByIndex(iItemPanel.Index);
                if (iItemPack != null)
                {
                    iItemPanel.Selected = iItemPack.bSelect;
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        private void OnClickSwallow(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.DoSwallow();
            }
        }

        private void OnChartHoleUpgradeResult(bool bResult, int nTreasureDataID, int nHoleIndex)
        {
            if (bResult)
            {
                // Ignores failed upgrades and results for other treasures; the hole index is not
                // compared, so any hole of the same treasure triggers a reload.
                if(m_iLogic == null || m_iLogic.TreasureID != nTreasureDataID)
                {
                    return;
                }
                LoadLevelInfo();
                // The consumables are rebuilt after a successful upgrade and the list is resized,
                // so the view matches the logic's new pack list.
                m_iLogic.LoadUpgradeConsumeItem();
                if (m_iRENLABEXListControl != null)
                {
                    m_iRENLABEXListControl.RefreshCellCount(m_iLogic.ItemPackList.Count, true, true);
                }
            }
        }

        /// <summary>
        /// The item ID is not used, so any material change rebuilds the whole consumable list and
        /// resizes the view.
        /// </summary>
        private void OnUpdateMaterial(int nItemId)
        {
            if (m_iLogic == null)
            {
                return;
            }
            m_iLogic.LoadUpgradeConsumeItem();
            if (m_iRENLABEXListControl != null)
            {
                m_iRENLABEXListControl.RefreshCellCount(m_iLogic.ItemPackList.Count, true, true);
            }
        }
    }
}
