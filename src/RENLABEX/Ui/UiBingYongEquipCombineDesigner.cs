/*
 * Runs a crafting panel with a list of craftable equipment on the left and the selected recipe on
 * the right. A type popup and a toggle ask the logic object to rebuild m_ltShowEquip. The list
 * control then calls SetUpObj for each cell, and SetUpObj may pick the first entry as the
 * selection. SelectCombineEquipData is the shared selection, and InitRightUI rebuilds everything
 * on the right from it: target item, material rows, lucky-charm count and success rate. The craft
 * buttons hand the selection to the logic object. Its craft-result callback and the item logic's
 * material-update event both feed back into the same refresh path. Init must run before
 * ShowFinished, and Release undoes the subscriptions Init made.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 兵勇装备打造Designer类
    /// </summary>
    [BomberUiPanelEditor]
    class UiBingYongEquipCombineDesigner : NGUIDesignerBase
    {
        #region 序列化字段
        [SerializeField, Tooltip("装备类型列表")]
        RENLABEXPopupList m_EquipType;

        [SerializeField, Tooltip("当前显示的装备类型")]
        UILabel m_labShowType;

        [SerializeField, Tooltip("左侧装备列表挂点")]
        RENLABEXListControl m_uiRENLABEXEquipListControl;

        [SerializeField, Tooltip("显示可合成的装备")]
        UIToggle m_ToggleShowCanCombine;

        [SerializeField, Tooltip("右侧根节点")]
        public GameObject m_objRoot;

        [SerializeField, Tooltip("目标装备Icon")]
        UISprite m_sprTargetEquipIcon;

        [SerializeField, Tooltip("目标装备品质")]
        UISprite m_sprTargetEquipQuality;

        [SerializeField, Tooltip("目标装备按钮")]
        GameObject m_objTargetEquipButton;

        [SerializeField, Tooltip("目标装备名字")]
        UILabel m_labTargetEquipName;

        [SerializeField, Tooltip("幸运符Icon")]
        UISprite m_sprLuckyCharmIcon;

        [SerializeField, Tooltip("幸运符品质")]
        UISprite m_sprLuckyCharmQuality;

        [SerializeField, Tooltip("幸运符按钮")]
        public GameObject m_objLuckyButton;

        [SerializeField, Tooltip("材料装备UITable")]
        UITable m_TableCombineEquip;

        [SerializeField, Tooltip("设置数量组件")]
        UiValueSetter m_aValueSetter;

        [SerializeField, Tooltip("成功概率")]
        UILabel m_lableSuccessRate;

        [SerializeField, Tooltip("合成按钮")]
        GameObject m_objCombineBtn;

        [SerializeField, Tooltip("合成所有按钮")]
        GameObject m_objCombineAllBtn;

        [SerializeField, Tooltip("关闭按钮")]
        public GameObject m_objCloseButton;
        #endregion

        #region 字段
        /// <summary>
        /// Cast from UiLogic in Init; nearly every other method here dereferences it, including the
        /// item-logic subscription at the end of Init.
        /// </summary>
        UiBingYongEquipCombineLogic m_iLogic;
        /// <summary>
        /// Starts as None, becomes All in Init, and after that follows the popup index chosen in
        /// ChangeEquipType.
        /// </summary>
        UiBingYongEquipCombineLogic.EBingYongEquipShowType EquipType = UiBingYongEquipCombineLogic.EBingYongEquipShowType.None;
        /// <summary>
        /// Material rows on the right, emptied and rebuilt on every InitRightUI call.
        /// </summary>
        List<UiBingYongEquipCombineSmallPanel> m_ltSmallItemPanel;
        /// <summary>
        /// Scratch totals per material ID: UniqSynthesisList fills it, the row callbacks in
        /// InitRightUI consume it, and it is emptied straight after.
        /// </summary>
        Dictionary<int, CSynthesisTypeCountAndTotalNeedCount> m_dicByIDGetValue;   //key为材料ID
        ItemBaseData m_iLuckyData;                                  //幸运符物品数据
        ItemBaseData m_iTargetItemData;                             //目标物品数据
        /// <summary>
        /// Copy of SelectCombineEquipData taken only when InitRightUI gets past its early return,
        /// so it can keep the last shown recipe after the selection is cleared.
        /// </summary>
        BingYongEquipData m_iSelectEquipData;                       //当前选择兵勇装备数据
        /// <summary>
        /// The selection itself, set by clicks, by SetUpObj for index 0, and cleared by
        /// DynamicLoadEquipPanel when the entry leaves the shown list.
        /// </summary>
        BingYongEquipData SelectCombineEquipData;
        int m_nHadLuckyCount;                                       //拥有幸运符数量
        int m_nAddProbability;                                      //幸运符对概率的加成
        /// <summary>
        /// Set from membership in m_ltCanCombineEquip in InitRightUI and handed unchanged to both
        /// craft calls.
        /// </summary>
        bool BEnoughMaterial;                                       //材料是否足够
        #endregion

        /// <summary>
        /// 用于计算道具tips中需要多少和拥有多少
        /// nOwnCount的计算中需要计算绑定
        /// </summary>
        public class CSynthesisTypeCountAndTotalNeedCount
        {
            /// <summary>
            /// Begins as the owned count and is reduced row by row as InitRightUI assigns materials
            /// to cost entries.
            /// </summary>
            public int nOwnCount = 0;
            public int nTotalNeedCount = 0;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                this.m_iLogic = UiLogic as UiBingYongEquipCombineLogic;
                // Crafting results rebuild both sides through RefreshCombineResult; Release
                // removes this handler.
                m_iLogic.delegateCombineResultUpdate += this.RefreshCombineResult;
            }

            EquipType = UiBingYongEquipCombineLogic.EBingYongEquipShowType.All;
            if (m_ToggleShowCanCombine != null)
            {
                // The "show combinable" toggle starts switched on.
                m_ToggleShowCanCombine.Set(true);
            }

            // Fills the popup before the click and list handlers below are attached.
            InitEquipRENLABEXPopupList();

            ToolsForUI.AddClickEvent(m_objCombineBtn, OnClickCombineOne);
            ToolsForUI.AddClickEvent(m_objCombineAllBtn, OnClickCombineAll);
            ToolsForUI.AddClickEvent(m_objCloseButton, OnClickReturnBtn);
            ToolsForUI.AddClickEvent(m_objTargetEquipButton, OnClickTargetBtn);
            ToolsForUI.AddClickEvent(m_objLuckyButton, OnClickLucky);
            if (m_aValueSetter != null)
            {
                m_aValueSetter.EventValueChanged = OnValueChanged;
            }
            if (m_uiRENLABEXEquipListControl != null)
            {
                // The list control calls SetUpObj whenever it needs a cell for an index.
                m_uiRENLABEXEquipListControl.EventSetupObj = SetUpObj;
            }
            CLogicItem logicItem = m_iLogic.MoudlePlay.ItemLogic;
            // Material changes reach OnUpdateMaterial from here until Release unsubscribes it.
            logicItem.EventUpdateMaterial += OnUpdateMaterial;
        }
        /// <summary>
        /// 窗口显示
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            // Toggle changes go to OnChangeValue, which re-filters the list and redraws the right
            // side.
            EventDelegate.Add(m_ToggleShowCanCombine.onChange, OnChangeValue);

            // First full build of the list and the right side once the window is shown.
            InitUI();
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            if (m_dicByIDGetValue != null)
            {
                m_dicByIDGetValue.Clear();
                m_dicByIDGetValue = null;
            }
            // Subscriptions are removed before base.Release so no callback reaches a half-released
            // panel.
            m_iLogic.delegateCombineResultUpdate -= this.RefreshCombineResult;

            ReleaseListControl();
            if (SelectCombineEquipData != null)
            {
                SelectCombineEquipData = null;
            }
            CLogicItem logicItem = m_iLogic.MoudlePlay.ItemLogic;
            logicItem.EventUpdateMaterial -= OnUpdateMaterial;
            base.Release();
        }

        private void ReleaseListControl()
        {
            if (m_uiRENLABEXEquipListControl != null)
            {
                // Every list cell is passed to OnItemRelease, which releases its item panel and
                // removes it through UiLogic.
                m_uiRENLABEXEquipListControl.Release(OnItemRelease);
            }
        }

        private void OnItemRelease(GameObject aObj)
        {
            UiBingYongEquipCombineItemPanel item = aObj.GetComponent<UiBingYongEquipCombineItemPanel>();
            if (item != null)
            {
                item.Release();
            }
            UiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitUI()
        {
            DynamicLoadEquipPanel();
            InitRightUI();
        }

        /// <summary>
        /// 切换显示合成方式
        /// </summary>
        private void OnChangeValue()
        {
            // The logic list is re-queried with the current type and toggle state before cells are
            // rebuilt from it.
            m_iLogic.GetShowJewel(EquipType, m_ToggleShowCanCombine.value);
            DynamicLoadEquipPanel();
            InitRightUI();
            // Passing null changes no selection and just runs InitRightUI once more.
            ChangeSelectJewel(null);
        }

        /// <summary>
        /// 打造完成后的回调
        /// </summary>
        private void RefreshCombineResult()
        {
            DynamicLoadEquipPanel();
            InitRightUI();
        }

        /// <summary>
        /// 默认初始化全部种类
        /// </summary>
        private void InitEquipRENLABEXPopupList()
        {
            if (m_EquipType != null)
            {
                m_EquipType.Clear();
                // The callback is detached while entries are rebuilt and reattached before
                // DirectSelect(0) picks the first entry.
                m_EquipType.EventCallBack = null;
                for (int i = 0; i < m_iLogic.m_ltEquipShowTypes.Count; i++)
                {
                    UiBingYongEquipCombineLogic.EBingYongEquipShowType eType = m_iLogic.m_ltEquipShowTypes[i];
                    // Each entry shows the logic's name for a type and carries that type as its
                    // data.
                    m_EquipType.AddItem(m_iLogic.GetTypeNameByType(eType), eType);
                }
                m_EquipType.EventCallBackIndex = ChangeEquipType;
                m_EquipType.DirectSelect(0);
            }
        }

        /// <summary>
        /// 改变装备种类
        /// </summary>
        /// <param name="nIndex"></param>
        void ChangeEquipType(int nIndex)
        {
            IdAndIntValue shopValue = NationalTreasureConfigData.Get().ltFiveElementsShopScreen[nIndex];
            // The popup index is cast straight to the enum, so index i maps to enum value i;
            // m_ltEquipShowTypes has to list types in that order for the label and the filter to
            // agree.
            EquipType = (UiBingYongEquipCombineLogic.EBingYongEquipShowType)nIndex;
            m_iLogic.GetShowJewel(EquipType, m_ToggleShowCanCombine.value);
            DynamicLoadEquipPanel();
            InitRightUI();
            // The material table is laid out again after the right side has been rebuilt.
            RepositionProporty();
        }

        /// <summary>
        /// 动态加载可以打造的装备Panel
        /// </summary>
        private void DynamicLoadEquipPanel()
        {
            // Keeps the selection only if the same object is still in m_ltShowEquip. Otherwise it
            // is cleared so SetUpObj selects index 0 again.
            if (SelectCombineEquipData != null)
            {
                bool bIsContain = true;
                for (int i = 0; i < m_iLogic.m_ltShowEquip.Count; i++)
                {
                    // Reference comparison: a value-equal but different object does not count as
                    // contained.
                    if (m_iLogic.m_ltShowEquip[i] == SelectCombineEquipData)
                    {
                        bIsContain = false;
                    }
                }
                if (bIsContain)
                {
                    SelectCombineEquipData = null;
                }
            }

            if (m_uiRENLABEXEquipListControl != null)
            {
                // The cell count follows the filtered list, and Refresh then rebuilds cells
                // through SetUpObj.
                m_uiRENLABEXEquipListControl.RefreshCellCount(m_iLogic.m_ltShowEquip.Count);
                m_uiRENLABEXEquipListControl.Refresh();
            }
        }

        /// <summary>
        /// 刷新Table表的位置
        /// </summary>
        private void RepositionProporty()
        {
            if (m_TableCombineEquip != null)
            {
                m_TableCombineEquip.Reposition();
            }
        }

        /// <summary>
        /// 刷新右侧UI
        /// </summary>
        private void InitRightUI()
        {
            // Old material rows are cleared first, so the early return below leaves the table
            // empty.
            ToolsForUI.ClearPanelList(ref m_ltSmallItemPanel, m_iLogic);
            // With no selection or no cost array, the whole right side is hidden.
            if (SelectCombineEquipData == null || SelectCombineEquipData.CostItemNeed == null)
            {
                ToolsForUI.FastSetActive(m_objRoot, false);
                return;
            }
            ToolsForUI.FastSetActive(m_objRoot, true);
            m_iSelectEquipData = SelectCombineEquipData;

            //刷新目标物品名字
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(m_iSelectEquipData.item_id, out m_iTargetItemData))
            {
                SetIcon(m_sprTargetEquipIcon, m_iTargetItemData.icon);
                SetQualityIcon(m_sprTargetEquipQuality, m_iTargetItemData.quality);
                if (m_labTargetEquipName != null)
                {
                    m_labTargetEquipName.text = CTools.GetTextByStrID(m_iTargetItemData.name_id);
                }
            }

            //判断材料是否足够
            if (m_iLogic.m_ltCanCombineEquip.Contains(m_iSelectEquipData) == true)
            {
                BEnoughMaterial = true;
            }
            else
            {
                BEnoughMaterial = false;
            }

            // The lucky-charm item ID and its per-charm bonus depend only on the recipe's sort
            // value.
            int nItemID = BingYongConfigData.Get().GetLuckyIDBySort(m_iSelectEquipData.sort);           //幸运符的ID
            m_nAddProbability = BingYongConfigData.Get().GetAddProbabilityByLuckyIDAndEquipSort(nItemID, m_iSelectEquipData.sort);      //幸运符对概率的加成
            //拥有的幸运符数量
            m_nHadLuckyCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemID, true);
            // Charms beyond the count that reaches 100% are not allowed. Base 70 and bonus 8 give
            // ceil(30/8.0) = 4. With a bonus of 0, the owned count is the only limit.
            int nMaxcount = m_nAddProbability == 0 ? m_nHadLuckyCount : Mathf.CeilToInt((100 - m_iSelectEquipData.items_id_probability) / (float)m_nAddProbability);

            if (m_aValueSetter != null)
            {
                // The setter is initialised with zeros and an upper bound of the smaller of owned
                // charms and nMaxcount. For example, owning 10 with nMaxcount 4 allows 4.
                m_aValueSetter.Init(0, 0, Mathf.Min(m_nHadLuckyCount, nMaxcount), false, OnValueEdge);
            }
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(nItemID, out m_iLuckyData))
            {
                SetIcon(m_sprLuckyCharmIcon, m_iLuckyData.icon);
                SetQualityIcon(m_sprLuckyCharmQuality, m_iLuckyData.quality);
            }
            if (m_lableSuccessRate != null)
            {
                // The rate label shows the base probability only; OnValueChanged adds the charm
                // bonus as the count changes.
                m_lableSuccessRate.text = CTools.GetTextByStrID(90162190, m_iSelectEquipData.items_id_probability);
            }
            // Collapses repeated material IDs into totals and owned counts before the rows are
            // filled.
            UniqSynthesisList(SelectCombineEquipData, ref m_dicByIDGetValue);
            if (m_dicByIDGetValue != null)
            {
                ItemNeed[] m_ltSynthesisItem = m_iSelectEquipData.CostItemNeed;
                // One row per cost entry, not per unique ID, so a repeated material gets several
                // rows that share one owned count.
                ToolsForUI.AddPanelList(ref m_ltSmallItemPanel, m_iLogic, m_ltSynthesisItem.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_CurrencyModel.prefab", m_TableCombineEquip.transform, (item, idx) =>
                    {
                        ItemNeed info = m_ltSynthesisItem[idx];
                        if (m_dicByIDGetValue.ContainsKey(info.nItemDataID))
                        {
                            bool bArkColor = false;
                            int nOwnCount = 0;                  //拥有该道具的数量
                            int nCurrentNeed = m_dicByIDGetValue[info.nItemDataID].nOwnCount;
                            // Owned counts go to rows in order. With two entries of 3 for the same
                            // material and 4 owned, row one shows 3 with the flag true and leaves
                            // 1; row two shows 1 with the flag false.
                            if (nCurrentNeed >= info.nNumber)
                            {
                                m_dicByIDGetValue[info.nItemDataID].nOwnCount -= info.nNumber;
                                m_dicByIDGetValue[info.nItemDataID].nTotalNeedCount -= info.nNumber;
                                bArkColor = true;
                                nOwnCount = info.nNumber;
                            }
                            else
                            {
                                nOwnCount = m_dicByIDGetValue[info.nItemDataID].nOwnCount;
                            }
                            item.UiLogic = m_iLogic;
                            item.Init();
                            item.SetItem(info.nItemDataID, nOwnCount, bArkColor);
                        }
                    });
                // Emptied here; UniqSynthesisList refills it from inventory on the next refresh.
                m_dicByIDGetValue.Clear();
                RepositionProporty();
            }
        }

        /// <summary>
        /// 筛选出重复的合成材料id
        /// </summary>
        /// <param name="iEquipData">要合成的装备数据</param>
        /// <param name="dicByIDGetValue">筛选条件，数值为拥有的数量</param>
        private void UniqSynthesisList(BingYongEquipData iEquipData, ref Dictionary<int, CSynthesisTypeCountAndTotalNeedCount> dicByIDGetValue)
        {
            // With no cost entries the dictionary is left as it was, which after InitRightUI's
            // clear is empty or still null.
            if (iEquipData == null || iEquipData.CostItemNeed == null ||
                iEquipData.CostItemNeed.Length == 0)
            {
                return;
            }
            if (dicByIDGetValue == null)
            {
                dicByIDGetValue = new Dictionary<int, CSynthesisTypeCountAndTotalNeedCount>();
            }
            else
            {
                dicByIDGetValue.Clear();
            }
            // Needs are summed per ID and the owned count is read once per ID. Entries (A,2),
            // (B,1), (A,3) give A a total of 5 and B a total of 1.
            foreach (ItemNeed info in iEquipData.CostItemNeed)
            {
                if (dicByIDGetValue.ContainsKey(info.nItemDataID))
                {
                    dicByIDGetValue[info.nItemDataID].nTotalNeedCount += info.nNumber;
                }
                else
                {
                    CSynthesisTypeCountAndTotalNeedCount mItemStaticData = new CSynthesisTypeCountAndTotalNeedCount();
                    mItemStaticData.nTotalNeedCount = info.nNumber;
                    // Owned count comes from the item logic, called with the same true flag used
                    // for lucky charms.
                    mItemStaticData.nOwnCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(info.nItemDataID, true);
                    dicByIDGetValue.Add(info.nItemDataID, mItemStaticData);
                }
            }
        }

        /// <summary>
        /// 根据列表的索引值生成对应数据的item
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject obj = null;
            // Pooled cells are reused before new ones are created from the prefab.
            if (m_uiRENLABEXEquipListControl.CellQueue.Count > 0)
            {
                obj = m_uiRENLABEXEquipListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_ItemModel.prefab", m_uiRENLABEXEquipListControl.transform);
            }
            if (obj == null)
            {
                // If creation fails, the list gets null for this index.
                return null;
            }
            UiBingYongEquipCombineItemPanel itemPanel = obj.GetComponent<UiBingYongEquipCombineItemPanel>();

            if (itemPanel != null)
            {
                if (itemPanel.OnClickEquipItem != null)
                {
                    // The old click handler is dropped before the cell is re-initialised for a new
                    // index.
                    itemPanel.OnClickEquipItem = null;
                }
                itemPanel.UiLogic = UiLogic;
                itemPanel.Init();
                // nIndex must be within m_ltShowEquip, which DynamicLoadEquipPanel keeps in line
                // through RefreshCellCount.
                itemPanel.InitData(m_iLogic.m_ltShowEquip[nIndex], nIndex);
                itemPanel.OnClickEquipItem = ChangeSelectJewel;
                // With no selection, the cell built for index 0 becomes the selection and is
                // highlighted; other indices are left as built.
                if (SelectCombineEquipData == null)
                {
                    if (nIndex == 0)
                    {
                        SelectCombineEquipData = m_iLogic.m_ltShowEquip[nIndex];
                        itemPanel.SetSelect(true);
                    }
                }
                else if (itemPanel.EquipStructure == SelectCombineEquipData)
                {
                    itemPanel.SetSelect(true);
                }
            }
            return obj;
        }

        /// <summary>
        /// 改变右侧要打造的装备
        /// </summary>
        /// <param name="vCombineItem"></param>
        void ChangeSelectJewel(UiBingYongEquipCombineItemPanel vCombineItem)
        {
            if (vCombineItem != null)
            {
                // A click makes the clicked cell's data the selection before the list and the
                // right side are refreshed.
                SelectCombineEquipData = vCombineItem.EquipStructure;
                if (m_uiRENLABEXEquipListControl)
                {
                    m_uiRENLABEXEquipListControl.RefreshCellCount(m_iLogic.m_ltShowEquip.Count, false);
                }
            }
            // Runs even for null, which is how OnChangeValue redraws the right side without
            // changing the selection.
            InitRightUI();
        }

        /// <summary>
        /// 幸运符超过上限,提示
        /// </summary>
        /// <param name="n_isUpper"></param>
        private void OnValueEdge(bool n_isUpper)
        {
            if (n_isUpper)
            {
                // The rate is rebuilt from base plus bonus times the current value, and the notice
                // appears only below 100. Base 70, bonus 8 and a cap of 2 owned charms give 86, so
                // the notice shows; a cap of 4 reaching 102 shows nothing.
                int nProbability = m_iSelectEquipData != null && m_aValueSetter != null ? m_iSelectEquipData.items_id_probability + m_nAddProbability * m_aValueSetter.Value : 0;
                if (nProbability < 100)
                    m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90176060), 0, true, false);
            }
        }

        /// <summary>
        /// 改变幸运符数量
        /// </summary>
        /// <param name="nValue"></param>
        private void OnValueChanged(int nValue)
        {
            // The count is stored on the logic object before the null check, so the craft buttons
            // read it even when the label cannot be updated.
            m_iLogic.m_nItemLuckCount = nValue;

            //修改成功率文本
            if (m_iSelectEquipData == null || m_iLuckyData == null)
            {
                return;
            }

            // Clamped at 100: base 70 with 4 charms at 8 would be 102 and displays 100.
            int nProbability = m_iSelectEquipData.items_id_probability + m_nAddProbability * nValue;
            if (nProbability > 100)
            {
                nProbability = 100;
            }
            if (m_lableSuccessRate != null)
            {
                m_lableSuccessRate.text = CTools.GetTextByStrID(90162190, nProbability);
            }
        }

        /// <summary>
        /// 单次打造装备
        /// </summary>
        /// <param name="Obj"></param>
        private void OnClickCombineOne(GameObject Obj)
        {
            if (SelectCombineEquipData == null)
            {
                return;
            }

            // The same base-plus-bonus sum is computed from the count stored on the logic object;
            // below 100 the player must confirm before crafting.
            int nProbability = SelectCombineEquipData.items_id_probability + m_nAddProbability * m_iLogic.m_nItemLuckCount;
            if (nProbability < 100)
            {
                UiMessageBoxLogic tMessageLogic = new UiMessageBoxLogic();
                tMessageLogic.OpenAskBox(90175955, () =>
                {
                    // BEnoughMaterial is the value computed in the last InitRightUI.
                    m_iLogic.DoCombineOne(SelectCombineEquipData, BEnoughMaterial);
                });
            }
            else
            {
                m_iLogic.DoCombineOne(SelectCombineEquipData, BEnoughMaterial);
            }
        }

        /// <summary>
        /// 一键打造所有装备
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickCombineAll(GameObject vObj)
        {
            if (SelectCombineEquipData == null)
            {
                return;
            }
            int nProbability = SelectCombineEquipData.items_id_probability + m_nAddProbability * m_iLogic.m_nItemLuckCount;
            if (nProbability < 100)
            {
                UiMessageBoxLogic tMessageLogic = new UiMessageBoxLogic();
                tMessageLogic.OpenAskBox(90175955, () =>
                {
                    // Crafting all also receives the owned charm count from the last refresh or
                    // lucky-charm update.
                    m_iLogic.DoCombineAll(SelectCombineEquipData, BEnoughMaterial, m_nHadLuckyCount);
                });
            }
            else
            {
                m_iLogic.DoCombineAll(SelectCombineEquipData, BEnoughMaterial, m_nHadLuckyCount);
            }
        }

        /// <summary>
        /// 关闭炼装窗口
        /// </summary>
        /// <param name="go"></param>
        private void OnClickReturnBtn(GameObject go)
        {
            if (m_iLogic != null)
            {
                // Closing goes through the logic object rather than this designer.
                m_iLogic.Close();
            }
        }

        /// <summary>
        /// 打开要打造的装备
        /// </summary>
        /// <param name="go"></param>
        private void OnClickTargetBtn(GameObject go)
        {
            //点击预览物品
            m_iLogic.OnOpenItemTips(m_iTargetItemData, m_iLogic, null, false, false, true, false, 1);
        }

        /// <summary>
        /// 打开幸运符预览界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickLucky(GameObject go)
        {
            // Shows the lucky charm of the last recipe drawn on the right.
            m_iLogic.OnOpenItemTips(m_iLuckyData, m_iLogic, null, false, false, true, false, 0);
        }

        /// <summary>
        /// 更新可能对成功率修正的材料时调用
        /// </summary>
        /// <param name="nItemId"></param>
        private void OnUpdateMaterial(int nItemId)
        {
            if (m_iLogic == null)
            {
                return;
            }
            // Only the current recipe's lucky charm updates the setter. Owned count and cap are
            // recomputed as in InitRightUI, and only MaxValue changes here.
            if (m_iSelectEquipData != null)
            {
                int nLucketID = BingYongConfigData.Get().GetLuckyIDBySort(m_iSelectEquipData.sort);
                if (nItemId == nLucketID && m_aValueSetter != null)
                {
                    m_nHadLuckyCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nLucketID, true);
                    int nMaxcount = m_nAddProbability == 0 ? m_nHadLuckyCount : Mathf.CeilToInt((100 - m_iSelectEquipData.items_id_probability) / (float)m_nAddProbability);
                    m_aValueSetter.MaxValue = Mathf.Min(CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true), nMaxcount);
                }
            }
            ItemBaseData ItemStructure = null;
            AData<ItemBaseData>.Dict.TryGetValue(nItemId, out ItemStructure);
            // Only items whose config type is 111 trigger a full rebuild. The logic recomputes its
            // lists, the cell count follows m_ltShowEquip, and the right side is redrawn.
            if (ItemStructure != null && ItemStructure.type == 111)
            {
                // The logic lists are recomputed first so the cell count and the material check
                // read fresh data.
                m_iLogic.GetCanCombineEquip();
                if (m_uiRENLABEXEquipListControl != null)
                {
                    m_uiRENLABEXEquipListControl.RefreshCellCount(m_iLogic.m_ltShowEquip.Count);
                    m_uiRENLABEXEquipListControl.Refresh();
                }
                InitRightUI();
            }
        }

    }
}
