/*
 * Drives the info window for one hole of a treasure chart: five-element slots, a curved list of
 * activated treasures, unlock and upgrade buttons, a red point and a selection effect. Init wires
 * button clicks and subscribes to the hole-unlock, hole-type-change and red-point events of
 * NationalTreasureLogic, then LoadData builds the sorted element config that LoadUI needs to
 * create the slots. Clicking a slot or a treasure highlights it at once and asks m_iLogic to
 * change the hole's type. The type-change result event then re-reads StarHole and re-syncs which
 * slot or treasure is highlighted. StarHole.treasure decides whether currType is a treasure ID or
 * an element type, and the handlers keep only one of the two highlighted.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    ///-----------------------------------------------------------
    [BomberUiPanelEditor]
    public class UiNationalTreasureHoleInfoDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_objClose;

        /// <summary>
        /// Parent transforms for the element slots; it must hold at least as many entries as the
        /// element config, because LoadFiveElement indexes it by config position.
        /// </summary>
        [SerializeField]
        [Tooltip("五行挂点")]
        private Transform[] m_arrFiveElementRoot;

        [SerializeField]
        [Header("解锁按钮")]
        private GameObject m_objUnlockBtn;

        [SerializeField]
        [Header("左侧宝藏列表")]
        private UiNationalTreasureHoleInfoTreasureListCurvePanel m_iCurveListPanel;

        [SerializeField]
        [Header("孔位升级按钮")]
        private GameObject m_objHoleUpgradeBtn;
        
        [SerializeField]
        [Tooltip("解锁成功特效")]
        public UiEffectLoadPanel m_iEffectUnlockSucc;

        [SerializeField]
        [Tooltip("红点")]
        private UiCommonRedPointPanel m_iRedPointPanel;

        [SerializeField]
        [Tooltip("选中的五行特效")]
        public UiEffectLoadPanel m_iEffectFiveElement;
        
        [SerializeField]
        [Tooltip("选中的宝藏ICON")]
        public UISprite m_sprTreasureIcon;
        
        /// <summary>
        /// 5个五行类型节点
        /// </summary>
        private List<UiNationalTreasureHoleInfoItemPanel> ltHoleInfoItemPanel;

        /// <summary>
        /// 最后一次点击的宝藏
        /// </summary>
        private UiNationalTreasureHoleInfoTreasureItemPanel m_lastSelect = null;
        
        /// <summary>
        /// 最后一次点击的五行类型
        /// </summary>
        private UiNationalTreasureHoleInfoItemPanel m_lastTypePanel = null;
        
        // UI数据
        private UiNationalTreasureHoleInfoLogic m_iLogic = null;

        /// <summary>
        /// Element config entries sorted by nID; index i pairs with m_arrFiveElementRoot[i] in
        /// LoadFiveElement, and each nValue becomes the slot's icon value.
        /// </summary>
        private List<IdAndIntValue> m_ltFiveElementConfig = null;

        ///-----------------------------------------------------------
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiNationalTreasureHoleInfoLogic;

                // Each subscription here has a matching unsubscribe in Release; without it the
                // logic's events would keep referencing this panel after release.
                m_iLogic.EventClickTreasureItem += OnClickTreasureItem;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUnlockResult += OnChartHoleUnlockResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult += OnChangedChartHoleTypeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedTreasureRedPoint += OnChangeTreasureRedPoint;

                if (m_iEffectUnlockSucc != null)
                {
                    // Only the unlock effect is given the logic; both effects start hidden and are
                    // shown later by OnChartHoleUnlockResult and ShowSelectEffect.
                    m_iEffectUnlockSucc.UiLogic = m_iLogic;
                    m_iEffectUnlockSucc.Init();
                    m_iEffectUnlockSucc.SetActive(false);
                }

                if (m_iEffectFiveElement != null)
                {
                    m_iEffectFiveElement.Init();
                    m_iEffectFiveElement.SetActive(false);
                }
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_objUnlockBtn, OnClickUnlock);
            ToolsForUI.AddClickEvent(m_objHoleUpgradeBtn, OnClickUpgrade);

            if (m_iCurveListPanel != null)
            {
                m_iCurveListPanel.UiLogic = UiLogic;
                m_iCurveListPanel.Init();
                // The setup and unsetup callbacks fill and release each treasure item as the curve
                // list creates or drops it.
                m_iCurveListPanel.RegisterEvent(OnSetupNationalTreasurePanel,OnUnsetupNationalTreasurePanel);
            }

            if (m_sprTreasureIcon != null)
            {
                // The icon stays empty until ShowSelectEffect assigns a treasure icon.
                m_sprTreasureIcon.spriteName = null;
            }
            
            // LoadData must run before LoadUI, since LoadFiveElement iterates
            // m_ltFiveElementConfig and needs the list to exist.
            LoadData();
            LoadUI();
        }

        ///-----------------------------------------------------------
        public override void Release()
        {
            if (m_iEffectUnlockSucc != null)
            {
                m_iEffectUnlockSucc.SetActive(false);
                m_iEffectUnlockSucc.Release();
            }
            
            if (m_iEffectFiveElement != null)
            {
                m_iEffectFiveElement.SetActive(false);
                m_iEffectFiveElement.Release();
            }
            
            // Rebinds each button with a null handler so its clicks no longer reach this panel.
            ToolsForUI.AddClickEvent(m_objClose, null);
            ToolsForUI.AddClickEvent(m_objUnlockBtn, null);
            ToolsForUI.AddClickEvent(m_objHoleUpgradeBtn, null);

            if (m_ltFiveElementConfig != null )
            {
                m_ltFiveElementConfig.Clear();
                m_ltFiveElementConfig = null;
            }

            // Unsubscribes in the reverse order of Init.
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedTreasureRedPoint -= OnChangeTreasureRedPoint;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult -= OnChangedChartHoleTypeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUnlockResult -= OnChartHoleUnlockResult;
                m_iLogic.EventClickTreasureItem -= OnClickTreasureItem;
            }
            
            if ( m_iCurveListPanel != null)
            {
                m_iCurveListPanel.Release();
            }
            base.Release();
        }
        
        private void LoadData()
        {
            if (m_ltFiveElementConfig == null)
            {
                m_ltFiveElementConfig = new List<IdAndIntValue>();
            }

            // Copies every config dictionary entry into the list; entries are appended to whatever
            // the list already holds.
            if (NationalTreasureConfigData.Get().dicFiveElementsPictureChart != null)
            {
                foreach (var kv in NationalTreasureConfigData.Get().dicFiveElementsPictureChart)
                {
                    IdAndIntValue para = new IdAndIntValue();
                    para.nID = kv.Key;
                    para.nValue = kv.Value;
                    m_ltFiveElementConfig.Add(para);
                }
            }
            
            // Dictionary order is not relied on, so sorting by nID fixes slot order; keys 3, 1, 2
            // give slot IDs 1, 2, 3 under roots 0, 1, 2.
            m_ltFiveElementConfig.Sort((a,b)=>
            {
                return a.nID.CompareTo(b.nID);
            });
        }
        
        private void LoadUI()
        {
            LoadBtnStatus();
            
            LoadFiveElement();

            // A locked hole gets no treasure list and no selection effect; only the buttons, slots
            // and red point are set.
            if (m_iLogic.StarHole.unlocked)
            {
                LoadTreasureList();
                ShowSelectEffect(m_iLogic.StarHole.treasure, m_iLogic.StarHole.currType);
            }
            
            ReSetRedPoint();
        }
        
        private void LoadBtnStatus()
        {
            // The unlock button shows only while locked; the upgrade button shows only once
            // unlocked and the peak-level check passes.
            ToolsForUI.FastSetActive(m_objUnlockBtn, !m_iLogic.StarHole.unlocked );
            ToolsForUI.FastSetActive(m_objHoleUpgradeBtn, m_iLogic.StarHole.unlocked && m_iLogic.MoudlePlay.NationalTreasureLogic.CheckEnoughRolePeakLevel());
        }

        private void LoadFiveElement()
        {
            if (m_arrFiveElementRoot == null)
            {
                return;
            }

            // Existing slot panels are cleared first, because LoadUI runs again after a successful
            // unlock.
            ToolsForUI.ClearPanelList(ref ltHoleInfoItemPanel, m_iLogic);

            if (ltHoleInfoItemPanel == null)
            {
                ltHoleInfoItemPanel = new List<UiNationalTreasureHoleInfoItemPanel>();
            }

            for (int i = 0; i < m_ltFiveElementConfig.Count; ++i)
            {
                // A null root or a failed prefab load skips that config entry, so
                // ltHoleInfoItemPanel can end up shorter than the config and its indices then no
                // longer match config positions.
                if (m_arrFiveElementRoot[i] == null)
                {
                    continue;
                }

                GameObject go = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureHoleInfoWindow_HoleModel.prefab", m_arrFiveElementRoot[i]);
                if (null == go)
                {
                    continue;
                }

                UiNationalTreasureHoleInfoItemPanel iPanel = go.GetComponent<UiNationalTreasureHoleInfoItemPanel>();
                if (iPanel != null)
                {
                    iPanel.Init();
                    iPanel.UiLogic = m_iLogic;
                    
                    // A slot starts selected only when the hole holds an element rather than a
                    // treasure and its ID equals currType; with treasure false and currType 2, the
                    // slot with nID 2 is selected and kept in m_lastTypePanel.
                    bool bSelect = m_ltFiveElementConfig[i].nID == m_iLogic.StarHole.currType && !m_iLogic.StarHole.treasure;
                    if (bSelect)
                    {
                        m_lastTypePanel = iPanel; 
                    }
                    
                    // The unlocked flag decides whether an unselected slot shows its icon.
                    iPanel.SetItem(m_ltFiveElementConfig[i],bSelect,m_iLogic.StarHole.unlocked);
                    // Clicks from every slot are routed to OnClickHoleTypeItem.
                    iPanel.SetEventOnClick(OnClickHoleTypeItem);
                    
                    ltHoleInfoItemPanel.Add(iPanel);
                }
            }
        }

        private void LoadTreasureList()
        {
            NationalTreasureChartHoleData starHole;
            // Without chart hole data for this treasure and hole index, no list is built.
            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartHoleData(out starHole, m_iLogic.TreasureID, m_iLogic.HoleIndex))
            {
                return;
            }
            
            // The list is built only when the hole data's nPlaceTreasure is 1 and an activated
            // list exists; Setup creates one item per activated treasure, each filled through
            // OnSetupNationalTreasurePanel.
            if (m_iCurveListPanel != null && m_iLogic.ActivateTreasureList != null && starHole.nPlaceTreasure == 1)
            {
                m_iCurveListPanel.Setup("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureHoleInfoWindow_TreasureModel.prefab",m_iLogic.ActivateTreasureList.Count);
                m_iCurveListPanel.ResetPosition();

                bool bAlreadyActivated = false;
                // When the hole holds a treasure, the item with that treasure ID is centred and
                // becomes the selected item, replacing any earlier selection.
                foreach (var item in m_iCurveListPanel.Panels)
                {
                    if (item.TreasureData.iId == m_iLogic.StarHole.currType  && m_iLogic.StarHole.treasure)
                    {
                        bAlreadyActivated = true;

                        m_iCurveListPanel.CenterOn(item.transform);
                        
                        if (m_lastSelect != null)
                        {
                            m_lastSelect.SetSelectState(false);
                        }
                        m_lastSelect = item;
                        m_lastSelect.SetSelectState(true);
                    }
                }

                // If no placed treasure was found, the view centres on the last item; with 4
                // activated treasures that is Panels[3].
                if (!bAlreadyActivated && m_iLogic.ActivateTreasureList.Count > 0)
                {
                    m_iCurveListPanel.CenterOn(m_iCurveListPanel.Panels[m_iLogic.ActivateTreasureList.Count - 1].transform);
                }
            }
        }
        
        private void OnSetupNationalTreasurePanel(UiNationalTreasureHoleInfoTreasureItemPanel iItemPanel, int nIndex)
        {
            // Relies on nIndex staying below the count given to Setup, which is
            // ActivateTreasureList.Count.
            NationalTreasureData data = m_iLogic.ActivateTreasureList[nIndex];
            iItemPanel.Setup(data,nIndex);
        }

        private void OnUnsetupNationalTreasurePanel(UiNationalTreasureHoleInfoTreasureItemPanel iItemPanel, int nIndex)
        {
            iItemPanel.Release();
        }

        ///-----------------------------------------------------------
        private void OnClickClose(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }

        ///-----------------------------------------------------------
        private void OnClickUnlock(GameObject go)
        {
            if (m_iLogic != null)
            {
                 m_iLogic.DoUnlockHole();
            }
        }
        
        private void OnClickUpgrade(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.DoOpenHoleUpgradeUI();
            }
        }

        /// <summary>
        /// Raised through the logic's EventClickTreasureItem; nIndex indexes the curve list's
        /// Panels.
        /// </summary>
        private void OnClickTreasureItem(int nIndex)
        {
            if (m_iCurveListPanel != null && m_iLogic != null)
            {

                UiNationalTreasureHoleInfoTreasureItemPanel item = m_iCurveListPanel.Panels[nIndex];
                if (item == null)
                {
                    return;
                }
                if (m_lastSelect != null)
                {
                    m_lastSelect.SetSelectState(false);
                }
                m_lastSelect = item;
                m_lastSelect.SetSelectState(true);
                
                m_iCurveListPanel.CenterOn(m_lastSelect.transform);

                if (m_iLogic != null && m_lastSelect != null && m_lastSelect.TreasureData != null)
                {
                    // Requests the change with true, marking the value as a treasure ID, and shows
                    // the treasure icon at once instead of waiting for the result event.
                    m_iLogic.DoChangedChartHoleType(true, m_lastSelect.TreasureData.iId);
                    ShowSelectEffect(true, m_lastSelect.TreasureData.iId);
                }

                // Removes every slot highlight; m_lastTypePanel keeps its reference.
                foreach (var tmpItem in ltHoleInfoItemPanel)
                {
                    if (tmpItem != null)
                    {
                        tmpItem.SetSelectState(false);
                    }
                }
            }
        }

        /// <summary>
        /// The slot panel filters its own clicks, so only an unselected slot on an unlocked hole
        /// reaches here.
        /// </summary>
        private void OnClickHoleTypeItem(UiNationalTreasureHoleInfoItemPanel iItemPanel)
        {
            // Only the clicked slot is highlighted, and its type is requested with false, marking
            // the value as an element type; m_lastTypePanel is updated later by the result
            // handler.
            foreach (var item in ltHoleInfoItemPanel)
            {
                if (item == iItemPanel)
                {
                    item.SetSelectState(true);
                    m_iLogic.DoChangedChartHoleType(false, item.Para.nID);
                    ShowSelectEffect(false, item.Para.nID);
                }
                else
                {
                    item.SetSelectState(false);
                }
            }

            // Drops the treasure highlight but keeps the reference so later handlers can deselect
            // it again.
            if (m_lastSelect != null)
            {
                m_lastSelect.SetSelectState(false);
            }
        }


        ///-----------------------------------------------------------
        private void OnChangeTreasureRedPoint()
        {
            ReSetRedPoint();
        }

        private void ReSetRedPoint()
        {
            if (m_iLogic == null)
            {
                return;
            }

            // The red point follows this hole's unlock status in the treasure's red-point record
            // and is switched off when the treasure has no record.
            NationalTreasureRedPoint redPoint = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(m_iLogic.TreasureID);
            if (redPoint != null)
            {
                if (m_iRedPointPanel != null)
                {
                    m_iRedPointPanel.RedPointStateChange(redPoint.CheckHoleUnlockStatus(m_iLogic.HoleIndex));
                }
            }
            else
            {
                if (m_iRedPointPanel != null)
                {
                    m_iRedPointPanel.RedPointStateChange(false);
                }
            }    
        }
        /// <summary>
        /// bTreasure picks the meaning of nTypeOrID: a treasure ID shows that treasure's nIconMin
        /// icon and hides the element effect, while an element type shows its configured effect and
        /// clears the icon, so only one is visible.
        /// </summary>
        private void ShowSelectEffect(bool bTreasure,int nTypeOrID)
        {
            if (m_iLogic == null)
            {
                return;
            }
            if (bTreasure)
            {
                NationalTreasureData data = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(nTypeOrID);
                if (data != null)
                {
                    SetIcon(m_sprTreasureIcon,data.nIconMin);
                }
                else
                {
                    m_sprTreasureIcon.spriteName = null;
                }

                if (m_iEffectFiveElement != null)
                {
                    m_iEffectFiveElement.SetActive(false);
                }
            }
            else
            {
                Dictionary<int, int> dic = NationalTreasureConfigData.Get().dicFiveElementsEffects;
                // An element type with no entry in dicFiveElementsEffects hides the effect.
                if (dic != null && dic.ContainsKey(nTypeOrID))
                {
                    int nEffectID = NationalTreasureConfigData.Get().dicFiveElementsEffects[nTypeOrID];
                     
                    if (m_iEffectFiveElement != null)
                    {
                        m_iEffectFiveElement.SetEffectIdAndParent(nEffectID);
                        m_iEffectFiveElement.SetActive(true);
                    }
                }
                else
                {
                    if (m_iEffectFiveElement != null)
                    {
                        m_iEffectFiveElement.SetActive(false);
                    }
                }
                m_sprTreasureIcon.spriteName = null;
            }
        }

        private void OnChartHoleUnlockResult(bool bResult,int nTreasureDataID,int nHoloIndex)
        {
            // Handles only a successful result for this window's treasure ID; the hole index is
            // not compared.
            if (m_iLogic != null && bResult && nTreasureDataID == m_iLogic.TreasureID )
            {
                // StarHole is reloaded before LoadUI so the buttons, slots and treasure list
                // reflect the unlocked state.
                m_iLogic.LoadStarHole(nTreasureDataID, nHoloIndex);
                LoadUI();

                if (m_iEffectUnlockSucc != null)
                {
                    m_iEffectUnlockSucc.SetActive(true);
                }

                ShowSelectEffect(m_iLogic.StarHole.treasure, m_iLogic.StarHole.currType);
            }
        }

        private void OnChangedChartHoleTypeResult(bool bResult,int nTreasureDataID,int nHoloIndex)
        {
            // On success, the hole is reloaded from the result's treasure ID and hole index, and
            // the highlights are synced to the stored type.
            if (m_iLogic != null && bResult)
            {
                m_iLogic.LoadStarHole(nTreasureDataID, nHoloIndex);
                if (m_iLogic.StarHole.unlocked)
                {
                    // true宝藏 false 五行属性
                    if (m_iLogic.StarHole.treasure)
                    {
                        // Treasure branch: the item whose treasure ID equals currType becomes
                        // selected and the slot highlight is removed.
                        if (m_lastSelect != null)
                        {
                            m_lastSelect.SetSelectState(false);
                        }
                        //先找到左侧已经点选中的type
                        if (m_iCurveListPanel.Panels != null)
                        {
                            foreach (var item in m_iCurveListPanel.Panels)
                            {
                                if (item.TreasureData.iId==m_iLogic.StarHole.currType)
                                {
                                    m_lastSelect = item;
                                    m_lastSelect.SetSelectState(true);
                                    //清除五行选中状态
                                    if (m_lastTypePanel!=null)
                                    {
                                         m_lastTypePanel.SetSelectState(false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (m_lastTypePanel != null)
                        {
                            m_lastTypePanel.SetSelectState(false);
                        }
                        
                        // Maps an element type to a slot as currType minus 1, which matches only
                        // when the config IDs run 1, 2, 3 with no skipped slot; type 3 picks
                        // ltHoleInfoItemPanel[2], and an out-of-range type leaves no slot
                        // selected.
                        int nIndex = m_iLogic.StarHole.currType - 1;
                        if (nIndex >= 0 && nIndex < ltHoleInfoItemPanel.Count)
                        {
                            m_lastTypePanel = ltHoleInfoItemPanel[nIndex];
                        
                            if (m_lastTypePanel != null)
                            {
                                m_lastTypePanel.SetSelectState(true);

                                if (m_lastSelect != null)
                                {
                                    //清除宝藏选中状态
                                    m_lastSelect.SetSelectState(false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
