/*
 * Shows what the selected treasure costs to level up, shows or hides the grade-up button, and
 * lights a red point when every cost is fully owned. Init binds the two buttons and prepares the
 * cost slots. A selection, or a successful level or grade result, calls LoadTrainUI. LoadTrainUI
 * caches the cost list, fills the slots and then rechecks the red point through IsCostEnough.
 * Release unbinds the buttons and drops the cached state.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宝藏培养：显示选中宝藏升级消耗的物品，升级和进阶按钮，消耗足够时显示红点
    /// </summary>
    public class UiNationalTreasureTrainPanel : UiNationalTreasurePanelBase
    {
        [SerializeField, Tooltip("升级消耗的物品")]
        private List<UiCommonSmallItemPanel> m_ltCostItem = null;
        [SerializeField, Tooltip("升级按钮")]
        private GameObject m_objLevelUp = null;
        [SerializeField, Tooltip("进阶按钮")]
        private GameObject m_objGradeUp = null;
        [SerializeField, Tooltip("红点")]
        private GameObject m_objRedPoint = null;

        private UiNationalTreasureDetailsLogic m_iLogic;
        /// <summary>
        /// Cost list of the treasure last loaded, read again by IsCostEnough; null when the lookup
        /// failed or nothing is loaded yet.
        /// </summary>
        private List<IdAndIntValue> m_ltCost;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiNationalTreasureDetailsLogic;
            UIEventListener.Get(m_objLevelUp).onClick = OnClickLevelUp;
            UIEventListener.Get(m_objGradeUp).onClick = OnClickGradeUp;
            if (m_ltCostItem != null)
            {
                for (int i = 0; i < m_ltCostItem.Count; i++)
                {
                    if (m_ltCostItem[i] != null)
                    {
                        m_ltCostItem[i].UiLogic = UiLogic;
                        m_ltCostItem[i].Init();
                    }
                }
            }
        }

        public override void Release()
        {
            // The click handlers set in Init are cleared here so a released panel no longer
            // forwards clicks to the logic.
            UIEventListener.Get(m_objLevelUp).onClick = null;
            UIEventListener.Get(m_objGradeUp).onClick = null;
            if (m_ltCostItem != null)
            {
                for (int i = 0; i < m_ltCostItem.Count; i++)
                {
                    if (m_ltCostItem[i] != null)
                    {
                        m_ltCostItem[i].Release();
                    }
                }
            }
            m_ltCost = null;
            m_iLogic = null;
            base.Release();
        }

        public void OnCheckedNationalTreasureItem(int nIdx)
        {
            LoadTrainUI(nIdx);
        }

        public void OnUpdateTreasureLevelAndGradeResult(bool bResult, int nTreasureDataID, bool bAdvance)
        {
            // Only a successful result redraws; the data ID is turned back into a list index
            // before reloading.
            if (bResult && null != m_iLogic)
            {
                LoadTrainUI(m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureIndexByDataID(nTreasureDataID));
            }
        }

        /// <summary>
        /// Rechecks against the cost cached by the last LoadTrainUI, without reloading it.
        /// </summary>
        public void OnChangeTreasureRedPoint()
        {
            CommonDesigner.SetObjectVisable(m_objRedPoint, IsCostEnough());
        }

        private void LoadTrainUI(int nIdx)
        {
            // Cleared first so a failed lookup hides every slot and the grade-up button instead of
            // keeping the previous treasure's cost.
            m_ltCost = null;
            bool bCanGradeUp = false;
            NationalTreasureStrengthenData aStrengthenData;
            if (null != m_iLogic && m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureStrengthenDataByIndxe(out aStrengthenData, nIdx) && aStrengthenData != null)
            {
                m_ltCost = aStrengthenData.ltTreasureLvlupConsume;
                // 没有下一阶时 nAdvancedUp 为负
                bCanGradeUp = aStrengthenData.nAdvancedUp >= 0;
            }
            CommonDesigner.SetObjectVisable(m_objGradeUp, bCanGradeUp);
            if (m_ltCostItem != null)
            {
                for (int i = 0; i < m_ltCostItem.Count; i++)
                {
                    if (m_ltCostItem[i] == null)
                    {
                        continue;
                    }
                    // Slots beyond the cost count are hidden; with 4 slots and 2 costs, slots 0
                    // and 1 show and 2 and 3 hide. Costs beyond the slot count are not shown but
                    // still count in IsCostEnough.
                    if (m_ltCost != null && i < m_ltCost.Count)
                    {
                        m_ltCostItem[i].SetActive(true);
                        // m_iLogic is non-null here, since m_ltCost is only set when the logic
                        // exists.
                        m_ltCostItem[i].SetItemCount(m_iLogic.MoudlePlay, m_ltCost[i].nID, m_ltCost[i].nValue);
                        m_ltCostItem[i].AddClickEvent(m_iLogic.MoudlePlay, m_iLogic);
                    }
                    else
                    {
                        m_ltCostItem[i].SetActive(false);
                    }
                }
            }
            OnChangeTreasureRedPoint();
        }

        private bool IsCostEnough()
        {
            // No cost at all shows no red point.
            if (m_ltCost == null || m_ltCost.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < m_ltCost.Count; i++)
            {
                // Every entry must be fully owned; owning 4 of a needed 5 for any one item returns
                // false.
                if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_ltCost[i].nID, true) < m_ltCost[i].nValue)
                {
                    return false;
                }
            }
            return true;
        }

        private void OnClickLevelUp(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.DoLevelUp();
            }
        }

        private void OnClickGradeUp(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.DoGradeUp();
            }
        }
    }
}
