/*
 * Drives the five-element gem combine window. A type dropdown and a "show combinable" toggle ask
 * the logic to rebuild m_ltShowJewel, and a recycled list control draws those gems through
 * SetUpObj. The selected gem is kept in SelectCombineJewelData, and InitRightUI redraws the right
 * side from it: target icon, lucky-charm count setter, success rate and one cell per material
 * entry. The combine buttons forward to DoCombineOne or DoCombineAll, and the logic's result
 * delegate and the item logic's material event rebuild the view. Init subscribes to both and
 * Release unsubscribes; ShowFinished hooks the toggle and draws the first view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{

    [BomberUiPanelEditor]
    public class UiNationalTreasureJewelCombineDesigner : NGUIDesignerBase
    {
        #region Designed Widgets

        [SerializeField] [Tooltip("宝石类型列表")] private LiteExtra.RENLABEXPopupList m_JewelType;

        [SerializeField] [Tooltip("宝石挂点")] private RENLABEXListControl m_uiRENLABEXJewelListControl;

        [SerializeField] [Tooltip("显示可合成的宝石")] private UIToggle m_ToggleShowCanCombine;

        [SerializeField] [Tooltip("目标宝石Icon")] private UISprite m_sprTargetJewelIcon;

        [SerializeField] [Tooltip("目标宝石品质")] private UISprite m_TargetJewelQuality;

        [SerializeField] [Tooltip("目标宝石按钮")] private GameObject m_TargetJewelButton;

        [SerializeField] [Tooltip("幸运符Icon")] private UISprite m_sprLuckyCharmIcon;

        [SerializeField] [Tooltip("幸运符品质")] private UISprite m_sprLuckyCharmQuality;

        [SerializeField] [Tooltip("幸运符按钮")] public GameObject m_objLuckyButton;

        [SerializeField] [Tooltip("材料宝石UITable")] private UITable m_TableMaterialJewel;

        [SerializeField] [Tooltip("设置数量组件")] private UiValueSetter m_aValueSetter;

        [SerializeField] [Tooltip("当前显示的宝石类型")] private UILabel m_showTypeLabel;

        [SerializeField] [Tooltip("右侧当前要合成的五行石等级名称")] private UILabel m_labelNeedCombineName;

        [SerializeField] [Tooltip("成功概率")] private UILabel m_lableSuccessRate;

        [SerializeField] [Tooltip("合成按钮")] private GameObject m_objCombineBtn;

        [SerializeField] [Tooltip("合成所有按钮")] private GameObject m_objCombineAllBtn;

        [SerializeField] [Tooltip("关闭按钮")] public GameObject m_objCloseButton;

        [SerializeField] [Tooltip("根节点")] public GameObject m_objRoot;

        #endregion

        #region Fields

        /// <summary>
        /// Cast from UiLogic in Init. Many methods use it without a null check, so the owning logic
        /// must be a UiNationalTreasureJewelCombineLogic.
        /// </summary>
        private UiNationalTreasureJewelCombineLogic m_iLogic;

        /// <summary>
        /// Material cells on the right side. ToolsForUI clears and rebuilds them on every
        /// InitRightUI call.
        /// </summary>
        private List<UiNationalTreasureJewelCombineSmallPanel> m_ltSmallItemPanel;

        //存储当前结构中的材料ID 消耗总数量 和现有材料数量
        private Dictionary<int, CSynthesisTypeCountAndTotalNeedCount> m_dicByIDGetValue;

        //增加成功率的幸运符
        private ItemBaseData m_iLuckyData;

        //当前显示的宝石数据
        private FiveElementsGemData m_iSelectGemData;

        /// <summary>
        /// Item record of the selected target gem, set by TryGetValue in InitRightUI, so it is null
        /// when the lookup fails. The target button passes it to the item tips.
        /// </summary>
        private ItemBaseData m_iTargetItemData;

        //当前持有幸运符
        private int m_nLuckyCount;

        //每颗幸运符增加的成功率
        private int m_nAddProbability;

        /// <summary>
        /// True when the selected gem is in the logic's m_ltCanCombineJewel. It is passed unchanged
        /// to DoCombineOne and DoCombineAll.
        /// </summary>
        private bool BEnoughMaterial;

        #endregion

        #region UI Callbacks

        //保存当前选择的合成项
        private FiveElementsGemData SelectCombineJewelData;

        /// <summary>
        /// Current dropdown filter. It starts as Metal and is replaced in ChangeJewelType by
        /// casting the config entry's nID.
        /// </summary>
        private UiNationalTreasureJewelCombineLogic.ETreasureJewelType JewelType;

        #endregion

        #region Overrides

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiNationalTreasureJewelCombineLogic;

                //注册宝石合成会调用的更新合成宝石和道具的Delegate
                m_iLogic.delegateCombineResultUpdate += RefreshCombineResult;
            }

            // Default filter, so JewelType has a value before any dropdown selection.
            JewelType = UiNationalTreasureJewelCombineLogic.ETreasureJewelType.Metal;//宝石类型

            //显示可合成宝石复选框
            if (m_ToggleShowCanCombine != null)
            {
                // The onChange handler is only added in ShowFinished, so this initial Set cannot
                // reach OnValueChange.
                m_ToggleShowCanCombine.Set(true);
            }

            //宝石类型 不是设置值并回调 只是InitData
            InitJewelTypes();

            // Assigning onClick replaces any earlier handler on these buttons instead of adding
            // another one.
            UIEventListener.Get(m_objCombineBtn).onClick = OnClickCombineOne;
            UIEventListener.Get(m_objCombineAllBtn).onClick = OnClickCombineAll;

            ToolsForUI.AddClickEvent(m_objCloseButton, OnClickReturnBtn);
            ToolsForUI.AddClickEvent(m_TargetJewelButton, OnClickTargetBtn);

            ToolsForUI.AddClickEvent(m_objLuckyButton, OnClickLucky);

            if (m_aValueSetter != null)
            {
                m_aValueSetter.EventValueChanged = OnValueChanged;
            }
            if (m_uiRENLABEXJewelListControl != null)
            {
                m_uiRENLABEXJewelListControl.EventSetupObj = SetUpObj;
            }

            // m_iLogic is used here without the null check above, and Release removes this same
            // subscription.
            CLogicItem iItemLogic = m_iLogic.MoudlePlay.ItemLogic;

            //注册材料变化的回调
            iItemLogic.EventUpdateMaterial += OnUpdateMaterial;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // The toggle is wired only after the window has shown, so later toggle changes
            // refilter through OnValueChange.
            EventDelegate.Add(m_ToggleShowCanCombine.onChange, OnValueChange);
            // Draws the gem list first and then the right side, which reads the selection the list
            // may have set.
            InitUI();
        }

        /// <summary>
        /// Undoes what Init registered: the combine-result delegate and the material event. It also
        /// returns every list cell through OnItemRelease.
        /// </summary>
        public override void Release()
        {
            if (m_dicByIDGetValue != null)
            {
                m_dicByIDGetValue.Clear();
                m_dicByIDGetValue = null;
            }

            m_iLogic.delegateCombineResultUpdate -= RefreshCombineResult;

            ReleaseListControl();

            if (SelectCombineJewelData != null)
            {
                SelectCombineJewelData = null;
            }

            var iItemLogic = m_iLogic.MoudlePlay.ItemLogic;
            iItemLogic.EventUpdateMaterial -= OnUpdateMaterial;

            base.Release();
        }
        #endregion



        void ReleaseListControl()
        {
            if (m_uiRENLABEXJewelListControl != null)
            {
                m_uiRENLABEXJewelListControl.Release(OnItemRelease);
            }
        }

        /// <summary>
        /// Called per cell by the list control during release. It lets the cell release itself,
        /// then removes it from the logic's panels.
        /// </summary>
        void OnItemRelease(GameObject aObj)
        {
            UiNationalTreasureItemCombinePanel iItemPanel = aObj.GetComponent<UiNationalTreasureItemCombinePanel>();
            if (iItemPanel != null)
            {
                iItemPanel.Release();
            }

            this.UiLogic.RemovePanel(aObj);
        }

        void InitUI()
        {
            DynamicLoadJewelPanel();

            InitRightUI();
        }

        /// <summary>
        /// Per material ID: the owned count, read once, and the summed amount the recipe needs.
        /// </summary>
        public class CSynthesisTypeCountAndTotalNeedCount
        {
            public int nOwnCount;
            public int nTotalNeedCount;
        }

        /// <summary>
        /// Merges the recipe's material entries by ID into the reused dictionary. Example: entries
        /// (A,2), (B,1), (A,3) give A needing 5 and B needing 1. A null or empty recipe returns
        /// before the Clear, so earlier contents are left as they were.
        /// </summary>
        void UniqSynthesisList(FiveElementsGemData iGemData, ref Dictionary<int, CSynthesisTypeCountAndTotalNeedCount> dicByIDGetValue)
        {
            if (iGemData == null || iGemData.ltSynthesisItem == null || iGemData.ltSynthesisItem.Count == 0)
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

            foreach (IdAndIntValue idAndValue in iGemData.ltSynthesisItem)
            {
                if (dicByIDGetValue.ContainsKey(idAndValue.nID))
                {
                    dicByIDGetValue[idAndValue.nID].nTotalNeedCount += idAndValue.nValue;
                }
                else
                {
                    var item = new CSynthesisTypeCountAndTotalNeedCount();

                    item.nTotalNeedCount = idAndValue.nValue;

                    // The owned count is queried only on an ID's first occurrence. Later entries
                    // with the same ID just add to the need.
                    item.nOwnCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(idAndValue.nID, true);

                    dicByIDGetValue.Add(idAndValue.nID, item);
                }
            }
        }

        /// <summary>
        /// Edge callback from the value setter, where only the upper edge matters. If the charm cap
        /// is reached and the rate is still below 100, for example because too few charms are
        /// owned, a notice is shown.
        /// </summary>
        void OnValueEdge(bool n_isUpper)
        {
            if (n_isUpper)
            {
                int n_probability = m_iSelectGemData != null && m_aValueSetter != null ? m_iSelectGemData.nTtemsIdProbability + m_nAddProbability * m_aValueSetter.Value : 0;
                if (n_probability < 100)
                {
                    m_iLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162131), 0, true, false);
                }
            }
        }

        /// <summary>
        /// Stores the chosen charm count in the logic before the null check, so the combine buttons
        /// read the latest value. The displayed rate is capped: base 60, 15 per charm and 3 charms
        /// give 105, shown as 100.
        /// </summary>
        void OnValueChanged(int nValue)
        {
            m_iLogic.m_nItemLuckCount = nValue;

            if (m_iSelectGemData == null || m_iLuckyData == null) return;

            int n_probability = m_iSelectGemData.nTtemsIdProbability + m_nAddProbability * nValue;

            if (n_probability > 100)
            {
                n_probability = 100;
            }

            if (m_lableSuccessRate != null)
            {
                m_lableSuccessRate.text = CTools.GetTextByStrID(90162190, n_probability);
            }
        }

        /// <summary>
        /// Opens item tips for the current lucky charm, which is null if its lookup failed.
        /// </summary>
        void OnClickLucky(GameObject vObj)
        {
            m_iLogic.OnOpenItemTips(m_iLuckyData, m_iLogic, null, false, false, true, false, 0);
        }

        ///<summary>
        ///初始化右侧splittable区域显示
        ///</summary>
        void InitRightUI()
        {
            // Old material cells are cleared before the early return, so a hidden root keeps no
            // stale cells.
            ToolsForUI.ClearPanelList(ref m_ltSmallItemPanel, m_iLogic);

            if (SelectCombineJewelData == null || SelectCombineJewelData.ltSynthesisItem == null)
            {
                ToolsForUI.FastSetActive(m_objRoot, false);
                return;
            }
            else
            {
                ToolsForUI.FastSetActive(m_objRoot, true);
            }
            //添加合成宝石
            m_iSelectGemData = SelectCombineJewelData;
            // If the target item is missing, its icon, quality and name widgets keep their
            // previous contents.
            if (ItemBaseData.Dict.TryGetValue(m_iSelectGemData.nItemID, out m_iTargetItemData))
            {
                //获取宝石结构的品质和Icon
                SetIcon(m_sprTargetJewelIcon, m_iTargetItemData.icon);
                SetQualityIcon(m_TargetJewelQuality, m_iTargetItemData.quality);

                if (m_labelNeedCombineName != null)
                {
                    m_labelNeedCombineName.text = TxtData.GetItemNameFormatedByQuality(m_iTargetItemData.quality, m_iTargetItemData.name);
                }
            }

            if (m_iLogic.m_ltCanCombineJewel.Contains(m_iSelectGemData))
            {
                BEnoughMaterial = true;
            }
            else
            {
                BEnoughMaterial = false;
            }

            // The charm ID and its per-charm bonus are looked up by gem level from the config.
            int n_luckyID = NationalTreasureConfigData.Get().GetLuckyIDByLevel(m_iSelectGemData.nJewelLevel);

            m_nAddProbability = NationalTreasureConfigData.Get().GetAddProbabilityByLuckyIDAndJewelLevel(n_luckyID, m_iSelectGemData.nJewelLevel);

            m_nLuckyCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(n_luckyID, true);

            // Charms needed to reach 100%, rounded up; the float cast keeps the fraction for
            // CeilToInt. Example: base 70 and bonus 20 give 30/20 = 1.5, so 2. With a bonus of 0,
            // the cap is the owned count instead.
            int n_maxNum = m_nAddProbability != 0 ?
                Mathf.CeilToInt((100 - m_iSelectGemData.nTtemsIdProbability) / (float)m_nAddProbability) : m_nLuckyCount;

            if (m_aValueSetter != null)
            {
                // The setter restarts at 0 with its maximum capped by owned charms. This matches
                // the base rate written to the label below.
                m_aValueSetter.Init(0, 0, Mathf.Min(m_nLuckyCount, n_maxNum), false, OnValueEdge);
            }

            if (ItemBaseData.Dict.TryGetValue(n_luckyID, out m_iLuckyData))
            {
                SetIcon(m_sprLuckyCharmIcon, m_iLuckyData.icon);
                SetQualityIcon(m_sprLuckyCharmQuality, m_iLuckyData.quality);
            }
            if (m_lableSuccessRate != null)
            {
                m_lableSuccessRate.text = CTools.GetTextByStrID(90162190, m_iSelectGemData.nTtemsIdProbability);
            }

            //初始化m_dicByIDGetValue
            UniqSynthesisList(SelectCombineJewelData, ref m_dicByIDGetValue);

            if (m_dicByIDGetValue != null)
            {
                // Despite its m_ prefix, this is a local alias for the recipe's entry list.
                List<IdAndIntValue> m_ltSynthesisItem = m_iSelectGemData.ltSynthesisItem;

                // One cell is built per recipe entry, including repeated IDs, and the callback
                // fills the cell at index idx.
                ToolsForUI.AddPanelList(ref m_ltSmallItemPanel, m_iLogic, m_ltSynthesisItem.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureCombineWindow_CurrencyModel.prefab", m_TableMaterialJewel.transform,
                    (UiNationalTreasureJewelCombineSmallPanel item, int idx) =>
                    {
                        IdAndIntValue iIDValueGoal = m_ltSynthesisItem[idx];

                        if (m_dicByIDGetValue.ContainsKey(iIDValueGoal.nID))
                        {
                            //是否可以合成一个以上 现有的数量是否大于需要数量
                            bool bIsEnough = false;

                            int nShowNum = 0;

                            CSynthesisTypeCountAndTotalNeedCount iValue = m_dicByIDGetValue[iIDValueGoal.nID];

                            int nTmpOwnCount = iValue.nOwnCount;

                            // Repeated IDs share the owned count in order. Example: owning 4 of A
                            // with entries (A,3), (A,3): the first entry shows 3 and is enough,
                            // leaving 1. The second shows the remaining 1 in red.
                            if (nTmpOwnCount >= iIDValueGoal.nValue)
                            {
                                m_dicByIDGetValue[iIDValueGoal.nID].nOwnCount -= iIDValueGoal.nValue;
                                m_dicByIDGetValue[iIDValueGoal.nID].nTotalNeedCount -= iIDValueGoal.nValue;

                                bIsEnough = true;
                                nShowNum = iIDValueGoal.nValue;
                            }
                            else
                            {
                                nShowNum = m_dicByIDGetValue[iIDValueGoal.nID].nOwnCount;
                            }

                            item.UiLogic = m_iLogic;
                            item.Init();

                            item.SetItem(iIDValueGoal.nID, nShowNum, bIsEnough);
                        }
                    });

                // Emptied after the cells are filled, so the next call rebuilds the counts from
                // fresh owned amounts.
                m_dicByIDGetValue.Clear();

                //重绘Table设置每个Cell的位置
                RepositionProporty();
            }
        }

        void RepositionProporty()
        {
            if (m_TableMaterialJewel != null)
            {
                m_TableMaterialJewel.Reposition();
            }
        }

        /// <summary>
        /// Drops the selection when the gem is no longer in m_ltShowJewel; the comparison uses ==.
        /// The list is then resized and redrawn, and with no selection SetUpObj picks the cell at
        /// index 0.
        /// </summary>
        void DynamicLoadJewelPanel()
        {
            if (SelectCombineJewelData != null)
            {
                bool bResetSelect = true;
                for (int i = 0; i < m_iLogic.m_ltShowJewel.Count; i++)
                {
                    if (m_iLogic.m_ltShowJewel[i] == SelectCombineJewelData)
                    {
                        bResetSelect = false;
                    }
                }
                
                if (bResetSelect)
                {
                    SelectCombineJewelData = null;
                }
            }

            if (m_uiRENLABEXJewelListControl != null)
            {
                m_uiRENLABEXJewelListControl.RefreshCellCount(m_iLogic.m_ltShowJewel.Count, true, true);
                m_uiRENLABEXJewelListControl.Refresh(false);
            }
        }

        /// <summary>
        /// 初始化宝石类型下拉列表
        /// </summary>	
        void InitJewelTypes()
        {
            //显示宝石类型下拉显示列表
            if (m_JewelType != null)
            {
                // Clears the items and unhooks the callback so refilling the dropdown cannot call
                // ChangeJewelType midway.
                m_JewelType.Clear();
                m_JewelType.EventCallBack = null;
            }

            for (int i = 0; i < NationalTreasureConfigData.Get().ltFiveElementsShopScreen.Count; i++)
            {
                IdAndIntValue iIDValue = NationalTreasureConfigData.Get().ltFiveElementsShopScreen[i];
                // Each config entry gives the display text ID in nValue and the type value in nID.
                // m_JewelType is used here without the null check above.
                m_JewelType.AddItem(CTools.GetTextByStrID(iIDValue.nValue), iIDValue.nID);
            }

            // The index callback is hooked after the items are added, then the first entry is
            // selected.
            m_JewelType.EventCallBackIndex = ChangeJewelType;
            m_JewelType.DirectSelect(0);
        }

        /// <summary>
        /// 当前下拉列表改变 切换显示的宝石类型
        /// </summary>
        /// <param name="nIndex"></param>
        void ChangeJewelType(int nIndex)
        {
            // nIndex indexes the same config list that filled the dropdown, so the item order and
            // the config order must stay in step.
            IdAndIntValue n_value = NationalTreasureConfigData.Get().ltFiveElementsShopScreen[nIndex];
            JewelType = (UiNationalTreasureJewelCombineLogic.ETreasureJewelType)n_value.nID;
            m_iLogic.GetShowJewel(JewelType, m_ToggleShowCanCombine.value);
            DynamicLoadJewelPanel();

            InitRightUI();

            // Repositions the table even when InitRightUI returned early without reaching its own
            // reposition.
            RepositionProporty();
        }


        /// <summary>
        /// 点击按钮合成一个结构
        /// </summary>
        /// <param name="vObj"></param>
        void OnClickCombineOne(GameObject vObj)
        {
            if (SelectCombineJewelData == null)
            {
                return;
            }
            // Unlike the displayed rate, this sum is not capped. It uses the charm count stored by
            // OnValueChanged and the bonus from the last InitRightUI.
            int n_probability = SelectCombineJewelData.nTtemsIdProbability + m_nAddProbability * m_iLogic.m_nItemLuckCount;

            if (n_probability < 100)
            {
                UiMessageBoxLogic n_dialog = new UiMessageBoxLogic();
                // The confirm callback reads SelectCombineJewelData when the player confirms, not
                // when the box opens.
                n_dialog.OpenAskBox(90162805, () =>
                {
                    m_iLogic.DoCombineOne(SelectCombineJewelData, BEnoughMaterial);
                }, string.Empty);
            }
            else
            {
                m_iLogic.DoCombineOne(SelectCombineJewelData, BEnoughMaterial);
            }
        }

        /// <summary>
        /// Same confirm rule as the single combine. It also passes m_nLuckyCount, the total number
        /// of charms owned.
        /// </summary>
        void OnClickCombineAll(GameObject vObj)
        {
            if (SelectCombineJewelData == null)
            {
                return;
            }
            int n_probability = SelectCombineJewelData.nTtemsIdProbability + m_nAddProbability * m_iLogic.m_nItemLuckCount;

            if (n_probability < 100)
            {
                UiMessageBoxLogic n_dialog = new UiMessageBoxLogic();
                n_dialog.OpenAskBox(90162805, () =>
                {
                    // Runs only after the player confirms the box for a rate below 100.
                    m_iLogic.DoCombineAll(SelectCombineJewelData, BEnoughMaterial, m_nLuckyCount);
                }, string.Empty);
            }
            else
            {
                m_iLogic.DoCombineAll(SelectCombineJewelData, BEnoughMaterial, m_nLuckyCount);
            }
        }

        void OnClickReturnBtn(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        void OnClickTargetBtn(GameObject go)
        {
            m_iLogic.OnOpenItemTips(m_iTargetItemData, m_iLogic, null, false, false, true, false,1);
        }
        #region dynmaic load methods

        /// <summary>
        /// Builds or reuses the cell at nIndex, taking a queued cell before loading the prefab. The
        /// click handler is cleared before Init and set again afterwards. With no selection, cell 0
        /// becomes the selection, so a default only appears once that cell is set up.
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {
            GameObject newGo = null;

            if (m_uiRENLABEXJewelListControl.CellQueue.Count > 0)
            {
                newGo = m_uiRENLABEXJewelListControl.CellQueue.Dequeue();
            }
            else
            {
                newGo = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureCombineWindow_ItemModel.prefab", m_uiRENLABEXJewelListControl.transform);
            }

            if (newGo == null)
            {
                return null;
            }

            UiNationalTreasureItemCombinePanel combinePanel = newGo.GetComponent<UiNationalTreasureItemCombinePanel>();
            if (combinePanel != null)
            {
                if (combinePanel.OnClickJewlItem != null)
                {
                    combinePanel.OnClickJewlItem = null;
                }

                combinePanel.UiLogic = UiLogic;
                combinePanel.Init();
                combinePanel.InitData(m_iLogic.m_ltShowJewel[nIndex], nIndex);
                combinePanel.OnClickJewlItem = ChangeSelectJewel;

                if (SelectCombineJewelData == null)
                {
                    if (nIndex == 0)
                    {
                        SelectCombineJewelData = m_iLogic.m_ltShowJewel[nIndex];
                        combinePanel.SetSelect(true);
                    }
                }
                else
                {
                    // Highlights the cell whose gem is the current selection.
                    if (combinePanel.JewelStructure == SelectCombineJewelData)
                    {
                        combinePanel.SetSelect(true);
                    }
                }
            }

            return newGo;
        }
        #endregion

        /// <summary>
        /// Toggle handler that refilters with the current type. The final ChangeSelectJewel(null)
        /// keeps the selection and runs InitRightUI again, so the right side is built twice.
        /// </summary>
        void OnValueChange()
        {
            m_iLogic.GetShowJewel(JewelType, m_ToggleShowCanCombine.value);

            DynamicLoadJewelPanel();

            InitRightUI();

            ChangeSelectJewel(null);
        }

        /// <summary>
        /// A null argument keeps the current selection and only redraws the right side. A clicked
        /// cell becomes the selection and the cells are refreshed.
        /// </summary>
        void ChangeSelectJewel(UiNationalTreasureItemCombinePanel vCombineItem)
        {
            if (vCombineItem != null)
            {
                SelectCombineJewelData = vCombineItem.JewelStructure;

                if (m_uiRENLABEXJewelListControl)
                {
                    m_uiRENLABEXJewelListControl.RefreshCellCount(m_iLogic.m_ltShowJewel.Count, false, true);
                }
            }

            InitRightUI();
        }

        /// <summary>
        /// Called by the logic after a combine. It revalidates the selection and redraws both sides
        /// from the updated lists.
        /// </summary>
        void RefreshCombineResult()
        {
            DynamicLoadJewelPanel();

            InitRightUI();
        }
        
        /// <summary>
        /// 材料变化的更新方法
        /// </summary>
        /// <param name="nItemId"></param>
        void OnUpdateMaterial(int nItemId)
        {
            if (m_iLogic == null)
            {
                return;
            }
            if (m_iSelectGemData != null)
            {
                int n_luckyID = NationalTreasureConfigData.Get().GetLuckyIDByLevel(m_iSelectGemData.nJewelLevel);
                if (nItemId == n_luckyID)
                {
                    if (m_aValueSetter != null)
                    {
                        m_nLuckyCount = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(n_luckyID, true);
                        int n_maxNum = m_nAddProbability != 0 ?
                            Mathf.CeilToInt((100 - m_iSelectGemData.nTtemsIdProbability) / (float)m_nAddProbability) : m_nLuckyCount;
                        // nItemId equals n_luckyID here, so this queries the same charm count just
                        // stored in m_nLuckyCount.
                        m_aValueSetter.MaxValue = Mathf.Min(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true), n_maxNum);
                    }
                }
            }
            ItemBaseData n_data = null;
            ItemBaseData.Dict.TryGetValue(nItemId, out n_data);

            if (n_data != null && n_data.type == (int)EItemBaseType.EIT_FiveElementsGem)
            {
                // This refreshes the logic's combinable list only; the filter is not reapplied
                // through GetShowJewel here.
                m_iLogic.GetCanCombineJewel();
                // Refresh可合成宝石列表
                if (m_uiRENLABEXJewelListControl != null)
                {
                    m_uiRENLABEXJewelListControl.RefreshCellCount(m_iLogic.m_ltShowJewel.Count, true, true);
                    m_uiRENLABEXJewelListControl.Refresh(false);
                }
                //初始化右边材料
                InitRightUI();
            }
        }
    }
}
