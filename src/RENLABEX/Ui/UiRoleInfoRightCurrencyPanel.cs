/*
 * Builds a scrolling list of currency rows inside a UITable and keeps each row's value current.
 * Setup stores the bag logic, subscribes to the play module's coin-change event and builds the
 * list. The build adds a header prefab and then one row prefab per configured item id, for each of
 * the first three currency display groups. The coin-change handler re-runs Setup on the first row
 * whose item maps to the changed coin type. Row clicks go back to the logic object, and long
 * presses show or close a description tip. Release removes the rows and headers and unsubscribes.
 * It needs Setup to have stored the logic first.
 */
namespace RENLABEX.Ui
{
    using Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiRoleInfoRightCurrencyPanel : NGUIPanelBase
    {
        /// <summary>
        /// 货币列表Tab 拼接一起 坐上右下 在列表里加 货币列表computer
        /// </summary>
        public UITable m_uiTable;

        /// <summary>
        /// 货币scrollView
        /// </summary>
        [Tooltip("货币scrollView")]
        public UIScrollView m_uiScrollViewRoleCurrentcy;

        // 逻辑类
        private UiBagLogic m_uiRoleInfoLogic;

        // 货物Panel
        private List<UiRoleInfoCurrencyPanel> ltRoleInfoCurrencyPanel = new List<UiRoleInfoCurrencyPanel>();

        /// <summary>
        /// Header rows created by SetupMenu. The list is emptied before each rebuild and again in
        /// Release, separately from the currency rows.
        /// </summary>
        private List<UiRoleAttrPanel> m_ltobj = new List<UiRoleAttrPanel>();

        public override void Init()
        {
            base.Init();
        }

        public void Setup(UiBagLogic uiRoleInfoLogic)
        {
            if (uiRoleInfoLogic != null)
            {
                // 添加货币刷新
                uiRoleInfoLogic.MoudlePlay.EventCoinNumChanged -= RefreshChangedCoinPanel;
                // Removing the handler before adding it means a second Setup call still leaves one
                // subscription. Without this, each coin change would rebuild a row once per extra
                // subscription.
                uiRoleInfoLogic.MoudlePlay.EventCoinNumChanged += RefreshChangedCoinPanel;

                // The logic is stored before building because the build, the click handlers and
                // Release all read this field.
                m_uiRoleInfoLogic = uiRoleInfoLogic;
                RefreshPanelList();
            }
        }

        /// <summary>
        /// 持有货币刷新
        /// </summary>
        private void RefreshPanelList()
        {
            // Both lists are emptied before rebuilding so a repeated Setup does not stack
            // duplicate rows. ClearPanelList takes each list by ref, so the checks below recreate
            // a list if it comes back null.
            ToolsForUI.ClearPanelList(ref m_ltobj, m_uiRoleInfoLogic);
            ToolsForUI.ClearPanelList(ref ltRoleInfoCurrencyPanel, m_uiRoleInfoLogic);

            if (ltRoleInfoCurrencyPanel == null)
            {
                ltRoleInfoCurrencyPanel = new List<UiRoleInfoCurrencyPanel>();
            }

            if (m_ltobj == null)
            {
                m_ltobj = new List<UiRoleAttrPanel>();
            }

            CurrencyShow[] arrCurrencyShow = GameConfigData.Get().arrCurrenyShow;
            if (arrCurrencyShow != null)
            {
                // Each group adds its header and then its items, so the table's children run
                // header 0, rows 0, header 1, rows 1, header 2, rows 2. For example, groups with
                // 4, 2 and 3 items give 3 headers and 9 rows. Only indices 0 to 2 of the config
                // array are read.
                SetupMenu(m_uiRoleInfoLogic, AData<TxtData>.Dict[arrCurrencyShow[0].aCurrencyTypeNameId].Txt, m_uiTable);
                SetupItem(m_uiRoleInfoLogic, 0, arrCurrencyShow[0].aCurrencyItem.Count, m_uiTable);

                SetupMenu(m_uiRoleInfoLogic, AData<TxtData>.Dict[arrCurrencyShow[1].aCurrencyTypeNameId].Txt, m_uiTable);
                SetupItem(m_uiRoleInfoLogic, 1, arrCurrencyShow[1].aCurrencyItem.Count, m_uiTable);

                SetupMenu(m_uiRoleInfoLogic, AData<TxtData>.Dict[arrCurrencyShow[2].aCurrencyTypeNameId].Txt, m_uiTable);
                SetupItem(m_uiRoleInfoLogic, 2, arrCurrencyShow[2].aCurrencyItem.Count, m_uiTable);
            }
        }

        /// <summary>
        /// Only coinType is used; the row is rebuilt from its own item data rather than
        /// from the two counts passed in.
        /// </summary>
        private void RefreshChangedCoinPanel(E_CoinType coinType, int lastValue, int newValue)
        {
            if (ltRoleInfoCurrencyPanel != null)
            {
                for (int i = 0; i < ltRoleInfoCurrencyPanel.Count; i++)
                {
                    if (ltRoleInfoCurrencyPanel[i] == null)
                    {
                        continue;
                    }

                    if (ltRoleInfoCurrencyPanel[i].ItemData != null)
                    {
                        // The row's item id is mapped to a coin type for the comparison. The break
                        // stops after the first match, so only one row per coin type is rebuilt.
                        if (coinType == CTools.GetCurrencyType(ltRoleInfoCurrencyPanel[i].ItemData.iId))
                        {
                            // 刷新下节点
                            ltRoleInfoCurrencyPanel[i].Setup(i, m_uiRoleInfoLogic, ltRoleInfoCurrencyPanel[i].ItemData);
                            break;
                        }
                    }
                }
            }
        }

        public void Refresh()
        {
            if (m_uiTable != null)
            {
                // repositionNow asks the table to lay out on its next update, rather than
                // immediately as Reposition does in SetupItem.
                m_uiTable.repositionNow = true;
            }

            if (m_uiScrollViewRoleCurrentcy != null)
            {
                m_uiScrollViewRoleCurrentcy.ResetPosition();
            }
        }

        /// <summary>
        /// 设置菜单属性界面
        /// </summary>
        public void SetupMenu(UiBagLogic uiRoleInfoLogic, string muneName, UITable uiTable)
        {
            // The header is parented under the table so the table includes it in its layout.
            GameObject obj = uiRoleInfoLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Backpack_CurrencyListModel.prefab", uiTable.transform);
            if (obj != null)
            {
                UiRoleAttrPanel uiRoleAttrPanel = obj.GetComponent<UiRoleAttrPanel>();
                if (uiRoleAttrPanel != null)
                {
                    uiRoleAttrPanel.SetUpName(muneName);

                    if (m_ltobj == null)
                    {
                        m_ltobj = new List<UiRoleAttrPanel>();
                    }

                    m_ltobj.Add(uiRoleAttrPanel);
                }
            }
        }

        /// <summary>
        /// 设置货币属性界面
        /// </summary>
        public void SetupItem(UiBagLogic uiRoleInfoLogic, int j, int nCount, UITable uiTable)
        {
            UiRoleInfoCurrencyPanel uiRoleInfoCurrencyPanel = null;

            ItemBaseData item = null;

            // nCount comes from the group's item list count, and row i reads the item id at that
            // same index. The loop therefore covers exactly that list.
            for (int i = 0; i < nCount; i++)
            {
                GameObject obj = uiRoleInfoLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/Backpack_CurrencyModel.prefab", uiTable.transform);
                if (obj != null)
                {
                    uiRoleInfoCurrencyPanel = obj.GetComponent<UiRoleInfoCurrencyPanel>();
                    if (uiRoleInfoCurrencyPanel != null)
                    {
                        uiRoleInfoCurrencyPanel.UiLogic = uiRoleInfoLogic;
                        // UiLogic is assigned before Init, and Init runs before Setup receives the
                        // item.
                        uiRoleInfoCurrencyPanel.Init();

                        int nItemId = GameConfigData.Get().arrCurrenyShow[j].aCurrencyItem[i];
                        item = AData<ItemBaseData>.Dict[nItemId];
                        uiRoleInfoCurrencyPanel.Setup(i, uiRoleInfoLogic, item);

                        // Both callbacks are assigned with =, so they replace any handler the row
                        // already had.
                        uiRoleInfoCurrencyPanel.EventAddCurrencyClick = OpenAddCurrencyWindow;
                        uiRoleInfoCurrencyPanel.EventShowCurrencyNum = OnLongClickCurrency;

                        // 存起来
                        ltRoleInfoCurrencyPanel.Add(uiRoleInfoCurrencyPanel);
                    }
                }
            }

            if (uiTable != null)
            {
                // The table is laid out and the scroll view reset after every group, so one full
                // build does this three times.
                uiTable.Reposition();
            }

            if (m_uiScrollViewRoleCurrentcy != null)
            {
                m_uiScrollViewRoleCurrentcy.ResetPosition();
            }
        }

        private void OpenAddCurrencyWindow(int nItemId)
        {
            m_uiRoleInfoLogic.OpenAddCurrencyWindow(nItemId);
        }

        private void OnLongClickCurrency(UiRoleInfoCurrencyPanel uiRoleInfoCurrencyPanel, bool bIsShow)
        {
            if (uiRoleInfoCurrencyPanel != null)
            {
                if (bIsShow)
                {
                    string des = uiRoleInfoCurrencyPanel.ItemData.desc;
                    // The tip is anchored to the row's box transform when that object exists;
                    // otherwise null is passed as the anchor.
                    m_uiRoleInfoLogic.MoudlePlay.UiCurrencyTipLogic.ShowMiniWindow(des, E_CurrencyTipShowType.Up, uiRoleInfoCurrencyPanel.m_objRoleInfoCurrencyBox == null ? null : uiRoleInfoCurrencyPanel.m_objRoleInfoCurrencyBox.transform, 3);
                }
                else
                {
                    m_uiRoleInfoLogic.MoudlePlay.UiCurrencyTipLogic.Close();
                }
            }
        }

        /// <summary>
        /// Only currency rows are removed here. Header rows stay in m_ltobj until ClearPanelList
        /// runs on it.
        /// </summary>
        public void RemoveCurrenctList(UiBagLogic uiRoleInfoLogic)
        {
            if (ltRoleInfoCurrencyPanel != null)
            {
                for (int i = 0, max = ltRoleInfoCurrencyPanel.Count; i < max; ++i)
                {
                    uiRoleInfoLogic.RemovePanel(ltRoleInfoCurrencyPanel[i].gameObject);
                }
                ltRoleInfoCurrencyPanel.Clear();
            }
        }

        public override void Release()
        {
            if (m_uiRoleInfoLogic != null)
            {
                RemoveCurrenctList(m_uiRoleInfoLogic);
                m_uiRoleInfoLogic.MoudlePlay.EventCoinNumChanged -= RefreshChangedCoinPanel;
                // The handler is removed here to match the subscription made in Setup.
                ToolsForUI.ClearPanelList(ref m_ltobj, m_uiRoleInfoLogic);
            }

            base.Release();
        }
    }
}
