/*
 * Drives the inlay stage of a treasure details view, showing the selected treasure's five-element
 * stone groups, the stones and lock overlays in each group's slots, per-slot red points and the
 * property lists. The base stage callbacks set the order: Before reloads data and clears the
 * visuals, Enter and Leave play the inlay tweens forward or in reverse, and After starts a
 * coroutine. That coroutine waits for the first tween, reveals the element root and asks the
 * details logic to play the effect for the selected group. The logic's
 * EventInlayEffectAniPlayFinished then fills the view step by step: -1 shows the toggles, 0 the
 * current element icon, and n above 0 slot n-1. m_nStoneGroupIndex holds the selected group, and
 * m_nArrowAttachmentToken cancels stale coroutines; Init must run first because most methods use
 * m_iLogic without a null check.
 */
using LiteCommon.Coroutine;
using LiteExtra;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureInlayPanel : UiNationalTreasurePanelBase
    {
        #region --镶嵌U3D组件

        [Header("宝藏镶嵌")]
        [SerializeField, Tooltip("镶嵌Root")] private GameObject m_objInlayRoot;
        /// <summary>
        /// The first tweener's delay plus duration sets how long DoArrowAttachmentActive waits
        /// before revealing the element root.
        /// </summary>
        [SerializeField, Tooltip("镶嵌Tween组")] public UITweener[] m_arrTweenerInlay;

        /// <summary>
        /// Hidden in Init and on stage leave, and shown only by DoArrowAttachmentActive once its
        /// wait completes with a still-current token.
        /// </summary>
        [SerializeField, Tooltip("当前五行Root")] private GameObject m_objFiveElementRoot;
        [SerializeField, Tooltip("当前五行")] private UISprite m_sprCurrFiveElement;
        /// <summary>
        /// Each sprite's array index is stored on its GameObject in Init and read back in
        /// OnClickGroove as the slot index; it is also matched against ElementStone.index when
        /// stones are drawn.
        /// </summary>
        [SerializeField, Tooltip("五行石列表")] private UISprite[] m_arrFiveElementStone;
        /// <summary>
        /// A lock overlay is shown for a slot whose group-wide index has reached the treasure
        /// grade.
        /// </summary>
        [SerializeField, Tooltip("五行石锁定列表")] private UISprite[] m_arrFiveElementStoneLock;
        /// <summary>
        /// One toggle per stone group; LoadToggle requires the server treasure to have at least
        /// this many groups.
        /// </summary>
        [SerializeField, Tooltip("五行Toggle")] private UIToggle[] m_arrFiveElementToggle;
        /// <summary>
        /// Receives the first icon of the group type's icon pair in LoadToggle.
        /// </summary>
        [SerializeField, Tooltip("五行Toggle激活列表")] public UISprite[] arrToggleActivate;
        /// <summary>
        /// Receives the second icon of the group type's icon pair in LoadToggle.
        /// </summary>
        [SerializeField, Tooltip("五行Toggle隐藏列表")] public UISprite[] arrToggleDeactivate;
        /// <summary>
        /// Indexed by slot position within the current group, the same as the stone sprites.
        /// </summary>
        [SerializeField, Tooltip("镶嵌红点")] private UiCommonRedPointPanel[] m_iRPInlayPanel;

        [SerializeField, Tooltip("属性UITable")] public UITable m_tableProperty;
        [SerializeField, Tooltip("激活额外属性UITable")] public UITable m_tableExtraProperty;

        [SerializeField, Tooltip("返回按钮")] private GameObject m_objBtnBack;

        [Header("合成按钮")]
        [SerializeField] private GameObject m_objCombine;

        [Header("合成按钮红点")]
        [SerializeField] private GameObject m_objCombineRedPoint;

        [Header("属性整体Table")]
        [SerializeField] public UITable m_tablePropertyAll;

        [Header("暂未获得属性Label")]
        [SerializeField] public UILabel m_uiNoPropertyLabel;

        #endregion

        #region --镶嵌数据常量

        /// <summary>
        /// Slots per group, used to turn a group and slot into one running index: group 1, slot 2
        /// gives 2 + 1 * 5 = 7, which is unlocked only while 7 is below the treasure grade.
        /// </summary>
        const int m_nPerGourpMaxJewelCount = 5;

        #endregion

        #region --属性

        public int CurrStoneGruopIndex
        {
            get { return m_nStoneGroupIndex; }
        }
        #endregion

        #region --逻辑方法

        /// <summary>
        /// Wires the logic event and all click handlers before handing off to base.Init; toggle
        /// click handlers are assigned here and again in LoadToggle.
        /// </summary>
        public override void Init()
        {
            if(UiLogic != null)
            {
                m_iLogic = UiLogic as UiNationalTreasureDetailsLogic;
                if (m_iLogic != null)
                {
                    // Removing before adding keeps a single subscription even if Init runs more
                    // than once on the same logic.
                    m_iLogic.EventInlayEffectAniPlayFinished -= OnInlayEffectAniPlayFinished;
                    m_iLogic.EventInlayEffectAniPlayFinished += OnInlayEffectAniPlayFinished;
                }
            }

            ToolsForUI.AddClickEvent(m_objBtnBack, OnClickBack);
            ToolsForUI.AddClickEvent(m_objCombine, OnClickCombine);
            // The element root stays hidden until the stage-after coroutine reveals it.
            ToolsForUI.FastSetActive(m_objFiveElementRoot, false);
            for (int i = 0; i < m_arrFiveElementToggle.Length; i++)
            {
                UIEventListener.Get(m_arrFiveElementToggle[i].gameObject).onClick = OnToggleBtnFiveElement;
            }
            for (int i = 0; i < m_arrFiveElementStone.Length; i++)
            {
                // The slot index saved here is what OnClickGroove parses to know which slot was
                // clicked.
                ComponentCustomData.AddParam(m_arrFiveElementStone[i].gameObject, i);
                ToolsForUI.AddClickEvent(m_arrFiveElementStone[i].gameObject, OnClickGroove);
            }
            base.Init();
        }

        /// <summary>
        /// Undoes Init and the loaded state; the panel lists are cleared and the event is removed
        /// while m_iLogic is still set, because both need it.
        /// </summary>
        public override void Release()
        {
            // Bumping the token makes any coroutine still waiting exit without touching the
            // released panel.
            m_nArrowAttachmentToken++;
            m_nStoneGroupIndex = 0;
            for (int i = 0; i < m_arrFiveElementToggle.Length; i++)
            {
                UIEventListener.Get(m_arrFiveElementToggle[i].gameObject).onClick = null;
            }

            for (int i = 0; i < m_arrFiveElementStone.Length; i++)
            {
                ToolsForUI.AddClickEvent(m_arrFiveElementStone[i].gameObject, (UIEventListener.VoidDelegate)null);
            }
            // Resets the inlay tweens so the next entry starts from their initial state.
            DoReset(m_arrTweenerInlay);
            if (m_dicProperty != null)
            {
                m_dicProperty.Clear();
                m_dicProperty = null;
            }

            if (m_iLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltPropertyExtraItemPanel, m_iLogic);

                m_iLogic.EventInlayEffectAniPlayFinished -= OnInlayEffectAniPlayFinished;
                m_iLogic = null;
            }

            base.Release();
        }

        /// <summary>
        /// Data is loaded before the stage is entered, so Enter only has to play the tweens.
        /// </summary>
        public override void OnChangedUiStageBefore(E_NationalTreasureUIStage eUiStage)
        {
            LoadInlay();
        }

        public override void OnChangedUiStageLeave(E_NationalTreasureUIStage eUiStage)
        {
            // Invalidates a coroutine from an earlier After so it cannot reveal the element root
            // while the panel is leaving.
            m_nArrowAttachmentToken++;
            DoPlayReverse(m_arrTweenerInlay);
            ToolsForUI.FastSetActive(m_objFiveElementRoot, false);
        }

        public override void OnChangedUiStageEnter(E_NationalTreasureUIStage eUiStage)
        {
            DoPlayForward(m_arrTweenerInlay);
        }

        /// <summary>
        /// The bump before starting means only this newest coroutine will pass its token check.
        /// </summary>
        public override void OnChangedUiStageAfter(E_NationalTreasureUIStage eUiStage)
        {
            m_nArrowAttachmentToken++;
            // Runs on the shared CoroutineManager rather than this component, so cancellation
            // relies on the token rather than on the component's lifetime.
            CoroutineManager.Instance.StartCoroutine(DoArrowAttachmentActive(eUiStage));
        }

        public void OnCheckedNationalTreasureItem(int nIdx)
        {

        }

        /// <summary>
        /// Refreshes both the current group's slot red points and the combine button red point.
        /// </summary>
        public void OnChangeTreasureRedPoint()
        {
            LoadCurrGroupRedPoint(m_nStoneGroupIndex);
            ResetCombineRedPoint();
        }

        #endregion

        #region --动效及表现

        /// <summary>
        /// Each coroutine captures this value when it starts, and any later increment (Release,
        /// stage leave, stage after) makes it stop after its wait.
        /// </summary>
        private int m_nArrowAttachmentToken = 0;

        private IEnumerator DoArrowAttachmentActive(E_NationalTreasureUIStage eUiStage)
        {
            // The token must be captured before the yield so that the comparison after waiting
            // detects any change made meanwhile.
            int nToken = m_nArrowAttachmentToken;
            if (m_arrTweenerInlay == null ||
                m_arrTweenerInlay.Length == 0)
            {
                yield break;
            }

            // Example: a delay of 0.2 and a duration of 0.3 give a 0.5 second wait before the root
            // appears.
            float nWait = m_arrTweenerInlay[0].delay +
                          m_arrTweenerInlay[0].duration;
            yield return new WaitForSeconds(nWait);
            if (nToken != m_nArrowAttachmentToken || m_iLogic == null) { yield break; }
            ToolsForUI.FastSetActive(m_objFiveElementRoot, true);

            // Starts the effect whose finish events later fill the toggles, element icon and
            // slots.
            ShowTreasureInlayEffect(m_nStoneGroupIndex);
        }
        #endregion

        #region --Jewel Inlay数据加载及释放逻辑

        private void LoadInlay()
        {
            // Reset to the first group before LoadToggle, which checks the toggle whose index
            // matches this field.
            m_nStoneGroupIndex = 0;
            LoadToggle();
            // The slots are only cleared here; they are filled later one at a time by the effect
            // finish events.
            ResetJewelShow();

            LoadAllProperty();
            ResetCombineRedPoint();
        }

        /// <summary>
        /// Sets each group toggle's index parameter, click handler, icons and checked state, then
        /// hides every toggle again so that they appear only when the effect reports -1.
        /// </summary>
        private void LoadToggle()
        {
            if (m_arrFiveElementToggle == null) { return; }

            Treasure pTreasureSvr = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (pTreasureSvr == null) { return; }

            // The loop below indexes elementStoneGroups by toggle index, so a treasure with fewer
            // groups than toggles leaves the toggles untouched.
            if (pTreasureSvr.elementStoneGroups.Count < m_arrFiveElementToggle.Length) { return; }
            for (int i = 0; i < m_arrFiveElementToggle.Length; i++)
            {
                ToolsForUI.FastSetActive(m_arrFiveElementToggle[i], true);
            }

            for (int i = 0; i < m_arrFiveElementToggle.Length; i++)
            {
                ComponentCustomData.AddParam(m_arrFiveElementToggle[i].gameObject, i);
                UIEventListener.Get(m_arrFiveElementToggle[i].gameObject).onClick = OnToggleBtnFiveElement;

                var arrPictures = NationalTreasureConfigData.Get().dicFiveElementsPictureButton;
                if (arrPictures == null) { continue; }
                // The picture table is keyed by the group's element type; each entry holds the
                // active icon at 0 and the inactive icon at 1.
                int[] arrIcons = arrPictures[pTreasureSvr.elementStoneGroups[i].type];
                if (arrIcons == null || arrIcons.Length < 2) { continue; }

                SetIcon(arrToggleActivate[i], arrIcons[0]);
                SetIcon(arrToggleDeactivate[i], arrIcons[1]);

                if (i == m_nStoneGroupIndex)
                {
                    m_arrFiveElementToggle[i].Set(true);
                }
            }

            // Hidden again after setup; OnInlayEffectAniPlayFinished(-1) shows them and re-checks
            // the selected one.
            for (int i = 0; i < m_arrFiveElementToggle.Length; i++)
            {
                ToolsForUI.FastSetActive(m_arrFiveElementToggle[i], false);
            }
        }

        /// <summary>
        /// Clears every slot-related visual so that switching groups never shows stones, locks or
        /// red points left from the previous group.
        /// </summary>
        private void ResetJewelShow()
        {
            if (m_sprCurrFiveElement != null)
            {
                m_sprCurrFiveElement.spriteName = null;
            }

            ClearJewelLockUI();
            ClearFiveElementStoneUI();
            ClearRedPoint();
        }

        /// <summary>
        /// nIndex is a slot within the currently selected group.
        /// </summary>
        private void LoadJewelByIndex(int nIndex)
        {
            LoadJewelLock(m_nStoneGroupIndex, nIndex);
            LoadJewelUI(m_nStoneGroupIndex, nIndex);
        }

        private void ClearJewelLockUI()
        {
            if (m_arrFiveElementStoneLock != null)
            {
                for (int i = 0; i < m_arrFiveElementStoneLock.Length; i++)
                {
                    ToolsForUI.FastSetActive(m_arrFiveElementStoneLock[i], false);
                }
            }
        }

        private void ClearFiveElementStoneUI()
        {
            if (m_arrFiveElementStone != null)
            {
                for (int i = 0; i < m_arrFiveElementStone.Length; i++)
                {
                    if (m_arrFiveElementStone[i] != null)
                    {
                        m_arrFiveElementStone[i].spriteName = null;
                    }
                }
            }
        }

        private void ClearRedPoint()
        {
            if (m_iRPInlayPanel != null)
            {
                for (int i = 0; i < m_iRPInlayPanel.Length; i++)
                {
                    if (m_iRPInlayPanel[i] != null)
                    {
                        ToolsForUI.FastSetActive(m_iRPInlayPanel[i].gameObject, false);
                    }
                }
            }
        }

        /// <summary>
        /// Example with grade 3: in group 0, slots 0 to 2 are unlocked and 3 and 4 locked; every
        /// slot of group 1 starts at index 5 and is locked.
        /// </summary>
        private void LoadJewelLock(int nElementStoneGroupsIdx, int nIndex)
        {
            if (m_arrFiveElementStoneLock == null || nIndex < 0 || nIndex >= m_arrFiveElementStoneLock.Length)
            {
                return;
            }

            Treasure pTreasureSvr = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (pTreasureSvr == null) { return; }

            int nCanOpenGroove = pTreasureSvr.grade;
            if (nIndex + nElementStoneGroupsIdx * m_nPerGourpMaxJewelCount < nCanOpenGroove)
            {
                ToolsForUI.FastSetActive(m_arrFiveElementStoneLock[nIndex], false);
            }
            else
            {
                ToolsForUI.FastSetActive(m_arrFiveElementStoneLock[nIndex], true);
            }
        }

        /// <summary>
        /// Draws one slot: sets its red point when the slot is unlocked, then searches the group's
        /// stones for the one whose index equals the slot and shows that item's icon.
        /// </summary>
        private void LoadJewelUI(int nElementStoneGroupsIdx, int nIndex)
        {
            Treasure pTreasureSvr = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (pTreasureSvr == null) { return; }
            if (nElementStoneGroupsIdx < 0 || nElementStoneGroupsIdx >= pTreasureSvr.elementStoneGroups.Count) { return; }

            ElementStoneGroup pElementStoneGroupsSvr = pTreasureSvr.elementStoneGroups[nElementStoneGroupsIdx];
            if (pElementStoneGroupsSvr == null ||
                pElementStoneGroupsSvr.stone == null)
            {
                return;
            }

            // The running slot index here comes from the configured inlay count per group, not
            // from the class constant.
            int nCurrInlayIndex = nIndex + nElementStoneGroupsIdx * NationalTreasureConfigData.Get().nFiveElementsInlayNum;
            if (nCurrInlayIndex < pTreasureSvr.grade)
            {
                ReSetRedPoint(nIndex, nCurrInlayIndex);
            }

            for (int i = 0; i < pElementStoneGroupsSvr.stone.Count; i++)
            {
                ElementStone pElementStoneSvr = pElementStoneGroupsSvr.stone[i];
                if (pElementStoneSvr == null) { continue; }
                // Stones belonging to other slots, or whose index falls outside the sprite array,
                // are skipped.
                if (pElementStoneSvr.index != nIndex ||
                    pElementStoneSvr.index < 0 ||
                    pElementStoneSvr.index >= m_arrFiveElementStone.Length) { continue; }

                UISprite pFiveElementStone = m_arrFiveElementStone[pElementStoneSvr.index];
                if (pFiveElementStone == null) { continue; }
                ToolsForUI.FastSetActive(pFiveElementStone.gameObject, true);

                ItemBaseData IB;
                // When the item id is not in the item table, the slot stays active with the sprite
                // cleared by ResetJewelShow.
                if (!AData<ItemBaseData>.Dict.TryGetValue(pElementStoneSvr.itemId, out IB)) { continue; }
                SetIcon(pFiveElementStone, IB.icon);
            }
        }

        /// <summary>
        /// Shows the selected group's element using the first icon of the pair for its type.
        /// </summary>
        private void ShowCurrFiveElement(int nElementStoneGroupsIdx)
        {
            Treasure pTreasureSvr = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (pTreasureSvr == null) { return; }
            if (nElementStoneGroupsIdx < 0 || nElementStoneGroupsIdx >= pTreasureSvr.elementStoneGroups.Count) { return; }

            ElementStoneGroup pElementStoneGroupsSvr = pTreasureSvr.elementStoneGroups[nElementStoneGroupsIdx];
            if (pElementStoneGroupsSvr == null ||
                pElementStoneGroupsSvr.stone == null)
            {
                return;
            }

            int nIcon = NationalTreasureConfigData.Get().dicFiveElementsPictureButton[pElementStoneGroupsSvr.type][0];

            SetIcon(m_sprCurrFiveElement, nIcon);
        }

        /// <summary>
        /// Only a successful result changes anything; nStoneIndex picks the slot sprite of the
        /// group currently shown and nItemID supplies the icon, and then all properties are
        /// rebuilt.
        /// </summary>
        public void OnInlayTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex, int nItemID)
        {
            if (!bResult) { return; }

            UISprite pFiveElementStone = m_arrFiveElementStone[nStoneIndex];
            if (pFiveElementStone == null) { return; }

            ItemBaseData pItemBase;
            if (!AData<ItemBaseData>.Dict.TryGetValue(nItemID, out pItemBase)) { return; }
            SetIcon(pFiveElementStone, pItemBase.icon);

            LoadAllProperty();
        }

        /// <summary>
        /// On success, empties the sprite of slot nStoneIndex and rebuilds the property lists.
        /// </summary>
        public void OnPutoffTreasureResult(bool bResult, int nTreasureDataID, int nGroupIndex, int nStoneIndex)
        {
            if (!bResult) { return; }

            UISprite pFiveElementStone = m_arrFiveElementStone[nStoneIndex];
            if (pFiveElementStone == null) { return; }

            pFiveElementStone.spriteName = null;

            LoadAllProperty();
        }

        /// <summary>
        /// Dispatches the effect's progress steps: -1 shows the toggles, 0 shows the element icon,
        /// and a positive n loads slot n-1.
        /// </summary>
        private void OnInlayEffectAniPlayFinished(int nIndex)
        {
            if (nIndex == -1)
            {
                for (int i = 0; i < m_arrFiveElementToggle.Length; i++)
                {
                    if (m_arrFiveElementToggle[i] == null) { continue; }
                    ToolsForUI.FastSetActive(m_arrFiveElementToggle[i], true);
                    if (m_nStoneGroupIndex == i)
                    {
                        // Re-applies the checked state on the selected group, since LoadToggle hid
                        // the toggles after setting it.
                        m_arrFiveElementToggle[i].Set(true);
                    }
                }
            }
            else if (nIndex == 0)
            {
                ShowCurrFiveElement(m_nStoneGroupIndex);
            }
            else if (nIndex > 0)
            {
                // Example: step 1 loads slot 0 and step 5 loads slot 4, so the five slots appear
                // in order after the element icon.
                LoadJewelByIndex(nIndex - 1);
            }
        }

        #endregion

        #region --属性加载逻辑

        /// <summary>
        /// Set in Init from UiLogic, and cleared in Release after its event is removed.
        /// </summary>
        private UiNationalTreasureDetailsLogic m_iLogic;

        /// <summary>
        /// Created lazily and reused across loads, and filled by reference by the treasure logic;
        /// Release clears it and sets it to null.
        /// </summary>
        private Dictionary<int, IdAndIntValue> m_dicProperty;
        private List<UiNationalTreasurePropertyItemPanel> m_ltPropertyItemPanel;

        private List<UiNationalTreasurePropertyExtraItemPanel> m_ltPropertyExtraItemPanel;
        /// <summary>
        /// Rebuilds the base property item panels for the selected treasure and shows the
        /// no-property label when the list is empty.
        /// </summary>
        private void LoadProperty()
        {
            if (m_dicProperty == null)
            {
                m_dicProperty = new Dictionary<int, IdAndIntValue>();
            }

            int nDataID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureInlayPropertyByID(nDataID, ref m_dicProperty);
            // Copied to a list so that the panel callback can pick an entry by its index.
            List<IdAndIntValue> ltProperty = new List<IdAndIntValue>(m_dicProperty.Values);

            if(m_tableProperty != null && ltProperty.Count >= 0)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel, m_iLogic);
                // The callback receives each new item and its index, which selects the matching
                // entry in ltProperty.
                ToolsForUI.AddPanelList(ref m_ltPropertyItemPanel, m_iLogic, ltProperty.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab", m_tableProperty.transform, (item, idx) =>
                {
                    item.UiLogic = m_iLogic; item.Init();
                    item.SetItem(ltProperty[idx]);
                });

                // The label is made visible only when there are no properties, and its text is set
                // only in that case.
                CommonDesigner.SetObjectVisable(m_uiNoPropertyLabel, ltProperty.Count == 0);
                if (m_uiNoPropertyLabel != null && ltProperty.Count == 0)
                {
                    m_uiNoPropertyLabel.text = CTools.GetTextByStrID(90172879);
                }

                m_tableProperty.Reposition();
            }

        }

        /// <summary>
        /// Conditions and extra attributes are parallel lists paired by index; if either is null or
        /// their counts differ, the panels are cleared and nothing is shown.
        /// </summary>
        private void LoadExtraProperty()
        {
            var dataItem = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(m_iLogic.CurrSelectItemIdx);
            if (dataItem == null) { return; }

            List<IdAndIntValue> ltExtraPropertyCondition = dataItem.ltActivationAttributesCondition;
            List<IdAndIntValue> ltExtraProperty = dataItem.ltActivationAttributes;
            ToolsForUI.ClearPanelList(ref m_ltPropertyExtraItemPanel, m_iLogic);
            if (ltExtraPropertyCondition == null ||
                ltExtraProperty == null ||
                ltExtraPropertyCondition.Count != ltExtraProperty.Count)
            {
                return;
            }

            if (m_tableExtraProperty != null && ltExtraProperty.Count > 0 && ltExtraPropertyCondition.Count > 0)
            {
                ToolsForUI.ClearPanelList(ref m_ltPropertyExtraItemPanel, m_iLogic);
                
                ToolsForUI.AddPanelList(ref m_ltPropertyExtraItemPanel, m_iLogic, ltExtraProperty.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_ExtraPropertyModel.prefab", m_tableExtraProperty.transform, (item, idx) =>
                {
                    item.UiLogic = m_iLogic; item.Init();

                    int nConditionId = ltExtraPropertyCondition[idx].nID;
                    int nConditionValue = ltExtraPropertyCondition[idx].nValue;
                    // Each extra attribute has its own activation check based on its paired
                    // condition's id and value.
                    bool bActivate = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckExtraPropertyActivate(dataItem.iId, nConditionId, nConditionValue);
                    item.SetItem(ltExtraPropertyCondition[idx], ltExtraProperty[idx], bActivate);
                });

                m_tableExtraProperty.Reposition();
            }
        }

        #endregion

        #region --镶嵌按钮逻辑

        /// <summary>
        /// Returns the view to the comprehensive stage, which triggers this panel's leave
        /// callbacks.
        /// </summary>
        private void OnClickBack(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.ChangeUiStage(E_NationalTreasureUIStage.National_Treasure_UIStage_Comprehensive);
            }
        }

        /// <summary>
        /// Opens the jewel combine window from the treasure logic.
        /// </summary>
        private void OnClickCombine(GameObject go)
        {
            m_iLogic.MoudlePlay.NationalTreasureLogic.UINationalTreasureJewelCombineLogic.Open();
        }

        #endregion

        #region --五行逻辑

        /// <summary>
        /// Index of the selected stone group; it is reset to 0 by LoadInlay and Release and set by
        /// a toggle click.
        /// </summary>
        private int m_nStoneGroupIndex = 0;
        /// <summary>
        /// Switching groups stores the new index, restarts the inlay effect and clears the slots,
        /// which the effect's finish events refill for the new group.
        /// </summary>
        private void OnToggleBtnFiveElement(GameObject go)
        {
            List<object> ltObject = ComponentCustomData.Get(go).ParamsList;
            if (ltObject == null || ltObject.Count < 1) { return; }

            // Parameters are stored as objects, so the index is recovered through its string form.
            int idx = int.Parse(ltObject[0].ToString());

            m_nStoneGroupIndex = idx;

            ShowTreasureInlayEffect(m_nStoneGroupIndex);

            ResetJewelShow();
        }

        /// <summary>
        /// Checks the selected group against the server data and passes the group's element type to
        /// the logic's inlay effect.
        /// </summary>
        private void ShowTreasureInlayEffect(int nStoneGroupIndex)
        {
            Treasure pTreasureSvr = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (pTreasureSvr == null) { return; }
            if (m_nStoneGroupIndex < 0 || m_nStoneGroupIndex >= pTreasureSvr.elementStoneGroups.Count) { return; }

            ElementStoneGroup pElementStoneGroupsSvr = pTreasureSvr.elementStoneGroups[m_nStoneGroupIndex];
            if (pElementStoneGroupsSvr == null ||
                pElementStoneGroupsSvr.stone == null)
            {
                return;
            }

            if (m_iLogic != null)
            {
                m_iLogic.ShowTreasureInlayEffect(pElementStoneGroupsSvr.type);
            }
        }

        #endregion

        #region --镶嵌槽位逻辑

        /// <summary>
        /// Refuses a locked slot with a notice naming the grade it needs; otherwise it opens the
        /// jewel window for this treasure, group and slot.
        /// </summary>
        private void OnClickGroove(GameObject go)
        {
            List<object> ltObject = ComponentCustomData.Get(go).ParamsList;
            if (ltObject == null || ltObject.Count < 1) { return; }

            int idx = int.Parse(ltObject[0].ToString());

            //镶嵌槽位需要解锁判断
            if (m_iLogic != null)
            {
                Treasure data = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
                if (data != null)
                {
                    // The required grade is the running slot index plus one: group 0, slot 2 needs
                    // grade 3, which matches LoadJewelLock unlocking indexes below the grade.
                    int nUnLockLv = idx + m_nStoneGroupIndex * m_nPerGourpMaxJewelCount + 1;
                    if (nUnLockLv > data.grade)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162123, nUnLockLv));
                        return;
                    }
                }

                
            }

            if (m_iLogic != null)
            {
                int nDataID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
                m_iLogic.OpenNationalTreasureJewelUI(nDataID, m_nStoneGroupIndex, idx);
            }
        }
        #endregion
        #region --镶嵌红点--
        /// <summary>
        /// Shows the red point at slot position nRRIndex, with a state taken from the treasure's
        /// inlay status at running index nInlayIndex; with no red point data it does nothing.
        /// </summary>
        private void ReSetRedPoint(int nRRIndex,int nInlayIndex)
        {
            if (m_iLogic == null) { return; }

            int nTreasureID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            NationalTreasureRedPoint nationalTreasureRedPoint = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(nTreasureID);
            if (nationalTreasureRedPoint != null && m_iRPInlayPanel != null && nRRIndex >= 0 && nRRIndex < m_iRPInlayPanel.Length && m_iRPInlayPanel[nRRIndex] != null)
            {
                ToolsForUI.FastSetActive(m_iRPInlayPanel[nRRIndex].gameObject, true);
                m_iRPInlayPanel[nRRIndex].RedPointStateChange(nationalTreasureRedPoint.CheckInlayStatus(nInlayIndex));
            }
        }

        /// <summary>
        /// Only red points of unlocked slots are updated, and those for locked slots are left as
        /// they are.
        /// </summary>
        private void LoadCurrGroupRedPoint(int nStoneGroupIndex)
        {
            if(m_iRPInlayPanel == null) { return; }

            Treasure pTreasureSvr = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (pTreasureSvr == null) { return; }

            for(int i=0;i<m_iRPInlayPanel.Length;i++)
            {
                int nCurrInlayIndex = i + nStoneGroupIndex * NationalTreasureConfigData.Get().nFiveElementsInlayNum;
                if (nCurrInlayIndex < pTreasureSvr.grade)
                {
                    ReSetRedPoint(i, nCurrInlayIndex);
                }
            }
        }

        #endregion
        #region --属性加载
        /// <summary>
        /// The outer table is repositioned after both inner tables have been rebuilt, so the
        /// combined layout reflects their new contents.
        /// </summary>
        private void LoadAllProperty()
        {
            LoadProperty();
            LoadExtraProperty();

            if (m_tablePropertyAll != null)
            {
                m_tablePropertyAll.Reposition();
            }
        }
        #endregion
        #region --合成钥匙--
        /// <summary>
        /// The combine red point follows the treasure's five-jewel combine status and is hidden
        /// when the treasure has no red point data.
        /// </summary>
        private void ResetCombineRedPoint()
        {
            int nTreasureID = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            NationalTreasureRedPoint nationalTreasureRedPoint = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(nTreasureID);
            if (nationalTreasureRedPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_objCombineRedPoint, nationalTreasureRedPoint.CheckFiveJewelCombineStatus());
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_objCombineRedPoint, false);
            }
        }
        #endregion
    }

}
