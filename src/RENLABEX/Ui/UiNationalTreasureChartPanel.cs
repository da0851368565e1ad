/*
 * Runs the star chart view of one selected treasure. It places hole panels on fixed anchor
 * transforms and draws coloured route lines. It also fills an upgrade tab and a stunt tab, which
 * it swaps by moving their roots off-screen, and builds a left-hand list that previews the routes.
 * Init subscribes five result handlers to the treasure logic, and Release removes them. The stage
 * hooks run in order: Before rebuilds every section through LoadChartUI, Enter plays the tweens
 * forward, After waits for the first tween before showing the chart root, and Leave reverses the
 * tweens and clears the view. m_nArrowAttachmentToken links Leave and Release to that delayed
 * wait, so a wait that is no longer current cannot show the root. When a result event arrives, its
 * handler reloads only the sections that event affects and plays the matching effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteCommon.Coroutine;
using LiteExtra;

using RENLABEX.Game;
using RENLABEX.Data;



namespace RENLABEX.Ui
{
    public partial class UiNationalTreasureChartPanel : UiNationalTreasurePanelBase
    {
        #region 宝藏星盘
        /// <summary>
        /// Hidden by Init and by stage leave. DoArrowAttachmentActive activates it only after the
        /// first chart tween has had time to finish.
        /// </summary>
        [Tooltip("星盘Root"), Header("宝藏星盘"), SerializeField]
        GameObject m_objChartRoot = null;
        /// <summary>
        /// The whole group is played forward on enter, reversed on leave and reset on release. Only
        /// element 0 sets the delay before the chart root appears.
        /// </summary>
        [Tooltip("星盘Tween组"), SerializeField]
        public UITweener[] m_arrTweenerChart = null;
        /// <summary>
        /// Indexed by StarHole.index from the server data. A hole whose index is not below this
        /// array's length gets no panel.
        /// </summary>
        [Tooltip("星盘孔位"), SerializeField]
        private Transform[] m_arrChartHoleTran;
        /// <summary>
        /// Indexed by the line indices stored in the configured chart lines. SetLineInfo skips an
        /// index at or past this array's length.
        /// </summary>
        [Tooltip("星盘线Item"), SerializeField]
        private UiNationalTreasureChartLinePanel[] m_arrChartLineItem;
        [Tooltip("星盘Tips"), SerializeField]
        private GameObject m_objChartTips = null;
        [Tooltip("星盘规则Tips"), SerializeField]
        private GameObject m_objChartRuteTips = null;
        [Tooltip("返回按钮"), SerializeField]
        private GameObject m_objBtnBack = null;
        #region 升级
        /// <summary>
        /// Its click handler only acts when the toggle turns on, and then it brings the upgrade
        /// root into view.
        /// </summary>
        [Tooltip("升级toggle"), SerializeField]
        private UIToggle m_iUpgradeToggle = null;
        [Tooltip("特技toggle"), SerializeField]
        private UIToggle m_iStuntToggle = null;
        [Tooltip("星盘升级Root"), SerializeField]
        private GameObject m_objUpgradeRoot;
        [Tooltip("当前等级属性增加"), SerializeField]
        private UILabel m_lblCurrLevelDesc1;
        [Tooltip("当前等级槽位等级上限"), SerializeField]
        private UILabel m_lblCurrLevelDesc2;
        [Tooltip("下一等级属性增加"), SerializeField]
        private UILabel m_lblNextLevelDesc1;
        [Tooltip("下一等级槽位等级上限"), SerializeField]
        private UILabel m_lblNextLevelDesc2;
        [Tooltip("星盘升级道具消耗Tabel"), SerializeField]
        private UITable m_iTableConsume = null;
        /// <summary>
        /// Shown while a next level exists and hidden at full level. m_objShowFullLevel always
        /// takes the opposite state.
        /// </summary>
        [Tooltip("满级隐藏节点"), SerializeField]
        private GameObject m_objHideFullLevel = null;
        [Tooltip("满级显示节点"), SerializeField]
        private GameObject m_objShowFullLevel = null;
        [Tooltip("星盘升级按钮"), SerializeField]
        private GameObject m_objUpgradeBtn = null;
        [Tooltip("星盘升级红点"), SerializeField]
        private UiCommonRedPointPanel m_iRPUpgradePanel = null;
        /// <summary>
        /// Shown with limit text when the holes do not yet satisfy the current level's
        /// nLevelUpLimit. It is hidden when upgrading is possible or the chart is at full level.
        /// </summary>
        [Tooltip("星盘孔位未达到升级条件"), SerializeField]
        private UILabel m_lblChartLevelLimit;
        /// <summary>
        /// One small item panel per upgrade cost entry. LoadUpgradeConsume rebuilds it from scratch
        /// on each call.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltUpgradeConsumeItemPanel;
        [Tooltip("升级成功特效"), SerializeField]
        public UiEffectLoadPanel m_iEffectSucc = null;
        [Tooltip("現在等級"), SerializeField]
        private UILabel m_lblCurrentLevel;
        [Tooltip("下一等級"), SerializeField]
        private UILabel m_lblNextLevel;
        #endregion

        #region 特技
        [Tooltip("星盘特技Root"), SerializeField]
        private GameObject m_objShuntRoot;
        [Tooltip("星盘特技ScrollView"), SerializeField]
        private UIScrollView m_iScrollViewShunt = null;
        [Tooltip("星盘特技Table"), SerializeField]
        private UITable m_iTableShunt = null;
        [Tooltip("随机特技消耗Table"), SerializeField]
        private UITable m_iTableShuntConsume = null;
        [Tooltip("特技重置按钮"), SerializeField]
        private GameObject m_objStuntResetBtn = null;
        [Tooltip("特技查看按钮"), SerializeField]
        private GameObject m_objStuntCheckBtn = null;
        /// <summary>
        /// One panel per server hole that has a matching anchor. The result handlers look these
        /// panels up by HoleIndex, and by TreasureID for hole upgrades.
        /// </summary>
        private List<UiNationalTreasureChartHolePanel> m_ltChartHolePanel = null;
        private List<UiNationalTreasureChartStuntItemPanel> m_ltChartStuntPanel = null;
        private List<UiCommonSmallItemPanel> m_ltRandomStuntConsumeItemPanel;
        /// <summary>
        /// Filled by the logic's GetStuntList through a ref parameter. Each entry's nID and nValue
        /// go to one stunt item panel.
        /// </summary>
        private List<IdAndIntValue> m_ltStunt;

        [Tooltip("特技重置特效"), SerializeField]
        public UiEffectLoadPanel m_iEffectResetStunt = null;
        /// <summary>
        /// PlayStuntEffect picks one of these by route index modulo the array length, so several
        /// routes can share an effect.
        /// </summary>
        [Tooltip("特技發射特效"), SerializeField]
        public UiEffectLoadPanel[] m_arrEffectLaunch;
        [Tooltip("特技發射結束特效"), SerializeField]
        public UiEffectLoadPanel m_iEffectEndLaunch;
        [Tooltip("特技發射特效結束位置"), SerializeField]
        private Transform m_iTransStuntEnd;



        [Tooltip("左侧特技预览Table"), SerializeField]
        private UITable m_TableStuntPreview = null;
        /// <summary>
        /// One entry per element of the treasure's arrChartRoute. Each entry's toggle sits on its
        /// first child transform.
        /// </summary>
        private List<UiNationalTreasureChartStuntPreviewItemPanel> m_ltChartStuntPreviewPanel;
        #endregion
        #endregion
        UiNationalTreasureDetailsLogic m_iLogic = null;
        /// <summary>
        /// Tabs are hidden by moving them far along x, not by deactivating them, so both roots stay
        /// active. Switching tabs only swaps the two local positions.
        /// </summary>
        private Vector3 vHidePos = new Vector3(10000f, 0f, 0f);
        private Vector3 vShowPos = Vector3.zero;

        /// <summary>
        /// Binds this panel to its logic, then sets everything to its idle state: lines hidden,
        /// preview toggles off, chart root hidden, and button and toggle clicks wired.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (null != UiLogic)
            {
                m_iLogic = UiLogic as UiNationalTreasureDetailsLogic;

                // Each handler is removed before it is added. Removing a handler that is absent
                // does nothing in C#, so a repeated Init still leaves exactly one subscription per
                // handler.
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartLevelUpResult -= OnChartUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUnlockResult -= OnChartHoleUnlockResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult -= OnChangedChartHoleTypeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleStuntRandomResult -= OnChartHoleStuntRandomResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult -= OnChartHoleUpgradeResult;

                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartLevelUpResult += OnChartUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUnlockResult += OnChartHoleUnlockResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult += OnChangedChartHoleTypeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleStuntRandomResult += OnChartHoleStuntRandomResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult += OnChartHoleUpgradeResult;

                // Runs only when a logic exists, because every effect is given m_iLogic as its
                // UiLogic before Init.
                EffectInit();
            }
            ReleaseLine();
            ReleaseChartStuntPreviewToggleState();
            ToolsForUI.FastSetActive(m_objChartRoot, false);
            ToolsForUI.AddClickEvent(m_objChartRuteTips, OnClickRuteTips);
            ToolsForUI.AddClickEvent(m_objBtnBack, OnClickBack);
            ToolsForUI.AddClickEvent(m_objUpgradeBtn, OnClickUpgrade);
            ToolsForUI.AddClickEvent(m_iUpgradeToggle,OnClickToggleUpgrade);
            ToolsForUI.AddClickEvent(m_iStuntToggle, OnClickToggleStunt);
            ToolsForUI.AddClickEvent(m_objStuntResetBtn, OnClickResetStunt);
            ToolsForUI.AddClickEvent(m_objStuntCheckBtn, OnClickCheckStunt);
        }
        public override void Release()
        {
            // Bumping the token makes any pending DoArrowAttachmentActive wait exit instead of
            // showing the chart root after release.
            m_nArrowAttachmentToken++;
            DoReset(m_arrTweenerChart);
            EffectRelease();
            if (null != m_ltStunt)
            {
                m_ltStunt.Clear();
                m_ltStunt = null;
            }
            if (null != m_iLogic)
            {
                // ClearPanelList takes the logic as an argument, so the panel lists are cleared
                // only while m_iLogic is still set, before it is nulled below.
                ToolsForUI.ClearPanelList(ref m_ltUpgradeConsumeItemPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltChartHolePanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltChartStuntPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltRandomStuntConsumeItemPanel, m_iLogic);
                ToolsForUI.ClearPanelList(ref m_ltChartStuntPreviewPanel, m_iLogic);
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUpgradeResult -= OnChartHoleUpgradeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleStuntRandomResult -= OnChartHoleStuntRandomResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChangedChartHoleTypeResult -= OnChangedChartHoleTypeResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartHoleUnlockResult -= OnChartHoleUnlockResult;
                m_iLogic.MoudlePlay.NationalTreasureLogic.EventChartLevelUpResult -= OnChartUpgradeResult;
                m_iLogic = null;
            }
            // Clears the pair that ChangeLineState compares against, along with the highlighted
            // route group.
            m_nTreasureId = 0;
            m_nGroupid = 0;
            ReleaseChartStuntPreviewToggleState();
            base.Release();
        }

        public override void OnChangedUiStageBefore(E_NationalTreasureUIStage eUiStage)
        {
            base.OnChangedUiStageBefore(eUiStage);
            // Content is rebuilt here, before Enter plays the tweens, so the tweens animate the
            // new data.
            LoadChartUI();
        }
        public override void OnChangedUiStageLeave(E_NationalTreasureUIStage eUiStage)
        {
            // Reverses the tweens and tears down the hole panels and lines. Hiding the root and
            // bumping the token stop a still-pending After wait from showing it again.
            DoPlayReverse(m_arrTweenerChart);
            ToolsForUI.ClearPanelList(ref m_ltChartHolePanel, m_iLogic);
            ReleaseLine();
            ReleaseChartStuntPreviewToggleState();
            ToolsForUI.FastSetActive(m_objChartRoot, false);
            m_nArrowAttachmentToken++;
        }
        public override void OnChangedUiStageEnter(E_NationalTreasureUIStage eUiStage)
        {
            DoPlayForward(m_arrTweenerChart);
        }
        public override void OnChangedUiStageAfter(E_NationalTreasureUIStage eUiStage)
        {
            // Started through CoroutineManager.Instance. The token check inside the coroutine is
            // what lets Leave or Release cancel it.
            CoroutineManager.Instance.StartCoroutine(DoArrowAttachmentActive(eUiStage));
        }

        /// <summary>
        /// Refreshes the upgrade red point and then each hole panel's own red point. Null entries
        /// in the list are skipped.
        /// </summary>
        public void OnChangeTreasureRedPoint()
        {
            ReSetRedPoint();
            if (null != m_ltChartHolePanel)
            {
                foreach (var item in m_ltChartHolePanel)
                {
                    if (null != item)
                    {
                        item.ReSetRedPoint();
                    }
                }
            }
        }

        /// <summary>
        /// Incremented on stage leave and on release. Each DoArrowAttachmentActive copies it at
        /// start and gives up if it has changed by the time its wait ends.
        /// </summary>
        private int m_nArrowAttachmentToken = 0;

        /// <summary>
        /// Waits the first tweener's delay plus duration; for example, delay 0.2 and duration 0.5
        /// give a 0.7 s wait. It shows the chart root only if the token is still the value copied
        /// at the start. With no tweeners it returns at once and leaves the root hidden.
        /// </summary>
        IEnumerator DoArrowAttachmentActive(E_NationalTreasureUIStage eUiStage)
        {
            int nToken = m_nArrowAttachmentToken;
            if (null == m_arrTweenerChart || m_arrTweenerChart.Length == 0) yield break;
            float nWait = m_arrTweenerChart[0].delay + m_arrTweenerChart[0].duration;

            yield return new WaitForSeconds(nWait);
            if (nToken != m_nArrowAttachmentToken) yield break;

            ToolsForUI.FastSetActive(m_objChartRoot, true);
        }

        public void OnCheckedNationalTreasureItem( int nIdx)
        {

        }

        /// <summary>
        /// Hides every line item and releases it. SetLineInfo later shows only the lines that the
        /// configured routes reference.
        /// </summary>
        void ReleaseLine()
        {
            if (null != m_arrChartLineItem)
            {
                for (int i = 0; i < m_arrChartLineItem.Length; i++)
                {
                    CommonDesigner.SetObjectVisable(m_arrChartLineItem[i].gameObject, false);
                    m_arrChartLineItem[i].Release();
                }
            }
        }
        /// <summary>
        /// The order matters. Clearing the preview toggles resets m_nGroupid to 0 before
        /// SetLineInfo draws the highlight, and LoadChartStuntPreview runs last among the loaders
        /// because it may select the first route. That preview callback is wired to
        /// ChangeLineState, which can redraw the lines with a new group.
        /// </summary>
        void LoadChartUI()
        {
            ReleaseLine();
            ReleaseChartStuntPreviewToggleState();
            SetLineInfo();
            LoadChartHole();
            LoadToggleStatus();
            LoadChartUpgrade();
            LoadChartStunt();
            LoadChartStuntPreview();
            ReSetRedPoint();
        }
        void SetLineInfo()
        {
            if (null == m_arrChartLineItem || m_arrChartLineItem.Length == 0) return;
            if (null == m_iLogic) return;
            NationalTreasureData iData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(m_iLogic.CurrSelectItemIdx);
            if (null == iData || null == iData.ltChartLine || iData.ltChartLine.Count == 0) return;
            for (int i = 0; i < iData.ltChartLine.Count; i++)
            {
                if (null == iData.ltChartLine[i])
                {
                    continue;
                }
                for (int j = 0; j < iData.ltChartLine[i].ltLineIdx.Count; j++)
                {
                    int nLineIdx = iData.ltChartLine[i].ltLineIdx[j];
                    // A line index beyond the scene's line array is ignored rather than indexed.
                    if (nLineIdx >= m_arrChartLineItem.Length) continue;
                    CommonDesigner.SetObjectVisable(m_arrChartLineItem[nLineIdx], true);
                    m_arrChartLineItem[nLineIdx].SetItem(iData.ltChartLine[i].strColor, i==m_nGroupid,0,false);
                }
            }
        }
        /// <summary>
        /// Builds one hole panel per server hole. When the server data has no holes it returns
        /// before clearing, so any panels already shown are kept.
        /// </summary>
        void LoadChartHole()
        {
            if (null == m_iLogic) return;
            message.Treasure iTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(m_iLogic.CurrSelectItemIdx);
            if (null == iTreasureData || null == iTreasureData.chartInfo || null == iTreasureData.chartInfo.holes || iTreasureData.chartInfo.holes.Count == 0)
            {
                return;
            }
            // Old panels are destroyed first, so reloading never stacks duplicate holes on an
            // anchor.
            ToolsForUI.ClearPanelList(ref m_ltChartHolePanel, m_iLogic);
            if (null == m_ltChartHolePanel)
            {
                m_ltChartHolePanel = new List<UiNationalTreasureChartHolePanel>();
            }
            
            for (int i = 0; i < iTreasureData.chartInfo.holes.Count;i++)
            {
                message.StarHole iHole = iTreasureData.chartInfo.holes[i];
                if (null == iHole)
                {
                    continue;
                }
                // Holes whose index has no anchor transform in the scene are left without a panel.
                if (iHole.index >= m_arrChartHoleTran.Length)
                {
                    continue;
                }
                // The hole prefab is spawned as a child of the anchor chosen by the hole's index,
                // so its placement comes from the scene layout.
                var goTemp = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartHoleModel.prefab", m_arrChartHoleTran[iHole.index]);
                if (null == goTemp)
                {
                    continue;
                }
                UiNationalTreasureChartHolePanel iPanel = goTemp.GetComponent<UiNationalTreasureChartHolePanel>();
                if (null != iPanel)
                {
                    // Init runs before SetItem. The treasure id and hole index given here are the
                    // keys that the unlock, type-change and upgrade handlers match on.
                    iPanel.Init();
                    iPanel.SetItem(iTreasureData.id, iHole.index);
                    m_ltChartHolePanel.Add(iPanel);
                }
            }
        }

        /// <summary>
        /// Resets the tabs to their default: stunt toggle on, stunt root in view, upgrade root
        /// moved to vHidePos. When CheckEnoughRolePeakLevel fails, both toggles are hidden and the
        /// stunt tab stays the only one reachable.
        /// </summary>
        void LoadToggleStatus()
        {
            if (null != m_iUpgradeToggle)
            {
                m_iUpgradeToggle.Set(false);
            }
            if (null != m_iStuntToggle)
            {
                m_iStuntToggle.Set(true);
            }
            if(null!= m_objUpgradeRoot)
            {
                m_objUpgradeRoot.transform.localPosition = vHidePos;
                ToolsForUI.FastSetActive(m_objUpgradeRoot, true);
            }
            if (null != m_objShuntRoot)
            {
                m_objShuntRoot.transform.localPosition = vShowPos;
                ToolsForUI.FastSetActive(m_objShuntRoot, true);
            }
            if (!m_iLogic.MoudlePlay.NationalTreasureLogic.CheckEnoughRolePeakLevel())
            {
                ToolsForUI.FastSetActive(m_iUpgradeToggle, false);
                ToolsForUI.FastSetActive(m_iStuntToggle, false);
            }
            else
            {
                ToolsForUI.FastSetActive(m_iUpgradeToggle, true);
                ToolsForUI.FastSetActive(m_iStuntToggle, true);
            }
        }
        #region 升级
        /// <summary>
        /// Fills the upgrade tab from the server's chart level. The current level's config gives
        /// the current text, the limit check and the cost. If no config row exists for level + 1,
        /// the chart is treated as full level.
        /// </summary>
        void LoadChartUpgrade()
        {
            if (null == m_iLogic) return;
            int nTreasureId = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            message.Treasure iTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(nTreasureId);
            if(null== iTreasureData)
            {
                return;
            }
            int nCurrLevel = iTreasureData.chartInfo.level;
            NationalTreasureChartLevelUpData iLevelData;
            if(m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out iLevelData, nTreasureId, nCurrLevel))
            {
                if (null != m_lblCurrLevelDesc1)
                {
                    // The stored factor becomes a bonus percent. For example, 1.25 gives 125 after
                    // scaling, rounds to 125 and shows 25; 1.0 shows 0.
                    float nPer = iLevelData.fAttributesErcentage * 100;
                    int nValuePer = (int)(Mathf.Round(nPer) - 100);   
                    m_lblCurrLevelDesc1.text = CTools.GetTextByStrID(90162125, nValuePer);
                }
                if (null != m_lblCurrLevelDesc2)
                {
                    m_lblCurrLevelDesc2.text = CTools.GetTextByStrID(90162126, iLevelData.nLevelUpLimit);
                }
                if (null != m_lblCurrentLevel)
                {
                    m_lblCurrentLevel.text = CTools.GetTextByStrID(90162150, nCurrLevel);
                }
            }
            // The next level's row decides between the two layouts: if it is found the upgrade
            // widgets show, and if it is missing the full-level node shows instead.
            int nNextLevel = nCurrLevel + 1;
            NationalTreasureChartLevelUpData iNextData;
            if (m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out iNextData, nTreasureId, nNextLevel))
            {
                if(null != m_lblNextLevelDesc1)
                {
                    float nPer = iNextData.fAttributesErcentage * 100;
                    int nValuePer =(int) (Mathf.Round(nPer) - 100);
                    m_lblNextLevelDesc1.text = CTools.GetTextByStrID(90162125, nValuePer);
                }
                if (null != m_lblNextLevelDesc2)
                {
                    m_lblNextLevelDesc2.text = CTools.GetTextByStrID(90162126, iNextData.nLevelUpLimit);
                }
                if (null != m_lblNextLevel)
                {
                    m_lblNextLevel.text = CTools.GetTextByStrID(90162151, nNextLevel);
                }
                ToolsForUI.FastSetActive(m_objHideFullLevel, true);
                ToolsForUI.FastSetActive(m_objShowFullLevel, false);
                // Upgrading requires the current level's row. The button shows only when
                // CheckAllHoleLevel accepts the holes against that row's nLevelUpLimit.
                bool bCanUpgrade = null != iLevelData && m_iLogic.MoudlePlay.NationalTreasureLogic.CheckAllHoleLevel(nTreasureId, iLevelData.nLevelUpLimit);
                ToolsForUI.FastSetActive(m_objUpgradeBtn, bCanUpgrade);
                if (bCanUpgrade)
                {
                    ToolsForUI.FastSetActive(m_lblChartLevelLimit, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_lblChartLevelLimit, true);
                    if (null != m_lblChartLevelLimit && null != iLevelData)
                    {
                        m_lblChartLevelLimit.text = CTools.GetTextByStrID(90162128,iLevelData.nLevelUpLimit);
                    }
                }
                if (null != iLevelData)
                {
                    // The cost comes from the current level's row, not the next level's.
                    LoadUpgradeConsume(iLevelData.ltLevelUpConsume);
                }
            }
            else
            {
                ToolsForUI.FastSetActive(m_objHideFullLevel, false);
                ToolsForUI.FastSetActive(m_objShowFullLevel, true);
                ToolsForUI.FastSetActive(m_objUpgradeBtn, false);
                ToolsForUI.FastSetActive(m_lblChartLevelLimit, false);
            }
        }
        /// <summary>
        /// Always clears the previous cost panels first, so a null or empty cost list leaves the
        /// table empty.
        /// </summary>
        void LoadUpgradeConsume(List<IdAndIntValue> ltUpgradeConsume)
        {
            ToolsForUI.ClearPanelList(ref m_ltUpgradeConsumeItemPanel, m_iLogic);
            if (null == ltUpgradeConsume || ltUpgradeConsume.Count == 0) return;
            if (null != m_iTableConsume)
            {
                ToolsForUI.AddPanelList(ref m_ltUpgradeConsumeItemPanel, m_iLogic, ltUpgradeConsume.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_iTableConsume.transform,
                    (item, idx) =>
                    {
                        var iPrizeData = ltUpgradeConsume[idx];
                        if (null == iPrizeData) return;

                        item.UiLogic = m_iLogic;

                        ItemBaseData iItemBase;
                        // If the item id is missing from ItemBaseData.Dict, TryGetValue leaves
                        // iItemBase null and the panel is still given that null.
                        ItemBaseData.Dict.TryGetValue(iPrizeData.nID, out iItemBase);

                        item.SetItemData(iItemBase, iPrizeData.nValue,true);

                    }
                    );
                // Repositioning after spawning lays out the new children in the table.
                m_iTableConsume.Reposition();
            }
        }
        #endregion
        #region 特技
        void LoadChartStunt()
        {
            LoadTableStunt();
            LoadTableStuntConsume();

        }
        /// <summary>
        /// Rebuilds the stunt table from the list the logic writes into m_ltStunt. The scroll view
        /// is reset even when no stunt panels are created.
        /// </summary>
        void LoadTableStunt()
        {
            if (null == m_iLogic) return;
            ToolsForUI.ClearPanelList(ref m_ltChartStuntPanel, m_iLogic);
            m_iLogic.GetStuntList(ref m_ltStunt);

            if (null != m_iTableShunt && null != m_ltStunt && m_ltStunt.Count > 0)
            {
                ToolsForUI.AddPanelList(ref m_ltChartStuntPanel, m_iLogic, m_ltStunt.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel.prefab", m_iTableShunt.transform,
                   (item, idx) =>
                   {
                       item.Init();
                       item.UiLogic = m_iLogic;
                       item.SetItem(m_ltStunt[idx].nID, m_ltStunt[idx].nValue);

                   }
                   );
                m_iTableShunt.Reposition();
            }
            if (null != m_iScrollViewShunt)
            {
                m_iScrollViewShunt.ResetPosition();
            }
        }
        /// <summary>
        /// Shows the random-stunt cost from the treasure config's ltRandomSkillCondition. The old
        /// panels are cleared first, so missing config leaves the cost table empty.
        /// </summary>
        void LoadTableStuntConsume()
        {
            if (null == m_iLogic)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_ltRandomStuntConsumeItemPanel, m_iLogic);
            if (null != m_iTableShuntConsume)
            {
                NationalTreasureData iData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(m_iLogic.CurrSelectItemIdx);
                if (null == iData || null == iData.ltRandomSkillCondition || iData.ltRandomSkillCondition.Count == 0) return;
                int nLenth = iData.ltRandomSkillCondition.Count;
                ToolsForUI.AddPanelList(ref m_ltRandomStuntConsumeItemPanel, m_iLogic, nLenth, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_iTableShuntConsume.transform,
                    (item, idx) =>
                    {
                        var iPrizeData = iData.ltRandomSkillCondition[idx];
                        if (null == iPrizeData) return;

                        item.UiLogic = m_iLogic;

                        ItemBaseData iItemBase;
                        ItemBaseData.Dict.TryGetValue(iPrizeData.nID, out iItemBase);

                        item.SetItemData(iItemBase, iPrizeData.nValue,true);

                    }
                    );
                m_iTableShuntConsume.Reposition();
            }
        }
        #endregion
        /// <summary>
        /// Builds one preview entry per route in arrChartRoute and wires its click to
        /// ChangeLineState. It then makes sure one route is selected: if no entry's toggle is on,
        /// the first entry's toggle is turned on and its click handler is called with null.
        /// </summary>
        void LoadChartStuntPreview()
        {
            if (null == m_iLogic)
            {
                return;
            }
            bool bClickStatus = false;
            ToolsForUI.ClearPanelList(ref m_ltChartStuntPreviewPanel, m_iLogic);
            var iData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(m_iLogic.CurrSelectItemIdx);
            if (null != m_TableStuntPreview && null != iData && null != iData.arrChartRoute)
            {
                int nLenth = iData.arrChartRoute.Length;

                ToolsForUI.AddPanelList(ref m_ltChartStuntPreviewPanel, m_iLogic, nLenth, "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartLeftModel.prefab", m_TableStuntPreview.transform,
                    (item, idx) =>
                    {
                        item.Init();
                        item.UiLogic = m_iLogic;
                        item.SetItem(iData.iId, idx);
                        item.OnClickStuntPanle = ChangeLineState;
                    }
                    );
                for (int i = 0; i < m_ltChartStuntPreviewPanel.Count; i++)
                {
                    // Stops at the first entry whose first-child toggle is already on, so an
                    // existing selection is kept.
                    if (m_ltChartStuntPreviewPanel[i].transform.GetChild(0).GetComponent<UIToggle>() != null && m_ltChartStuntPreviewPanel[i].transform.GetChild(0).GetComponent<UIToggle>().value)
                    {
                        bClickStatus = true;
                        break;
                    }
                }
            }

            // If there is no config or table, this check also covers the list that ClearPanelList
            // left behind.
            if (!bClickStatus && null != m_ltChartStuntPreviewPanel && m_ltChartStuntPreviewPanel.Count > 0)
            {
                if (m_ltChartStuntPreviewPanel[0].transform.GetChild(0).GetComponent<UIToggle>() != null)
                {
                    m_ltChartStuntPreviewPanel[0].transform.GetChild(0).GetComponent<UIToggle>().Set(true);
                }
                m_ltChartStuntPreviewPanel[0].OnClickStuntItemPanel(null);
            }

            if (null != m_TableStuntPreview)
            {
                m_TableStuntPreview.Reposition();
            }
        }
        /// <summary>
        /// Turns off every preview toggle and resets m_nGroupid to 0, so the next SetLineInfo
        /// highlights group 0. m_nTreasureId is kept.
        /// </summary>
        public void ReleaseChartStuntPreviewToggleState()
        {
            if (null == m_ltChartStuntPreviewPanel)
            {
                return;
            }
            for(int i =0; i< m_ltChartStuntPreviewPanel.Count;i++)
            {
                if (m_ltChartStuntPreviewPanel[i].transform.GetChild(0).GetComponent<UIToggle>() != null)
                {
                    m_ltChartStuntPreviewPanel[i].transform.GetChild(0).GetComponent<UIToggle>().Set(false);
                }
            }
            m_nGroupid = 0;
        }
        #region 按钮功能
        private void OnClickRuteTips(GameObject go)
        {
            if(null!= m_iLogic)
            {
                m_iLogic.OpenChartRuteTipsUI();
            }
        }
        private void OnClickBack(GameObject go)
        {
            if (null != m_iLogic)
            {
                // Passes NationalTreasureUIStage_Chart to the logic's stage change. The preview
                // toggles are cleared even when no logic is set.
                m_iLogic.ChangeUiStage(E_NationalTreasureUIStage.NationalTreasureUIStage_Chart);
            }
            ReleaseChartStuntPreviewToggleState();
        }
        private void OnClickUpgrade(GameObject go)
        {
            if(null!= m_iLogic)
            {
                m_iLogic.DoChartUpgrade();
            }
        }
        private void OnClickResetStunt(GameObject go)
        {
            if (null != m_iLogic)
            {
                m_iLogic.DoRandomChartStunt();
            }
        }
        private void OnClickCheckStunt(GameObject go)
        {
            if(null!=m_iLogic)
            {
                m_iLogic.OpenNationalTreasureStuntInfo();
            }
        }
        /// <summary>
        /// The handler runs on clicks that switch the toggle off as well as on. Returning while the
        /// value is false means only the toggle being switched on moves the roots.
        /// </summary>
        private void OnClickToggleUpgrade(GameObject go)
        {
            if(!m_iUpgradeToggle.value)
            {
                return;
            }
            m_objUpgradeRoot.transform.localPosition = vShowPos;
            m_objShuntRoot.transform.localPosition = vHidePos;
        }
        private void OnClickToggleStunt(GameObject go)
        {
            if (!m_iStuntToggle.value)
            {
                return;
            }
            m_objUpgradeRoot.transform.localPosition = vHidePos;
            m_objShuntRoot.transform.localPosition = vShowPos;
        }
        #endregion
        /// <summary>
        /// Runs only on success, and without checking the treasure id. It reloads the whole upgrade
        /// tab for the selected treasure and plays the success effect.
        /// </summary>
        private void OnChartUpgradeResult(bool bResult, int nTreasureDataID, int nChartLevel)
        {
            if (bResult)
            {
                LoadChartUpgrade();
                if(null!= m_iEffectSucc)
                {
                    m_iEffectSucc.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Acts only on success for the currently selected treasure. Every hole panel with the
        /// unlocked index refreshes its lock state, and the preview list is rebuilt because
        /// unlocking can change the routes.
        /// </summary>
        private void OnChartHoleUnlockResult(bool bResult,int nTreasureDataID, int nHoloIndex)
        {
            if (null == m_iLogic)
            {
                return;
            }
            int nTreasureId = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            if (bResult && nTreasureDataID == nTreasureId)
            {
                foreach (var item in m_ltChartHolePanel)
                {
                    if (item.HoleIndex == nHoloIndex)
                    {
                        item.OnChangeLockStatus();
                    }
                }
                LoadChartStuntPreview();
            }
        }

       
        /// <summary>
        /// On success, the first hole panel with the index refreshes its type and the stunt table
        /// reloads. Then every route containing the hole reloads its group, and fires a launch
        /// effect from its line when it is now active. For example, with routes [[0,3],[3,5]] and
        /// hole 3, routes 0 and 1 both refresh. The break only ends the scan of the current route.
        /// </summary>
        private void OnChangedChartHoleTypeResult(bool bResult,int nTreasureDataID, int nHoloIndex)
        {
            if (bResult)
            {
                if(null!= m_ltChartHolePanel&&m_ltChartHolePanel.Count>0)
                {
                    foreach(var item in m_ltChartHolePanel)
                    {
                        if(item.HoleIndex ==nHoloIndex)
                        {
                            item.OnChangedHoleType();
                            break;
                        }
                    }
                }
                LoadTableStunt();
                NationalTreasureData iPreviewData = CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByID(nTreasureDataID);
                if (null != iPreviewData)
                {
                    for (int i = 0; i < iPreviewData.arrChartRoute.Length; i++)
                    {
                        foreach (int nValue in iPreviewData.arrChartRoute[i])
                        {
                            if (nValue == nHoloIndex)
                            {
                                // The route index must also exist in the preview list, since that
                                // list is built from the selected treasure's routes.
                                if (null != m_ltChartStuntPreviewPanel && i >= 0 && i < m_ltChartStuntPreviewPanel.Count) 
                                {
                                    m_ltChartStuntPreviewPanel[i].LoadHoleGroup(false);
                                    if (m_ltChartStuntPreviewPanel[i].ActivatedNow)
                                    {
                                        PlayStuntEffect(i, m_ltChartStuntPreviewPanel[i].m_sprLine.transform.position);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// Ignores failures and results for a treasure other than the selected one. On a match it
        /// reloads the stunt table and cost, plays the reset effect, and refreshes every preview
        /// route, launching an effect from each active one.
        /// </summary>
        private void OnChartHoleStuntRandomResult(bool bResult, int nTreasureDataID)
        {
            if(null == m_iLogic)
            {
                return;
            }
            if (bResult)
            {
                if (nTreasureDataID != m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx))
                {
                    return;
                }
                LoadChartStunt();
                if(null!= m_iEffectResetStunt)
                {
                    m_iEffectResetStunt.SetActive(true);
                }
                for (int i = 0; i< m_ltChartStuntPreviewPanel.Count; i++)
                {
                    if (null == m_ltChartStuntPreviewPanel[i])
                    {
                        continue;
                    }
                    m_ltChartStuntPreviewPanel[i].LoadHoleGroup(false);

                    if (m_ltChartStuntPreviewPanel[i].ActivatedNow)
                    {
                        PlayStuntEffect(i, m_ltChartStuntPreviewPanel[i].m_sprLine.transform.position);

                    }                 
                }
            }
        }
       
        /// <summary>
        /// On success, updates only the hole panel that matches both the hole index and the
        /// treasure id. It then refreshes the upgrade button, since hole levels decide whether the
        /// chart can level up.
        /// </summary>
        private void OnChartHoleUpgradeResult(bool bResult, int nTreasureDataID, int nHoleIndex)
        {
            if (bResult)
            {
                if(null!= m_ltChartHolePanel)
                {
                    foreach(var item in m_ltChartHolePanel)
                    {
                        if(null== item)
                        {
                            continue;
                        }
                        if(item.HoleIndex == nHoleIndex&&item.TreasureID == nTreasureDataID)
                        {
                            item.OnHoleUpgrade();
                        }
                    }
                }
                LoadUpgradeInfo();
            }
        }

        /// <summary>
        /// This is a narrower form of LoadChartUpgrade. At full level it leaves the button and
        /// the limit label as they are.
        /// </summary>
        void LoadUpgradeInfo()
        {
            int nTreasureDataId = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            var iTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(nTreasureDataId);
            if (null != iTreasureData)
            {
                int nCurrLevel = iTreasureData.chartInfo.level;
                NationalTreasureChartLevelUpData iLevelData;
                NationalTreasureChartLevelUpData iNextData;
                // Both rows must exist. At full level the next-level lookup fails, and nothing is
                // changed.
                if (m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out iLevelData, nTreasureDataId, nCurrLevel)
                    && m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out iNextData, nTreasureDataId, nCurrLevel + 1))
                {
                    bool bCanUpgrade = m_iLogic.MoudlePlay.NationalTreasureLogic.CheckAllHoleLevel(nTreasureDataId, iLevelData.nLevelUpLimit);
                    ToolsForUI.FastSetActive(m_objUpgradeBtn, bCanUpgrade);
                    if (bCanUpgrade)
                    {
                        ToolsForUI.FastSetActive(m_lblChartLevelLimit, false);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(m_lblChartLevelLimit, true);
                        if (null != m_lblChartLevelLimit)
                        {
                            m_lblChartLevelLimit.text = CTools.GetTextByStrID(90162128, iLevelData.nLevelUpLimit);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the upgrade red point from the logic's red point object for the selected treasure,
        /// or clears it when that treasure has none.
        /// </summary>
        void ReSetRedPoint()
        {
            if (null == m_iRPUpgradePanel || null == m_iLogic) return;
            int nSelectTreasureId = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(m_iLogic.CurrSelectItemIdx);
            var iRedPoint = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(nSelectTreasureId);
            if (null != iRedPoint)
            {
                m_iRPUpgradePanel.RedPointStateChange(iRedPoint.CheckChartUpgradeStatus());
            }
            else
            {
                m_iRPUpgradePanel.RedPointStateChange(false);
            }
        }
        /// <summary>
        /// The treasure and route group last passed to ChangeLineState. SetLineInfo highlights
        /// lines by m_nGroupid.
        /// </summary>
        private int m_nTreasureId;
        private int m_nGroupid;
        /// <summary>
        /// Redraws the lines only when the pair changes. Calling with (12, 2) twice returns early
        /// the second time. The redraw colours lines but does not hide ones drawn earlier.
        /// </summary>
        public void ChangeLineState(int nTreasureID,int nGroupId)
        {
            if(nTreasureID== m_nTreasureId && nGroupId == m_nGroupid)
            {
                return;
            }
            m_nTreasureId = nTreasureID;
            m_nGroupid = nGroupId;
            SetLineInfo();
        }
        /// <summary>
        /// Chooses an effect by wrapping the route index; for example, with 3 effects, route 4 uses
        /// effect 1. It shows the effect at the route line's world position, tweens it to the end
        /// marker, and schedules the cleanup.
        /// </summary>
        void PlayStuntEffect(int nIndex,Vector3 iPosSprLine)
        {
            if(nIndex <0||null == m_arrEffectLaunch || m_arrEffectLaunch.Length == 0)
            {
                return;
            }
            int nEffectIndex = nIndex % m_arrEffectLaunch.Length;        
            if(null == m_arrEffectLaunch[nEffectIndex] || null == m_iTransStuntEnd)
            {
                return;
            }
            // Converts the end marker's world position into the effect's parent space, taken
            // before the effect is moved. TweenPosition works in local coordinates, so passing the
            // world position directly would send the effect to the wrong place.
            Vector3 iPos = m_arrEffectLaunch[nEffectIndex].transform.parent.InverseTransformPoint(m_iTransStuntEnd.position);
            m_arrEffectLaunch[nEffectIndex].SetActive(true);
            m_arrEffectLaunch[nEffectIndex].transform.position = iPosSprLine;
            // The tween lasts 0.3 s, which matches the wait in PlayEndStuntEffect, so the cleanup
            // runs when the effect arrives.
            TweenPosition iTweenPos = TweenPosition.Begin(m_arrEffectLaunch[nEffectIndex].gameObject, 0.3f, iPos);
            iTweenPos.PlayForward();
            CoroutineManager.Instance.StartCoroutine(PlayEndStuntEffect(m_arrEffectLaunch[nEffectIndex], iPosSprLine));
        }
        /// <summary>
        /// After the 0.3 s flight, hides the launch effect and moves it back to its start position
        /// so it can be reused. Then it shows the end effect.
        /// </summary>
        IEnumerator PlayEndStuntEffect(UiEffectLoadPanel iEffect, Vector3 iPosReturn)
        {
            yield return new WaitForSeconds(0.3f);
            if(null!=iEffect)
            {
                iEffect.SetActive(false);
                iEffect.transform.position = iPosReturn;
            }
           
            m_iEffectEndLaunch.SetActive(true);
        }
        /// <summary>
        /// Gives each effect the logic, initialises it and hides it, so nothing plays until a
        /// result handler activates it.
        /// </summary>
        void EffectInit()
        {
            if(null!= m_iEffectSucc)
            {
                m_iEffectSucc.UiLogic = m_iLogic;
                m_iEffectSucc.Init();
                m_iEffectSucc.SetActive(false);
            }
            if(null!= m_iEffectResetStunt)
            {
                m_iEffectResetStunt.UiLogic = m_iLogic;
                m_iEffectResetStunt.Init();
                m_iEffectResetStunt.SetActive(false);
            }
            if(null!= m_arrEffectLaunch)
            {
                for(int i = 0; i< m_arrEffectLaunch.Length;i++)
                {
                    m_arrEffectLaunch[i].UiLogic = m_iLogic;
                    m_arrEffectLaunch[i].Init();
                    m_arrEffectLaunch[i].SetActive(false);
                }
            }
            if(null!= m_iEffectEndLaunch)
            {
                m_iEffectEndLaunch.UiLogic = m_iLogic;
                m_iEffectEndLaunch.Init();
                m_iEffectEndLaunch.SetActive(false);
            }
        }
        /// <summary>
        /// Hides each effect before releasing it, the reverse of the state EffectInit left it in.
        /// </summary>
        void EffectRelease()
        {
            if (null != m_iEffectSucc)
            {
                m_iEffectSucc.SetActive(false);
                m_iEffectSucc.Release();
            }
            if (null != m_iEffectResetStunt)
            {
                m_iEffectResetStunt.SetActive(false);
                m_iEffectResetStunt.Release();
            }
            if (null != m_arrEffectLaunch)
            {
                for (int i = 0; i < m_arrEffectLaunch.Length; i++)
                {
                    m_arrEffectLaunch[i].SetActive(false);
                    m_arrEffectLaunch[i].Release();
                }
            }
            if (null != m_iEffectEndLaunch)
            {
                m_iEffectEndLaunch.SetActive(false);
                m_iEffectEndLaunch.Release();
            }
        }
    }
}
