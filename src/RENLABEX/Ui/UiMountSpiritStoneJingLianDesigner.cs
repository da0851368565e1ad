/*
 * Drives a UI screen where the player picks one spirit stone from the bag as the target and up to
 * five more as cost items, sees the chance and the item cost, and sends the request through
 * UiMountSpiritStoneJingLianLogic. Two popup lists filter the bag by level and type. Every rebuild
 * asks uiLogic.GetAllSpiritStone with the current popup values, and SetUpObj fills each visible
 * cell from that same list by index. targetCell and costItems hold the selection: bag clicks,
 * target-slot clicks and cost-slot clicks change them, then RefreshTop redraws the top area and
 * recomputes gaiLvNum, which ClickDoBtn reads.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine.UI;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneJingLianDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Top slot that shows targetCell; RefreshTop hides it and shows it again only when a
        /// target is chosen.
        /// </summary>
        [SerializeField]
        [Tooltip("目标物品")]
        private UiBagEquipQuickDecomposeItemPanel m_targetItem;
        /// <summary>
        /// Cost slots filled by position from costItems; RefreshTop indexes this array with
        /// costItems indexes, so it needs at least as many entries as costItems can hold, which is
        /// five.
        /// </summary>
        [SerializeField]
        [Tooltip("添加物品")]
        private UiBagEquipQuickDecomposeItemPanel[] m_addItems;
        [SerializeField]
        [Tooltip("概率")]
        private UILabel m_GaiLvLabel;
        [SerializeField]
        [Tooltip("背包列表")]
        private RENLABEXListControl m_bagControlList;
        /// <summary>
        /// The selected entry's data is parsed with int.Parse before it is passed to
        /// GetAllSpiritStone, so every value added here must be an integer.
        /// </summary>
        [SerializeField]
        [Tooltip("灵石等级列表")]
        private RENLABEXPopupList m_EquipLevelType;
        /// <summary>
        /// The selected entry's data is passed to GetAllSpiritStone as a string, unlike the level
        /// popup.
        /// </summary>
        [SerializeField]
        [Tooltip("灵石类型列表")]
        private RENLABEXPopupList m_EquipType;
        [SerializeField]
        [Tooltip("精炼按钮")]
        private GameObject doBtn;
        [SerializeField]
        [Tooltip("消耗")]
        private UILabel xiaoHaoLabel;
        [SerializeField]
        [Tooltip("消耗图标")]
        private RenlabexUISprite xiaoHaoIcon;

        private UiMountSpiritStoneJingLianLogic uiLogic;

        /// <summary>
        /// Stone chosen to be worked on, or null when nothing is chosen; clicking it again in the
        /// bag or in the top slot clears the whole selection.
        /// </summary>
        private CItemBaseCell targetCell = null;
        /// <summary>
        /// Stones chosen as cost, at most five, in click order; it never holds targetCell, and
        /// entries are only added while a target is set.
        /// </summary>
        private List<CItemBaseCell> costItems = new List<CItemBaseCell>();

        /// <summary>
        /// Text ids for the level popup, paired by index with levelStrValue; the first entry also
        /// labels the 0 entry of the type popup.
        /// </summary>
        private List<int> levelStrIds = new List<int>
        {
            90300181,
            90300172,
            90300173,
            90300174,
            90300175,
            90300176,
            90300177,
            90300178,
            90300179,
        };
        /// <summary>
        /// Level values stored in the popup, one per text id above.
        /// </summary>
        private List<int> levelStrValue = new List<int>
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8

        };
        /// <summary>
        /// Filled in Init with one text id per matched typeStrValue entry, in the same order.
        /// </summary>
        private List<int> typeStrIds = new List<int>();
        /// <summary>
        /// Type filter values: 0 takes its text from levelStrIds[0], and the others are matched
        /// against MountSpiritStoneData.iId to find their name_id.
        /// </summary>
        private List<int> typeStrValue = new List<int>
        {
            0,
            15130001,
            15130002,
            15130003,
            15130004,
            15130005,
            15130006

        };

        /// <summary>
        /// First SpiritStoneCost entry of the target, set by RefreshTop; ClickDoBtn compares the
        /// held count with its nValue and skips that check while it is null.
        /// </summary>
        private IdAndIntValue xiaoHaoNum = null;

        /// <summary>
        /// Chance shown on m_GaiLvLabel, from 0 to 100; ClickDoBtn asks for confirmation when it is
        /// 50 or less.
        /// </summary>
        private int gaiLvNum = 0;

        public override void Init()
        {
            base.Init();

            uiLogic = (UiMountSpiritStoneJingLianLogic)UiLogic;

            // For value 0, the text id is added on the first dictionary entry, so it needs at
            // least one MountSpiritStoneData row. A value with no matching iId adds nothing, and
            // the popup loop below pairs typeStrIds[i] with typeStrValue[i] by index.
            typeStrIds.Clear();
            for (int i = 0; i < typeStrValue.Count; i++)
            {
                foreach (var temp in AData<MountSpiritStoneData>.Dict.Values)
                {
                    if (typeStrValue[i] == 0)
                    {
                        typeStrIds.Add(levelStrIds[0]);
                        break;
                    }

                    if (temp.iId == typeStrValue[i])
                    {
                        typeStrIds.Add(temp.name_id);
                        break;
                    }
                }
            }

            if (m_targetItem != null)
            {
                CTools.SetActive(m_targetItem.gameObject, false);
            }

            gaiLvNum = 0;
            xiaoHaoNum = null;
            costItems.Clear();

            if (doBtn != null)
            {
                UIEventListener.Get(doBtn.gameObject).onClick = ClickDoBtn;
            }

            if (m_EquipLevelType != null)
            {
                m_EquipLevelType.Clear();
                for (int i = 0; i < levelStrIds.Count; i++)
                {
                    m_EquipLevelType.AddItem(CTools.GetTextByStrID(levelStrIds[i]), levelStrValue[i]);
                }
            }

            if (m_EquipType != null)
            {
                m_EquipType.Clear();
                for (int i = 0; i < typeStrIds.Count; i++)
                {
                    m_EquipType.AddItem(CTools.GetTextByStrID(typeStrIds[i]), typeStrValue[i]);
                }
            }

            // Callbacks and index 0 are set only when both popups exist; the count query below
            // reads both popups' data directly.
            if (m_EquipLevelType != null && m_EquipType != null)
            {
                m_EquipLevelType.EventCallBack = OnClickLevelSelect;
                m_EquipLevelType.index = 0;

                m_EquipType.EventCallBack = OnClickTypeSelect;
                m_EquipType.index = 0;
            }


            if (m_bagControlList != null)
            {
                m_bagControlList.EventSetupObj = SetUpObj;
            }

            int count = 0;

            // Level goes in as an int and type as a string; the same null check and count pattern
            // repeats in every rebuild below.
            if (uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()) != null)
            {
                count = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count;
            }

            m_bagControlList.RefreshCellCount(count, true, true);
            m_bagControlList.Refresh();

            if (m_GaiLvLabel != null)
            {
                m_GaiLvLabel.text = CTools.GetTextByStrID(90300183, 0);
            }

            // Lets the logic call RefreshUi, which drops the selection and reloads the bag.
            uiLogic.EventRefreshUi = RefreshUi;
            RefreshTop();
        }

        /// <summary>
        /// Releases the bag cells through OnItemRelease, clears the selection and the cost entry,
        /// and unhooks the button before the base release.
        /// </summary>
        public override void Release()
        {
            if (m_bagControlList != null)
            {
                m_bagControlList.Release(OnItemRelease);
            }

            targetCell = null;
            costItems.Clear();

            xiaoHaoNum = null;

            if (doBtn != null)
            {
                UIEventListener.Get(doBtn.gameObject).onClick = null;
            }
            base.Release();
        }

        /// <summary>
        /// Per-cell release handed to the list control. It clears the panel and its highlight
        /// before returning the object to UiLogic, so a pooled cell does not carry an old Selected
        /// state.
        /// </summary>
        private void OnItemRelease(GameObject aObj)
        {
            var panel = aObj.GetComponent<UiBagEquipQuickDecomposeItemPanel>();
            if (panel != null)
            {
                panel.Release();
                panel.Selected = false;
            }
            UiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// Level filter change: releases every cell and rebuilds the list for the new filter, while
        /// targetCell and costItems are kept as they are.
        /// </summary>
        private void OnClickLevelSelect()
        {
            if (m_bagControlList != null)
            {
                m_bagControlList.Release(OnItemRelease);
            }

            int count = 0;

            if (uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()) != null)
            {
                count = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count;
            }

            m_bagControlList.RefreshCellCount(count, true, true);
            m_bagControlList.Refresh();
        }


        /// <summary>
        /// Type filter change, handled the same way as the level change.
        /// </summary>
        private void OnClickTypeSelect()
        {
            if (m_bagControlList != null)
            {
                m_bagControlList.Release(OnItemRelease);
            }

            int count = 0;

            if (uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()) != null)
            {
                count = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count;
            }

            m_bagControlList.RefreshCellCount(count, true, true);
            m_bagControlList.Refresh();
        }

        /// <summary>
        /// Runs when the logic raises EventRefreshUi. It re-sorts the spirit stone bag before
        /// counting, drops both target and costs, rebuilds the list with Refresh(false) and redraws
        /// the top area.
        /// </summary>
        private void RefreshUi()
        {
            CBagInfo bagInfo = uiLogic.ItemLogic.GetSpiritsStoneBag();
            bagInfo.ReSort();

            if (m_bagControlList != null)
            {
                m_bagControlList.Release(OnItemRelease);
            }

            targetCell = null;
            costItems.Clear();

            int count = 0;

            if (uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()) != null)
            {
                count = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count;
            }

            m_bagControlList.RefreshCellCount(count, true, true);
            m_bagControlList.Refresh(false);

            RefreshTop();
        }

        /// <summary>
        /// Cell factory for m_bagControlList. It returns null once nIndex reaches the filtered
        /// count. Otherwise it reuses a pooled object from CellQueue or loads the item prefab,
        /// binds the stone at nIndex, and highlights it when it is the target or a cost item.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            if (nIndex >= uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count)
            {
                return null;
            }
            GameObject newObj = null;
            if (m_bagControlList.CellQueue.Count > 0)
            {
                newObj = m_bagControlList.CellQueue.Dequeue();
            }
            else
            {
                newObj = uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/EquipmentDecompose_itemModel.prefab", m_bagControlList.transform);
            }

            if (newObj != null)
            {
                var panel = newObj.GetComponent<UiBagEquipQuickDecomposeItemPanel>();
                if (panel != null)
                {
                    var cell = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString())[nIndex];
                    panel.SetItem(cell, nIndex);

                    // Highlight is set on every setup, in both directions, so a reused cell
                    // matches the current selection.
                    if (panel.CellInfo != null && (costItems.Contains(cell) || panel.CellInfo.Equals(targetCell)))
                    {
                        panel.Selected = true;
                    }
                    else
                    {
                        panel.Selected = false;
                    }

                    panel.OnClickEvt = OnClickBag;
                }

                return newObj;
            }
            else
            {
                return newObj;
            }
        }

        /// <summary>
        /// Three cases. Clicking the current target clears target and costs. With no target, the
        /// stone becomes the target unless its data has is_top == 1, which shows a notice instead.
        /// Otherwise the stone toggles in costItems, and adds are ignored once five are held.
        /// Example: with target A and costs [B], clicking B leaves [], clicking C gives [B, C], and
        /// clicking A empties both.
        /// </summary>
        private void OnClickBag(CItemBaseCell info)
        {
            
            if (targetCell != null && targetCell.Equals(info))
            {
                targetCell = null;
                costItems.Clear();
            }
            else if (targetCell == null && !costItems.Contains(info))
            {
                CMountSpiritStonePartItemInfo mountSpiritStoneInfo = info.Meta as CMountSpiritStonePartItemInfo;
                if(mountSpiritStoneInfo.Data.is_top != 1)
                {
                    targetCell = info;
                }
                else
                {
                    //已达到最高等级
                    uiLogic.MoudlePlay.ShowNotice(90300230, 0);
                }

            }
            else
            {
                if (costItems.Contains(info))
                {
                    costItems.Remove(info);
                }
                else
                {
                    if (costItems.Count < 5)
                    {
                        costItems.Add(info);
                    }
                }
            }

            if (m_bagControlList != null)
            {
                // Updates the list without releasing its cells first, unlike the filter and slot
                // handlers, which call Release and then Refresh.
                m_bagControlList.RefreshCellCount(uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count, false, true);
            }

            RefreshTop();
        }

        /// <summary>
        /// Redraws the top area from targetCell and costItems and recomputes gaiLvNum. Every slot,
        /// label and icon is hidden or cleared first, then only what the current selection needs is
        /// shown again.
        /// </summary>
        private void RefreshTop()
        {
            m_targetItem.SetActive(false);
            if (xiaoHaoLabel != null && xiaoHaoIcon != null)
            {
                xiaoHaoLabel.text = string.Empty;
                CTools.SetActive(xiaoHaoIcon.gameObject, false);
            }

            if (targetCell != null)
            {
                m_targetItem.SetActive(true);
                m_targetItem.UiLogic = uiLogic;
                m_targetItem.Init();
                // Top slots are given fixed indices instead of a bag index: 1000 here and 1001 + i
                // for the cost slots.
                m_targetItem.SetItem(targetCell, 1000);
                m_targetItem.Selected = false;
                m_targetItem.OnClickEvt = OnClickTarget;

                CMountSpiritStonePartItemInfo mountSpiritStoneInfo = targetCell.Meta as CMountSpiritStonePartItemInfo;

                ItemBaseData stoneData = null;

                if (xiaoHaoLabel != null && xiaoHaoIcon != null)
                {
                    // Only the first SpiritStoneCost entry is used. When its id has no
                    // ItemBaseData row, the cost label and icon stay hidden and xiaoHaoNum keeps
                    // its earlier value.
                    if (AData<ItemBaseData>.Dict.TryGetValue(mountSpiritStoneInfo.Data.SpiritStoneCost[0].nID, out stoneData))
                    {
                        xiaoHaoNum = mountSpiritStoneInfo.Data.SpiritStoneCost[0];

                        int had = 0;
                        had = uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(xiaoHaoNum.nID, true);

                        // The label's text id is chosen by whether the held count, bound and
                        // unbound alike, covers nValue.
                        if (had < xiaoHaoNum.nValue)
                        {
                            xiaoHaoLabel.text = CTools.GetTextByStrID(90300232, xiaoHaoNum.nValue);
                        }
                        else
                        {
                            xiaoHaoLabel.text = CTools.GetTextByStrID(90300231, xiaoHaoNum.nValue);
                        }

                        CTools.SetActive(xiaoHaoIcon.gameObject, true);
                        SetIcon(xiaoHaoIcon, stoneData.icon.SourcePath);
                    }
                }
            }

            for (int i = 0; i < m_addItems.Length; i++)
            {
                m_addItems[i].SetActive(false);
            }
            if (costItems.Count > 0)
            {
                // SpiritStoneProbability is summed over all cost items by nID, then read at the
                // target's quality and capped at 100. Example: two cost items that each list 30
                // for quality 4, with a quality-4 target, give 60; four such items give 120, shown
                // as 100.
                Dictionary<int, int> allProbability = new Dictionary<int, int>();
                for (int i = 0; i < costItems.Count; i++)
                {
                    m_addItems[i].SetActive(true);
                    m_addItems[i].UiLogic = uiLogic;
                    m_addItems[i].Init();
                    m_addItems[i].SetItem(costItems[i], 1001 + i);
                    m_addItems[i].Selected = false;
                    m_addItems[i].OnClickEvt = OnClickCost;

                    CMountSpiritStonePartItemInfo mountSpiritStoneInfo = costItems[i].Meta as CMountSpiritStonePartItemInfo;

                    //获取概率
                    foreach (var temp in mountSpiritStoneInfo.Data.SpiritStoneProbability)
                    {
                        if (allProbability.ContainsKey(temp.nID))
                        {
                            allProbability[temp.nID] += temp.nValue;
                        }
                        else
                        {
                            allProbability.Add(temp.nID, temp.nValue);
                        }
                    }
                }

                if (m_GaiLvLabel != null)
                {
                    if (targetCell != null)
                    {
                        CMountSpiritStonePartItemInfo mountSpiritStoneInfo2 = targetCell.Meta as CMountSpiritStonePartItemInfo;

                        if (allProbability.ContainsKey(mountSpiritStoneInfo2.Data.quality))
                        {
                            gaiLvNum = allProbability[mountSpiritStoneInfo2.Data.quality] > 100 ? 100 : allProbability[mountSpiritStoneInfo2.Data.quality];
                            m_GaiLvLabel.text = CTools.GetTextByStrID(90300183, gaiLvNum);
                        }
                        else
                        {
                            // None of the cost items lists the target's quality, so the chance is
                            // 0.
                            gaiLvNum = 0;
                            m_GaiLvLabel.text = CTools.GetTextByStrID(90300183, 0);
                        }
                    }
                    else
                    {
                        gaiLvNum = 0;
                        m_GaiLvLabel.text = CTools.GetTextByStrID(90300183, 0);
                    }
                }
            }
            else
            {
                // No cost items means a chance of 0, which makes ClickDoBtn ask for confirmation.
                gaiLvNum = 0;
                m_GaiLvLabel.text = CTools.GetTextByStrID(90300183, 0);
            }

        }

        /// <summary>
        /// Does nothing without a target. When the held count is below the cost it stops with a
        /// notice. At a chance of 50 or less it opens a confirm box; otherwise it sends the target
        /// uid, the cost uids in click order and the target's hole id to OnClickJingLianBtn.
        /// </summary>
        private void ClickDoBtn(GameObject go)
        {
            if (targetCell == null)
            {
                return;
            }

            if (xiaoHaoNum != null)
            {
                int had = 0;

                had = uiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(xiaoHaoNum.nID, true);
                if (had < xiaoHaoNum.nValue)
                {
                    //道具不足
                    uiLogic.MoudlePlay.ShowNotice(90300185, 0);
                    return;
                }
            }

            if (gaiLvNum <= 50)
            {
                ShowTip();
            }
            else
            {
                var tar = targetCell.Meta.strUid;
                List<string> cost = new List<string>();
                for (int i = 0; i < costItems.Count; i++)
                {
                    cost.Add(costItems[i].Meta.strUid);
                }

                uiLogic.OnClickJingLianBtn(tar, cost, uiLogic.MoudlePlay.LogicMount.GetHoleId(tar));
            }
        }

        /// <summary>
        /// funcOne is an empty handler for the left button. funcTwo repeats the send path of
        /// ClickDoBtn and checks targetCell again, because the fields are read when the button is
        /// pressed, not when the box opens.
        /// </summary>
        private void ShowTip()
        {
            UiMessageBoxLogic.DelegateBtnCallBack funcOne = () =>
            {
            };
            UiMessageBoxLogic.DelegateBtnCallBack funcTwo = () =>
            {
                if (targetCell == null)
                {
                    return;
                }
                var tar = targetCell.Meta.strUid;
                List<string> cost = new List<string>();
                for (int i = 0; i < costItems.Count; i++)
                {
                    cost.Add(costItems[i].Meta.strUid);
                }

                uiLogic.OnClickJingLianBtn(tar, cost, uiLogic.MoudlePlay.LogicMount.GetHoleId(tar));
            };
            uiLogic.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90300187, 90300188, 90099594, 90099595, funcOne, funcTwo, true);
        }

        /// <summary>
        /// Clicking the top target slot clears both target and costs, then rebuilds the bag list so
        /// no cell stays highlighted.
        /// </summary>
        private void OnClickTarget(CItemBaseCell info)
        {
            costItems.Clear();
            targetCell = null;

            if (m_bagControlList != null)
            {
                m_bagControlList.Release(OnItemRelease);
            }

            int count = 0;

            if (uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString())!=null)
            {
                count = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count;
            }

            m_bagControlList.RefreshCellCount(count, true, true);
            m_bagControlList.Refresh();

            RefreshTop();
        }

        /// <summary>
        /// Clicking a cost slot removes only that stone. RefreshTop then refills the slots by
        /// index, so the remaining cost items move down to close the gap.
        /// </summary>
        private void OnClickCost(CItemBaseCell info)
        {
            if (costItems.Contains(info))
            {
                costItems.Remove(info);
            }

            if (m_bagControlList != null)
            {
                m_bagControlList.Release(OnItemRelease);
            }

            int count = 0;

            if (uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()) != null)
            {
                count = uiLogic.GetAllSpiritStone(int.Parse(m_EquipLevelType.data.ToString()), m_EquipType.data.ToString()).Count;
            }

            m_bagControlList.RefreshCellCount(count, true, true);
            m_bagControlList.Refresh();

            RefreshTop();
        }

    }
}
