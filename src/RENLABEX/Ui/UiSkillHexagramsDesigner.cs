/*
 * Binds a row of hexagram slot panels to one skill's hexagram data and renders the selected slot:
 * its evaluated effect text, unlock conditions, cost items, open or activate buttons, a red point
 * and a timed effect. Init wires this designer to its logic object, the slot panels, the
 * curve-skill view and several game events. The curve-skill view then calls Setup or
 * SetUpDataSkillBase with a skill. Slot clicks, bag and coin changes, info updates and activation
 * results all come back to SetupHexaInfo, which is the single render path. Plan switching uses
 * CurCheckPlan, TempCheckPlan and HadChange, with a confirmation box when changes are pending.
 * Release has to remove every handler that Init and SetupHexaInfo add.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer for the hexagram screen. Most handlers read m_iLogic, so they only work between
    /// Init and Release.
    /// </summary>
    public class UiSkillHexagramsDesigner : NGUIDesignerBase
    {
        #region Public UI Fields
        /// <summary>
        /// 技能显示
        /// </summary>
        public UiCurveSkill m_aUiCurveSkill;

        /// <summary>
        /// Slot panels. Each one carries its own m_nHexaPosId, which Setup uses to fetch that
        /// slot's CHexagramsInfo from the skill. Init, Setup, SetUpDataSkillBase, ShowFinished and
        /// Release skip null entries.
        /// </summary>
        public UiHexagramsPanel[] m_arrHexas;
        /// <summary>
        /// Cost item slots, filled by index from the level data's ltCosts. Slots past the cost
        /// count are hidden.
        /// </summary>
        public UiCommonSmallItemPanel[] m_arrCostItems;
        /// <summary>
        /// Requirement labels, filled by index from arrReqs in SetupCondition. Requirements past
        /// the label count are not shown, and labels past the requirement count are hidden.
        /// </summary>
        public UILabel[] m_arrLevelupReq;
        #endregion
        #region UI 组建
        /// <summary>
        /// 按钮
        /// </summary>
        [HeaderAttribute("开启状态")]
        [SerializeField]
        [Tooltip("解锁按钮")]
        public GameObject m_deblockingButton;

        [SerializeField]
        [Tooltip("激活按钮")]
        public GameObject m_activeButton;

        [SerializeField]
        [Tooltip("已激活状态")]
        public GameObject m_actived;

        [SerializeField]
        [Tooltip("解锁属性说明")]
        public UILabel m_uiUnlockedLabel;

        [SerializeField]
        [Tooltip("激活属性说明")]
        public UILabel m_uiActivationLabel;

        [SerializeField]
        [Tooltip("解锁后隐藏")]
        public GameObject m_uiRunesDES;

        [SerializeField]
        [Tooltip("浮石名字")]
        public UILabel m_uiName;

        [SerializeField]
        [Tooltip("播放大特效")]
        public GameObject[] m_uiTxBig;

        /// <summary>
        /// Pooled effect instance, created once by the load callback in SetBigTx. Release returns
        /// it to the pool and clears it.
        /// </summary>
        private GameObject m_objEffect = null;

        [SerializeField]
        [Tooltip("使用按钮")]
        public GameObject m_objUseJewel;

        [SerializeField]
        [Tooltip("方案1")]
        public UIToggle m_objTogPlan1;

        [SerializeField]
        [Tooltip("方案2")]
        public UIToggle m_objTogPlan2;

        [SerializeField]
        [Tooltip("当前使用第几套符石")]
        private UILabel m_labSkillJewelPlan;

        /// <summary>
        /// Plan the slots are configured for. It is passed to ResetActiveJewel, to each slot panel
        /// and to SendActiveMsg.
        /// </summary>
        public E_CheckSkillPlan CurCheckPlan = E_CheckSkillPlan.None; //当前方案

        /// <summary>
        /// Plan the user clicked. It is copied into CurCheckPlan only once the switch goes through,
        /// either directly or from the message box.
        /// </summary>
        public E_CheckSkillPlan TempCheckPlan = E_CheckSkillPlan.None; //界面选择查看方案

        /// <summary>
        /// Set by SelectJewel. While it is true, a plan click opens a confirmation box instead of
        /// switching at once.
        /// </summary>
        public bool HadChange;  // 是否有修改方案过
        #endregion

        private UiCommonRedPointPanel m_uiRedPointPanel; //红点显示

        /// <summary>
        /// Fetched lazily from the unlock button. It stays null when there is no button or no
        /// component, and it is looked up again on each access until found.
        /// </summary>
        public UiCommonRedPointPanel UiRedPointPanel
        {
            get
            {
                if (m_uiRedPointPanel == null && m_deblockingButton != null)
                {
                    m_uiRedPointPanel = m_deblockingButton.GetComponent<UiCommonRedPointPanel>();
                }
                return m_uiRedPointPanel;
            }
        }

        /// <summary>
        /// The designer's UiLogic cast to the hexagram logic type. Nearly every handler goes
        /// through it.
        /// </summary>
        private UiSkillHexagramsLogic m_iLogic;

        /// <summary>
        /// Skill stored by Setup. SetUpDataSkillBase does not store its skill argument. Renders
        /// read nID and nLevel from this field.
        /// </summary>
        private CSkillBase m_aSkillInfo;

        /// <summary>
        /// Slot panel currently selected. ReconnectRefresh and the bag and coin handlers re-render
        /// from it and do nothing while it is null.
        /// </summary>
        private UiHexagramsPanel m_aHexagramsPanel;

        /// <summary>
        /// Info currently rendered. SetupHexaInfo moves the EventInfoUpdate subscription onto it,
        /// so it is the one info this designer follows through that path.
        /// </summary>
        private CHexagramsInfo m_aHexagramsInfo;

        /// <summary>
        /// Set as soon as the effect load is requested, so repeated SetBigTx calls before the
        /// callback runs do not start another load. Init and Release clear it.
        /// </summary>
        private bool objEffectKey;
       
        /// <summary>
        /// Use this for initialization
        /// </summary>
        public override void Init()
        {
            base.Init();

            //Logic获取对象
            m_iLogic = UiLogic as UiSkillHexagramsLogic;

            //当前使用方案
            CurCheckPlan = m_iLogic.CurSelectSkillJewelPlan;

            // Both plans start out equal, so no plan switch is pending when the screen opens.
            TempCheckPlan = CurCheckPlan;

            // Plan toggles route to handlers that check level gates and pending changes before
            // switching.
            ToolsForUI.AddClickEvent(m_objTogPlan1, OnClickPlan1);
            ToolsForUI.AddClickEvent(m_objTogPlan2, OnClickPlan2);

            ToolsForUI.AddClickEvent(m_objUseJewel, OnClickSendMsg);

            // The screen opens with no pending changes, so the use button starts hidden.
            HadChange = false;

            SetOKBtn(HadChange);

            // The logic's active-jewel state is reset to the current plan before any slot is set
            // up.
            m_iLogic.ResetActiveJewel(CurCheckPlan);

            //设置默认选中
            m_objTogPlan1.value = CurCheckPlan == E_CheckSkillPlan.One;
            // When the plan is None, both toggles start off.
            m_objTogPlan2.value = CurCheckPlan == E_CheckSkillPlan.Two;

            if (m_deblockingButton != null)
            {
                // Both buttons share one handler, which branches on whether the shown slot is
                // open.
                AddClickEvent(m_deblockingButton, OnClickOpenOrActive);
            }
            if (m_activeButton != null)
            {
                AddClickEvent(m_activeButton, OnClickOpenOrActive);
            }
            // Each time the logic raises its condition event, the requirement labels are
            // re-rendered for m_aHexagramsInfo.
            m_iLogic.EventConditionRefresh += OnConditionRefresh;

            for (int i = 0; i < m_arrHexas.Length; ++i)
            {
                if (m_arrHexas[i] != null)
                {
                    // Each slot panel gets the logic and the play module before its own Init runs.
                    m_arrHexas[i].UiLogic = UiLogic;
                    m_arrHexas[i].m_iMoudlePlay = m_iLogic.MoudelPlay;
                    m_arrHexas[i].Init();
                }
            }

            for (int i = 0; i < m_arrCostItems.Length; ++i)
            {
                if (m_arrCostItems[i] != null)
                {
                    m_arrCostItems[i].UiLogic = UiLogic;
                    m_arrCostItems[i].Init();
                }
            }

            // The curve-skill view drives this designer through two callbacks. EventCallUiDesigner
            // calls Setup with the chosen skill, and EventCallUpDateSkillBase re-binds the slots
            // without changing the selection.
            if (m_aUiCurveSkill != null)
            {
                m_aUiCurveSkill.m_aMoudlePlay = m_iLogic.MoudelPlay;
                m_aUiCurveSkill.UiLogic = UiLogic;
                m_aUiCurveSkill.EventCallUiDesigner = Setup;
                m_aUiCurveSkill.EventCallUpDateSkillBase = SetUpDataSkillBase;
                m_aUiCurveSkill.Init();
            }

            // These four subscriptions are removed in Release. Any handler added here has to be
            // removed there as well.
            m_iLogic.MoudelPlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;

            m_iLogic.MoudelPlay.EventCoinNumChanged += CoinNumChanged;
            m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventActiveJewelSucess += SucessActive;

            m_iLogic.EventSelectJewel += SelectJewel;

            // No effect load has been requested yet.
            objEffectKey = false;
        }

        /// <summary>
        /// 断线重连服务器断开时的刷新显示处理
        /// </summary>
        public override void ReconnectRefresh()
        {
            // After a reconnect, the selected slot's current info is rendered again. Nothing
            // happens if no slot is selected.
            if (m_aHexagramsPanel != null)
            {
                SetupHexaInfo(m_aHexagramsPanel.HexaInfo);
            }
        }

        /// <summary>
        /// Coin changes can affect the red point and the cost display. The red point is refreshed,
        /// EventSkillHxagramsOpen is raised with (0, 0), and the selected slot is re-rendered. The
        /// event arguments are not used, and the call is ignored while nothing is selected.
        /// </summary>
        private void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            if (m_aHexagramsPanel != null)
            {
                m_aHexagramsPanel.SetUpSkillHexaRedPoint();

                if (m_iLogic.MoudelPlay.EventSkillHxagramsOpen != null)
                    m_iLogic.MoudelPlay.EventSkillHxagramsOpen(0, 0);

                SetupHexaInfo(m_aHexagramsPanel.HexaInfo);
            }
        }

        /// <summary>
        /// Same refresh as CoinNumChanged, triggered by bag updates. Neither argument is read.
        /// </summary>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (m_aHexagramsPanel != null)
            {
                m_aHexagramsPanel.SetUpSkillHexaRedPoint();

                if (m_iLogic.MoudelPlay.EventSkillHxagramsOpen != null)
                    m_iLogic.MoudelPlay.EventSkillHxagramsOpen(0, 0);

                SetupHexaInfo(m_aHexagramsPanel.HexaInfo);
            }
        }

        public override void Release()
        {
            if (m_aUiCurveSkill != null)
            {
                m_aUiCurveSkill.Release();
            }
            for (int i = 0; i < m_arrHexas.Length; ++i)
            {
                if (m_arrHexas[i] != null)
                {
                    if (m_arrHexas[i].HexaInfo != null)
                    {
                        // Removes the per-slot subscriptions that SetUpDataSkillBase added.
                        m_arrHexas[i].HexaInfo.EventInfoUpdate -= OnHexagramsInfoUpdate;
                    }
                    m_arrHexas[i].Release();
                }
            }
            for (int i = 0; i < m_arrCostItems.Length; ++i)
            {
                if (m_arrCostItems[i] != null)
                {
                    m_arrCostItems[i].Release();
                }
            }
            // Removes the subscription that SetupHexaInfo placed on the rendered info.
            if (m_aHexagramsInfo != null)
            {
                m_aHexagramsInfo.EventInfoUpdate -= OnHexagramsInfoUpdate;
                m_aHexagramsInfo = null;
            }

            if (m_objEffect != null)
            {
                // Returns the effect to the Effects pool and releases the resource loaded from
                // that source entry's path.
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effects, m_objEffect.transform);
                ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91100968].SourcePath);
            }

            // The effect is then detached and its reference cleared, so a later SetBigTx starts a
            // fresh load.
            if (m_objEffect != null)
            {
                m_objEffect.SetActive(false);
                m_objEffect.transform.parent = null;
                m_objEffect = null;
            }

            // Plans go back to None. Init reads them again from the logic's
            // CurSelectSkillJewelPlan.
            CurCheckPlan = E_CheckSkillPlan.None;
            TempCheckPlan = E_CheckSkillPlan.None;

            objEffectKey = false;

            m_iLogic.MoudelPlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;

            m_iLogic.MoudelPlay.EventCoinNumChanged -= CoinNumChanged;

            m_aSkillInfo = null;
            // Every unsubscription goes through m_iLogic, so all of them have to run before it is
            // cleared.
            m_iLogic.EventConditionRefresh -= OnConditionRefresh;

            m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventActiveJewelSucess -= SucessActive;

            m_iLogic.EventSelectJewel -= SelectJewel;

            //Logic获取对象  解引用
            m_iLogic = null;

            base.Release();
        }

        /// <summary>
        /// Needs a rendered info. SetupCondition dereferences its argument.
        /// </summary>
        private void OnConditionRefresh()
        {
            SetupCondition(m_aHexagramsInfo);
        }

        /// <summary>
        /// 首次通过技能显示界面回调传递过来的技能数据实例填充这个界面的数据
        /// </summary>
        /// <param name="aSkillInfo"></param>
        public void Setup(CSkillBase aSkillInfo)
        {
            // The stored skill supplies nID and nLevel to every later render and click.
            m_aSkillInfo = aSkillInfo;
            
            for (int i = 0; i < m_arrHexas.Length; ++i)
            {
                if (m_arrHexas[i] != null)
                {
                    // Each slot gets the click handler, the play module, the current plan and the
                    // skill ID before Setup. Unlike SetUpDataSkillBase, no EventInfoUpdate
                    // subscription is made here.
                    m_arrHexas[i].EventClickHexa = OnClikcHexa;
                    CHexagramsInfo aHexaInfo = m_aSkillInfo.GetHexaByPosId(m_arrHexas[i].m_nHexaPosId);
                    m_arrHexas[i].m_iMoudlePlay = m_iLogic.MoudelPlay;
                    m_arrHexas[i].CheckPlan = CurCheckPlan;
                    m_arrHexas[i].SkillID = m_aSkillInfo.nID;
                    m_arrHexas[i].Setup(aHexaInfo);
                }
            }
            // Selection rule: take the first slot the player has (IsHave), but an active slot
            // overrides it and ends the scan. Example: A has and is inactive, B lacks, C has and
            // is active, so C is picked. If no slot were active, A would be picked. If no slot is
            // had, nothing is rendered and the previous selection stays.
            UiHexagramsPanel uiHexaActiveFirst = null;
            for (int i = 0; i < m_arrHexas.Length; ++i)
            {
                if (m_arrHexas[i] != null && m_arrHexas[i].IsHave())
                {
                    if (uiHexaActiveFirst == null)
                    {
                        uiHexaActiveFirst = m_arrHexas[i];
                    }
                    if (m_arrHexas[i].IsActive())
                    {
                        uiHexaActiveFirst = m_arrHexas[i];
                        break;
                    }
                }
            }
            if (uiHexaActiveFirst != null)
            {
                m_aHexagramsPanel = uiHexaActiveFirst;
                SetupHexaInfo(uiHexaActiveFirst.HexaInfo);
                UIToggle tog = uiHexaActiveFirst.gameObject.GetComponent<UIToggle>();
                if (tog != null)
                {
                    // The selected slot's toggle is switched on, and its active sprite is forced
                    // visible so the choice shows.
                    ToolsForUI.FastSetActive(tog.activeSprite, true);
                    tog.value = true;
                }
            }
        }

        
        /// <summary>
        /// Re-binds every slot to the given skill like Setup does, but does not store the skill or
        /// change the selection. It also makes each slot's info report updates to
        /// OnHexagramsInfoUpdate.
        /// </summary>
        public void SetUpDataSkillBase(CSkillBase aSkillInfo)
        {
            for (int i = 0; i < m_arrHexas.Length; ++i)
            {
                if (m_arrHexas[i] != null)
                {
                    m_arrHexas[i].EventClickHexa = OnClikcHexa;
                    CHexagramsInfo aHexaInfo = aSkillInfo.GetHexaByPosId(m_arrHexas[i].m_nHexaPosId);
                    m_arrHexas[i].m_iMoudlePlay = m_iLogic.MoudelPlay;
                    m_arrHexas[i].CheckPlan = CurCheckPlan;
                    m_arrHexas[i].SkillID = aSkillInfo.nID;
                    m_arrHexas[i].Setup(aHexaInfo);

                    if (aHexaInfo != null)
                    {
                        // Removing before adding stops repeated calls from stacking subscriptions
                        // on the same info.
                        aHexaInfo.EventInfoUpdate -= OnHexagramsInfoUpdate;
                        aHexaInfo.EventInfoUpdate += OnHexagramsInfoUpdate;
                    }
                }
            }
        }

        /// <summary>
        /// Repeats Setup's selection rule on whatever data the slots hold, without forcing the
        /// active sprite, then refreshes the plan label.
        /// </summary>
        public override void ShowFinished()
        {
            UiHexagramsPanel uiHexaActiveFirst = null;
            for (int i = 0; i < m_arrHexas.Length; ++i)
            {
                if (m_arrHexas[i] != null && m_arrHexas[i].IsHave())
                {
                    if (uiHexaActiveFirst == null)
                    {
                        uiHexaActiveFirst = m_arrHexas[i];
                    }
                    if (m_arrHexas[i].IsActive())
                    {
                        uiHexaActiveFirst = m_arrHexas[i];
                        break;
                    }
                }
            }
            if (uiHexaActiveFirst != null)
            {
                m_aHexagramsPanel = uiHexaActiveFirst;
                SetupHexaInfo(uiHexaActiveFirst.HexaInfo);
                UIToggle tog = uiHexaActiveFirst.gameObject.GetComponent<UIToggle>();
                if (tog != null)
                {
                    tog.value = true;
                }
            }

            RefreshCurSelectPlan();

            base.ShowFinished();
        }

        private void OnClikcHexa(UiHexagramsPanel aHexagramsPanel)
        {
            // Clicks on slots the player does not have are ignored, and the current selection
            // stays.
            if (!aHexagramsPanel.IsHave())
            {
                return;
            }
            m_aHexagramsPanel = aHexagramsPanel;
            SetupHexaInfo(aHexagramsPanel.HexaInfo);
        }

        #region 卦象
        /// <summary>
        /// Builds one requirement line. It takes a per-type text from the table and formats in the
        /// named target, then appends a value part formatted with nPara1 or nPara2. That part goes
        /// through GetTextByPlus together with IsReqConditionFull. A null requirement or an
        /// unlisted type returns null. When the first text is missing, aResult is still null, and
        /// C# concatenation treats it as empty.
        /// </summary>
        private string GetReqStrByReq(HexaLevelupReq aReq)
        {
            if (aReq == null)
            {
                return null;
            }
            string aResult = null;
            switch (aReq.eType)
            {
                // Level requirements use only nPara1, as the value part.
                case E_HexaLevelupReqType.Level:
                    TxtData txtPlayerInfo = null;
                    if (AData<TxtData>.Dict.TryGetValue(90090628, out txtPlayerInfo) && txtPlayerInfo != null)
                    {
                        aResult = txtPlayerInfo.Txt;
                    }
                    if (AData<TxtData>.Dict.ContainsKey(90095630))
                    {
                        aResult += ToolsForUI.GetTextByPlus(string.Format(AData<TxtData>.Dict[90095630].Txt, aReq.nPara1), m_iLogic.MoudelPlay.RoleInfo.IsReqConditionFull(aReq));
                    }
                    break;
                // nPara1 is a skill template ID, whose localized name fills the text. nPara2 is
                // the value part.
                case E_HexaLevelupReqType.SkillLevel:
                    TxtData txtSkillInfo = null;
                    if (AData<TxtData>.Dict.TryGetValue(90090629, out txtSkillInfo) && txtSkillInfo != null)
                    {
                        SkillTemplate skillTemplate = null;
                        AData<SkillTemplate>.Dict.TryGetValue(aReq.nPara1, out skillTemplate);
                        if (skillTemplate != null)
                        {
                            aResult = string.Format(txtSkillInfo.Txt, skillTemplate.namei18nByLanguage);
                        }
                    }
                    if (AData<TxtData>.Dict.ContainsKey(90095630))
                    {
                        aResult += ToolsForUI.GetTextByPlus(string.Format(AData<TxtData>.Dict[90095630].Txt, aReq.nPara2), m_iLogic.MoudelPlay.RoleInfo.IsReqConditionFull(aReq));
                    }
                    break;
                // nPara1 has to be positive and name a task that has propData. Otherwise only the
                // value part is produced.
                case E_HexaLevelupReqType.Task:
                    TxtData txtTaskInfo = null;
                    if (AData<TxtData>.Dict.TryGetValue(90090630, out txtTaskInfo) && txtTaskInfo != null && aReq.nPara1 > 0)
                    {
                        TaskTemplate taskData = null;
                        AData<TaskTemplate>.Dict.TryGetValue(aReq.nPara1, out taskData);
                        if (taskData != null && taskData.propData != null)
                        {
                            aResult = string.Format(txtTaskInfo.Txt, taskData.propData.namei18nTxt);
                        }
                    }
                    if (AData<TxtData>.Dict.ContainsKey(90095631))
                    {
                        aResult += ToolsForUI.GetTextByPlus(string.Format(AData<TxtData>.Dict[90095631].Txt, aReq.nPara2), m_iLogic.MoudelPlay.RoleInfo.IsReqConditionFull(aReq));
                    }
                    break;
                // nPara1 is looked up in InterestData for the name. nPara2 is the value part.
                case E_HexaLevelupReqType.Sociaty:
                    TxtData txtSociaty = null;
                    if (AData<TxtData>.Dict.TryGetValue(90090631, out txtSociaty) && txtSociaty != null)
                    {
                        InterestData aInterestData = null;
                        if (AData<InterestData>.Dict.TryGetValue(aReq.nPara1, out aInterestData))
                        {
                            aResult = string.Format(txtSociaty.Txt, aInterestData.name);
                        }
                    }
                    if (AData<TxtData>.Dict.ContainsKey(90095630))
                    {
                        aResult += ToolsForUI.GetTextByPlus(string.Format(AData<TxtData>.Dict[90095630].Txt, aReq.nPara2), m_iLogic.MoudelPlay.RoleInfo.IsReqConditionFull(aReq));
                    }
                    break;
                // nPara1 is an instance ID. Its belong_group_id leads to the group name used in
                // the text. The value part comes from nPara2 and uses the same suffix text as the
                // task case.
                case E_HexaLevelupReqType.CampaignInstance:
                    TxtData txtCampaignInstance = null;
                    if (AData<TxtData>.Dict.TryGetValue(90090632, out txtCampaignInstance) && txtCampaignInstance != null)
                    {
                        InstanceData aInstanceData = null;
                        if (AData<InstanceData>.Dict.TryGetValue(aReq.nPara1, out aInstanceData))
                        {
                            InstanceGroupData aInstanceGroupData = null;
                            if (AData<InstanceGroupData>.Dict.TryGetValue(aInstanceData.belong_group_id, out aInstanceGroupData))
                            {
                                aResult = string.Format(txtCampaignInstance.Txt, aInstanceGroupData.instance_group_name);
                            }
                        }
                    }
                    if (AData<TxtData>.Dict.ContainsKey(90095631))
                    {
                        aResult += ToolsForUI.GetTextByPlus(string.Format(AData<TxtData>.Dict[90095631].Txt, aReq.nPara2), m_iLogic.MoudelPlay.RoleInfo.IsReqConditionFull(aReq));
                    }
                    break;
            }
            return aResult;
        }
        /// <summary>
        /// Reads the level data for the hexagram's ID and current level, then fills one label per
        /// requirement. Example: with 2 requirements and 4 labels, labels 0 and 1 are filled and 2
        /// and 3 hidden. With 5 requirements and 4 labels, the first four are filled and the hiding
        /// loop does not run. Finally, the red point follows CheckHexagramsInfoState.
        /// </summary>
        public void SetupCondition(CHexagramsInfo aHexaInfo)
        {
            HexagramsLevelData aData = HexagramsLevelData.GetHexaLevelData(aHexaInfo.DatHexagrams.iId, aHexaInfo.Level);
            for (int i = 0; i < aData.arrReqs.Length; ++i)
            {
                if (m_arrLevelupReq.Length > i)
                {
                    m_arrLevelupReq[i].gameObject.SetActive(true);
                    SetLabelText(m_arrLevelupReq[i], GetReqStrByReq(aData.arrReqs[i]));
                }
            }
            for (int i = aData.arrReqs.Length; i < m_arrLevelupReq.Length; ++i)
            {
                m_arrLevelupReq[i].gameObject.SetActive(false);
            }

            if (UiRedPointPanel != null)
            {
                bool ishowpoint = m_iLogic.MoudelPlay.RoleInfo.CheckHexagramsInfoState(aHexaInfo);

                UiRedPointPanel.RedPointStateChange(ishowpoint);
            }
        }
        /// <summary>
        /// 开启过块情况下
        /// 关闭属性栏的开启和需要属性栏显示
        /// 隐藏开启按钮
        /// ！开启情况下
        /// 如果选中隐藏开启按钮 显示激活按钮
        /// 未选中 显示开启按钮 显示激活按钮
        /// 关闭情况下
        /// 如果词条满足条件 显示开启按钮 隐藏属性开启说明 显示属性开启需求 消耗显示
        /// 未满足条件 显示关闭按钮 隐藏属性开启说明 显示属性开启需求 消耗显示
        /// </summary>
        /// <param name="aHexaInfo"></param>
        private void SetupHexaInfo(CHexagramsInfo aHexaInfo)
        {
            // A null info leaves the previous render and subscription untouched.
            if (aHexaInfo == null)
            {
                return;
            }

            //新添加监听
            if (m_aHexagramsInfo != null)
            {
                // The subscription moves from the old info to the new one, so only the rendered
                // info notifies this designer through this path.
                m_aHexagramsInfo.EventInfoUpdate -= OnHexagramsInfoUpdate;
            }
            m_aHexagramsInfo = aHexaInfo;
            if (m_aHexagramsInfo != null)
            {
                m_aHexagramsInfo.EventInfoUpdate += OnHexagramsInfoUpdate;
            }

            // Level 0 is shown with level 1's description. The condition and cost lookups below
            // still use the raw level.
            int aLevel = aHexaInfo.Level;
            if (aLevel == 0)
            {
                aLevel = 1;
            }

            if (m_uiActivationLabel != null)
            {
                // The description is a text ID held as a string. int.Parse throws if it is not
                // numeric. If the ID has no table entry, the raw string is used.
                string sEffStr = HexagramsLevelData.GetHexaDesc(aHexaInfo.DatHexagrams.iId, aLevel);

                if (AData<TxtData>.Dict.ContainsKey(int.Parse(sEffStr)))
                {
                    sEffStr = AData<TxtData>.Dict[int.Parse(sEffStr)].Txt;
                }

                //拿到当前技能等级
                int curSkillLevel = 1;
                if (m_aSkillInfo != null)
                    curSkillLevel = m_aSkillInfo.nLevel;

                //重新计算传参
                SkillEnv aEnv = new SkillEnv(CGameMaster.Instance.MoudlePlay.World.Self.MechSkill, m_aSkillInfo);
                aEnv.SetupVarible("caster.currskilllevel", curSkillLevel);

                //替换运算部分
                sEffStr = "[A3A6B9FF]" + CTools.GetTxtPerfomExpression(sEffStr, aEnv) + "[-]";

                // The logic's jewel-active text for this skill and hexagram is used as the suffix
                // when it is non-empty. Otherwise a fallback table text is used.
                string isActiveJewel = m_iLogic.GetCurJewelActive(m_aSkillInfo.nID, aHexaInfo.m_nID);

                if (!string.IsNullOrEmpty(isActiveJewel))
                {
                    sEffStr += isActiveJewel;
                }
                else if (AData<TxtData>.Dict.ContainsKey(90037067))
                {
                    sEffStr += AData<TxtData>.Dict[90037067].Txt;
                }

                if (AData<TxtData>.Dict.ContainsKey(90037069))
                {
                    // The prefix is added last, so it ends up in front of the colored effect text.
                    sEffStr = AData<TxtData>.Dict[90037069].Txt + sEffStr;
                }

                SetLabelText(m_uiActivationLabel, sEffStr);
            }

            if (m_uiUnlockedLabel != null)
            {
                // The unlock label is only updated when its prefix text exists. Otherwise it keeps
                // its previous content.
                if (AData<TxtData>.Dict.ContainsKey(90037064))
                {
                    string sCoditionStr = string.Empty;

                    HexagramsLevelData aHexaLevelData = HexagramsLevelData.GetHexaLevelData(aHexaInfo.DatHexagrams.iId, aHexaInfo.Level);

                    // open_info is also a text ID held as a string, parsed the same way as the
                    // description.
                    if (AData<TxtData>.Dict.ContainsKey(int.Parse(aHexaLevelData.open_info)))
                    {
                        sCoditionStr = "[A3A6B9FF]"+AData<TxtData>.Dict[int.Parse(aHexaLevelData.open_info)].Txt+"[-]";
                    }

                    if (aHexaInfo.Open)
                    {
                        if (AData<TxtData>.Dict.ContainsKey(90037066))
                        {
                            sCoditionStr += AData<TxtData>.Dict[90037066].Txt;
                        }
                    }
                    else if(AData<TxtData>.Dict.ContainsKey(90037067))
                    {
                        sCoditionStr += AData<TxtData>.Dict[90037067].Txt;
                    }

                    if (AData<TxtData>.Dict.ContainsKey(90037068))
                    {
                        sCoditionStr = AData<TxtData>.Dict[90037068].Txt + sCoditionStr;
                    }

                    SetLabelText(m_uiUnlockedLabel, sCoditionStr);
                }
            }

            if (m_uiName != null)
            {
                // The hexagram's name field is a text ID as a string. Any '?' in the looked-up
                // text is shown as '·'.
                int nID = int.Parse(aHexaInfo.DatHexagrams.name);
                if (AData<TxtData>.Dict.ContainsKey(nID))
                {
                    m_uiName.text = AData<TxtData>.Dict[nID].Txt.Replace('?', '·');
                }
            }
            //浮石是否开启状态  气泡显示
            if (aHexaInfo.Open)
            {
                if (UiRedPointPanel != null)
                {
                    UiRedPointPanel.RedPointStateChange(false);
                }
                if (m_uiRunesDES != null)
                {
                    m_uiRunesDES.SetActive(false);
                }

                if (m_iLogic.IsSelectJewel(aHexaInfo.m_nID))
                {
                    if (m_activeButton != null)
                    {
                        m_activeButton.gameObject.SetActive(false);
                    }

                    if (m_actived != null)
                    {
                        m_actived.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (m_activeButton != null)
                    {
                        m_activeButton.gameObject.SetActive(true);
                    }

                    if (m_actived != null)
                    {
                        m_actived.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Closed slot: the description is shown, the activate controls are hidden, and the
                // conditions and costs for the current level are rendered.
                if (m_uiRunesDES != null)
                {
                    m_uiRunesDES.SetActive(true);
                }
                if (m_activeButton != null)
                {
                    m_activeButton.gameObject.SetActive(false);
                }

                if (m_actived != null)
                {
                    m_actived.gameObject.SetActive(false);
                }

                HexagramsLevelData aData = HexagramsLevelData.GetHexaLevelData(aHexaInfo.DatHexagrams.iId, aHexaInfo.Level);
                if (aData != null)
                {
                    // The server request for requirement data is sent first, then the conditions
                    // are drawn from the data already held. When EventConditionRefresh is raised,
                    // OnConditionRefresh draws them again.
                    m_iLogic.RequestReqForServer(aData);
                    SetupCondition(aHexaInfo);
                    // Cost slots are filled by index. Example: 2 costs and 3 slots give slots 0
                    // and 1 filled and slot 2 hidden by the next loop. Each filled slot shows the
                    // required amount together with the amount owned, and it gets a click handler.
                    for (int i = 0; i < aData.ltCosts.Count; ++i)
                    {
                        if (m_arrCostItems.Length > i)
                        {
                            m_arrCostItems[i].UiLogic = UiLogic;
                            m_arrCostItems[i].gameObject.SetActive(true);
                            UiItemConfig aItemConfig = new UiItemConfig();
                            if (AData<ItemBaseData>.Dict.TryGetValue(aData.ltCosts[i].nID, out aItemConfig.aItemData))
                            {
                                aItemConfig.nUseNum = aData.ltCosts[i].nValue;
                                aItemConfig.eShowType = EItemShowType.E_ShowType_BothUseOwn;
                                m_arrCostItems[i].SetData(aItemConfig, m_iLogic.MoudelPlay, 0, E_WeightOrLevel.E_Weight_Empty);

                                m_arrCostItems[i].AddClickEvent(m_iLogic.MoudelPlay, m_iLogic);//附带点击效果
                            }
                        }
                    }
                    for (int i = aData.ltCosts.Count; i < m_arrCostItems.Length; ++i)
                    {
                        if (m_arrCostItems[i] != null && m_arrCostItems[i].gameObject != null)
                        {
                            m_arrCostItems[i].gameObject.SetActive(false);
                        }
                    }
                }

                // Only checked while the unlock button is visible in the hierarchy. Clickability
                // and gray sprites both follow CheckHexaCondition for this skill and hexagram.
                if (m_deblockingButton != null && m_deblockingButton.activeInHierarchy)
                {
                    bool enableState = m_iLogic.CheckHexaCondition(m_aSkillInfo.nID, aHexaInfo.DatHexagrams.iId);
                    m_deblockingButton.GetComponent<BoxCollider>().enabled = enableState;
                    RenlabexUISprite[] arrSpriteChild = m_deblockingButton.GetComponentsInChildren<RenlabexUISprite>();
                    for (int i = 0; i < arrSpriteChild.Length; ++i)
                    {
                        arrSpriteChild[i].gray = !enableState;
                    }
                }
            }
        }

        /// <summary>
        /// An update from any subscribed info makes that info the displayed one. If the update
        /// leaves it active, the big effect plays.
        /// </summary>
        private void OnHexagramsInfoUpdate(CHexagramsInfo aHexaInfo)
        {
            if (aHexaInfo == null)
            {
                return;
            }
            SetupHexaInfo(aHexaInfo);

            if (aHexaInfo.Active)
                SetBigTx();
        }

        /// <summary>
        /// Shows the big-effect objects and loads the pooled effect under m_uiTxBig[0] the first
        /// time only. Because the effect is a child of that object, hiding it with SetBigTxFalse
        /// hides the effect too. Later calls only show the objects again.
        /// </summary>
        private void SetBigTx()
        {
            for (int i = 0; i < m_uiTxBig.Length; ++i)
            {
                if (m_uiTxBig[i] != null)
                {
                    m_uiTxBig[i].SetActive(true);
                }
            }

            if (m_objEffect == null && !objEffectKey)
            {
                if (AData<SourceData>.Dict.ContainsKey(91100968))
                {
                    ResourceManager.DelegateResourceLoaded aEvent11 = (strResourcePath, objResource) =>
                    {
                        if (objResource != null)
                        {
                            var cc = ResourceManager.Instance.GetPooled(strResourcePath,
                                ResourceManager.E_ResourceTag.Effects, Vector3.zero,
                                Quaternion.identity, m_uiTxBig[0].transform);
                            if (cc != null)
                            {
                                m_objEffect = cc.gameObject;

                                m_objEffect.transform.parent = m_uiTxBig[0].transform;
                                m_objEffect.transform.localScale = Vector3.one;
                                m_objEffect.transform.localPosition = Vector3.zero;

                                // Turning the effect off and then on again makes its components
                                // receive OnEnable, even when the pooled object came back already
                                // active.
                                m_objEffect.SetActive(false);
                                m_objEffect.SetActive(true);
                            }
                        }
                    };

                    // The key is set before LoadResource, so a callback that runs synchronously
                    // still finds the key set.
                    objEffectKey = true;

                    ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91100968].SourcePath,
                        ResourceManager.E_ResourcePersistType.Auto, aEvent11);
                }
            }

            // Each call schedules its own one-shot hide 3.5 seconds later.
            TimeCallBack.BeginForNormalCallBack(this, 3.5f, SetBigTxFalse, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Timer callback. iTarget is not read. It only hides the objects and does not release the
        /// effect.
        /// </summary>
        private void SetBigTxFalse(object iTarget)
        {
            for (int i = 0; i < m_uiTxBig.Length; ++i)
            {
                if (m_uiTxBig[i] != null)
                {
                    m_uiTxBig[i].SetActive(false);
                }
            }
        }

        #endregion

        #region 红点
        /// <summary>
        /// Needs both a skill and a rendered info, or the click does nothing. An open slot that is
        /// already selected in the current plan is changed only when the logic's isChangeState is
        /// set. Otherwise a notice is shown. An open slot that is not selected is made active. A
        /// closed slot's panel gets SetActiveA, and an open request is sent with the skill ID and
        /// hexagram ID.
        /// </summary>
        private void OnClickOpenOrActive(GameObject go)
        {
            if (m_aSkillInfo == null || m_aHexagramsInfo == null)
            {
                return;
            }
            if (m_aHexagramsInfo.Open)
            {
                if (m_iLogic.GetSelectJewelActiveState(CurCheckPlan, m_aSkillInfo.nID, m_aHexagramsInfo.DatHexagrams.iId))//如果已经选中
                {
                    if(m_iLogic.isChangeState)
                    {
                        m_iLogic.SetActiveJewel(m_aSkillInfo.nID, m_aHexagramsInfo);
                    }
                    else
                        m_iLogic.MoudelPlay.ShowNotice(90091164, 0);//取消激活空位表示
                }
                else//未选中选中
                {
                    m_iLogic.SetActiveJewel(m_aSkillInfo.nID, m_aHexagramsInfo);
                }
            }
            else
            {
                if (m_aHexagramsPanel != null)
                {
                    m_aHexagramsPanel.SetActiveA();
                }
                m_iLogic.OpenHexa(m_aSkillInfo.nID, m_aHexagramsInfo.DatHexagrams.iId);
            }
        }

        #endregion

        #region 符石方案

        /// <summary>
        /// 刷新当前选中方案
        /// </summary>
        private void RefreshCurSelectPlan()
        {
            if (m_labSkillJewelPlan != null)
            {
                string planNameStatus = string.Empty;

                switch (m_iLogic.CurSelectSkillJewelPlan)
                {
                    case E_CheckSkillPlan.One:
                        planNameStatus = CTools.GetTextByStrID(90178374);
                        break;
                    case E_CheckSkillPlan.Two:
                        planNameStatus = CTools.GetTextByStrID(90178375);
                        break;
                }

                m_labSkillJewelPlan.text = CTools.GetTextByStrID(90178373, planNameStatus);
            }
        }

        #region 方案按钮
        /// <summary>
        /// Clicking the plan already in use does nothing. With pending changes, a box offers
        /// OnClickCloseTip and OnClickOkTip. Otherwise the switch is applied at once, and the use
        /// button shows only if the new plan differs from the logic's saved plan.
        /// </summary>
        private void OnClickPlan1(GameObject go)
        {
            if(CurCheckPlan == E_CheckSkillPlan.One)
            {
                return;
            }

            TempCheckPlan = E_CheckSkillPlan.One;

            if (HadChange)
            {
                m_iLogic.MoudelPlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(
                CTools.GetTextByStrID(90178431),
                CTools.GetTextByStrID(90178379),
                CTools.GetTextByStrID(90090047),
                CTools.GetTextByStrID(90090046),
                OnClickCloseTip,
                OnClickOkTip);
            }
            else
            {
                OnClickCloseTip();
                SetOKBtn(TempCheckPlan != m_iLogic.CurSelectSkillJewelPlan);
            }       
        }

        /// <summary>
        /// Plan two is gated by the player's level before the already-current check. The notice
        /// value is second_rune minus 1000000, and the raw value is used when that is negative.
        /// Example: 1000050 gives 50, and 40 gives -999960, so 40 is shown. After the notice, the
        /// toggles are reverted to CurCheckPlan.
        /// </summary>
        private void OnClickPlan2(GameObject go)
        {
            if (!m_iLogic.MoudelPlay.RoleInfo.ComparisonLevel(GameConfigData.Get().second_rune))
            {
                int levelValue = GameConfigData.Get().second_rune - 1000000;
                if (levelValue < 0)
                {
                    levelValue = GameConfigData.Get().second_rune;
                }
                m_iLogic.MoudelPlay.ShowNotice(CTools.GetTextByStrID(90178420, levelValue), 0, true, false);
                m_objTogPlan1.value = CurCheckPlan == E_CheckSkillPlan.One;
                m_objTogPlan2.value = CurCheckPlan == E_CheckSkillPlan.Two;
                return;
            }

            if (CurCheckPlan == E_CheckSkillPlan.Two)
            {
                return;
            }
            TempCheckPlan = E_CheckSkillPlan.Two;

            if (HadChange)
            {
                m_iLogic.MoudelPlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(
                CTools.GetTextByStrID(90178431),
                CTools.GetTextByStrID(90178379),
                CTools.GetTextByStrID(90090047),
                CTools.GetTextByStrID(90090046),
                OnClickCloseTip,
                OnClickOkTip);
            }
            else
            {
                OnClickCloseTip();
                SetOKBtn(TempCheckPlan != m_iLogic.CurSelectSkillJewelPlan);
            }
        }

        /// <summary>
        /// Sends before CurCheckPlan is replaced, so the pending selection is sent for the plan
        /// being left. It then switches to TempCheckPlan and rebuilds from the first job skill.
        /// </summary>
        private void OnClickOkTip()
        {
            HadChange = false;

            SetOKBtn(HadChange);

            OnClickSendMsg(null);

            CurCheckPlan = TempCheckPlan;

            m_iLogic.ResetActiveJewel(CurCheckPlan);

            m_iLogic.SetChangeState(false);

            if (m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList.Count > 0)
            {
                Setup(m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList[0]);
                m_aUiCurveSkill.ResetPosition();
            }
        }

        /// <summary>
        /// Switches to TempCheckPlan without sending, which drops any pending selection. If there
        /// are no job skills, the slots keep their old data, though the plan still changes.
        /// </summary>
        private void OnClickCloseTip()
        {
            CurCheckPlan = TempCheckPlan;

            m_iLogic.ResetActiveJewel(CurCheckPlan);

            m_iLogic.SetChangeState(false);

            HadChange = false;

            SetOKBtn(CurCheckPlan != m_iLogic.CurSelectSkillJewelPlan);

            if (m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList.Count > 0)
            {
                Setup(m_iLogic.MoudelPlay.RoleInfo.SkillInfo.JobSkillList[0]);
                m_aUiCurveSkill.ResetPosition();
            }
        }

        /// <summary>
        /// Runs when the skill info reports a successful activation. It resets to the current plan,
        /// clears the pending flag, updates each slot's selection mark, re-renders, refreshes the
        /// plan label and plays the effect. With no rendered info, SetupHexaInfo returns early.
        /// </summary>
        private void SucessActive()
        {
            m_iLogic.ResetActiveJewel(CurCheckPlan);

            m_iLogic.SetChangeState(false);

            HadChange = false;

            SetOKBtn(CurCheckPlan != m_iLogic.CurSelectSkillJewelPlan);

            RefreshJewelActiveEffect();

            SetupHexaInfo(m_aHexagramsInfo);

            RefreshCurSelectPlan();

            //播放大特效
            SetBigTx();
        } 

        private void SetOKBtn(bool state)
        {
            CommonDesigner.SetObjectVisable(m_objUseJewel, state);
        }

        /// <summary>
        /// The GameObject argument is not read, which is why OnClickOkTip can pass null.
        /// </summary>
        private void OnClickSendMsg(GameObject go)
        {
            m_iLogic.SendActiveMsg(CurCheckPlan);
        }
        #endregion

        #region 配置方案

        /// <summary>
        /// Raised when a jewel is selected. The change is marked pending, so the use button appears
        /// and later plan switches ask for confirmation first.
        /// </summary>
        private void SelectJewel(CHexagramsInfo JewelInfo)
        {
            HadChange = true;

            SetOKBtn(HadChange);

            SetupHexaInfo(JewelInfo);

            SetBigTx();
        }

        /// <summary>
        /// Each slot panel re-checks its own selected state.
        /// </summary>
        private void RefreshJewelActiveEffect()
        {
            if (m_arrHexas != null)
            {
                for (int i = 0; i < m_arrHexas.Length; ++i)
                {
                    m_arrHexas[i].CheckHadSelect();
                }
            }
        }
        #endregion      
        #endregion
        
    }

}
