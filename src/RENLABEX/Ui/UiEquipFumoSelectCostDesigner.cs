/*
 * Runs the window for choosing an enchant stone. ShowFinished casts the logic, wires the close and
 * confirm buttons and calls SetUI. SetUI loads the stones from the logic and has the list control
 * build cells through SetupItemListObjs, which records each cell panel in dicItemPanel. Selecting
 * a cell, either the first one automatically or one the player clicks, fills in the stone's name,
 * the maximum-count tip and one panel per possible property. Confirm passes the selected stone to
 * the logic's EventSelectItemNotify and closes. Release hands the list cells and property panels
 * back to UiLogic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择要附魔的材料窗口
    /// </summary>
    public class UiEquipFumoSelectCostDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("道具名字")]
        UILabel ItemName;
        [SerializeField]
        [Tooltip("可能出现的条数提升")]
        UILabel MaybeCountTip;

        [SerializeField]
        [Tooltip("出现的属性table")]
        UITable MaybePropertyTable;
        [SerializeField]
        [Tooltip("出现的属性滚动条")]
        UIScrollView MaybePropertyScrollView;

        [Header("左侧列表")]
        [SerializeField]
        [Tooltip("左侧没有附魔石的空提示")]
        GameObject EmptyTip;
        [SerializeField]
        [Tooltip("左侧列表GCDListControl")]
        RENLABEXListControl equipListControl;
        [SerializeField]
        [Tooltip("左侧列表滚动区域")]
        UIScrollView equipListScroll;

        [SerializeField]
        [Tooltip("确认按钮")]
        GameObject ConfirmBtn;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject CloseBtn;

        /// <summary>
        /// Set in ShowFinished before SetUI, which reads stones and item counts through it.
        /// </summary>
        UiEquipFumoSelectItemLogic m_logic;

        /// <summary>
        /// Cell index N shows ltItem[N], so the list order decides the display order.
        /// </summary>
        List<FuMoItemData> ltItem;
        /// <summary>
        /// Maps list index to cell panel, filled as RENLABEXListControl requests cells. An entry can
        /// still point to a recycled panel, so lookups go through the toggle object rather than the
        /// index.
        /// </summary>
        Dictionary<int, UiCommonSmallItemPanel> dicItemPanel;
        /// <summary>
        /// The current stone; it stays null until a selection, and Confirm sends nothing while it
        /// is null.
        /// </summary>
        FuMoItemData selectdata;


        /// <summary>
        /// Rebuilt on every selection and cleared before each rebuild and on release.
        /// </summary>
        List<UiEquipFumoPropertyItemPanel> ltProp; //属性面板列表

        public override void Release()
        {
            selectdata = null;
            if (equipListControl != null)
            {
                // Every cell GameObject the list control holds is returned to UiLogic for removal.
                RENLABEXListControl.DelegateReleaseOne _delegOne = (GameObject go) =>
                {
                    this.UiLogic.RemovePanel(go);
                };
                equipListControl.Release(_delegOne);
            }

            if (dicItemPanel != null)
            {
                dicItemPanel.Clear();
            }
            // Property panels are removed after the list cells, then the base release runs.
            ToolsForUI.ClearPanelList<UiEquipFumoPropertyItemPanel>(ref ltProp, this.UiLogic);

            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            m_logic = this.UiLogic as UiEquipFumoSelectItemLogic;
            //添加事件
            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            ToolsForUI.AddClickEvent(ConfirmBtn, ClickConfirmBtn);
            SetUI();
        }
        /// <summary>
        /// 界面需要设置的地方
        /// </summary>
        private void SetUI()
        {
            ltItem = m_logic.GetAllItem();
            // The empty tip shows exactly when there are no stones.
            ToolsForUI.FastSetActive(EmptyTip, (ltItem.Count <= 0)); //当数量小于等于0的时候要显示空提示

            // The name and tip stay blank until a stone is selected.
            if (ItemName != null)
            {
                ItemName.text = string.Empty;
            }
            if (MaybeCountTip != null)
            {
                MaybeCountTip.text = string.Empty;
            }

            // Clears property panels left from an earlier showing before the list is rebuilt.
            ToolsForUI.ClearPanelList<UiEquipFumoPropertyItemPanel>(ref ltProp, this.UiLogic);


            #region 左侧附魔石列表
            if (equipListControl != null)
            {
                equipListControl.m_uiScrollView = equipListScroll;
                equipListControl.EventSetupObj = SetupItemListObjs;
                // The cell count is set before Refresh, and the cells are created through
                // SetupItemListObjs.
                equipListControl.RefreshCellCount((ltItem != null) ? ltItem.Count : 0, true, true);
                equipListControl.Refresh(true);
            }
            #endregion


            // This auto-selects the cell at index 0 when any cells were recorded, which relies on
            // index 0 being among them.
            if (dicItemPanel != null && dicItemPanel.Count > 0)
            {
                SelectOne(dicItemPanel[0]);
            }
        }


        /// <summary>
        /// 设置物品列表和各个物品数据
        /// </summary>
        /// <param name="nIndex"></param>
        private UnityEngine.GameObject SetupItemListObjs(int nIndex)
        {
            GameObject go = null;
            // Queued cells from the list control are reused before a new prefab instance is
            // loaded.
            if (equipListControl.CellQueue.Count > 0)
            {
                go = equipListControl.CellQueue.Dequeue();
            }
            else
            {
                go = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ChoicetWindow_Equip_Model.prefab", equipListControl.transform);
            }
            if (go != null)
            {
                UiCommonSmallItemPanel panel = go.GetComponent<UiCommonSmallItemPanel>();
                if (panel != null && this.UiLogic != null)
                {
                    panel.UiLogic = this.UiLogic;

                    // The item id of the stone at this index selects its base data, and the owned
                    // count comes from the item logic.
                    int itemid = ltItem[nIndex].itemid;
                    panel.SetItemData(ItemBaseData.Dict[itemid], m_logic.MoudlePlay.ItemLogic.GetItemCount(itemid, false), false, ClickItem);
                    if (panel.m_uiToggleSelect)
                    {
                        panel.m_uiToggleSelect.enabled = true;
                    }
                    if (dicItemPanel == null)
                    {
                        dicItemPanel = new Dictionary<int, UiCommonSmallItemPanel>();
                    }
                    // An index that is built again is re-pointed to the newest panel instead of
                    // failing on a duplicate key.
                    if (dicItemPanel.ContainsKey(nIndex))
                    {
                        dicItemPanel.Remove(nIndex);
                    }
                    dicItemPanel.Add(nIndex, panel);
                }
                return go;
            }
            else
            {
                throw new System.Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefab" + "not found!!!");
            }
        }


        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="go"></param>
        private void ClickItem(GameObject go)
        {
            // Only the first panel whose toggle object is the clicked object is selected; a click
            // from an unrecorded object changes nothing.
            if (dicItemPanel != null)
            {
                var itor = dicItemPanel.GetEnumerator();
                while (itor.MoveNext())
                {
                    if (itor.Current.Value.m_uiToggleSelect)
                    {
                        if (itor.Current.Value.m_uiToggleSelect.gameObject == go) //找到选中的那个panel
                        {
                            SelectOne(itor.Current.Value);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 选中某个ui
        /// </summary>
        private void SelectOne(UiCommonSmallItemPanel _panel)
        {
            if (ltItem == null) return;
            // The toggle is set directly, so an automatic selection also looks selected.
            _panel.m_uiToggleSelect.value = true;
            // Stones are matched by item id, so with duplicate ids the first entry in ltItem wins.
            selectdata = ltItem.Find(p => { return p.itemid == _panel.ItemData.iId; }); //选中的item所有数据都选出来了
            if (ItemBaseData.Dict.ContainsKey(selectdata.itemid))
            {
                //有这个道具
                SetLabelText(ItemName, ToolsForUI.GetColorByQuality(_panel.ItemData.quality, _panel.ItemData.name));
            }

            // Text id 90182779 is filled with the stone's max_attribute.
            SetLabelText(MaybeCountTip, CTools.GetTextByStrID(90182779, selectdata.max_attribute));
            ToolsForUI.ClearPanelList<UiEquipFumoPropertyItemPanel>(ref ltProp, this.UiLogic);

            // Without a table, the old property panels are still cleared but no new ones are
            // created.
            if (MaybePropertyTable == null) return;
            if (selectdata.prop_rndbox == null || selectdata.prop_rndbox.arrPropRnds == null)
            {
                LiteCommon.BLog.E(this, "XYZ:附魔道具随机属性或者属性有问题");
                return;
            }
            // Each random-property id gets one panel, filled through the id-based Setup overload.
            for (int i = 0; i < selectdata.prop_rndbox.arrPropRnds.Length; i++)
            {
                //这是出现的属性 
                GameObject go = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab", MaybePropertyTable.transform);
                if (go != null)
                {
                    UiEquipFumoPropertyItemPanel panel = go.GetComponent<UiEquipFumoPropertyItemPanel>();
                    if (panel != null)
                    {
                        panel.Setup(selectdata.prop_rndbox.arrPropRnds[i]);
                        if (ltProp == null)
                        {
                            ltProp = new List<UiEquipFumoPropertyItemPanel>();
                        }
                        ltProp.Add(panel);
                    }
                }
            }
            // The table is repositioned once after all panels are added, and the scroll view is
            // reset so the new list starts at its beginning.
            MaybePropertyTable.Reposition();
            if (MaybePropertyScrollView != null)
            {
                MaybePropertyScrollView.ResetPosition();
            }
        }
        private void ClickClose(GameObject go)
        {
            this.UiLogic.Close();
        }

        /// <summary>
        /// 点击确认
        /// </summary>
        /// <param name="go"></param>
        private void ClickConfirmBtn(GameObject go)
        {
            // The window closes whether or not anything was selected or a listener was set.
            if(selectdata!=null && m_logic.EventSelectItemNotify != null)
            {
                m_logic.EventSelectItemNotify.Invoke(selectdata);
            }
            this.UiLogic.Close();
        }
    }
}
