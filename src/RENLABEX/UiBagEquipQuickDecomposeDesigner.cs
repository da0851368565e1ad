/*
 * Drives the quick-decompose panel. Three type toggles switch the logic object's EDecomposeType,
 * and both type clicks and filter-toggle changes lead into RefreshChooses. RefreshChooses shows
 * the matching part, rebuilds the chosen set from the quality or refining-type filter and
 * refreshes both lists. The left list is filled by leftBagControl, which calls SetUpObj for each
 * index and reuses queued cells. The right table shows what the selected cells would yield, taken
 * from the logic's GetDecomposeItems. selectedCells is the state shared by left-list clicks,
 * filter refreshes and the decompose request. Init must run before ShowFinished because it sets
 * m_logic and creates the right table, and Release unhooks the logic events and filter handlers
 * that Init added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX
{
    namespace Ui
    {
        /// <summary>
        /// 游戏中对应的UI是　快速分解
        /// 界面实现
        /// </summary>
        [BomberUiPanelEditor]
        public class  UiBagEquipQuickDecomposeDesigner : NGUIDesignerBase
        {
            /// <summary>
            /// 装备Toggle
            /// </summary>
            [SerializeField, Tooltip("装备Toggle")]
            UIToggle toggleEquip;
            /// <summary>
            /// 坐骑部件Toggle
            /// </summary>
            [SerializeField, Tooltip("坐骑部件Toggle")]
            UIToggle toggleMountPart;
            /// <summary>
            /// 分解提炼Toggle
            /// </summary>
            [SerializeField, Tooltip("分解提炼Toggle")]
            UIToggle toggleRefining;
            /// <summary>
            /// 装备Part
            /// </summary>
            [SerializeField, Tooltip("装备Part")]
            GameObject partEquipObj;
            /// <summary>
            /// 坐骑部件Part
            /// </summary>
            [SerializeField, Tooltip("坐骑部件Part")]
            GameObject partMountPartObj;
            /// <summary>
            /// 分解提炼Part
            /// </summary>
            [SerializeField, Tooltip("分解提炼Part")]
            GameObject partRefiningObj;
            /// <summary>
            /// 左侧物品列表ListControl
            /// </summary>
            [SerializeField, Tooltip("左侧物品列表ListControl")]
            RENLABEXListControl leftBagControl;
            /// <summary>
            /// 右侧物品列表
            /// </summary>
            [SerializeField, Tooltip("右侧物品列表")]
            UITable rightBag;
            /// <summary>
            /// 左侧滚动区
            /// </summary>
            [SerializeField, Tooltip("左侧滚动区")]
            UIScrollView leftScrollView;
            /// <summary>
            /// 右侧滚动区
            /// </summary>
            [SerializeField, Tooltip("右侧滚动区")]
            UIScrollView rightScrollView;
            /// <summary>
            /// 分解获得货币数量
            /// </summary>
            [SerializeField, Tooltip("分解获得货币数量")]
            UILabel decomposeMoneyLabel;
            /// <summary>
            /// 分解设置按钮
            /// </summary>
            [SerializeField, Tooltip("分解设置按钮")]
            GameObject objDecomposeSettingBtn;
            /// <summary>
            /// 品质选择Toggle Root
            /// </summary>
            [SerializeField, Tooltip("品质选择Toggle Root")]
            GameObject objQualityToggle;
            /// <summary>
            /// 分解类型Toggle Root
            /// </summary>
            [SerializeField, Tooltip("分解类型Toggle Root")]
            GameObject objRefiningTypeToggle;
            /// <summary>
            /// 品质选择Toggle，按品质顺序
            /// </summary>
            [SerializeField, Tooltip("品质选择Toggle，按品质顺序")]
            UIToggle[] qualityFilterToggles;
            /// <summary>
            /// 分解类型Toggle，按l类型顺序，类型间互斥
            /// </summary>
            [SerializeField, Tooltip("分解类型Toggle，按l类型顺序，类型间互斥")]
            UIToggle[] refiningTypeFilterToggles;

            /// <summary>
            /// 分解播放特效
            /// </summary>
            [SerializeField, Tooltip("分解播放特效")]
            GameObject effectObj;
            /// <summary>
            /// 特效key
            /// </summary>
            bool effectObjKey = false;
            /// <summary>
            /// 左侧列表最低显示数量
            /// </summary>
            [SerializeField, Tooltip("左侧列表最低显示数量")]
            int leftMinCount = 20;
            /// <summary>
            /// 右侧列表最低显示数量
            /// </summary>
            [SerializeField, Tooltip("右侧列表最低显示数量")]
            int rightMinCount = 20;

            #region 变量

            /// <summary>
            /// 快速分解界面逻辑
            /// </summary>
            UiBagQuickDecomposeLogic m_logic;
            /// <summary>
            /// 右侧分解物品列表
            /// </summary>
            DynamicTable<UiCommonSmallItemPanel> decomposeItemsList;
            /// <summary>
            /// 所选择的物品列表
            /// </summary>
            List<CItemBaseCell> selectedCells = new List<CItemBaseCell>();
            /// <summary>
            /// 所选择的分解品质列表
            /// </summary>
            List<E_Quality> selectedQualities = new List<E_Quality>();
            #endregion

            /// <summary>
            /// 点击拆解设置
            /// </summary>
            [BomberUiMethodEditor]
            void OnClickAutoDecompose()
            {
                // Delegates entirely to the logic object's ShowAutoSetting; this panel keeps no
                // setting state of its own.
                m_logic.ShowAutoSetting();
            }

            /// <summary>
            /// 点击拆解按钮
            /// </summary>
            [BomberUiMethodEditor]
            void OnClickDecompose()
            {
                // Passes the selectedCells list itself, so the request covers the cells currently
                // marked in the left list; the effect only plays later, when the logic raises
                // EventOnSureDecompose and OnSureDecompose runs.
                m_logic.OnClickDecompose(selectedCells);
            }

            /// <summary>
            /// 确定分解
            /// </summary>
            void OnSureDecompose()
            {
                // With nothing selected, a confirmation plays no effect.
                if (selectedCells != null && selectedCells.Count > 0)
                {
                    if (effectObj != null)
                    {
                        // Turning the object off before the load and back on after it lets the
                        // effect replay on each confirmed decompose. effectObjKey is passed by ref
                        // so the helper can update it, and Release passes the same field and
                        // effect id to RemoveUiEffect.
                        effectObj.SetActive(false);
                        LoadUiEffect(91101132, effectObj.transform,ref effectObjKey);
                        effectObj.SetActive(true);
                    }
                }
            }

            /// <summary>
            /// 延迟分解循环特效
            /// </summary>
            void DelayDecompose()
            {
            }

            /// <summary>
            /// 点击关闭
            /// </summary>
            [BomberUiMethodEditor]
            void OnClickClose()
            {
                UiLogic.Close();
            }


            #region UI显示方式

            /// <summary>
            /// 界面刚刚初始化
            /// </summary>
            public override void Init()
            {
                // Precondition: UiLogic must be a UiBagQuickDecomposeLogic. Otherwise the as-cast
                // yields null and the next line throws. Every later method dereferences m_logic,
                // so Init has to run before any of them.
                m_logic = UiLogic as UiBagQuickDecomposeLogic;
                // Both subscriptions are undone at the start of Release; without that, a released
                // panel would still react to decompose results and confirmations.
                m_logic.OnDecomposeResult += OnEquipResolveResult;
                m_logic.EventOnSureDecompose += OnSureDecompose;

                //右侧分解产出物品列表
                if (decomposeItemsList == null)
                {
                    // Built once per Init/Release cycle: Release clears and nulls it, so the next
                    // Init creates it again. Rows come from the small-item prefab under rightBag,
                    // with OnRightBagLoaded as the per-item callback. It must exist before the
                    // filter toggles are set below, because a toggle change can already reach
                    // RefreshDecomposeItemList.
                    decomposeItemsList = new DynamicTable<UiCommonSmallItemPanel>
                        (UiLogic,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab",
                        rightBag.transform,
                        OnRightBagLoaded,
                        false);
                }

                if (leftBagControl != null)
                {
                    // The list control builds its rows by calling SetUpObj with each index; see
                    // SetUpObj for reuse and selection marks.
                    leftBagControl.EventSetupObj = SetUpObj;
                }

                // Hooks RefreshChooses on every filter toggle and turns on the defaults: white and
                // green quality, and the common refining type. Switching a toggle on fires its
                // onChange when the value changes, so RefreshChooses can already run here; that is
                // why m_logic and decomposeItemsList are set up first.
                InitQualityToggles();
                InitRefiningTypeToggles();

                // A click on a type toggle sets the decompose type and refreshes. ShowFinished
                // turns the matching toggle on through Set, which does not go through these click
                // handlers.
                ToolsForUI.AddClickEvent(toggleEquip, OnClickToggleEquip);
                ToolsForUI.AddClickEvent(toggleMountPart, OnClickToggleMountPart);
                ToolsForUI.AddClickEvent(toggleRefining, OnClickToggleRefining);

                base.Init();
            }


            /// <summary>
            /// 界面释放
            /// </summary>
            public override void Release()
            {
                m_logic.OnDecomposeResult -= OnEquipResolveResult;
                m_logic.EventOnSureDecompose -= OnSureDecompose;
                // The filter handlers are removed before the list control is released, so toggles
                // being switched off here do not start a refresh while rows are being torn down.
                ReleaseQualityToggles();
                ReleaseRefiningTypeToggles();
                ReleaseListControl();

                // Uses the same effect id and key field as OnSureDecompose, so the effect loaded
                // there is removed.
                if(effectObj != null)
                    RemoveUiEffect(91101132, effectObj.transform, ref effectObjKey);

                // With selectedQualities empty, the default white and green filters set by the
                // next Init count as newly added, so RefreshQualityChooses preselects every item
                // of those qualities again.
                selectedCells.Clear();
                selectedQualities.Clear();

                // Nulling the table lets the null check in Init create a fresh one on the next
                // opening.
                if (decomposeItemsList != null)
                {
                    decomposeItemsList.Clear();
                    decomposeItemsList = null;
                }

                // Each type toggle is reset to off with startsActive cleared, so only ShowFinished
                // decides which one starts on at the next opening.
                if (toggleEquip != null)
                {
                    toggleEquip.startsActive = false;
                    toggleEquip.Set(false);
                }
                if (toggleMountPart != null)
                {
                    toggleMountPart.startsActive = false;
                    toggleMountPart.Set(false);
                }
                if (toggleRefining != null)
                {
                    toggleRefining.startsActive = false;
                    toggleRefining.Set(false);
                }

                base.Release();
            }

            /// <summary>
            /// 完成界面动画后的逻辑处理
            /// </summary>
            public override void ShowFinished()
            {
                // Both scroll views go back to their starting position each time the panel
                // finishes showing.
                if (leftScrollView != null)
                {
                    leftScrollView.ResetPosition();
                }
                if (rightScrollView != null)
                {
                    rightScrollView.ResetPosition();
                }

                // The effect stays hidden until a decompose is confirmed.
                if (effectObj != null)
                {
                    effectObj.SetActive(false);
                }

                // Turns on the toggle for the type m_logic already holds, so the panel opens on
                // that type; any other type value leaves all three off.
                switch (m_logic.EDecomposeType)
                {
                    case E_DecomposeType.equip:
                        if (toggleEquip != null)
                        {
                            toggleEquip.startsActive = true;
                            toggleEquip.Set(true);
                        }
                        break;
                    case E_DecomposeType.mountPart:
                        if (toggleMountPart != null)
                        {
                            toggleMountPart.startsActive = true;
                            toggleMountPart.Set(true);
                        }
                        break;
                    case E_DecomposeType.refining:
                        if (toggleRefining != null)
                        {
                            toggleRefining.startsActive = true;
                            toggleRefining.Set(true);
                        }
                        break;
                    default:
                        break;
                }
                // Setting a type toggle with Set does not go through its click handler, so the
                // parts and lists are refreshed here directly.
                RefreshChooses();
                base.ShowFinished();
            }

            #endregion

            #region 响应事件

            void OnEquipResolveResult(int resultCode)
            {
                // Only result code 1 triggers a refresh; any other code leaves the lists and
                // selection as they were.
                if (resultCode == 1) {
                    // The refresh drops from selectedCells every cell that the logic's filtered
                    // list no longer returns.
                    RefreshChooses();
                }
            }
            //初始化右侧panel
            void OnRightBagLoaded(UiCommonSmallItemPanel item)
            {
                // Each right-side cell gets a click handler bound to the logic's MoudlePlay and to
                // UiLogic.
                item.AddClickEvent(m_logic.MoudlePlay, UiLogic);
            }
            //点击左侧物品
            void OnClickLeftBag(CItemBaseCell info)
            {
                //由于服务器需要会反馈已选择的具体值出来，影响了手动选择，暂时强制改成完全手动选择
                if (selectedCells.Contains(info))
                {
                    // A click toggles membership, so a second click on the same cell deselects it.
                    selectedCells.Remove(info);
                }
                else
                {
                    selectedCells.Add(info);
                }
                if (leftBagControl != null)
                {
                    // Rebuilds the left rows so each row's Selected flag is read again from
                    // selectedCells in SetUpObj. Unlike RefreshBagList, it omits the second
                    // argument and leaves the scroll position where the user clicked.
                    leftBagControl.RefreshCellCount(m_logic.GetAllCanSellitems().Count);
                }

                // Recomputes the right-side yield and the coin total from the new selection.
                RefreshBagSelectState();
            }
            #endregion

            #region 逻辑方法

            /// <summary>
            /// Quality filters show for equip and mount parts, refining-type filters show only for
            /// refining, and the auto-decompose setting button shows for every type except
            /// refining.
            /// </summary>
            private void SetUIWithDecomposeType()
            {
                ToolsForUI.FastSetActive(objQualityToggle, m_logic.EDecomposeType == E_DecomposeType.equip || m_logic.EDecomposeType == E_DecomposeType.mountPart);
                ToolsForUI.FastSetActive(objRefiningTypeToggle, m_logic.EDecomposeType == E_DecomposeType.refining);
                ToolsForUI.FastSetActive(objDecomposeSettingBtn, m_logic.EDecomposeType != E_DecomposeType.refining);
            }

            /// <summary>
            /// 初始化物品品质Toggles
            /// </summary>
            private void InitQualityToggles()
            {
                // The root is forced active before handlers are hooked and defaults set;
                // SetUIWithDecomposeType hides it again if the current type does not use quality
                // filters.
                ToolsForUI.FastSetActive(objQualityToggle, true);
                // Toggle i stands for quality value i + 1, matching the casts in
                // RefreshQualityChooses and SetDefaultToggle. A null array or null entries are
                // skipped.
                for (int i = 0; qualityFilterToggles != null && i < qualityFilterToggles.Length; i++)
                {
                    if (qualityFilterToggles[i] != null)
                    {
                        EventDelegate.Add(qualityFilterToggles[i].onChange, RefreshChooses);
                    }
                }
                // SetDefaultToggle maps each quality to index value - 1; for example, a quality
                // whose value is 2 turns on toggle 1.
                SetDefaultToggle(E_Quality.E_Quality_White);
                SetDefaultToggle(E_Quality.E_Quality_Green);
            }
            /// <summary>
            /// 卸载物品品质Toggles
            /// </summary>
            private void ReleaseQualityToggles()
            {
                for (int i = 0; qualityFilterToggles != null && i < qualityFilterToggles.Length; i++)
                {
                    if (qualityFilterToggles[i] != null)
                    {
                        // The handler is removed before the toggle is switched off, so Set(false)
                        // does not trigger RefreshChooses during release.
                        EventDelegate.Remove(qualityFilterToggles[i].onChange, RefreshChooses);
                        // Every quality toggle is left off, so the defaults set by the next Init
                        // register as a change.
                        qualityFilterToggles[i].Set(false);
                    }
                }
            }
            /// <summary>
            /// 初始化物品分解类型Toggles
            /// </summary>
            private void InitRefiningTypeToggles()
            {
                // Same forced activation as the quality root; SetUIWithDecomposeType hides it
                // again unless the type is refining.
                ToolsForUI.FastSetActive(objRefiningTypeToggle, true);
                for (int i = 0; refiningTypeFilterToggles != null && i < refiningTypeFilterToggles.Length; i++)
                {
                    if (refiningTypeFilterToggles[i] != null)
                    {
                        // The refining-type toggles share the RefreshChooses handler, so a change
                        // refreshes the lists for whichever decompose type is current.
                        EventDelegate.Add(refiningTypeFilterToggles[i].onChange, RefreshChooses);
                    }
                }
                // Common is the default refining type, chosen through the same index = value - 1
                // mapping.
                SetRefiningTypeToggle(E_RefiningType.common);
            }
            /// <summary>
            /// 卸载物品分解类型Toggles
            /// </summary>
            private void ReleaseRefiningTypeToggles()
            {
                // Only the handlers are removed here; the refining toggles keep their values, and
                // the next Init turns common on again.
                for (int i = 0; refiningTypeFilterToggles != null && i < refiningTypeFilterToggles.Length; i++)
                {
                    if (refiningTypeFilterToggles[i] != null)
                    {
                        EventDelegate.Remove(refiningTypeFilterToggles[i].onChange, RefreshChooses);
                    }
                }
            }

            /// <summary>
            /// 变更物品品质过滤项 
            /// </summary>
            private void OnChangeQualityChooses()
            {
                RefreshChooses();
            }
            /// <summary>
            /// 变更分解类型过滤项 
            /// </summary>
            private void OnChangeRefiningTypeChooses()
            {
                RefreshChooses();
            }

            /// <summary>
            /// The central refresh, reached from type clicks, filter toggles, ShowFinished and a
            /// successful decompose result. It sets which controls and part show, runs the
            /// red-point check, then rebuilds the selection for the active kind of filter.
            /// </summary>
            private void RefreshChooses()
            {
                SetUIWithDecomposeType();
                // Each refresh also asks ItemLogic to re-check the equip break-through red point.
                m_logic.MoudlePlay.ItemLogic.CheckEquipBreakThroughRedPoint();

                // The part object that matches EDecomposeType is shown and the others are hidden;
                // a type outside these three hides all of them.
                if (partEquipObj != null) {
                    partEquipObj.SetActive(m_logic.EDecomposeType == E_DecomposeType.equip);
                }
                if (partMountPartObj != null) {
                    partMountPartObj.SetActive(m_logic.EDecomposeType == E_DecomposeType.mountPart);
                }
                if (partRefiningObj != null) {
                    partRefiningObj.SetActive(m_logic.EDecomposeType == E_DecomposeType.refining);
                }

                // Refining filters by a single type, while equip and mount parts filter by any set
                // of qualities.
                if (m_logic.EDecomposeType == E_DecomposeType.refining) {
                    RefreshRefiningTypeChooses();
                } else {
                    RefreshQualityChooses();
                }
            }

            /// <summary>
            /// Collects the toggled qualities and asks the logic for the sellable items of those
            /// qualities. It then drops selected cells outside that set and auto-selects every item
            /// whose quality was switched on since the last refresh. Example: white was on before,
            /// and now white and green are on. Green is then the only new quality, so all green
            /// items are added, while white items the user deselected stay deselected.
            /// </summary>
            private void RefreshQualityChooses()
            {
                List<E_Quality> totalQuality = new List<E_Quality>();
                List<E_Quality> newQuality = new List<E_Quality>();
                //更新已选品质
                for (int i = 0; i < qualityFilterToggles.Length; i++)
                {
                    // Index i maps to quality value i + 1, so the toggle array must follow quality
                    // order from value 1 upward.
                    E_Quality curQuality = (E_Quality)(i + 1);
                    if (qualityFilterToggles[i].value)
                    {
                        totalQuality.Add(curQuality);
                        if (!selectedQualities.Contains(curQuality))
                        {
                            newQuality.Add(curQuality);
                        }
                    }
                }

                // A null result skips the whole update, leaving the selection, the remembered
                // qualities and both lists unchanged.
                List<CItemBaseCell> q = m_logic.GetAllSellItemsByQuality(totalQuality);
                if (q != null)
                {
                    for (int i = 0; selectedCells != null && i < selectedCells.Count; i++)
                    {
                        // Cells whose quality was switched off, or that the logic no longer
                        // returns, leave the selection.
                        if (!q.Contains(selectedCells[i]))
                        {
                            selectedCells.RemoveAt(i);
                            // Stepping i back after RemoveAt keeps the loop from skipping the
                            // element that shifts into slot i.
                            i--;
                        }
                    }
                    //加入新添加的品质物品
                    if (newQuality != null)
                    {
                        for (int i = 0; i < q.Count; i++)
                        {
                            // Null entries are skipped and cells already selected are not added
                            // twice, so repeated refreshes keep selectedCells free of duplicates.
                            if (q[i] != null && newQuality.Contains((E_Quality)q[i].Meta.aModelData.quality) && !selectedCells.Contains(q[i]))
                            {
                                selectedCells.Add(q[i]);
                            }
                        }
                    }

                    // The current set becomes the baseline for the next refresh's new-quality
                    // comparison.
                    selectedQualities.Clear();
                    if (totalQuality != null)
                    {
                        selectedQualities.AddRange(totalQuality);
                    }
                    // Rebuilds the left list and the right-side yield from the updated selection.
                    RefreshBagList();
                }
            }

            /// <summary>
            /// The first toggle that is on sets the refining type, and common is used when none is
            /// on. Selected cells outside the logic's list for that type are dropped, but unlike
            /// the quality path nothing is auto-selected.
            /// </summary>
            private void RefreshRefiningTypeChooses()
            {
                E_RefiningType refiningType = E_RefiningType.common;
                for (int i = 0; i < refiningTypeFilterToggles.Length; i++)
                {
                    if (refiningTypeFilterToggles[i].value)
                    {
                        // Toggle i maps to refining type value i + 1, the inverse of
                        // SetRefiningTypeToggle.
                        refiningType = (E_RefiningType)(i + 1);
                        break;
                    }
                }
                    
                List<CItemBaseCell> ct_items = m_logic.GetAllSellItemsByRefiningType(refiningType);
                if (ct_items != null)
                {
                    for (int i = 0; selectedCells != null && i < selectedCells.Count; i++)
                    {
                        if (!ct_items.Contains(selectedCells[i]))
                        {
                            selectedCells.RemoveAt(i);
                            // Same step-back as in the quality path, so no element is skipped
                            // after a removal.
                            i--;
                        }
                    }
                    RefreshBagList();
                }
            }

            /// <summary>
            /// Turns on the toggle at index quality - 1 and marks it as starting active.
            /// Out-of-range indexes, such as one from a quality whose value is 0, are ignored.
            /// </summary>
            private void SetDefaultToggle(E_Quality quality)
            {
                int index = (int)quality - 1;
                if (qualityFilterToggles != null && qualityFilterToggles.Length > index && index >= 0) {
                    qualityFilterToggles[index].startsActive = true;
                    qualityFilterToggles[index].Set(true);
                }
            }
            private void SetRefiningTypeToggle(E_RefiningType refiningType)
            {
                int index = (int)refiningType - 1;
                // The loop only acts at the index already checked here, so the net effect is
                // turning that one toggle on; the other toggles are left as they are.
                if (index < refiningTypeFilterToggles.Length && index >= 0)
                {
                    for(int i = 0; i < refiningTypeFilterToggles.Length; i++)
                    {
                        if(index == i)
                        {
                            refiningTypeFilterToggles[index].startsActive = true;
                            refiningTypeFilterToggles[index].Set(true);
                        }
                    }
                }
            }
            #endregion

            #region 弹窗背包物品列表项点击购买

            /// <summary>
            /// //刷新背包列表，比刷新其他列表要优先刷新
            /// </summary>
            void RefreshBagList()
            {
                // Passes true as the second argument, which OnClickLeftBag does not, and also
                // resets the left scroll view, so the list goes back to its start whenever the
                // filters change.
                if (leftBagControl != null)
                {
                    // The row count is the length of the logic's GetAllCanSellitems list, the same
                    // list that SetUpObj indexes into.
                    leftBagControl.RefreshCellCount(m_logic.GetAllCanSellitems().Count, true);
                }

                if (leftScrollView != null)
                {
                    leftScrollView.ResetPosition();
                }

                // The right side is refreshed last, after the left rows have been rebuilt.
                RefreshBagSelectState();
            }
            /// <summary>
            /// 卸载滚动区
            /// </summary>
            void ReleaseListControl()
            {
                if (leftBagControl != null)
                {
                    // The list control calls OnItemRelease with each row GameObject it releases.
                    leftBagControl.Release(OnItemRelease);
                }
            }
            /// <summary>
            /// 卸载后的操作
            /// </summary>
            /// <param name="aObj"></param>
            void OnItemRelease(GameObject aObj)
            {
                // The panel's data and its selection mark are cleared before RemovePanel, so the
                // row no longer carries the old cell or highlight.
                UiBagEquipQuickDecomposeItemPanel curPanel = aObj.GetComponent<UiBagEquipQuickDecomposeItemPanel>();
                if (curPanel != null)
                {
                    curPanel.Release();
                    curPanel.Selected = false;
                }
                UiLogic.RemovePanel(aObj);
            }
            /// <summary>
            /// 每个滚动对象的初始化，start、动画要处理
            /// </summary>
            /// <param name="nIndex"></param>
            /// <returns></returns>
            GameObject SetUpObj(int nIndex)
            {
                // Indexes at or past the end of the logic's list get null instead of a row.
                if (nIndex >= m_logic.GetAllCanSellitems().Count) return null;

                GameObject item = null;
                // Rows waiting in CellQueue are reused before a new one is loaded from the item
                // prefab under the list control.
                if (leftBagControl.CellQueue.Count > 0)
                {
                    item = leftBagControl.CellQueue.Dequeue();
                }
                else
                {
                    item = m_logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/EquipmentDecompose_itemModel.prefab", leftBagControl.transform);
                }

                if (item != null)
                {
                    UiBagEquipQuickDecomposeItemPanel itemPanel = item.GetComponent<UiBagEquipQuickDecomposeItemPanel>();
                    if (itemPanel != null)
                    {
                        // The list is fetched again here, so each row shows the logic's current
                        // item at that index.
                        CItemBaseCell curCell = m_logic.GetAllCanSellitems()[nIndex];
                        //base数据初始化
                        itemPanel.SetItem(curCell,nIndex);
                        // Selected is set on every setup, to either true or false, so a reused row
                        // never keeps the state of the item it showed before.
                        if (itemPanel.CellInfo != null && selectedCells.Contains(curCell))
                        {
                            itemPanel.Selected = true;
                        }
                        else
                        {
                            itemPanel.Selected = false;
                        }
                        // Assignment, rather than +=, leaves a reused row with exactly one click
                        // handler, which points at OnClickLeftBag.
                        itemPanel.OnClickEvt = OnClickLeftBag;
                    }
                    return item;
                }

                return item;
            }
            void RefreshBagSelectState()
            {
                RefreshDecomposeItemList();
            }

            /// <summary>
            /// Turns the logic's yield for selectedCells into the right-side table. The currency
            /// item set for the current decompose type is summed into the money label instead of
            /// getting a cell. Items whose type is 0 get one cell with the full count, and other
            /// items are split into stacks of at most num_limited each. Example: 25 of an item with
            /// num_limited 10 become cells of 10, 10 and 5.
            /// </summary>
            void RefreshDecomposeItemList()
            {
                int specialItemId = 0;
                switch (m_logic.EDecomposeType)
                {
                    case E_DecomposeType.equip:
                        specialItemId = GameConfigData.Get().equip_decompose_defult;
                        break;
                    case E_DecomposeType.mountPart:
                        specialItemId = GameConfigData.Get().mountpart_decompose_defult;
                        break;
                    case E_DecomposeType.refining:
                        specialItemId = GameConfigData.Get().item_decompose_defult;
                        break;
                    default:
                        break;
                }

                int extraCoin = 0;

                List<CItemBaseInfo> dataList = new List<CItemBaseInfo>();
                Dictionary<int, int> decomposeItems = m_logic.GetDecomposeItems(selectedCells, false);
                foreach (int itemId in decomposeItems.Keys.ToArray())
                {
                    int itemCount = decomposeItems[itemId];
                    ItemBaseData itemData;
                    // Ids that are not found in ItemBaseData are skipped entirely, neither shown
                    // nor counted as currency.
                    if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out itemData))
                    {
                        if (itemId == specialItemId)
                        {
                            extraCoin += itemCount;
                        }
                        else if (itemData.type == 0)
                        {
                            CItemBaseInfo itemInfo = new CNormalItemInfo(itemId, false, 0L);
                            itemInfo.nCount = itemCount;
                            dataList.Add(itemInfo);
                        }
                        else
                        {
                            while (itemCount > 0)
                            {
                                CItemBaseInfo itemInfo = new CNormalItemInfo(itemId, false, 0L);
                                itemInfo.nCount = itemCount > itemData.num_limited ? itemData.num_limited : itemCount;
                                dataList.Add(itemInfo);
                                // Each pass removes one full stack; the last pass goes to zero or
                                // below, which ends the loop after the remainder cell is added.
                                itemCount -= itemData.num_limited;
                            }
                        }
                    }
                }

                // The table never shrinks below rightMinCount. With 3 yield cells and the default
                // of 20, it holds 3 filled cells and 17 default ones.
                decomposeItemsList.Resize(Math.Max(rightMinCount, dataList.Count), true);
                for (int i = 0; i < decomposeItemsList.Count || i < dataList.Count; i++)
                {
                    // Filled cells come first, in the order the yield was built, and the remaining
                    // cells are reset to their default look.
                    if (i < dataList.Count)
                    {
                        decomposeItemsList[i].SetData(dataList[i].aModelData, dataList[i].nCount, false, false);
                    }
                    else
                    {
                        decomposeItemsList[i].SetupDefault();
                    }
                }

                if (decomposeMoneyLabel != null)
                {
                    // Shows the summed currency count, which is 0 when the selection yields none
                    // of the currency item.
                    decomposeMoneyLabel.text = string.Empty + extraCoin;
                }

                if (rightBag != null)
                {
                    // Lays the table out again after its cells changed.
                    rightBag.Reposition();
                }
            }
            #endregion


            /// <summary>
            /// 设置当前选择分解类型为坐骑部件
            /// </summary>
            /// <param name="go"></param>
            void OnClickToggleMountPart(GameObject go)
            {
                m_logic.EDecomposeType = E_DecomposeType.mountPart;
                // Clearing the quality baseline makes RefreshChooses treat every toggled quality
                // as newly added for the new type, which re-selects all items of those qualities.
                selectedQualities.Clear();
                RefreshChooses();
            }
            /// <summary>
            /// 设置当前选择分解类型为装备
            /// </summary>
            /// <param name="go"></param>
            void OnClickToggleEquip(GameObject go)
            {
                m_logic.EDecomposeType = E_DecomposeType.equip;
                // Same reset as for mount parts, so entering the equip type re-selects by the
                // active qualities.
                selectedQualities.Clear();
                RefreshChooses();
            }
            /// <summary>
            /// 设置当前选择分解类型为物品
            /// </summary>
            /// <param name="go"></param>
            void OnClickToggleRefining(GameObject go)
            {
                m_logic.EDecomposeType = E_DecomposeType.refining;
                // The refining path ignores qualities, but clearing them here means a later switch
                // back to equip or mount parts re-selects by the active qualities.
                selectedQualities.Clear();
                RefreshChooses();
            }
        }
    }
}
