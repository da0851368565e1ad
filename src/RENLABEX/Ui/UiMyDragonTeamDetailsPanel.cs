/*
 * Fills the main tab of the dragon team detail window and keeps it current. Init takes the window
 * logic from UiLogic and subscribes to its refresh events. SetUp then caches the team's major info
 * and writes the name, icons, level, rank and experience. It also sets up the leader button,
 * builds the task and score-challenge detail panels under m_traActivityDetails, and wires every
 * activity item to OpenActivityDetails. Later events rewrite parts of the header, and Release
 * unsubscribes and disposes the detail panels, so calls are expected in the order Init, SetUp,
 * Release.
 */
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMyDragonTeamDetailsPanel : UiMyDragonTeamDetailsParentPanel
    {
        /// <summary>
        /// The SerializeField attribute sits before the region directive, but it still applies to
        /// m_lbGloryScore below.
        /// </summary>
        [SerializeField]
        #region 荣耀积分
        [Header("荣耀积分")]
        private UILabel m_lbGloryScore;
        #endregion

        #region 经验和最大等级的开关（互斥）
        /// <summary>
        /// m_uiMaxLevelSwitch and m_uiExpSwitch are kept mutually exclusive by SetUpMaxLevelOrExp:
        /// exactly one of them is visible after it runs.
        /// </summary>
        [Header("经验和最大等级的开关（互斥）")]
        [Header("最大等级的开关")]
        [SerializeField]
        private GameObject m_uiMaxLevelSwitch;

        [Header("经验显示的开关")]
        [SerializeField]
        private GameObject m_uiExpSwitch;

        [Header("寻龙团经验")]
        [SerializeField]
        private UILabel m_uiTeamExp;

        [Header("寻龙团经验条")]
        [SerializeField]
        private UIProgressBar m_uibarTeamExp;
        #endregion

        #region 寻龙团综合信息
        [SerializeField]
        [Tooltip("寻龙团名字")]
        private UILabel m_uiTeamName;

        [SerializeField]
        [Tooltip("寻龙团图片")]
        private UISprite m_uiTeamIcon;

        [SerializeField]
        [Tooltip("寻龙团背景")]
        private UISprite m_uiTeamIconBg;

        [SerializeField]
        [Tooltip("寻龙团等级")]
        private UILabel m_uiTeamLv;

        [Header("本服排名")]
        [SerializeField]
        private UILabel m_uiTeamRank;

        [Header("排行榜按钮")]
        [SerializeField]
        private UIButton m_btnAllRank;
        #endregion

        #region 寻龙团活动条
        [SerializeField]
        [Tooltip("专属活动的挂点")]
        private Transform m_uiTraActivityPar;

        [SerializeField]
        [Tooltip("专属活动Item列表")]
        private List<UiDragonTeamActivityItemPanel> m_ltActivityItem;

        [Header("专属活动问号")]
        [SerializeField]
        private UIButton m_btnActivityTips;

        [Header("专属活动滑动")]
        [SerializeField]
        private UIScrollView m_uiActivityScrollView;

        [Header("专属活动Table")]
        [SerializeField]
        private UITable m_uiActivityPoint;
        #endregion

        #region 专属活动详情
        /// <summary>
        /// Detail panels are stored in the order SetUp creates them: the task panel is at index 0
        /// and the score-challenge panel at index 1. OpenActivityDetails selects by this position,
        /// so changing the creation order changes which index opens which panel.
        /// </summary>
        private List<UiMyDragonTeamActivityInfoPanel> m_ltDragonActivityInfo = new List<UiMyDragonTeamActivityInfoPanel>();
        [Header("专属活动详情面板挂点(Task)")]
        [SerializeField]
        private Transform m_traActivityDetails;

        [Tooltip("规则的按钮")]
        [SerializeField]
        private GameObject m_uiBtnRule;

        /// <summary>
        /// This is the same instance as entry 0 of m_ltDragonActivityInfo, kept separately so
        /// UpdateDragonTeamTask can reach it. Release disposes it through the list and only drops
        /// this reference.
        /// </summary>
        private UIMyDragonTeamDetailsByTaskInfoPanel m_uiTaskPanel;
        #endregion

        #region 按钮相关
        [Header("按钮相关")]
        [SerializeField]
        [Tooltip("修改团队信息的按钮")]
        private GameObject m_uiSetUpTeamInfo;
        #endregion

        /// <summary>
        /// Set only in Init. It stays null when UiLogic is not a UiMyDragonTeamDetailsLogic, and in
        /// that case SetUp returns at once and no events are subscribed.
        /// </summary>
        private UiMyDragonTeamDetailsLogic m_iUiLogic;
        private MyDragonGroupMajorInfo m_aMyDragonGroupMajorInfo;
       
        #region 寻龙赏玩法
        UiDragonTeamPeculiarityLogic aPeculiarityLogic;
        #endregion 


       
        public UiMyDragonTeamDetailsPanel()
        {
            
        }

        public override void Init()
        {
            // The events below are subscribed only when the cast succeeds. That is why
            // InitLeaderBtn can use m_iUiLogic without a null check.
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.EventRefreshMyDragonGroupMajorInfo += RefreshExpShow;

                //寻龙团等级更新
                m_iUiLogic.EventUpdateDragonTeamParam -= UpdateDragonTeamParam;
                // Removing the handler before adding it keeps a single subscription if Init runs
                // more than once. The RefreshExpShow subscription above is added without that
                // removal.
                m_iUiLogic.EventUpdateDragonTeamParam += UpdateDragonTeamParam;

                //专属任务更新
                m_iUiLogic.EventUpdateDragonTeamTask -= UpdateDragonTeamTask;
                m_iUiLogic.EventUpdateDragonTeamTask += UpdateDragonTeamTask;

                //按钮权限更新
                m_iUiLogic.EventUpdateBtn -= InitLeaderBtn;
                m_iUiLogic.EventUpdateBtn += InitLeaderBtn;
            }

            //界面上现有荣耀积分的数据更新
            if (m_lbGloryScore != null && m_iUiLogic != null)
            {
                // The score comes from the role info, because SetUp has not yet cached the major
                // info at this point. None of this panel's handlers rewrite this label afterwards.
                m_lbGloryScore.text = m_iUiLogic.MoudlePlay.RoleInfo.DragonGroupMajorInfo.aGloryInfo.nGloryScore.ToString();
            }

            // The base Init runs only after the subscriptions are in place.
            base.Init();
        }

        //打开商店
        private void OnClickShop(GameObject aSender)
        {
            m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_Shop, (int)E_MallShopType.EMST_License);
        }

        public override void UpdateRedPoint()
        {
            base.UpdateRedPoint();
        }

        /// <summary>
        /// Mirrors Init by removing the same handlers from the same sources, then disposes every
        /// detail panel SetUp created.
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.EventRefreshMyDragonGroupMajorInfo -= RefreshExpShow;
                //寻龙团等级更新
                m_iUiLogic.EventUpdateDragonTeamParam -= UpdateDragonTeamParam;
                //专属任务更新
                m_iUiLogic.EventUpdateDragonTeamTask -= UpdateDragonTeamTask;
                //按钮权限更新
                m_iUiLogic.EventUpdateBtn -= InitLeaderBtn;
            }
            if (m_ltDragonActivityInfo != null)
            {
                for(int i = 0;i< m_ltDragonActivityInfo.Count;i ++)
                {
                    m_ltDragonActivityInfo[i].Release();
                    // Each panel is released first and then its GameObject is removed through the
                    // window logic that added it.
                    UiLogic.RemovePanel(m_ltDragonActivityInfo[i].gameObject);
                }
                // Clearing matters because SetUp appends to this list. Without the clear, a second
                // SetUp would push the new panels to indices 2 and 3, and OpenActivityDetails
                // would select stale entries.
                m_ltDragonActivityInfo.Clear();
            }
            if (m_uiTaskPanel != null)
            {
                m_uiTaskPanel = null;
            }
            base.Release();
           
        }

        /// <summary>
        /// Each early return skips every later stage. A null major info leaves the header and
        /// detail panels unfilled, and a missing detail anchor still lets the header and base SetUp
        /// run but builds no detail panels and sets up no activity items.
        /// </summary>
        public override void SetUp()
        {

            if (m_iUiLogic == null)
            {
                return;
            }
            // The major info is cached here and read later by RefreshExpShow and
            // UpdateDragonTeamParam, so those handlers do nothing until SetUp has cached it.
            m_aMyDragonGroupMajorInfo = m_iUiLogic.DragonGroupMajorInfo;
            if (m_aMyDragonGroupMajorInfo == null)
            {
                BLog.E("寻龙团信息为空");
                return;
            }

            #region 三绑 + 等级
            //寻龙团名字
            if (m_uiTeamName != null) { m_uiTeamName.text = m_aMyDragonGroupMajorInfo.groupName; }

            //寻龙团图片
            if (m_uiTeamIcon != null) { SetIcon(m_uiTeamIcon, m_aMyDragonGroupMajorInfo.iconId); }

            //寻龙团背景
            if (m_uiTeamIconBg != null) { SetIcon(m_uiTeamIconBg, m_aMyDragonGroupMajorInfo.iconBackGround); }

            //寻龙团等级
            if (m_uiTeamLv != null) { m_uiTeamLv.text = m_aMyDragonGroupMajorInfo.grouplevel.ToString(); }

            if (m_uiTeamRank != null)
            {
                // A positive rank is shown as the number, so rankId 7 shows "7". Zero or a
                // negative value shows a localized text instead.
                if (m_aMyDragonGroupMajorInfo.rankId > 0)
                {
                    m_uiTeamRank.text = m_aMyDragonGroupMajorInfo.rankId.ToString();
                }
                else
                {
                    m_uiTeamRank.text = CTools.GetTextByStrID(90091231);
                }
            }

            //经验值的显示
            RefreshExpShow();

            // The click event is added on every SetUp call, unlike the rule button below, which
            // assigns onClick.
            if (m_btnAllRank != null) { ToolsForUI.AddClickEvent(m_btnAllRank.gameObject, OnClickRank); }

            //专属活动的Toggle按钮
            InitLeaderBtn();
            #endregion

            base.SetUp();

            #region 专属任务活动 
            //寻龙特权的专属任务
            //获取到专属任务信息面板
            if (m_traActivityDetails == null)
            {
                return;
            }

            // The task prefab is instantiated under the detail anchor. If loading fails, the
            // method returns before the activity items are set up.
            GameObject _traActivityDetailsByTask = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_TaskInformationModel.prefab", m_traActivityDetails);
            if (_traActivityDetailsByTask == null)
            {
                return;
            }
            UIMyDragonTeamDetailsByTaskInfoPanel _info = _traActivityDetailsByTask.GetComponent<UIMyDragonTeamDetailsByTaskInfoPanel>();
            if (_info == null)
            {
                // The instance is removed when it lacks the expected component, so no orphan
                // object stays under the anchor.
                m_iUiLogic.RemovePanel(_traActivityDetailsByTask);
                return;
            }
            // The window logic is handed to the panel before its Init and SetUp run. SetUp also
            // receives the task model from the cached major info.
            _info.UiLogic = m_iUiLogic;
            _info.Init();
            _info.SetUp(m_iUiLogic, m_aMyDragonGroupMajorInfo.aTeamTaskModel);
            m_ltDragonActivityInfo.Add(_info);
            m_uiTaskPanel = _info;
            #endregion 

            #region 寻龙团积分挑战
            // If this second load or the component check fails, the task panel stays in the list
            // alone and the activity items are not set up.
            _traActivityDetailsByTask = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_TaskJiFenModel.prefab", m_traActivityDetails);
            if (_traActivityDetailsByTask == null)
            {
                return;
            }
            UIMyDragonTeamDetailsByBattlegroundInfoPanel _jifen = _traActivityDetailsByTask.GetComponent<UIMyDragonTeamDetailsByBattlegroundInfoPanel>();
            if (_jifen == null)
            {
                m_iUiLogic.RemovePanel(_traActivityDetailsByTask);
                return;
            }
            _jifen.UiLogic = m_iUiLogic;
            _jifen.Init();
            _jifen.SetUp();
            // Only the score panel is hidden, so the task panel is what is shown until
            // OpenActivityDetails switches.
            CommonDesigner.SetObjectVisable(_jifen.gameObject, false);
            m_ltDragonActivityInfo.Add(_jifen);
            #endregion

            //寻龙特权的专属活动
            m_ltActivityItem[0].SetToggleRefrash();
            for (int i = 0; i < m_ltActivityItem.Count; i++)
            {
                m_ltActivityItem[i].SetUp(i);
                // The handler is assigned with "=", not "+=", so a repeated SetUp replaces the
                // delegate instead of stacking it.
                m_ltActivityItem[i].EventOnOpenDetail = OpenActivityDetails;
            }

            //专属活动按钮
            if (m_uiBtnRule != null)
            {
                UIEventListener.Get(m_uiBtnRule).onClick = OnClickRule;
            }
        }

        /// <summary>
        /// Runs from SetUp and on the module's major-info refresh event. It does nothing until
        /// SetUp has cached the info, and nothing when the current level has no table entry.
        /// </summary>
        private void RefreshExpShow()
        {
            if (m_aMyDragonGroupMajorInfo == null)
            {
                return;
            }
            DragonTeamData _m_theLevelData = DragonTeamData.GetDragonTeamDataByLevel(m_aMyDragonGroupMajorInfo.grouplevel);
            if (_m_theLevelData == null)
            {
                return;
            }

            DragonTeamData _theNextLevelData = DragonTeamData.GetDragonTeamDataByLevel(m_aMyDragonGroupMajorInfo.grouplevel + 1);
            // When a next level exists, the text and bar use the current level's nExp as the
            // denominator. For example, exp 300 and nExp 1200 give "300/1200" and a bar value of
            // 0.25. When no next level exists, the team is at the top level and the max-level
            // switch is shown instead of the experience switch.
            if (_theNextLevelData != null)//这个不为空代表  当前等级与下一个等级都有
            {
                if (m_uiTeamExp != null) { m_uiTeamExp.text = m_aMyDragonGroupMajorInfo.exp + "/" + _m_theLevelData.nExp; }
                // Multiplying by 1.0f makes this a float division. Integer division would give 0
                // for every value below nExp.
                if (m_uibarTeamExp != null) { m_uibarTeamExp.value = m_aMyDragonGroupMajorInfo.exp * 1.0f / _m_theLevelData.nExp; }
            }
            else //这个为空代表 当前等级有下一个等级没有  所以处于最高等级
            {
                //显示最高等级
                SetUpMaxLevelOrExp(_theNextLevelData == null);
            }
           
        }

        //初始化寻龙团的领队按钮
        private void InitLeaderBtn()
        {
            // Runs at SetUp and again on EventUpdateBtn. A leader gets a visible button with the
            // click bound, and anyone else gets it hidden. Both callers only reach this point with
            // m_iUiLogic set.
            if (m_uiSetUpTeamInfo != null)
            {
                if (m_iUiLogic.IsTeamLeader())
                {
                    NGUITools.SetActive(m_uiSetUpTeamInfo, true);
                    UIEventListener.Get(m_uiSetUpTeamInfo).onClick = OnClickSetUpTeamInfo;
                }
                else
                {
                    NGUITools.SetActive(m_uiSetUpTeamInfo, false);
                }
            }
        }

        private void OpenActivityDetails(int nIndex)
        {
            // An index outside the list logs an error and leaves every panel's visibility as it
            // was.
            if (nIndex < 0 || nIndex >= m_ltDragonActivityInfo.Count)
            {
                BLog.E(string.Empty);
                return;
            }
            for (int i = 0; i < m_ltDragonActivityInfo.Count; i += 1)
            {
                // Exactly the chosen panel is shown and all others are hidden. Index 1 hides the
                // task panel and shows the score-challenge panel.
                if(i == nIndex)
                {
                    m_ltDragonActivityInfo[i].SetActive(true);
                } else
                {
                    m_ltDragonActivityInfo[i].SetActive(false);
                }
            }
        }


        #region 按钮相关
        //查看排行榜按钮
        void OnClickRank(GameObject obj)
        { 
            m_iUiLogic.OnClickRanking();
        }

        //规则按钮
        void OnClickRule(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickRule();
            }
        }

        //设置成最大等级或者经验显示
        void SetUpMaxLevelOrExp(bool bMaxLevel)
        {
            CommonDesigner.SetObjectVisable(m_uiMaxLevelSwitch, bMaxLevel);
            CommonDesigner.SetObjectVisable(m_uiExpSwitch, !bMaxLevel);
        }

        //修改团队信息按钮
        void OnClickSetUpTeamInfo(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickSetUpTeamInfo();
            }
        }
        #endregion

        #region 通知层级刷新的接口
        //通知界面切换寻龙团专属任务
        void UpdateDragonTeamTask()
        {
            // Only the task panel created in SetUp is refreshed. Before SetUp, or when creating
            // the panel failed, this does nothing.
            if (m_uiTaskPanel != null)
            {
                m_uiTaskPanel.UpdateParam();
            }
        }

        //通知界面刷新
        void UpdateDragonTeamParam(EUpdateDragonTeamInfoType eType)
        {
            if (m_aMyDragonGroupMajorInfo == null)
            {
                return;
            }
            // Only the icon and name cases change the header. The Emblems and Leader cases, and
            // any other value, leave it untouched. Values are read from the info object cached in
            // SetUp.
            switch (eType)
            {
                case EUpdateDragonTeamInfoType.Emblems: break;
                case EUpdateDragonTeamInfoType.GroupHookupAndIcon:
                    if (m_uiTeamIcon != null) { SetIcon(m_uiTeamIcon, m_aMyDragonGroupMajorInfo.iconId); }
                    if (m_uiTeamIconBg != null) { SetIcon(m_uiTeamIconBg, m_aMyDragonGroupMajorInfo.iconBackGround); }
                    break;
                case EUpdateDragonTeamInfoType.Leader: break;
                case EUpdateDragonTeamInfoType.Name:
                    if (m_uiTeamName != null) { m_uiTeamName.text = m_aMyDragonGroupMajorInfo.groupName; }
                    break;
            }
        }
        #endregion

        public override EMyDragonTeamDetails GetEMyDragonTeamDetailsType()
        {
            return EMyDragonTeamDetails.Main;
        }


    }
}
