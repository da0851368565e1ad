/*
 * Lays out a row of item tip windows that compare one item against others, plus optional
 * black-market or union-store trade panels beside them. Init reads the shared
 * UiItemCompareDiffBackgroundLogic, builds one UiItemTipsLogic per compared item, and records each
 * tip in m_dicTipInitedMap as not ready. As each tip reports ready, OnTipsPanelInied hides it.
 * Once every recorded tip is ready, it adds the trade panel, and two frames later all tips are
 * shown, the table is repositioned and the other-seller panel is initialised. The list of open
 * tips lives in m_iUiLogic.m_ltTips and is shared with the logic; Release closes those tips and
 * removes every panel created here.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiItemCompareDiffBackgroundDesigner : NGUIDesignerBase
    {
        public UITable uiTableTips;
        /// <summary>
        /// Parent transform for every tip window and trade panel created here.
        /// </summary>
        public Transform trsTips;
        [Header("黑背景")]
        [SerializeField] public GameObject m_BlakBG;

        private UiItemCompareDiffBackgroundLogic m_iUiLogic;
        private UiBlackMarketBuyPanel m_aBlackMarketBuyPanel;
        private UiBlackMarketSellPanel m_aBlackMarketSellPanel;
        private UiBlackMarketOtherSellPanel m_aBlackMarketOtherSellPanel;
        private UiUnionStoreOperateDesigner m_aUnionStoreOperatePanel;
        /// <summary>
        /// One entry per tip created here, false until that tip's EventInited fires. The readiness
        /// check and FramesAfterCallBack both walk it.
        /// </summary>
        private Dictionary<BomberUiLogicBase, bool> m_dicTipInitedMap = new Dictionary<BomberUiLogicBase, bool>();
        /// <summary>
        /// Timer for the delayed reveal. It is stopped before each restart and in Release, so no
        /// stale callback runs.
        /// </summary>
        private TimeCallBack.Timer m_uiTipsTimer = new TimeCallBack.Timer();
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                // A direct cast, so it throws if UiLogic is some other logic type.
                m_iUiLogic = (UiItemCompareDiffBackgroundLogic)UiLogic;
            }

            // The other-seller panel is added before any tip exists, but its Init is deferred to
            // FramesAfterCallBack.
            AddOtherSellPanel();
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventGetItemTips = GetItemTipsLogic;
                // Item-info comparisons take precedence; the raw data list is used only when
                // Compares is null or empty.
                if (m_iUiLogic.Compares != null && m_iUiLogic.Compares.Count > 0)
                {
                    InitItemForBaseInfo();
                }
                else if (m_iUiLogic.ComparesData != null)
                {
                    InitItemForData();
                }
            }
            if (uiTableTips != null)
            {
                uiTableTips.onReposition += OnSetTipsPos;
            }
            if (m_BlakBG != null)
            {
                UIEventListener.Get(m_BlakBG).onClick = BlakClose;
            }
        }

        /// <summary>
        /// Background click. If any tip is in its identifying state, the first such tip leaves that
        /// state and the window stays open. Only a click while no tip is identifying closes the
        /// whole window.
        /// </summary>
        private void BlakClose(GameObject go)
        {
            if (m_iUiLogic.m_ltTips != null)
            {
                for (int i = 0; i < m_iUiLogic.m_ltTips.Count; i++)
                {
                    if (m_iUiLogic.m_ltTips[i].IsIdentifyIng)
                    {
                        m_iUiLogic.m_ltTips[i].IsIdentifyIng = false;
                        return;
                    }
                }
            }
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// Finds the open tip whose item has the same strUid; Init hooks this to EventGetItemTips.
        /// Returns null for a null item, a missing tip list or no match.
        /// </summary>
        private UiItemTipsLogic GetItemTipsLogic(CItemBaseInfo itemInfo)
        {
            if (itemInfo == null || m_iUiLogic.m_ltTips == null)
            {
                return null;
            }
            for (int i = 0; i < m_iUiLogic.m_ltTips.Count; i++)
            {
                if (m_iUiLogic.m_ltTips[i].ItemInfo.strUid == itemInfo.strUid)
                {
                    return m_iUiLogic.m_ltTips[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Treats the last entry as the candidate and the earlier entries as the items to beat,
        /// with the first entry's type choosing which score field is read. Returns true when the
        /// candidate beats at least one of them: scores [500, 700, 600] give true because 600 &gt;
        /// 500, while [650, 700, 600] give false. Lists with fewer than two entries, or of any
        /// other type, give false. Each entry is cast directly to the first entry's type.
        /// </summary>
        private bool bIsTureOrFalse(List<CItemBaseInfo> ltCompares)
        {
            if (ltCompares != null && ltCompares.Count > 1)
            {
                if (ltCompares[0] is CEquipItemInfo)
                {
                    CEquipItemInfo CurrentEquipItemInfo = (CEquipItemInfo)ltCompares[ltCompares.Count - 1];
                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        CEquipItemInfo Wearequip = (CEquipItemInfo)ltCompares[i];
                        if (CurrentEquipItemInfo.nGSValue > Wearequip.nGSValue)
                        {
                            return true;
                        }

                    }
                }
                else if (ltCompares[0] is CMountPartItemInfo)
                {
                    CMountPartItemInfo CurrentMountPartItem = (CMountPartItemInfo)ltCompares[ltCompares.Count - 1];
                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        CMountPartItemInfo WearMountPart = (CMountPartItemInfo)ltCompares[i];
                        if (CurrentMountPartItem.GS > WearMountPart.GS)
                        {
                            return true;
                        }
                    }
                }
                else if (ltCompares[0] is CMountSpiritStonePartItemInfo)
                {
                    CMountSpiritStonePartItemInfo CurrentItem = (CMountSpiritStonePartItemInfo)ltCompares[ltCompares.Count - 1];
                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        CMountSpiritStonePartItemInfo WearItemInfo = (CMountSpiritStonePartItemInfo)ltCompares[i];
                        if (CurrentItem.GS > WearItemInfo.GS)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Data-only path: only the last entry of ComparesData gets a tip window, and earlier
        /// entries are ignored.
        /// </summary>
        private void InitItemForData()
        {
            List<ItemBaseData> ltCompares = m_iUiLogic.ComparesData;
            if (ltCompares != null && ltCompares.Count > 0)
            {
                ItemBaseData data = ltCompares[ltCompares.Count - 1];
                if (data != null)
                {
                    UiItemTipsLogic tipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                    // Removing the handler before adding it keeps it from being attached twice.
                    tipsLogic.EventInited -= OnTipsPanelInied;
                    tipsLogic.EventInited += OnTipsPanelInied;
                    if (m_iUiLogic.EventChooseMaterial != null)
                    {
                        // The callback checks EventChooseMaterial again when it fires, since the
                        // event may be cleared after the tip opens.
                        tipsLogic.EventAddBtnCallBack = () =>
                        {
                            if (m_iUiLogic.EventChooseMaterial != null)
                            {
                                m_iUiLogic.EventChooseMaterial();
                            }
                        };
                    }
                    // The tip is marked not ready before it opens, so the readiness check waits
                    // for this tip even if others finish first.
                    m_dicTipInitedMap[tipsLogic] = false;
                    tipsLogic.OpenWithItemData(data, m_iUiLogic, trsTips, false, true, m_iUiLogic.bSellItem);
                    tipsLogic.SetItemCompareDiffBackgroundLogic(m_iUiLogic);
                    m_iUiLogic.m_ltTips.Add(tipsLogic);
                }
            }
        }

        /// <summary>
        /// Runs only for two or more entries, and only while the play module's compare logic is
        /// showing and checking the player's own items. If every equipment entry passes
        /// CompareCareer, nothing changes. If any fails, each equipment entry that passes is
        /// removed, leaving the failing ones and any non-equipment items; for example, [A passes, B
        /// fails, C passes] becomes [B]. The list is changed in place, and it is the logic's
        /// Compares list.
        /// </summary>
        private void SetShowEquip(List<CItemBaseInfo> ltCompares)
        {
            if (ltCompares.Count < 2) { return; }

            if (m_iUiLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing && m_iUiLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.IsCheckSelf)
            {
                bool TrueOrFalse = true;
                for (int i = 0; i < ltCompares.Count; i++)
                {
                    if (ltCompares[i] is CEquipItemInfo)
                    {
                        CEquipItemInfo itemInfo = ltCompares[i] as CEquipItemInfo;
                        if (itemInfo != null)
                        {
                            // Any CEquipItemInfo that fails the career check clears the flag.
                            TrueOrFalse &= m_iUiLogic.MoudlePlay.ItemLogic.CompareCareer(itemInfo);
                        }
                    }
                }
                if (TrueOrFalse != true)
                {
                    for (int i = 0; i < ltCompares.Count; i++)
                    {
                        CEquipItemInfo itemInfo = ltCompares[i] as CEquipItemInfo;
                        if (itemInfo != null)
                        {
                            bool isCompare = m_iUiLogic.MoudlePlay.ItemLogic.CompareCareer(itemInfo);
                            if (isCompare == true)
                            {
                                // Removing while indexing forward shifts later entries down one
                                // place, so the index steps back to check the shifted entry.
                                ltCompares.Remove(ltCompares[i]);
                                i--;
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Filters Compares through SetShowEquip, then opens one tip per entry: every entry but the
        /// last as a compared item, and the last as the host item. The flag from bIsTureOrFalse is
        /// passed unchanged to the last tip and inverted for the others; with a single entry the
        /// flag stays false. Earlier entries get tips only when the first entry is one of the four
        /// handled types.
        /// </summary>
        private void InitItemForBaseInfo()
        {
            List<CItemBaseInfo> ltCompares = m_iUiLogic.Compares;
            bool TrueOrFalse = false;
            SetShowEquip(ltCompares);
            if (ltCompares != null && ltCompares.Count > 0)
            {
                if (ltCompares.Count >= 2)
                {
                    TrueOrFalse = bIsTureOrFalse(ltCompares);
                }
                if (ltCompares[0] is CEquipItemInfo)
                {

                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        CItemBaseInfo itemBaseInfo = ltCompares[i];
                        if (itemBaseInfo != null)
                        {
                            UiItemTipsLogic tipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                            tipsLogic.EventInited -= OnTipsPanelInied;
                            tipsLogic.EventInited += OnTipsPanelInied;
                            m_dicTipInitedMap[tipsLogic] = false;
                            // Equipment tips take HiddenButton from the logic, while the other
                            // branches below pass true in that argument.
                            tipsLogic.OpenWithItemInfo(itemBaseInfo, m_iUiLogic, trsTips, true, m_iUiLogic.HiddenButton, !TrueOrFalse, m_iUiLogic.bSellItem, m_iUiLogic.bUserMore);
                            tipsLogic.SetItemCompareDiffBackgroundLogic(m_iUiLogic);
                            m_iUiLogic.m_ltTips.Add(tipsLogic);
                        }
                    }
                }
                else if(ltCompares[0] is CMountPartItemInfo)
                {
                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        CItemBaseInfo info = ltCompares[i];
                        CMountPartItemInfo itemBaseInfo = (CMountPartItemInfo)info;
                        if (itemBaseInfo != null)
                        {
                            UiItemTipsLogic tipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                            tipsLogic.EventInited -= OnTipsPanelInied;
                            tipsLogic.EventInited += OnTipsPanelInied;
                            m_dicTipInitedMap[tipsLogic] = false;
                            tipsLogic.OpenWithItemInfo(info, m_iUiLogic, trsTips, true, true, !TrueOrFalse, m_iUiLogic.bSellItem, m_iUiLogic.bUserMore);
                            tipsLogic.SetItemCompareDiffBackgroundLogic(m_iUiLogic);
                            m_iUiLogic.m_ltTips.Add(tipsLogic);
                        }
                    }
                }
                else if (ltCompares[0] is CMountSpiritStonePartItemInfo)
                {
                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        CItemBaseInfo info = ltCompares[i];
                        CMountSpiritStonePartItemInfo itemBaseInfo = (CMountSpiritStonePartItemInfo)info;
                        if (itemBaseInfo != null)
                        {
                            UiItemTipsLogic tipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                            tipsLogic.EventInited -= OnTipsPanelInied;
                            tipsLogic.EventInited += OnTipsPanelInied;
                            m_dicTipInitedMap[tipsLogic] = false;
                            tipsLogic.OpenWithItemInfo(info, m_iUiLogic, trsTips, true, true, !TrueOrFalse, m_iUiLogic.bSellItem, m_iUiLogic.bUserMore);
                            tipsLogic.SetItemCompareDiffBackgroundLogic(m_iUiLogic);
                            m_iUiLogic.m_ltTips.Add(tipsLogic);
                        }
                    }
                }
                else if (ltCompares[0] is CEightDiagramEquipInfo)
                {
                    for (int i = 0; i < ltCompares.Count - 1; i++)
                    {
                        var info = ltCompares[i];
                        CEightDiagramEquipInfo itemBaseInfo = (CEightDiagramEquipInfo)info;
                        if (itemBaseInfo != null)
                        {
                            UiItemTipsLogic tipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                            tipsLogic.EventInited -= OnTipsPanelInied;
                            tipsLogic.EventInited += OnTipsPanelInied;
                            m_dicTipInitedMap[tipsLogic] = false;
                            tipsLogic.OpenWithItemInfo(info, m_iUiLogic, trsTips, true, true, !TrueOrFalse, m_iUiLogic.bSellItem, m_iUiLogic.bUserMore);
                            tipsLogic.m_aUiItemCompareDiffBackgroundLogic = m_iUiLogic;
                            m_iUiLogic.m_ltTips.Add(tipsLogic);
                        }
                    }

                }
                // The last entry is opened as the host item whatever its type.
                CItemBaseInfo data = ltCompares[ltCompares.Count - 1];
                if (data != null)
                {
                    UiItemTipsLogic tipsLogic = new UiItemTipsLogic(m_iUiLogic.MoudlePlay);
                    // When the viewed items are not the player's own, the host tip is marked as
                    // other.
                    if (!m_iUiLogic.IsCheckSelf)
                    {
                        tipsLogic.IsOther = true;
                    }
                    tipsLogic.IsHostItem = true;
                    tipsLogic.EventInited -= OnTipsPanelInied;
                    tipsLogic.EventInited += OnTipsPanelInied;
                    if (m_iUiLogic.EventChooseMaterial != null)
                    {
                        tipsLogic.EventAddBtnCallBack = () =>
                        {
                            if (m_iUiLogic.EventChooseMaterial != null)
                            {
                                m_iUiLogic.EventChooseMaterial();
                            }
                        };
                    }
                    m_dicTipInitedMap[tipsLogic] = false;
                    tipsLogic.OpenWithItemInfo(data, m_iUiLogic, trsTips, false, m_iUiLogic.HiddenButton, TrueOrFalse, m_iUiLogic.bSellItem, m_iUiLogic.bUserMore);
                    tipsLogic.SetItemCompareDiffBackgroundLogic(m_iUiLogic);
                    m_iUiLogic.m_ltTips.Add(tipsLogic);
                }
            }
        }

        /// <summary>
        /// Acts only when both the black-market logic and the sell info exist. A loaded prefab
        /// without UiBlackMarketOtherSellPanel is removed again. The panel's UIPanel is registered
        /// with this designer only when this object has a UIPanel, and ReleaseBlackMarkets
        /// unregisters it.
        /// </summary>
        private void AddOtherSellPanel()
        {
            if (m_iUiLogic.BlackMarketLogic != null && m_iUiLogic.BlackMarketSellInfo != null)
            {
                GameObject cpb = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_OtherPlayerSell_model.prefab", trsTips);
                m_aBlackMarketOtherSellPanel = cpb.GetComponent<UiBlackMarketOtherSellPanel>();
                if (m_aBlackMarketOtherSellPanel == null)
                {
                    m_iUiLogic.RemovePanel(cpb);
                }
                else
                {
                    cpb.transform.localScale = Vector3.one;
                    UIPanel thisPanel = this.gameObject.GetComponent<UIPanel>();
                    if (thisPanel != null)
                    {
                        UIPanel curPanel = m_aBlackMarketOtherSellPanel.GetUiPanel();
                        AddUIPanel(curPanel);
                    }
                }
            }
        }
        /// <summary>
        /// Adds at most one trade panel. With black-market logic, it adds a buy panel if buy info
        /// exists, otherwise a sell panel if sell info exists. Without that logic, it adds a
        /// union-store panel if UnionStoreItemInfo exists. Each panel's close or cancel event
        /// closes the whole window through OnCloseMe.
        /// </summary>
        private void AddBuyOrSellPanel()
        {
            if (m_iUiLogic.BlackMarketLogic != null)
            {
                if (m_iUiLogic.BlackMarketBuyInfo != null)
                {
                    GameObject cpb = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_BuyPrice_molde.prefab", trsTips);
                    m_aBlackMarketBuyPanel = cpb.GetComponent<UiBlackMarketBuyPanel>();
                    if (m_aBlackMarketBuyPanel == null)
                    {
                        m_iUiLogic.RemovePanel(cpb);
                    }
                    else
                    {
                        cpb.transform.localScale = Vector3.one;
                        m_aBlackMarketBuyPanel.EventCloseMe = OnCloseMe;
                        m_aBlackMarketBuyPanel.Init(m_iUiLogic.BlackMarketBuyInfo, m_iUiLogic.BlackMarketLogic);
                    }
                }
                else if (m_iUiLogic.BlackMarketSellInfo != null)
                {
                    GameObject cpb = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_BlackMarketWindow/BlackMarketWindow_SellPrice_molde.prefab", trsTips);
                    m_aBlackMarketSellPanel = cpb.GetComponent<UiBlackMarketSellPanel>();
                    if (m_aBlackMarketSellPanel == null)
                    {
                        m_iUiLogic.RemovePanel(cpb);
                    }
                    else
                    {
                        cpb.transform.localScale = Vector3.one;
                        m_aBlackMarketSellPanel.EventCancel = OnCloseMe;
                        // Resell info, when present, is used in place of the plain sell info.
                        if (m_iUiLogic.BlackMarketResellInfo != null)
                        {
                            int count = m_iUiLogic.BlackMarketResellInfo.m_aNormalItemInfo != null ? m_iUiLogic.BlackMarketResellInfo.m_aNormalItemInfo.nCount : 1;
                            m_aBlackMarketSellPanel.Init(m_iUiLogic.BlackMarketResellInfo, m_iUiLogic.BlackMarketLogic, m_iUiLogic.RecommendPrice);
                        }
                        else
                        {
                            m_aBlackMarketSellPanel.Init(m_iUiLogic.BlackMarketSellInfo, m_iUiLogic.BlackMarketLogic, m_iUiLogic.RecommendPrice);
                        }
                    }
                }
            }
            else if (m_iUiLogic.UnionStoreItemInfo != null)
            {
                GameObject cpb = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTreasuryWindow/UnionTreasuryWindow_Deposit_molde.prefab", trsTips);
                m_aUnionStoreOperatePanel = cpb.GetComponent<UiUnionStoreOperateDesigner>();
                if (m_aUnionStoreOperatePanel == null)
                {
                    m_iUiLogic.RemovePanel(cpb);
                }
                else
                {
                    cpb.transform.localScale = Vector3.one;
                    m_aUnionStoreOperatePanel.EventCancel = OnCloseMe;
                    m_aUnionStoreOperatePanel.Init(m_iUiLogic.UnionStoreOperateLogic);
                }
            }
        }

        private void OnCloseMe()
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// Called by each tip's EventInited. The tip is hidden so that all tips appear together
        /// later; a logic missing from the map is hidden but not counted. Once no entry is false,
        /// the trade panel is added and the reveal is scheduled two frames ahead. Stopping the
        /// timer first means that a repeated all-ready state restarts the wait instead of queuing a
        /// second reveal.
        /// </summary>
        private void OnTipsPanelInied(BomberUiLogicBase logic)
        {
            if (logic != null)
            {
                logic.SetVisible(false);
            }
            if (m_dicTipInitedMap != null)
            {
                if (m_dicTipInitedMap.ContainsKey(logic))
                {
                    m_dicTipInitedMap[logic] = true;
                }
                bool bInited = true;
                var keys = m_dicTipInitedMap.Keys;
                foreach (var key in keys)
                {
                    if (m_dicTipInitedMap[key] == false)
                    {
                        bInited = false;
                    }
                }
                if (bInited == true)
                {
                    AddBuyOrSellPanel();
                    TimeCallBack.StopAllSelf(m_uiTipsTimer);
                    TimeCallBack.BeginForHowManyFramesAfterCallBack(m_uiTipsTimer, 2, FramesAfterCallBack);
                }
            }

        }

        /// <summary>
        /// Shows every tip recorded in the map and asks the table to reposition, which later fires
        /// OnSetTipsPos. The other-seller panel is initialised last, after the tips are laid out.
        /// </summary>
        private void FramesAfterCallBack(object iTarget)
        {
            var keys = m_dicTipInitedMap.Keys;
            foreach (var key in keys)
            {
                key.SetVisible(true);
            }
            if (uiTableTips != null)
            {
                uiTableTips.repositionNow = true;
                // Preview models are refreshed only when the table exists.
                for (int i = 0; i < m_iUiLogic.m_ltTips.Count; i++)
                {
                    m_iUiLogic.m_ltTips[i].RefreshItemPreviewModelShow();
                }
            }
            // Unity's object truth test is false both when the panel was never set and when it has
            // been destroyed.
            if (m_aBlackMarketOtherSellPanel)
            {
                m_aBlackMarketOtherSellPanel.Init(m_iUiLogic.BlackMarketSellInfo, m_iUiLogic.BlackMarketLogic);
            }
        }

        /// <summary>
        /// The timer is stopped first so the delayed reveal cannot touch tips that are closed
        /// below. The tips are then closed, the shared list is cleared, the map is emptied, the
        /// reposition handler is detached, and any trade panels are released and removed.
        /// </summary>
        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_uiTipsTimer);
            ReleaseBlackMarkets();
            if (m_iUiLogic.m_ltTips != null)
            {
                for (int i = 0; i < m_iUiLogic.m_ltTips.Count; i++)
                {
                    UiItemTipsLogic logic = m_iUiLogic.m_ltTips[i];
                    if (logic != null)
                    {
                        logic.Close();
                    }
                }
                m_iUiLogic.m_ltTips.Clear();
            }

            if (m_dicTipInitedMap != null)
            {
                m_dicTipInitedMap.Clear();
            }

            if (uiTableTips != null)
            {
                uiTableTips.onReposition -= OnSetTipsPos;
            }

            if (m_aUnionStoreOperatePanel != null)
            {
                m_aUnionStoreOperatePanel.Release();
                UiLogic.RemovePanel(m_aUnionStoreOperatePanel.gameObject);
                m_aUnionStoreOperatePanel = null;
            }
            base.Release();
        }

        /// <summary>
        /// Runs after each table reposition and lets the compare logic place the tip windows.
        /// </summary>
        private void OnSetTipsPos()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.SetTipsPos();
            }
        }
        /// <summary>
        /// Does nothing when Init never bound the compare logic. The other-seller panel's UIPanel
        /// is unregistered before that panel is released, undoing the AddUIPanel call in
        /// AddOtherSellPanel.
        /// </summary>
        private void ReleaseBlackMarkets()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            if (m_aBlackMarketBuyPanel)
            {
                m_aBlackMarketBuyPanel.Release();
                m_iUiLogic.RemovePanel(m_aBlackMarketBuyPanel.gameObject);
                m_aBlackMarketBuyPanel = null;
            }

            if (m_aBlackMarketOtherSellPanel)
            {
                RemoveUIPanel(m_aBlackMarketOtherSellPanel.GetUiPanel());
                m_aBlackMarketOtherSellPanel.Release();
                m_iUiLogic.RemovePanel(m_aBlackMarketOtherSellPanel.gameObject);
                m_aBlackMarketOtherSellPanel = null;
            }
            if (m_aBlackMarketSellPanel)
            {
                m_aBlackMarketSellPanel.Release();
                m_iUiLogic.RemovePanel(m_aBlackMarketSellPanel.gameObject);
                m_aBlackMarketSellPanel = null;
            }

        }
    }
}
