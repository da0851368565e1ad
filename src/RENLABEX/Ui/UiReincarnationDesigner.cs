/*
 * Reincarnation window. Init caches the current astrotech stage data, subscribes to the logic's
 * lock and property refresh events and to the reincarnation-finish event, and wires the close and
 * go buttons. It then sets up the lock-cost item, builds the yin and yang property rows and lists
 * the reset cost. Pressing go checks the reset cost, then the lock cost for the current number of
 * locks, then asks for confirmation if any unlocked row has quality 5 or more, before sending the
 * reincarnation message. Release removes the subscriptions and clears every child panel list.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

using System.Collections.Generic;

using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiReincarnationDesigner : NGUIDesignerBase
    {
        // 属性
        [UnityEngine.SerializeField]
        [Tooltip("两仪阴属性列表UITable")]
        public UITable m_uiTableAstrotechYinPropertyContent;

        [UnityEngine.SerializeField]
        [Tooltip("两仪阳属性列表UITable")]
        public UITable m_uiTableAstrotechYangPropertyContent;

        // 重置
        [UnityEngine.SerializeField]
        [Tooltip("轮回消耗UITable")]
        public UITable m_uiTableConsumeContent;

        /// <summary>
        /// A single item panel that shows the lock cost, and whose count follows the number of
        /// locked properties.
        /// </summary>
        [UnityEngine.SerializeField]
        [HeaderAttribute("轮回锁定消耗")]
        public UiCommonSmallItemPanel m_aSmallItemPane;

        [UnityEngine.SerializeField]
        [Tooltip("锁定消耗icon")]
        public UISprite m_uiConsumeIcon;

        [UnityEngine.SerializeField]
        [Tooltip("锁定消耗数量")]
        public UILabel m_uiConsumeValue;

        [UnityEngine.SerializeField]
        [Tooltip("轮回按钮")]
        private GameObject m_objReincarnationBtn;

        [UnityEngine.SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        private UiReincarnationLogic m_aUiLogic;

        /// <summary>
        /// Yin-side rows, rebuilt by ShowProp and scanned by CheckHighQualityAndUnLock; m_ltYang
        /// does the same for the yang side.
        /// </summary>
        private List<UiAstrotechPropertyLockItemPanel> m_ltYin;

        private List<UiAstrotechPropertyLockItemPanel> m_ltYang;

        /// <summary>
        /// Captured once in Init; the reset and lock costs are read from it for display and for the
        /// checks in OnClickGo.
        /// </summary>
        private AstrotechData m_aAstrotechData;

        private List<UiCommonSmallItemPanel> m_ltItem;

        public override void Init()
        {
            base.Init();

            // Without a logic, nothing is subscribed, wired or built.
            if (UiLogic != null)
            {
                m_aUiLogic = (UiReincarnationLogic)UiLogic;

                m_aUiLogic.m_aMoudlePlay.AstrotechLogic.GetCurrAstrotechData(out m_aAstrotechData);

                m_aUiLogic.EventRefreshLock += RefreshLockCost;
                m_aUiLogic.EventRefreshProp += UpdateProp;

                m_aUiLogic.m_aMoudlePlay.AstrotechLogic.EventReincarnationFinish += OnEventReincarnationFinish;

                ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
                ToolsForUI.AddClickEvent(m_objReincarnationBtn, OnClickGo);

                if (m_aSmallItemPane != null)
                {
                    // The logic is assigned before Init, the same order used for every child panel
                    // here.
                    m_aSmallItemPane.UiLogic = UiLogic;

                    m_aSmallItemPane.Init();

                    m_aSmallItemPane.AddClickEvent(m_aUiLogic.m_aMoudlePlay, m_aUiLogic);

                    // Shows the first lock-cost item with a use count of 0.
                    InitLockConsume();
                }

                ShowProp();

                InitResertCost();
            }
        }

        public override void Release()
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventRefreshLock -= RefreshLockCost;
                m_aUiLogic.EventRefreshProp -= UpdateProp;

                m_aUiLogic.m_aMoudlePlay.AstrotechLogic.EventReincarnationFinish -= OnEventReincarnationFinish;
            }

            // The panel lists are cleared even when no logic was cached.
            ToolsForUI.ClearPanelList(ref m_ltItem, m_aUiLogic);
            ToolsForUI.ClearPanelList(ref m_ltYin, m_aUiLogic);
            ToolsForUI.ClearPanelList(ref m_ltYang, m_aUiLogic);

            if (m_aSmallItemPane != null)
            {
                m_aSmallItemPane.Release();
            }

            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        private void OnClickClose(GameObject aSender)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.Close();
            }
        }

        private void OnClickGo(GameObject aSender)
        {
            // Every reset cost entry (item nID, amount nValue) must be owned in full; the first
            // shortfall shows a notice and stops.
            for (int i = 0; i < m_aAstrotechData.m_ltResertCost.Count; ++i)
            {
                int itemCount = m_aUiLogic.m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aAstrotechData.m_ltResertCost[i].nID);

                if (itemCount < m_aAstrotechData.m_ltResertCost[i].nValue)
                {
                    m_aUiLogic.m_aMoudlePlay.ShowNotice(90161714);

                    return;
                }
            }

            //检查道具
            int nLockNum = m_aUiLogic.GetLockNum();

            ItemNeedList itemNeedData = null;

            if (nLockNum > 0 && m_aAstrotechData.m_arrLockCost != null && nLockNum - 1 < m_aAstrotechData.m_arrLockCost.Length)
            {
                itemNeedData = m_aAstrotechData.m_arrLockCost[nLockNum - 1];
               
                if (itemNeedData != null)
                {
                    int num = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemNeedData.aItem.nItemDataID);

                    // On a lock-cost shortfall, a notice names the item if its config exists,
                    // ToGetCostItem is called with the item and the full required number, and the
                    // send is skipped.
                    if (num < itemNeedData.aItem.nNumber)
                    {
                        ItemBaseData aItemData;

                        if (AData<ItemBaseData>.Dict.TryGetValue(itemNeedData.aItem.nItemDataID, out aItemData))
                        {
                            string strName = CTools.GetTextByStrID(aItemData.name_id);
                            m_aUiLogic.m_aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90161713, strName));
                        }

                        m_aUiLogic.ToGetCostItem(itemNeedData.aItem.nItemDataID, itemNeedData.aItem.nNumber);

                        return;
                    }
                }
            }

            if (m_aUiLogic != null)
            {
                //检测属性是否有解锁高品质， 提示玩家确认
                if (CheckHighQualityAndUnLock())
                {
                    m_aUiLogic.m_aMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90161836),
                        () => 
                        {
                            m_aUiLogic.SendCSamsaraTwometersMsg1674();
                        },
                        string.Empty);
                }
                else
                {
                    m_aUiLogic.SendCSamsaraTwometersMsg1674();
                }
            }
        }

        /// <summary>
        /// 展示属性
        /// </summary>
        private void ShowProp()
        {
            if (
                m_aUiLogic == null
                ||
                m_aUiLogic.AstrotechLogic == null
                ||
                m_aUiLogic.AstrotechLogic.AstrotechInfo == null
                ||
                m_aUiLogic.AstrotechLogic.AstrotechInfo.iBase == null)
            {
                return;
            }

            // The rows are built from the logic's temporary yin and yang lists.
            List<UiReincarnationLogic.CReincarnationShowInfo> ltYin = m_aUiLogic.LtYinPropTemp;
            List<UiReincarnationLogic.CReincarnationShowInfo> ltYang = m_aUiLogic.LtYangPropTemp;
            // Old rows are cleared before a new list is made, so a rebuild does not stack
            // duplicates.
            ToolsForUI.ClearPanelList(ref m_ltYin, m_aUiLogic);

            m_ltYin = new List<UiAstrotechPropertyLockItemPanel>();

            InitProp(m_ltYin, ltYin, true, m_uiTableAstrotechYinPropertyContent);

            ToolsForUI.ClearPanelList(ref m_ltYang, m_aUiLogic);

            m_ltYang = new List<UiAstrotechPropertyLockItemPanel>();

            InitProp(m_ltYang, ltYang, false, m_uiTableAstrotechYangPropertyContent);        }

        /// <summary>
        /// 展示属性
        /// </summary>
        private void InitProp(List<UiAstrotechPropertyLockItemPanel> ltPropPanel, List<UiReincarnationLogic.CReincarnationShowInfo> ltProp, bool bYin, UITable aUiTable)
        {
            int count = ltProp.Count;

            for (int i = 0; i < count; ++i)
            {
                // One prefab clone under the table per show info.
                GameObject aGoClone = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaReborn_LockModel.prefab", aUiTable.transform);

                if (aGoClone != null)
                {
                    var aLockPanel = aGoClone.GetComponent<UiAstrotechPropertyLockItemPanel>();

                    // A clone without the row component is removed and skipped, so the panel list
                    // can be shorter than ltProp.
                    if (aLockPanel == null)
                    {
                        UiLogic.RemovePanel(aGoClone);

                        continue;
                    }

                    // The order matters: the logic is assigned, Init subscribes and caches the
                    // logic, and only then does SetData use it.
                    aLockPanel.UiLogic = UiLogic;

                    aLockPanel.Init();

                    aLockPanel.SetData(ltProp[i], bYin);

                    ltPropPanel.Add(aLockPanel);
                }
            }

            // The table is repositioned once, after all rows have been added.
            aUiTable.Reposition();
        }

        /// <summary>
        /// 初始化重置消耗
        /// </summary>
        private void InitResertCost()
        {
            if (
                m_aUiLogic == null
                ||
                m_aUiLogic.AstrotechLogic == null
                ||
                m_aUiLogic.AstrotechLogic.AstrotechInfo == null
                ||
                m_aUiLogic.AstrotechLogic.AstrotechInfo.iBase == null)
            {
                return;
            }

            if (m_aAstrotechData != null && m_aAstrotechData.m_ltResertCost != null)
            {
                // The cost items are cleared and rebuilt, one per reset cost entry.
                ToolsForUI.ClearPanelList(ref m_ltItem, m_aUiLogic);

                m_ltItem = new List<UiCommonSmallItemPanel>();

                int cost = m_aAstrotechData.m_ltResertCost.Count;

                for (int i = 0; i < cost; ++i)
                {
                    GameObject aSmallItem = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", m_uiTableConsumeContent.transform);

                    if (aSmallItem != null)
                    {
                        UiCommonSmallItemPanel aItemPanel = aSmallItem.GetComponent<UiCommonSmallItemPanel>();

                        if (aItemPanel == null)
                        {
                            UiLogic.RemovePanel(aSmallItem);

                            continue;
                        }

                        aItemPanel.UiLogic = UiLogic;

                        aItemPanel.Init();

                        ItemBaseData mItemBaseData = null;

                        // A missing item config leaves mItemBaseData null, and that null is passed
                        // on to SetItemData.
                        AData<ItemBaseData>.Dict.TryGetValue(m_aAstrotechData.m_ltResertCost[i].nID, out mItemBaseData);

                        aItemPanel.SetItemData(mItemBaseData, m_aAstrotechData.m_ltResertCost[i].nValue, true, null);

                        m_ltItem.Add(aItemPanel);
                    }
                }

                m_uiTableConsumeContent.Reposition();
            }
        }
        
        /// <summary>
        /// Handles EventRefreshLock; the bInvalid argument is not used. With locks in range, the
        /// item and amount for that lock count are shown. With no locks, the zero-count display is
        /// restored. A count beyond the table leaves the display unchanged.
        /// </summary>
        private void RefreshLockCost(bool bInvalid)
        {
            if (m_aAstrotechData == null)
            {
                return;
            }

            ItemNeedList itemNeedData = null;

            int nLockNum = m_aUiLogic.GetLockNum();

            if (nLockNum > 0 && m_aAstrotechData.m_arrLockCost != null)
            {
                if (nLockNum - 1 < m_aAstrotechData.m_arrLockCost.Length)
                {
                    itemNeedData = m_aAstrotechData.m_arrLockCost[nLockNum - 1];

                    ResetSmallItem(itemNeedData.aItem.nItemDataID, itemNeedData.aItem.nNumber);
                }
            }
            else
            {
                InitLockConsume();
            }
        }

        /// <summary>
        /// Handles EventRefreshProp by rebuilding all property rows.
        /// </summary>
        private void UpdateProp()
        {
            ShowProp();
        }

        /// <summary>
        /// Returns true at the first unlocked row of quality 5 or more, checking the yin rows
        /// before the yang rows.
        /// </summary>
        private bool CheckHighQualityAndUnLock()
        {
            if (m_ltYin != null)
            {
                for (int i = 0; i < m_ltYin.Count; ++i)
                {
                    if (m_ltYin[i].CheckHighQualityAndUnLock())
                    {
                        return true;
                    }
                }
            }

            if (m_ltYang != null)
            {
                for (int i = 0; i < m_ltYang.Count; ++i)
                {
                    if (m_ltYang[i].CheckHighQualityAndUnLock())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void InitLockConsume()
        {
            if (m_aAstrotechData.m_arrLockCost != null && m_aAstrotechData.m_arrLockCost.Length > 0)
            {
                // The first entry's item is shown with a use count of 0, so the item stays visible
                // even with nothing locked.
                ResetSmallItem(m_aAstrotechData.m_arrLockCost[0].aItem.nItemDataID, 0);
            }
        }

        private void ResetSmallItem(int nItemId, int nUseNum)
        {
            if (m_aSmallItemPane != null)
            {
                UiItemConfig aItemConfig = new UiItemConfig();

                // TryGetValue writes directly into the config's item field, and SetData is called
                // only when the item exists.
                if (AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aItemConfig.aItemData))
                {
                    aItemConfig.eShowType = EItemShowType.E_ShowType_BothUseOwn;

                    aItemConfig.nUseNum = nUseNum;

                    m_aSmallItemPane.SetData(aItemConfig, m_aUiLogic.m_aMoudlePlay);
                }
            }
        }

        private void OnEventReincarnationFinish()
        {
            // After a reincarnation, the lock cost is recomputed from the current lock count.
            RefreshLockCost(false);
        }
    }
}
