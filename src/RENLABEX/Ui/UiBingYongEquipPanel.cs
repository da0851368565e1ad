/*
 * Drives the equipment stage of the BingYong details window. It shows a row of equipment slots for
 * one suit tab of the selected BingYong, a list of suit tabs, a merged equipment property table
 * and a suit description table. Entering the stage plays the tweens forward. After the first
 * tweener's delay plus duration, a coroutine reveals the controls and fills the list, slots,
 * tables and red points; leaving hides them and reverses the tweens. The current tab index lives
 * in m_nCurEquipSortIdx, seeded from the logic object and replaced by the BingYong's lowest suit
 * tab when below 1. Tab selection, equipment changes and red point updates each redraw from that
 * index.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using LiteExtra;
    using LiteCommon.Coroutine;

    [BomberUiPanelEditor]
    public class UiBingYongEquipPanel : UiBingYongBase
    {
        [Header("兵佣装备")]
        [SerializeField][Tooltip("装备Root")]
        private GameObject m_objTrainRoot;
        [SerializeField][Tooltip("装备最外层Table")]
        public UITable m_tableProperty;
        [SerializeField][Tooltip("装备属性")]
        public UITable m_tableEquipProperty;
        [SerializeField][Tooltip("套装属性")]
        public UITable m_tableEquipSuitProperty;
        [SerializeField][Tooltip("装备属性提示")]
        private GameObject m_uiTipsObj;

        [Header("返回按钮")]
        [SerializeField]
        private GameObject m_uiBackBtn;
        [Header("合成按钮")]
        [SerializeField]
        private GameObject m_uiCombineBtn;
        [Header("合成按钮红点")]
        [SerializeField]
        private GameObject m_uiCombineRedPoint;
        [Header("左按钮")]
        [SerializeField]
        private GameObject m_uiLeftBtn;
        [Header("右按钮")]
        [SerializeField]
        private GameObject m_uiRightBtn;

        /// <summary>
        /// The first tweener's delay plus duration sets how long ShowEquipPanel waits before
        /// revealing content.
        /// </summary>
        [SerializeField][Tooltip("兵佣列表Tween组")]
        private UITweener[] m_arrTweenerList;
        [SerializeField][Tooltip("兵佣列表ScrollView")]
        private UIScrollView m_uiEquipScrollView;
        [SerializeField][Tooltip("兵佣列表List")]
        private RENLABEXListControl m_uiEquipList;
        [SerializeField][Tooltip("兵佣列表EquipArr")]
        private UiEquipedItem[] m_uiEquipedArr;

        [SerializeField][Tooltip("左按钮红点")]
        private GameObject leftBtnRedPointObj;
        [SerializeField][Tooltip("右按钮红点")]
        private GameObject rightBtnRedPointObj;
        [SerializeField][Tooltip("提示")]
        private GameObject uiTipsObj;

        /// <summary>
        /// Set in Init from UiLogic and nulled in Release; the display methods read the selected
        /// BingYong through it without a null check, so they must run between those two calls.
        /// </summary>
        private UiBingYongDetailsLogic m_iLogic;
        /// <summary>
        /// Current suit tab; values below 1 count as unset and are replaced by the lowest suit tab.
        /// </summary>
        private int m_nCurEquipSortIdx;
        /// <summary>
        /// Rows of the merged equipment property table, cleared and rebuilt on each redraw and
        /// freed in Release.
        /// </summary>
        private List<UiBingYongEquipPropertyPanel> m_ItEquipPropertyItemPanel;
        /// <summary>
        /// Rows of the suit description table, cleared, rebuilt and freed the same way.
        /// </summary>
        private List<UiBingYongEquipPropertyPanel> m_ItSuitPropertyItemPanel;

        public override void Init()
        {
            base.Init();
            m_iLogic = (UiBingYongDetailsLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_uiBackBtn, OnClickBack);
            ToolsForUI.AddClickEvent(m_uiCombineBtn, OnClickCombine);
            ToolsForUI.AddClickEvent(m_uiLeftBtn, OnClickLeft);
            ToolsForUI.AddClickEvent(m_uiRightBtn, OnClickRight);
            // Starts hidden; ShowEquipPanel reveals these controls after the entry tweens.
            HideObj(false);
            m_nCurEquipSortIdx = m_iLogic.CurEquipSortIdx;
            if (m_nCurEquipSortIdx < 1) {
                //如果当前套装选择Index不合法，则切换Index至当前选中兵佣第一个可以装备的部位
                m_nCurEquipSortIdx = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx].GetSuitTabMinIndex();
            }
        }
        
        /// <summary>
        /// Gives the suit tab list one cell per entry in the selected BingYong's suit_tag list,
        /// built by OnSetUpBtnList; a null or empty list leaves the list unrefreshed.
        /// </summary>
        public void ShowRenlabexList() {
            if (m_uiEquipList != null) {
                m_uiEquipList.EventSetupObj = OnSetUpBtnList;
                List<IdAndIntValue> suitTagList = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx].CurBingYongBaseData.suit_tag;
                if (suitTagList != null && suitTagList.Count > 0) {
                    m_uiEquipList.RefreshCellCount(suitTagList.Count , true, true);
                }
            }
        }

        public override void Release()
        {
            base.Release();
            DoReset(m_arrTweenerList);
            m_iLogic.ResetSortIdx();
            // 0 counts as unset, so Init and OnChangedUiStageEnter fall back to the lowest suit
            // tab next time.
            m_nCurEquipSortIdx = 0;
            if (m_uiEquipList != null) {
                m_uiEquipList.Release(m_iLogic);
            }
            if (m_iLogic != null) {
                ToolsForUI.ClearPanelList(ref m_ItEquipPropertyItemPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ItSuitPropertyItemPanel, m_iLogic);
            }
            m_iLogic = null;
        }

        /// <summary>
        /// Shows or hides the arrow buttons, tab scroll view, every equipment slot and uiTipsObj
        /// together; false runs on Init, on leaving the stage and on Back, true after the entry
        /// tweens.
        /// </summary>
        public void HideObj(bool bActive) {
            CTools.SetActive(m_uiLeftBtn, bActive);
            CTools.SetActive(m_uiRightBtn, bActive);
            CTools.SetActive(m_uiEquipScrollView.gameObject, bActive);
            for (int i = 0; i < m_uiEquipedArr.Length; i++) {
                CTools.SetActive(m_uiEquipedArr[i].gameObject, bActive);
            }
            CTools.SetActive(uiTipsObj, bActive);
        }

        public override void OnChangedUiStageBefore(E_BingYongUIStage eUiStage)
        {
        }

        public override void OnChangedUiStageEnter(E_BingYongUIStage eUiStage)
        {
            DoPlayForward(m_arrTweenerList);
            // Switches the main BingYong model to its weapon animation for this stage.
            m_iLogic.MoudlePlay.LogicBingYong.UiBingYongMainLogic.ChangeBingYongAni(BingYongAniStaus.Weapon);
            // Re-reads the tab from the logic object on each entry, discarding the value this
            // panel held before.
            m_nCurEquipSortIdx = m_iLogic.CurEquipSortIdx;
            if (m_nCurEquipSortIdx < 1) {
                //如果当前套装选择Index不合法，则切换Index至当前选中兵佣第一个可以装备的部位
                m_nCurEquipSortIdx = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx].GetSuitTabMinIndex();
            }
            // Filling is left to the coroutine, which waits for the entry tweens first.
            CoroutineManager.Instance.StartCoroutine(ShowEquipPanel(eUiStage));
        }

        public override void OnChangedUiStageLeave(E_BingYongUIStage eUiStage)
        {
            HideObj(false);
            DoPlayReverse(m_arrTweenerList);
        }

        /// <summary>
        /// Waits for the first tweener's delay plus duration, e.g. 0.2 + 0.3 = 0.5 seconds, then
        /// shows the root and fills in order: tab list, slots for the current tab, property tables
        /// and red points. With no tweeners it ends at once and none of this runs.
        /// </summary>
        IEnumerator ShowEquipPanel(E_BingYongUIStage eUiStage) {
            if (m_arrTweenerList == null || m_arrTweenerList.Length == 0) {
                yield break;
            }
            float nWait = m_arrTweenerList[0].delay + m_arrTweenerList[0].duration;
            yield return new WaitForSeconds(nWait);
            CTools.SetActive(m_objTrainRoot.gameObject, true);
        
            HideObj(true);
            ShowRenlabexList();
            ShowBingYongEquip(m_nCurEquipSortIdx);
            ShowBingYongEquipProperty();
            OnChangeBingYongRedPoint();
        }

        /// <summary>
        /// Cell factory for the suit tab list: reuses a pooled cell from CellQueue when one exists,
        /// else loads the cell prefab under the list. A cell without a UiBingYongEquipDownPanel is
        /// removed and null returned. nIdx indexes suit_tag, whose count ShowRenlabexList gave the
        /// list as its cell count.
        /// </summary>
        private GameObject OnSetUpBtnList(int nIdx)
        {
            GameObject obj = null;
            if (m_uiEquipList != null && m_uiEquipList.CellQueue.Count > 0) {
                obj = m_uiEquipList.CellQueue.Dequeue();
            }
            if (obj == null) {
                obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_EquipDownModel.prefab", m_uiEquipList.transform);
            }
            if (obj != null)
            {
                UiBingYongEquipDownPanel panel = obj.GetComponent<UiBingYongEquipDownPanel>();
                if (panel == null)
                {
                    UiLogic.RemovePanel(obj);
                    return null;
                }
                panel.UiLogic = UiLogic;
                panel.Init();
                
                List<IdAndIntValue> suitTagList = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx].CurBingYongBaseData.suit_tag;
                if (suitTagList != null && suitTagList.Count > 0) {
                    panel.Setup(suitTagList[nIdx], m_uiEquipScrollView);
                }
            }
            return obj;
        }

        /// <summary>
        /// Redraws the slots for one suit tab in two passes. First every slot is reset to empty
        /// (placeholder part icon, quality 1, no effect) with its lock and red point recomputed.
        /// Then each equipped item in that tab fills the slot matching its equipment_position.
        /// </summary>
        private void ShowBingYongEquip(int sortIdx) {
            
            List<int> curQualityEquipList = GetCurQualityEquipList(sortIdx);

            for (int i = 0; i < m_uiEquipedArr.Length; i++) {
                int nPosition = i + 1;
                UiEquipedItem tempUiEquipedItem = m_uiEquipedArr[i];
                ToolsForUI.FastSetActive(tempUiEquipedItem.uiSpriteGuilig, false);
                if (tempUiEquipedItem.uiSpriteIcon != null) {
                    tempUiEquipedItem.uiSpriteIcon.gameObject.SetActive(false);
                }
                if (tempUiEquipedItem.uiSpriteQuality != null)
                {
                    SetQualityIcon(tempUiEquipedItem.uiSpriteQuality, 1);
                    tempUiEquipedItem.RemoveQualityEffect();
                }
                if (tempUiEquipedItem.uiSpritePartIcon != null) {
                    tempUiEquipedItem.uiSpritePartIcon.gameObject.SetActive(true);
                }
                if (tempUiEquipedItem.uiEquipBreakThroughLevl != null)
                {
                    CommonDesigner.SetObjectVisable(tempUiEquipedItem.uiEquipBreakThroughLevl, false);
                }

                if (tempUiEquipedItem.uiLockObj != null) {
                    CTools.SetActive(tempUiEquipedItem.uiLockObj, false);
                    BingYongMainInfo bingYongInfo = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
                    if (bingYongInfo != null) {
                        // The lock shows when BLockEquipPosition returns false; OnClickEquip
                        // treats true as the slot being open for inlay.
                        CTools.SetActive(tempUiEquipedItem.uiLockObj, !m_iLogic.MoudlePlay.LogicBingYong.BLockEquipPosition(bingYongInfo, nPosition, sortIdx));
                    }
                }
                if (tempUiEquipedItem.uiRedPoint != null) {
                    CTools.SetActive(tempUiEquipedItem.uiRedPoint, false);
                    if (m_iLogic.BHaveEquipInCurSortIdxAndCurPosition(sortIdx, nPosition))
                    {
                        CTools.SetActive(tempUiEquipedItem.uiRedPoint, true);
                    }
                }

                // Every slot shares the OnClickEquip handler, which tells slots apart by object
                // name.
                ToolsForUI.AddClickEvent(m_uiEquipedArr[i].gameObject, OnClickEquip);
            }

            if (curQualityEquipList != null && curQualityEquipList.Count > 0) {
                for (int j = 0; j < curQualityEquipList.Count; j++) {
                    BingYongEquipData equipData;
                    AData<BingYongEquipData>.Dict.TryGetValue(curQualityEquipList[j], out equipData);
                    if (equipData != null) {
                        int nEquipPosition  = equipData.equipment_position;
                        // equipment_position must lie in 1..slot count; e.g. position 3 fills
                        // m_uiEquipedArr[2], and a value outside that range throws.
                        UiEquipedItem tempUiEquipedItem = m_uiEquipedArr[nEquipPosition - 1];
                        if (tempUiEquipedItem != null) {
                            ToolsForUI.FastSetActive(tempUiEquipedItem.uiSpriteGuilig, false);
                            if (tempUiEquipedItem.uiSpriteIcon != null) {
                                ToolsForUI.FastSetActive(tempUiEquipedItem.uiSpriteIcon.gameObject, true);
                                // Without an ItemBaseData row for item_id the icon is shown but
                                // keeps whatever sprite it already had.
                                if (AData<ItemBaseData>.Dict.ContainsKey(equipData.item_id)) {
                                    ItemBaseData itemBaseData = AData<ItemBaseData>.Dict[equipData.item_id];
                                    SetIcon(tempUiEquipedItem.uiSpriteIcon, itemBaseData.icon);
                                }
                               
                            }
                            if (tempUiEquipedItem.uiSpriteQuality != null)
                            {
                                SetQualityIcon(tempUiEquipedItem.uiSpriteQuality, equipData.equipment_quality);
                                tempUiEquipedItem.SetQualityEffect(equipData.equipment_quality);
                            }
                            if (tempUiEquipedItem.uiSpritePartIcon != null) {
                                tempUiEquipedItem.uiSpritePartIcon.gameObject.SetActive(false);
                            }
                            if (tempUiEquipedItem.uiEquipBreakThroughLevl != null)
                            {
                                CommonDesigner.SetObjectVisable(tempUiEquipedItem.uiEquipBreakThroughLevl, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds both tables for the current tab. The equipment table passes the ltProps of
        /// every equipped item through GetMergePropertyList and shows one row per result. The suit
        /// table lists each of the BingYong's suit descriptions, wrapped in a color tag unless its
        /// tab meets a threshold.
        /// </summary>
        private void ShowBingYongEquipProperty() {
            List<int> curQualityEquipList = GetCurQualityEquipList(m_nCurEquipSortIdx);
            CTools.SetActive(m_uiTipsObj, curQualityEquipList.Count <= 0);
            BingYongEquipData equipData = null;
            List<IdAndIntValue> itValueList = new List<IdAndIntValue>();
            if (m_tableEquipProperty != null) {
                // Old rows are cleared before new ones are added, so repeated redraws do not stack
                // rows.
                ToolsForUI.ClearPanelList(ref m_ItEquipPropertyItemPanel, m_iLogic);
                for (int i = 0; i < curQualityEquipList.Count; i++) {
                    AData<BingYongEquipData>.Dict.TryGetValue(curQualityEquipList[i], out equipData);
                    if (equipData != null) {
                        for (int j = 0; j < equipData.ltProps.Count; j++) {
                            itValueList.Add(equipData.ltProps[j]);
                        }
                    }
                }

                List<IdAndIntValue> propItList = m_iLogic.MoudlePlay.LogicBingYong.GetMergePropertyList(itValueList);
                if (propItList != null && propItList.Count > 0) {
                    int nLen = propItList.Count;
                    ToolsForUI.AddPanelList<UiBingYongEquipPropertyPanel>(ref m_ItEquipPropertyItemPanel, m_iLogic, nLen, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_EquipModel.prefab", m_tableEquipProperty.transform, delegate(UiBingYongEquipPropertyPanel item, int idx) {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetItem(propItList[idx]);
                    });
                    m_tableEquipProperty.Reposition();
                }
            }

            if (m_tableEquipSuitProperty != null) {
                ToolsForUI.ClearPanelList(ref m_ItSuitPropertyItemPanel, m_iLogic);
                
                BingYongMainInfo bingYongInfo = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
                // One description string id per suit tab, in tab order starting at nFirstIdx.
                int[] strArr = bingYongInfo.CurBingYongBaseData.equipment_suit_attribute_describe;

                List<string> propertyList = new List<string>();

                List<int> qualityIndex = new List<int>();
                // Suit tabs cover nStart through nEnd inclusive. For each tab that has a suit
                // definition, a tab counts as active when its equipped count reaches a threshold
                // key.
                int nStart = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx].GetSuitTabMinIndex();
                int nEnd = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx].GetSuitTabMaxIndex();
                //计算套装属性至少装备数对应的Index

                int nFirstIdx = 0;
                for (int k = nStart; k < nEnd + 1; k++)
                {
                    //确定某个部位已穿戴装备是否满足套装属性
                    if (bingYongInfo.CurBingYongBaseData.SuitDic.ContainsKey(k)) {
                        var itDic = bingYongInfo.CurBingYongBaseData.SuitDic[k];
                        foreach (var item in itDic)
                        {
                            if (nFirstIdx == 0) {
                                nFirstIdx = k;
                            }
                            // Each threshold key met adds k again, so a tab can appear several
                            // times; only membership matters below.
                            if (GetCurQualityEquipList(k).Count >= item.Key)
                            {
                                qualityIndex.Add(k);
                            }
                        }
                    }
                }
                // Description j belongs to tab j + nFirstIdx. Example: with nFirstIdx 1, tab 2 has
                // four items equipped and its threshold key is 4, so qualityIndex holds 2. Of
                // three descriptions, j = 1 shows plain and j = 0 and 2 get the color tag.
                for (int j = 0; j < strArr.Length; j++)
                {
                    if (qualityIndex.Contains(j + nFirstIdx))
                    {
                        propertyList.Add(CTools.GetTextByStrID(strArr[j]));
                    }
                    else
                    {
                        // Unmet descriptions are wrapped in an NGUI color tag that [-] closes.
                        propertyList.Add("[C3AEB1]" + CTools.GetTextByStrID(strArr[j]) + "[-]");
                    }
                }
                if (propertyList != null && propertyList.Count > 0)
                {
                    int nLen = propertyList.Count;
                    ToolsForUI.AddPanelList<UiBingYongEquipPropertyPanel>(ref m_ItSuitPropertyItemPanel, m_iLogic, nLen, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_EquipModel.prefab", m_tableEquipSuitProperty.transform, delegate (UiBingYongEquipPropertyPanel item, int idx)
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();
                        item.SetItem(propertyList[idx]);
                    });
                    m_tableEquipSuitProperty.Reposition();
                }
            }
            // The outer table's parent scroll view is moved back to its start before the outer
            // table lays out the two inner tables.
            Transform parentTrans = m_tableProperty.transform.parent;
            if (parentTrans != null)
            {
                parentTrans.GetComponent<UIScrollView>().ResetPosition();
            }
            m_tableProperty.Reposition();
        }

        /// <summary>
        /// Equipped item ids for one tab of the selected BingYong, or an empty list when that
        /// BingYong entry is null.
        /// </summary>
        private List<int> GetCurQualityEquipList(int sortIdx) {
            List<int> curQualityEquipList = new List<int>();
            BingYongMainInfo bingYongInfo = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
            if (bingYongInfo != null)
            {
                curQualityEquipList = bingYongInfo.GetCurQualityEquipList(sortIdx);
            }
            return curQualityEquipList;
        }

        //-------------------------------BtnClick----------------------------------------------

        public void OnClickBack(GameObject go)
        {
            // Returns to the Details stage, resetting the tweens, hiding the controls and
            // resetting the logic's tab index.
            if (m_iLogic != null)
            {
                DoReset(m_arrTweenerList);
                HideObj(false);
                m_iLogic.ChangeUiStage(E_BingYongUIStage.Details);
                m_iLogic.ResetSortIdx();
            }
        }

        public void OnClickCombine(GameObject go) {
            //合成界面请求信息
            if (m_iLogic != null)
            {
                // Opens the combine panel through the logic object; nothing happens before Init or
                // after Release.
                m_iLogic.OpenEquipCombinePanel() ;
            }
        }

        public void OnClickLeft(GameObject go)
        {

        }

        public void OnClickRight(GameObject go)
        {

        }

        /// <summary>
        /// Reads the slot position from the last character of the clicked object's name, e.g.
        /// "Equip3" gives 3; a non-digit last character makes int.Parse throw. An open position
        /// opens the inlay panel for the current tab. A locked one shows a notice built from the
        /// required level's grade and level text when its equipment row needs a higher BingYong
        /// level id than the current one; otherwise the click does nothing.
        /// </summary>
        public void OnClickEquip(GameObject go)
        {
            if (m_iLogic != null) {
                BingYongMainInfo bingYongInfo = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_iLogic.CurrSelectItemIdx];
                int nBingYongLevelId = bingYongInfo.BingYongLevelId;
                int nIdx = m_nCurEquipSortIdx;
                int postion = int.Parse(go.name.Substring(go.name.Length - 1, 1));

                if (postion > 0) {
                    if (m_iLogic.MoudlePlay.LogicBingYong.BLockEquipPosition(bingYongInfo, postion, nIdx))
                    {
                        m_iLogic.OpenEquipInlayPanel(bingYongInfo, nIdx, postion);
                    }
                    else {
                        BingYongEquipData d = m_iLogic.MoudlePlay.LogicBingYong.GetBingYongEquipDataByTypeAnaQuality(nIdx, postion);
                        if (d != null)
                        {
                            int nNeedBingYongLevelId = d.position_unlock_level;
                            if (nBingYongLevelId < nNeedBingYongLevelId)
                            {
                                StringBuilder stringBuilder = new StringBuilder();
                                BingYongLevelData data = null;
                                // If the level row is missing, the notice is built with an empty
                                // argument.
                                if (AData<BingYongLevelData>.Dict.TryGetValue(nNeedBingYongLevelId, out data))
                                {
                                    stringBuilder.Append(CTools.GetTextByStrID(data.by_grade));
                                    stringBuilder.Append(data.by_lvl_text);
                                }
                                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90175901, stringBuilder.ToString()), 0, true, false);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same index returns early; otherwise slots and property tables are redrawn for the
        /// new tab and the tab list cells refreshed.
        /// </summary>
        public void OnSelectedEquipIndex(int nIdx) {
            //小类型序号
            if (m_nCurEquipSortIdx == nIdx) {
                return;
            }
            m_nCurEquipSortIdx = nIdx;
            ShowBingYongEquip(m_nCurEquipSortIdx);
            ShowBingYongEquipProperty();
            m_uiEquipList.Refresh(false);
        }

        /// <summary>
        /// Redraws slots and property tables for the current tab after an equipment change, leaving
        /// the tab list as is.
        /// </summary>
        public void OnChangeEquip() {
            ShowBingYongEquip(m_nCurEquipSortIdx);
            ShowBingYongEquipProperty();
        }

        /// <summary>
        /// Refreshes red points on the tab list cells, the combine button and the arrows, which use
        /// the lowest and highest suit tabs. Through ShowBingYongEquip it also refreshes each
        /// slot's red point and lock, but not the property tables.
        /// </summary>
        public void OnChangeBingYongRedPoint() {
            m_uiEquipList.Refresh(false);

            CTools.SetActive(m_uiCombineRedPoint, m_iLogic.MoudlePlay.LogicBingYong.CanCombineEquip());
            
            int nCurrSelectItemIdx = m_iLogic.CurrSelectItemIdx;
            BingYongMainInfo bingYongInfo = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[nCurrSelectItemIdx];
            if (bingYongInfo != null)
            {
                int nMinTypeSortIdx = bingYongInfo.GetSuitTabMinIndex();
                int nMaxTypeSortIdx = bingYongInfo.GetSuitTabMaxIndex();
                CTools.SetActive(leftBtnRedPointObj, m_iLogic.BPutOnEquipInCurSortIdx(nMinTypeSortIdx));
                CTools.SetActive(rightBtnRedPointObj, m_iLogic.BPutOnEquipInCurSortIdx(nMaxTypeSortIdx));
            }
            
            ShowBingYongEquip(m_nCurEquipSortIdx);
        }

        /// <summary>
        /// Copies the logic object's tab index without redrawing; slots and tables keep showing the
        /// old tab until a redraw method runs.
        /// </summary>
        public void ChangeBingYongSortIndex() {
            m_nCurEquipSortIdx = m_iLogic.CurEquipSortIdx;
        }
    }
}
