/*
 * Shows the union invasion opening window: the attacking union names, the defending union,
 * side-specific reward previews and button text, and a time line that counts down while the
 * activity runs. Init wires the buttons, and ShowFinished fills the page in order: SetUi,
 * InitAward, then InitActivityTime. A repeating 0.2 second timer redraws the remaining time from a
 * fixed end tick and, once time runs out, switches the label to the scheduled open time. Release
 * stops the timer and frees the reward panels.
 */
using Bomber;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor] // 窗口编辑器(请认真遵守命名规则，否则会编译报错！！！！)
    public class UiUnionInvadeOpenDesigner : NGUIDesignerBase
    {

        //============================================编辑器公开参数，具体设定请在NGUIDesignerEditor.cs脚本进行编辑！！！

        [SerializeField]
        [Header("关闭")]
        private GameObject m_aObjClose = null;

        [SerializeField]
        [Header("帮助")]
        private GameObject m_aHelpObj = null;

        [SerializeField]
        [Header("进攻方公会名table")] 
        private UITable m_uiAttackTable = null;

        [SerializeField]
        [Header("进攻方公会名List")] 
        private List< UILabel> m_ltUiAttackLabels = null;

        [SerializeField]
        [Header("防守方公会名")]
        private UILabel m_uiDefendLabel = null;

        [SerializeField]
        [Header("入侵人数文本")] 
        private UILabel m_uiInvadeNumLabel = null;

        [SerializeField]
        [Header("入侵奖励/防守奖励文字")]
        private UILabel m_uiSideLabel = null;

        [SerializeField]
        [Header("奖励预览table")] 
        private UITable m_uiAwardTable = null;

        [SerializeField]
        [Header("活动开始时间")] 
        private UILabel m_uiOpenTimeLabel = null;

        [SerializeField]
        [Header("进入入侵按键")] 
        private GameObject m_aEnterBtnObj = null;

        [SerializeField]
        [Header("进入入侵按键背景")]
        private RenlabexUISprite m_uiEnterBtnSprite = null;

        [SerializeField]
        [Header("描述文本1")]
        private UILabel m_uiDesLabel1 = null;

        [SerializeField]
        [Header("描述文本2")]
        private UILabel m_uiDesLabel2 = null;
        //============================================Member.
        private List<UiCommonSmallItemPanel> m_ltAwardPanel;
        /// <summary>
        /// Set in Init; all page data comes from it, so Init must run before ShowFinished.
        /// </summary>
        private UiUnionInvadeOpenWndLogic m_uiLogic;
        /// <summary>
        /// One timer owned by this panel; it is stopped before each restart and on Release, so only
        /// one countdown runs at a time.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();
        /// <summary>
        /// Holds the end tick rather than a remaining count: the remaining seconds times 1000 plus
        /// the tick at start.
        /// </summary>
        int residueTime;    // 活动倒计时
        //============================================Methods 
        
        /*--------------------------------		Init		--------------------------------------------*/
        public override void Init()
        {
            m_uiLogic = (UiUnionInvadeOpenWndLogic)base.UiLogic;
            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {

            SetUi();

            InitAward();

            InitActivityTime();

            base.ShowFinished();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_timer);
            InitTheEvent(false);
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltAwardPanel, m_uiLogic);
            base.Release();
        }

        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                ToolsForUI.AddClickEvent(m_aHelpObj, OnClickHelp);
                ToolsForUI.AddClickEvent(m_aObjClose, OnClickClose);
                ToolsForUI.AddClickEvent(m_aEnterBtnObj, OnClickEnter);
            }
            else
            {

            }
        }
        #region Function.

        private void SetUi()
        {               
               SetLabelText(m_uiDesLabel1, 90161797);
               SetLabelText(m_uiDesLabel2, 90161798);

            // Each label slot shows the union name at the same index, and slots beyond the name
            // list or with a null name are hidden. For example, five slots and two names show two
            // labels.
            if (m_ltUiAttackLabels != null)
            {
                List<string> ltUnionInfo = m_uiLogic.UnionInvadeMatchInfo.AttackUnionNames;
                int listSize = m_ltUiAttackLabels.Count;
                for (int i = 0; i < listSize; i++)
                {
                    UILabel label = m_ltUiAttackLabels[i];

                    if (label == null)
                    {
                        continue;
                    }


                    bool IsSetText = false;
                    if ((ltUnionInfo != null) && (ltUnionInfo.Count > i) && (ltUnionInfo[i] != null))
                    {
                        CTools.SetActive(label.gameObject,true);
                        SetLabelText(label, CTools.GetTextByStrID(90161794, ltUnionInfo[i]));
                        IsSetText = true;
                    }

                    if (IsSetText == false)
                    {
                        CTools.SetActive(label.gameObject, false);
                    }
                }

                if (m_uiAttackTable != null)
                {
                    // The table is laid out again after labels were shown or hidden, so the
                    // visible names stay packed together.
                    m_uiAttackTable.Reposition();
                }
            }
            
           
            // When there is no defending union name, the defend label keeps its prefab text.
            if (m_uiDefendLabel != null && m_uiLogic.UnionInvadeMatchInfo.DefendUnionName != null)
            {
                SetLabelText(m_uiDefendLabel, CTools.GetTextByStrID(90161794, m_uiLogic.UnionInvadeMatchInfo.DefendUnionName));
            }
        }

        private void InitActivityTime()
        {
            bool isActivityOpen = false;
            // 活动结束倒计时
            if (m_uiLogic.CheckUnionInvadeOpen() && m_uiLogic.GetUnionInvadeActivityInfo() != null && m_uiLogic.GetUnionInvadeActivityInfo().aActiveData != null)
            {
                int ss = m_uiLogic.m_iMoudlePlay.LogicActivity.GetResidueTime(m_uiLogic.GetUnionInvadeActivityInfo().aActiveData);
                // Example: 90 seconds left at tick 5000 gives an end of 95000, so a later call at
                // tick 20000 leaves 75000 for TimeCounting.
                residueTime = ss * 1000 + CTools.TickCount();

                if (ss > 0)
                {
                    isActivityOpen = true;
                    TimeCallBack.StopAllSelf(m_timer);
                    // Calling once before the timer starts fills the label at once instead of
                    // after the first 0.2 second wait.
                    TimeCounting(m_timer);
                    TimeCallBack.BeginForNormalCallBack(m_timer, 0.2f, TimeCounting, TimeCallBack.E_Style.E_Style_Repeat);
                }
            }

            if (!isActivityOpen)
            {
                SetLabelInvadeOpenTime();
            }
        }


        /// <summary>
        /// The remaining value is the end tick minus the current tick, formatted into the label. At
        /// zero or below, the timer stops and the open time is shown instead.
        /// </summary>
        private void TimeCounting(System.Object timer)
        {
            int ss = residueTime - CTools.TickCount();

            if (ss > 0)
            {
                SetLabelText(m_uiOpenTimeLabel, CTools.GetTextByStrID(90161478, CTools.Get00_00TimeFormat(ss)));
            }
            else
            {
                TimeCallBack.StopAllSelf(m_timer);
                SetLabelInvadeOpenTime();
            }
        }

        private void InitAward()
        {
            int[] ltAward;
            int txtLabel;
            int txtBtn;
            // The player's side picks the reward list from the config, along with the text ids for
            // the side label and the enter button.
            bool IsDefenceSide = (m_uiLogic.UnionInvadeMatchInfo.UnionInvadeSide == E_UnionInvadeSide.E_DEFENCE_UNION_SIDE);

            // true 我方是防守   false 我方是入侵
            if (IsDefenceSide)
            {
                ltAward = UnionInvadeConfigData.Get().defence_showreward;
                txtLabel = 90161476;
                txtBtn = 90161800;
            }
            else
            {
                ltAward = UnionInvadeConfigData.Get().attack_showreward;
                txtLabel = 90161475;
                txtBtn = 90161799;

            }

            SetLabelText(m_uiSideLabel, txtLabel); //“入侵联盟信息”/ “防守联盟信息”
            SetBtnText(m_aEnterBtnObj, txtBtn); //“入侵战神神殿”/ “防守圣域”

            // 初始化入侵/防守奖励
            if ((m_uiAwardTable != null) && (ltAward != null))
            {
                GameObject itemObj = null;
                UiCommonSmallItemPanel itemLogic = null;
                
                // Old panels are freed before new ones are built, so a repeated ShowFinished
                // leaves no duplicates in the table.
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltAwardPanel, m_uiLogic);
                m_ltAwardPanel = new List<UiCommonSmallItemPanel>();

                int length = ltAward.Length;
                // Each configured reward id becomes one small item panel. A prefab without
                // UiCommonSmallItemPanel is removed and skipped, so the list can hold fewer panels
                // than there are ids.
                for (int i = 0; i < length; i++)
                {
                    itemObj = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiAwardTable.transform);
                    if (itemObj != null)
                    {
                        itemLogic = itemObj.GetComponent<UiCommonSmallItemPanel>();
                        if (itemLogic == null)
                        {
                            UiLogic.RemovePanel(itemObj);
                        }
                        else
                        {
                            itemLogic.UiLogic = UiLogic;
                            itemLogic.Init();
                            itemLogic.SetupData(ltAward[i]);
                            itemLogic.AddClickEvent(m_uiLogic.m_iMoudlePlay, m_uiLogic);

                            // Only kept panels are tracked, and Release frees exactly these.
                            m_ltAwardPanel.Add(itemLogic);
                        }
                    }
                }
                m_uiAwardTable.Reposition();
            }
        }


        /// <summary>
        /// GetLadderTime fills the string, which is then reformatted into the open-time text;
        /// without activity info the label is left unchanged.
        /// </summary>
        void SetLabelInvadeOpenTime()
        {
            string str = string.Empty;
            if (m_uiLogic.GetUnionInvadeActivityInfo() != null)
            {
                m_uiLogic.GetUnionInvadeActivityInfo().GetLadderTime(ref str);
                SetLabelText(m_uiOpenTimeLabel, CTools.GetTextByStrID(90161477, CTools.GetTime00_00byStr(str)));
            }
        }

        #endregion

        /// ---------------------------------------------------按钮监听函数

        // 帮助
        void OnClickHelp(GameObject go)
        {
            m_uiLogic.OnClickHelp();
        }

        // 关闭
        void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }

        // 进入 入侵/防守
        void OnClickEnter(GameObject go)
        {
            m_uiLogic.OnClickJoinInvade();
        }
    }
}
