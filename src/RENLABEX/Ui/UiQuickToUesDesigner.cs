/*
 * Drives the quick-use setup window, which has three areas: item category toggles with their item
 * rows on the left, a vigor/energy switch with its item list and value bar on the right, and a
 * health pool section. Init takes the window's logic object and subscribes to its vigor, energy,
 * special-item and item-count events. ShowFinished then builds the left side and the health pool
 * from that logic, so Init must run first. The event handlers redraw labels and rows as the logic
 * reports changes. Release undoes this in reverse: it drops the health pool hook, unsubscribes the
 * four events and releases every category toggle.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Everything here reads state through m_iUiLogic, so nothing is built or updated unless the
    /// cast in Init succeeds.
    /// </summary>
    public class UiQuickToUesDesigner : NGUIDesignerBase
    {
        #region 组件
        // 左侧快捷使用物品
        [Header("左侧快捷使用物品")]
        [SerializeField]
        [Tooltip("快捷使用物品分类")]
        private UITable m_uiItemSortTable = null; // 快捷使用物品分类

        [SerializeField]
        [Tooltip("快捷使用的物品列表")]
        private UITable m_uiItemLeftListTable = null; //  快捷使用的物品列表
        
        [SerializeField]
        [Tooltip("分类Toggle")]
        private List<UiSetUpQuickToUseSortPanel> m_uiItemSortList = null; // 快捷使用分类

        [SerializeField]
        [Tooltip("快捷使用的物品ScrollView")]
        private UIScrollView m_uiItemScrollView = null; // 左侧物品的scroview    
        
        // 右侧体力与活力
        [Header("右侧体力与活力")]
        [SerializeField]
        [Tooltip("右侧体力或活力的列表")]
        private UITable m_uiRightItemListTable = null;  //  右侧体力或活力的列表

        [SerializeField]
        [Tooltip("活力进度文字")]
        private UILabel m_uiVigorLabel = null; // 活力进度文字

        [SerializeField]
        [Tooltip("活力进度条")]
        private UIProgressBar m_uiVigorBar = null; // 活力进度条

        /// <summary>
        /// Click targets that switch the right side to vigor or energy; they are wired only in
        /// InitRightSortUI.
        /// </summary>
        [SerializeField]
        [Tooltip("活力点击")]
        private GameObject m_objVigorCollider = null; // 活力点击

        [SerializeField]
        [Tooltip("体力点击")]
        private GameObject m_objEnargyCollider = null; // 体力点击

        [SerializeField]
        [Tooltip("右侧体力或活力的ScrollView")]
        private UIScrollView m_uiRightItemScrollView = null; // 右侧体力与活力的使用道具scroview

        [SerializeField]
        [Tooltip("体力或活力的显示文本")]
        private UILabel m_uiUseVigorDetails = null; // 提示文本

        UiQuickToUesLogic m_iUiLogic = null; // 数据与逻辑
        /// <summary>
        /// Rebuilt by every InitQuickToUseItem call and null until the first one, which is why
        /// UpdateSpecialItem and UpdateItemNum check it.
        /// </summary>
        private List<UiSetUpQuickToUseItemPanel> m_ltSetUpQuickToUseItems; // 使用物品列表
        /// <summary>
        /// Rebuilt by every RefreshRightUi call.
        /// </summary>
        private List<UiQuickToUseItemPanel> m_ltQuickToUseRoleItemList; // 右侧体力与活力物品列表

        [Header("右侧血池")]
        [SerializeField]
        [Tooltip("血池显示文本")]
        private UILabel m_lbTxtDesStr = null;

        [SerializeField]
        [Tooltip("血池数据进度条")]
        private UIProgressBar m_PBarHealthValue = null;

        [SerializeField]
        [Tooltip("血池数据文本")]
        private UILabel m_LBHealthValue = null;

        [SerializeField]
        [Tooltip("物品列表")]
        private UiQuickToUseItemListPanel m_panelHealthItemList = null;

        #endregion 组件

        public override void Init()
        {
            // If UiLogic is not a UiQuickToUesLogic, the cast gives null, no events are subscribed
            // and ShowFinished builds nothing.
            m_iUiLogic = this.UiLogic as UiQuickToUesLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateVigor += UpdateVigor;
                m_iUiLogic.EventUpdateEnargy += UpdateEnargy;
                m_iUiLogic.EventUpdateSpecialItem += UpdateSpecialItem;
                m_iUiLogic.EventUpdateItemNum += UpdateItemNum;
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                // Both builders dereference m_iUiLogic, so they are skipped together when the cast
                // failed.
                InitSortUi();
                InitHealthPoolUI();
            }
            base.ShowFinished();
        }

        #region 右侧栏目相关

        public void InitRightSortUI()
        {
            // 活力和体力的切换点击
            if (m_objVigorCollider != null)
            {
                // Assigning onClick replaces the earlier handler, so calling InitRightSortUI again
                // does not stack clicks.
                UIEventListener.Get(m_objVigorCollider).onClick = OnClickVigor;
            }

            if (m_objEnargyCollider != null)
            {
                UIEventListener.Get(m_objEnargyCollider).onClick = OnClickEnargy;
            }

            // Rows are built before the values because RefreshRightValueUi only writes labels and
            // the bar.
            RefreshRightUi();
            RefreshRightValueUi();
        }

        private void UpdateUesItem(int ItemID)
        {
        }

        /// <summary>
        /// 更新体力
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void UpdateEnargy(float fOld, float fNew)
        {
            // The logic raises this whichever tab is showing, and the update is ignored unless the
            // energy view is current, because the label is shared.
            if (m_iUiLogic.RoleType != QuickToUesRoleType.Enargy)
            {
                return;
            }

            if (m_uiVigorLabel != null)
            {
                string strValue = null;
                int nNew = (int)fNew;
                // The maximum comes from the fight property tPropertyMaxPhysical. For example,
                // nNew 120 and nMax 100 give a red "120" followed by "/100".
                int nMax = (int)m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.tPropertyMaxPhysical];
                // strValue gets the red-coloured text, which the label below shows in place of
                // the plain value.
                if (nNew > nMax)
                {
                    strValue = ToolsForUI.AddColorCode(Color.red, nNew.ToString());
                }

                m_uiVigorLabel.text = (strValue ?? nNew.ToString()) + "/" + nMax.ToString();

                if (m_uiVigorBar != null)
                {
                    // The bar fraction is read from RoleInfo.Physical, not from fNew, and is then
                    // capped at 1 so values above the maximum show a full bar.
                    float fValue = m_iUiLogic.MoudlePlay.RoleInfo.Physical / (float)nMax;
                    m_uiVigorBar.value = fValue > 1.0f ? 1.0f : fValue;
                }
            }
        }

        /// <summary>
        /// 更新活力
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void UpdateVigor(float fOld, float fNew)
        {
            // Ignored unless the vigor view is current, for the same shared-label reason as in
            // UpdateEnargy.
            if (m_iUiLogic.RoleType != QuickToUesRoleType.Vigor)
            {
                return;
            }

            if (m_uiVigorLabel != null)
            {
                // The maximum is the fight property tPropertyVitality. For example, fNew 45.9
                // truncates to 45, and with a maximum of 60 this shows "45/60" and a bar of 0.75.
                int fMax = (int)m_iUiLogic.MoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.tPropertyVitality];
                int nNew = (int)fNew;

                // Unlike energy, a value above the maximum is not coloured; the bar is still
                // capped at 1.
                m_uiVigorLabel.text = nNew + "/" + fMax.ToString();

                if (m_uiVigorBar != null)
                {
                    float fValue = nNew / (float)fMax;
                    m_uiVigorBar.value = fValue > 1.0f ? 1.0f : fValue;
                }
            }
        }

        /// <summary>
        /// 点击活力
        /// </summary>
        /// <param name="go"></param>
        private void OnClickVigor(GameObject go)
        {
            // Clicking the tab that is already active does nothing, so the list is not rebuilt
            // needlessly.
            if (m_iUiLogic.RoleType == QuickToUesRoleType.Vigor)
            {
                return;
            }

            // The role type must be switched before the refresh calls, because both of them branch
            // on RoleType.
            m_iUiLogic.SetQuickToUse(QuickToUesRoleType.Vigor);
            RefreshRightUi();
            RefreshRightValueUi();
        }

        /// <summary>
        /// 点击体力
        /// </summary>
        /// <param name="go"></param>
        private void OnClickEnargy(GameObject go)
        {
            if (m_iUiLogic.RoleType == QuickToUesRoleType.Enargy)
            {
                return;
            }
            m_iUiLogic.SetQuickToUse(QuickToUesRoleType.Enargy);
            RefreshRightUi();
            RefreshRightValueUi();
        }

        private void RefreshRightValueUi()
        {
            // The first argument is passed as 0 because neither handler reads fOld; the current
            // value comes straight from RoleInfo.
            switch (m_iUiLogic.RoleType)
            {
                case QuickToUesRoleType.Vigor:
                    UpdateVigor(0, m_iUiLogic.MoudlePlay.RoleInfo.Vitality);
                    break;
                case QuickToUesRoleType.Enargy:
                    UpdateEnargy(0, m_iUiLogic.MoudlePlay.RoleInfo.Physical);
                    break;
            }

            if (m_uiUseVigorDetails != null)
            {
                // Any role type other than Vigor gets the second text ID.
                m_uiUseVigorDetails.text = m_iUiLogic.RoleType == QuickToUesRoleType.Vigor ? CTools.GetTextByStrID(90094421) : CTools.GetTextByStrID(90094422);
            }
        }

        private void RefreshRightUi()
        {
            // Without a table or data this returns early, and the rows from the last build stay on
            // screen.
            if (m_uiRightItemListTable == null || m_iUiLogic.QuickToUseRoleItemList == null)
            {
                return;
            }

            // Pooled panels from the last build are returned before a new list is started, so rows
            // never pile up across tab switches.
            ToolsForUI.ClearPanelList(ref m_ltQuickToUseRoleItemList, m_iUiLogic); // 清除Pool
            m_ltQuickToUseRoleItemList = new List<UiQuickToUseItemPanel>(); // 创建List数据

            GameObject objPanel = null;
            UiQuickToUseItemPanel uiPanel = null;

            // 创建家
            for (int i = 0; i < m_iUiLogic.QuickToUseRoleItemList.Count; i++)
            {
                // One new row prefab is placed under the table for each data entry, in data order.
                objPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/QuickuseSetWindow_quickbloodpoollistModel.prefab", m_uiRightItemListTable.transform);

                if (objPanel != null)
                {
                    uiPanel = objPanel.GetComponent<UiQuickToUseItemPanel>();
                    if (uiPanel != null)
                    {
                        uiPanel.SetUp(m_iUiLogic.QuickToUseRoleItemList[i], m_iUiLogic);
                        m_ltQuickToUseRoleItemList.Add(uiPanel);
                    }
                    else
                    {
                        // A prefab without the row component is handed back to the logic, so it
                        // does not sit in the table as an empty row.
                        m_iUiLogic.RemovePanel(objPanel);
                        continue;
                    }
                }
            }

            // Reposition
            m_uiRightItemListTable.Reposition();

            // ResetPosition
            if (m_uiRightItemScrollView != null)
            {
                m_uiRightItemScrollView.ResetPosition();
            }
        }
        #endregion 右侧栏目相关

        #region 左侧栏目相关
        public void InitSortUi()
        {
            // This returns only when both arrays are null; if either one exists, the loop below
            // uses it.
            if (m_iUiLogic.SpecialItemsArray == null && m_iUiLogic.QuickToUseItems == null)
            {
                return;
            }

            if (m_uiItemSortList == null)
            {
                return;
            }

            // The loop bound comes from the data arrays, not the toggle list, so index i must also
            // be valid in m_uiItemSortList. Both branches check this.
            int nMaxType = m_iUiLogic.QuickToUseItems == null ? m_iUiLogic.SpecialItemsArray.Length : m_iUiLogic.QuickToUseItems.Length;
            for (int i = 0; i < nMaxType; ++i)
            {
                if (m_iUiLogic.QuickToUseItems != null && m_iUiLogic.QuickToUseItems[i] > 0)
                {
                    if (m_uiItemSortList.Count <= i)
                    {
                        continue;
                    }

                    m_uiItemSortList[i].UiLogic = m_iUiLogic;
                    SetSortUi(i, m_iUiLogic.QuickToUseItems[i]);
                }
                else if (m_iUiLogic.SpecialItemsArray != null)
                {
                    if (m_uiItemSortList == null || m_uiItemSortList.Count <= i)
                    {
                        continue;
                    }

                    m_uiItemSortList[i].UiLogic = m_iUiLogic;
                    m_uiItemSortList[i].SetUp(i, m_iUiLogic.SpecialItemsArray[i], m_iUiLogic.SpecialItemsNameArray[i], OnClickSort);
                }
            }

            // The left list is built only when the current category has a toggle; otherwise it
            // stays empty.
            int curType = (int)m_iUiLogic.ItemType;

            if (m_uiItemSortList != null && m_uiItemSortList.Count > curType && m_uiItemSortList[curType] != null)
            {
                m_uiItemSortList[curType].SetToggle();
                InitQuickToUseItem();
            }
        }

        private void InitQuickToUseItem()
        {
            // Returns early like RefreshRightUi, keeping the old rows if the table or data is
            // missing.
            if (m_uiItemLeftListTable == null || m_iUiLogic.QuickToUseItemList == null)
            {
                return;
            }

            ToolsForUI.ClearPanelList(ref m_ltSetUpQuickToUseItems, m_iUiLogic); // 清除Pool
            m_ltSetUpQuickToUseItems = new List<UiSetUpQuickToUseItemPanel>(); // 创建List数据

            GameObject objPanel = null;
            UiSetUpQuickToUseItemPanel uiPanel = null;

            // 创建家
            for (int i = 0; i < m_iUiLogic.QuickToUseItemList.Count; i++)
            {
                objPanel = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/QuickuseSetWindow_quickuseitemlistModel.prefab", m_uiItemLeftListTable.transform);

                if(objPanel != null)
                {
                    uiPanel = objPanel.GetComponent<UiSetUpQuickToUseItemPanel>();
                    if(uiPanel != null)
                    {
                        // The third argument is true when the item is not equipped.
                        // UpdateSpecialItem later passes the same flag to SetUpUseItemBtn.
                        uiPanel.SetUp(m_iUiLogic.QuickToUseItemList[i], m_iUiLogic, !m_iUiLogic.IsEquipItem(m_iUiLogic.QuickToUseItemList[i].nID));
                        // The row's callback goes to SetUpQuickToUseItem, which updates the
                        // current category toggle.
                        uiPanel.EventQuickToUseItem = SetUpQuickToUseItem;
                        m_ltSetUpQuickToUseItems.Add(uiPanel);
                    }
                    else
                    {
                        m_iUiLogic.RemovePanel(objPanel);
                        continue;
                    }
                }
            }

            // Reposition
            m_uiItemLeftListTable.Reposition();

            // ResetPosition
            if (m_uiItemScrollView != null)
            {
                m_uiItemScrollView.ResetPosition();
            }
        }

        private void SetUpQuickToUseItem(QuickToUseModel model)
        {
            if(m_iUiLogic != null)
            {
                // The logic records the choice first, and then the toggle for the current category
                // is redrawn to match.
                m_iUiLogic.SetUpQuickToUseItem(model);
            }
            int nCurType = (int)m_iUiLogic.ItemType;

            if (m_uiItemSortList != null && m_uiItemSortList.Count > nCurType)
            {
                // 装备道具
                if (m_iUiLogic.QuickToUseItems != null && m_iUiLogic.QuickToUseItems[nCurType] == 0)
                {
                    m_uiItemSortList[nCurType].SetUp(m_iUiLogic.SpecialItemsArray[nCurType]);
                }
                else
                {
                    m_uiItemSortList[nCurType].SetUp(model.aItemData, true);
                }
            }
        }

        private void SetSortUi(int nIndex, int nItemID)
        {
            if (m_uiItemSortList == null || m_uiItemSortList.Count <= nIndex)
            {
                return;
            }

            ItemBaseData aItemData = null;
            // An item ID missing from ItemBaseData.Dict leaves that toggle as it was.
            if (ItemBaseData.Dict.TryGetValue(nItemID, out aItemData))
            {
                m_uiItemSortList[nIndex].SetUp(nIndex, aItemData, m_iUiLogic.SpecialItemsNameArray[nIndex], OnClickSort);
            }
        }

        private void OnClickSort(int nType)
        {
            // The int from the toggle is cast straight to the category enum, so the toggle index
            // order must match QuickToUseItemType.
            m_iUiLogic.SetQuickToUse((QuickToUseItemType)nType);
            // Only the left list is rebuilt for the new category; the right side and the toggles
            // are left alone.
            InitQuickToUseItem();
        }
        #endregion 左侧栏目相关 

        public override void Release()
        {
            // The health pool is released first, while m_iUiLogic is still used to reach RoleInfo.
            ReleaseHealthPoolUI();
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateVigor -= UpdateVigor;
                m_iUiLogic.EventUpdateEnargy -= UpdateEnargy;
                m_iUiLogic.EventUpdateSpecialItem -= UpdateSpecialItem;
                m_iUiLogic.EventUpdateItemNum -= UpdateItemNum;
            }

            if (m_uiItemSortList != null)
            {
                // Each toggle is released, but the serialized list itself is kept for the next
                // show.
                for (int i = 0; i < m_uiItemSortList.Count; ++i)
                {
                    m_uiItemSortList[i].Release();
                }
            }
            base.Release();
        }

        /// <summary>
        /// Re-evaluates the equipped state for each existing row without rebuilding the list. This
        /// does nothing until InitQuickToUseItem has created m_ltSetUpQuickToUseItems.
        /// </summary>
        private void UpdateSpecialItem()
        {
            if (m_ltSetUpQuickToUseItems == null)
            {
                return;
            }

            bool bEquip = false;
            for (int i = 0; i < m_ltSetUpQuickToUseItems.Count; ++i)
            {
                bEquip = m_iUiLogic.IsEquipItem(m_ltSetUpQuickToUseItems[i].UseItemModel.nID);
                // The inverted equipped flag matches the one passed when the row was first set up.
                m_ltSetUpQuickToUseItems[i].SetUpUseItemBtn(!bEquip);
            }
        }

        private void UpdateItemNum()
        {
            if (m_ltSetUpQuickToUseItems != null)
            {
                for (int i = 0; i < m_ltSetUpQuickToUseItems.Count; ++i)
                {
                    // Only the counts are refreshed; no rows are added or removed.
                    m_ltSetUpQuickToUseItems[i].UpdateNum();
                }
            }
        }

        private void InitHealthPoolUI()
        {
            // 刷新当前值
            HealthPoolInfo curBlood = m_iUiLogic.MoudlePlay.RoleInfo.CurBloodPoolInfo;
            // Pairs with the unsubscribe in ReleaseHealthPoolUI; calling this twice without a
            // release would subscribe UpdateHealthValue twice.
            curBlood.EvtUpdateCurValue += UpdateHealthValue;
            string strDesc = string.Empty;
            TxtData txtData;
            // If text 90095282 is missing, the description is set to an empty string.
            if (TxtData.Dict.TryGetValue(90095282, out txtData))
            {
                strDesc = txtData.Txt;
            }
            SetHealthDes(strDesc);
            // The current values are drawn now instead of waiting for the first change event.
            UpdateHealthValue();

            if (m_panelHealthItemList != null)
            {
                // The item list gets the same logic object and builds its own rows from
                // HealthPoolItemList.
                m_panelHealthItemList.SetData(m_iUiLogic);
            }
        }

        private void ReleaseHealthPoolUI()
        {
            HealthPoolInfo curBlood = m_iUiLogic.MoudlePlay.RoleInfo.CurBloodPoolInfo;
            curBlood.EvtUpdateCurValue -= UpdateHealthValue;

            if (m_panelHealthItemList != null)
            {
                m_panelHealthItemList.Release();
            }
        }

        private void UpdateHealthValue()
        {
            int iCurValue = m_iUiLogic.MoudlePlay.RoleInfo.CurBloodPoolInfo.iCurValue;
            int iMaxValue = m_iUiLogic.MoudlePlay.RoleInfo.CurBloodPoolInfo.iMaxValue;

            string curBloodStr = GetValueString(iCurValue);
            string maxBloodStr = GetValueString(iMaxValue);

            // 血池百分比
            float fValue = iMaxValue > 0 ? (float)iCurValue / (float)iMaxValue : 0f;
            SetHealthPBarValue(fValue);
            string aStrValue = "{0}/{1}";
            aStrValue = string.Format(aStrValue, curBloodStr, maxBloodStr);
            // The label shows both values in "cur/max" form, each already shortened by
            // GetValueString.
            SetHealthValueLable(aStrValue);
        }

        private void SetHealthPBarValue(float _val)
        {
            if (m_PBarHealthValue != null)
            {
                m_PBarHealthValue.value = _val;
            }
        }

        private void SetHealthValueLable(string _str)
        {
            if (m_LBHealthValue != null)
            {
                m_LBHealthValue.text = _str;
            }
        }

        private void SetHealthDes(string _str)
        {
            if (m_lbTxtDesStr != null)
            {
                m_lbTxtDesStr.text = _str;
            }
        }

        public string GetValueString(int _value)
        {
            string strValue = string.Empty;
            // Only values above 100000 are shortened, so exactly 100000 prints in full. For
            // example, 123456 becomes 12.3456, which is formatted as "12.3" and placed into text
            // 90095285; if that text is missing, the result is an empty string.
            if (_value > 100000)
            {
                float newValue = _value / 10000.0f;
                TxtData txtData;
                if (TxtData.Dict.TryGetValue(90095285, out txtData))
                {
                    strValue = txtData.Txt;
                }
                strValue = string.Format(strValue, newValue.ToString("f1"));
            }
            else
            {
                strValue = _value.ToString();
            }
            return strValue;
        }
    }
}
