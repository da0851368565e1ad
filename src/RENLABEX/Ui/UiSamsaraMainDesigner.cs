/*
 * Drives the main screen for a leveled mirror-challenge mode. It reads the level control held by
 * its logic object, shows the details of one selected level, and lays out a paged list that reuses
 * level-group panels. Init subscribes to refresh, reward, daily-parameter and month-card events,
 * and Release unsubscribes the same four. ShowFinished then runs UpdateParam, which picks the
 * current level, wires the buttons, builds the list and may play unlock effects. Panel clicks,
 * page jumps and refreshes each end in SetUpSelectSamsaraLevelData, so the name, requirements,
 * drops and action switches always describe one level.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    // 轮回镜
    public class UiSamsaraMainDesigner : NGUIDesignerBase
    {
        #region 界面控件

        [SerializeField]
        [Tooltip("轮回镜的名字")]
        private UILabel m_uiSamsaraLevelName;

        [SerializeField]
        [Tooltip("挑战等级")]
        private UILabel m_uiChallengeLevel;

        [SerializeField]
        [Tooltip("推荐战力")]
        private UILabel m_uiFightNum;

        [SerializeField]
        [Tooltip("刷新时间")]
        private UILabel m_uiResetTime;

        [SerializeField]
        [Tooltip("消耗的体力")]
        private UILabel m_uiConsume;

        [SerializeField]
        [Tooltip("召唤的人数")]
        private UILabel m_uiSummonRoleNum;

        /// <summary>
        /// Parent of the drop item panels kept in m_uiDragItem; it is repositioned after each
        /// refill so hidden items leave no gaps.
        /// </summary>
        [SerializeField]
        [Tooltip("掉落物品的挂点")]
        private UITable m_uiDropTable;

        [SerializeField]
        [Tooltip("轮回镜关卡的滑动")]
        private UIScrollView m_uiSamsarLevelScrollView;

        /// <summary>
        /// Cells are produced through the SetUpObj callback, one per group layer, and typed by
        /// SetupObjType so reused group prefabs can be told apart.
        /// </summary>
        [SerializeField]
        [Tooltip("轮回镜关卡用的ListControl")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField]
        [Tooltip("重置文字")]
        private UILabel m_uiResetText;

        // 左下角

        [Header("左下角的挑战记录和奖励")]
        [SerializeField]
        [Tooltip("上面的挑战奖励")]
        private SamsaraAward m_uiUpAward;

        // 下面

        [SerializeField]
        [Header("下面选中的关卡的关卡图标")]
        System.Collections.Generic.List<SelectSamsaraLevelModel> m_arrSelectLevel;

        // 中间生成出来的预设
        [SerializeField]
        [Header("中间区域的关卡的列表")]
        System.Collections.Generic.List<UiSamsaraGroupPanel> m_arrSamsaraGroup;

        #endregion

        #region 各种开关

        // 开启关闭用的Switch
        [Header("开关")]
        [SerializeField]
        [Tooltip("开始挑战的开关")]
        private GameObject m_objChallengeSwitch;

        /// <summary>
        /// SetUpBtnSwitch shows exactly one of the challenge, summon and finished switches for the
        /// selected level.
        /// </summary>
        [SerializeField]
        [Tooltip("召唤的开关")]
        private GameObject m_objSummonSwitch;

        /// <summary>
        /// Shown when the selected level is finished or at its max state, in place of both action
        /// switches.
        /// </summary>
        [SerializeField]
        [Tooltip("已经挑战的开关")]
        private GameObject m_objChallengeFinishSwitch;

        // 按钮
        [Header("按钮")]
        [SerializeField]
        [Tooltip("退出按钮")]
        private GameObject m_btnExit;

        [SerializeField]
        [Tooltip("帮助按钮")]
        private GameObject m_btnHelp;

        [SerializeField]
        [Tooltip("排行按钮")]
        private GameObject m_btnRank;

        [SerializeField]
        [Tooltip("重置")]
        private GameObject m_btnReset;

        [SerializeField]
        [Tooltip("开始挑战")]
        private GameObject m_btnStartChallenge;

        [SerializeField]
        [Tooltip("召唤")]
        private GameObject m_btnSummon;

        [SerializeField]
        [Tooltip("上一页")]
        private GameObject m_btnLeft;

        [SerializeField]
        [Tooltip("下一页")]
        private GameObject m_btnRight;

        /// <summary>
        /// Claims the daily reward; its red point follows the daily reward state in UpdateDayAward.
        /// </summary>
        [SerializeField]
        [Tooltip("领奖按钮")]
        private GameObject m_btnAward;

        // 新增红点
        [Header("新增红点")]
        [SerializeField]
        [Tooltip("领奖按钮上的红点")]
        private GameObject m_BtnAwardRedPointSwitch;

        [SerializeField]
        [Tooltip("重置上的红点")]
        private GameObject m_BtnResetRedPointSwitch;

        [SerializeField]
        [Tooltip("向左翻页按钮的红点")]
        private GameObject m_BtnLeftRedPointSwitch;

        [SerializeField]
        [Tooltip("向右翻页按钮的红点")]
        private GameObject m_BtnRightRedPointSwitch;

        // 新增
        [Header("新增")]
        [SerializeField]
        [Tooltip("轮回镜自动跳关的开关")]
        private UIToggle m_btnAutoSkipSwitch;

        /// <summary>
        /// m_btnNoCardShow is shown by RefreshMonthCardShow when the checked month card is absent
        /// or has no days left.
        /// </summary>
        [Header("月卡相关")]
        [SerializeField]
        [Tooltip("没有月卡时显示的部分")]
        private GameObject m_btnNoCardShow;

        [SerializeField]
        [Tooltip("获取月卡按钮")]
        private GameObject m_btnGetCard;

        #endregion

        /// <summary>
        /// 选择的的轮回镜的副本数据
        /// </summary>
        private SamsaraLevelModel m_aSelectSamsaraLevelData;

        /// <summary>
        /// 选择的轮回镜的对象
        /// </summary>
        private UiSamsaraLevelPanel m_aSelectSamsaraLevelPanel;

        /// <summary>
        /// 掉落的道具
        /// </summary>
        System.Collections.Generic.List<UiCommonSmallItemPanel> m_uiDragItem;

        // 逻辑
        UiSamsaraMainLogic m_iUiLogic;

        // 初始化
        public override void Init()
        {
            // Init传的是逻辑层的信息
            m_iUiLogic = UiLogic as UiSamsaraMainLogic;

            // 复制给实例
            if (null != m_iUiLogic)
            {
                // These four subscriptions are undone one for one in Release; adding one here
                // without removing it there would leave handlers firing into a released designer.
                m_iUiLogic.MySamsaraLevelControl.EventRefreshSamsaraMirror += RefreshSamsaraMirror;
                m_iUiLogic.MySamsaraLevelControl.EventUpdateReward += UpdateReward;
                m_iUiLogic.EventUpdateSamsaraParam += UpdateDayParam;
                m_iUiLogic.MoudlePlay.LogicWelfare.OnBuyMonthCardNofity += OnBuyCard;
            }

            // Group panels are initialised before base.Init, and each is initialised again in
            // SetUpObj whenever it is bound to a layer.
            if (null != m_arrSamsaraGroup)
            {
                for (int i = 0; i < m_arrSamsaraGroup.Count; i++)
                {
                    if (null != m_arrSamsaraGroup[i])
                    {
                        m_arrSamsaraGroup[i].Init();
                    }
                }
            }

            // 基类
            base.Init();
            // Registered after base.Init, with no null check on the button.
            ToolsForUI.AddClickEvent(m_btnGetCard, OnClickGetMonthCard);
        }

        // 窗口已完成
        public override void ShowFinished()
        {
            // 更新全部参数
            UpdateParam();

            // 基类
            base.ShowFinished();

            // 刷新月卡
            RefreshMonthCardShow();
        }

        // 更新参数
        void UpdateParam()
        {
            // UpdateParam does nothing until both the logic object and its level control exist.
            if (null != m_iUiLogic && null != m_iUiLogic.MySamsaraLevelControl)
            {
                // The parameterless call gives the current level model. It is stored before InitUi
                // because SetUpObj, which the list calls back, reads m_aSelectSamsaraLevelData to
                // choose the challenge id.
                m_aSelectSamsaraLevelData = m_iUiLogic.MySamsaraLevelControl.GetNowSwamsaraLevelModel();

                // 数据控制的地方
                SetUpSelectSamsaraLevelData(m_aSelectSamsaraLevelData);

                // 按钮
                InitBtn();

                // 界面
                InitUi();

                // 初始化选中的轮回镜的特效
                SetUpSelectSamsarLevelEffect(m_aSelectSamsaraLevelData);

                // 如果UI资源已经加载完成
                if (!UILogicManager.Instance.LoadingStatus)
                {
                    // 检测是否解锁播放
                    InitPlayOpenEffect();
                }
            }
        }

        // 进入场景
        public override void OnSelfEnterScene()
        {
            // 基类
            base.OnSelfEnterScene();

            // 检测是否解锁播放
            InitPlayOpenEffect();
        }

        // 刷新全队每日奖励和重置
        private void UpdateDayParam(bool bAllParam)
        {
            // Only a full refresh rebuilds the list cells; otherwise just the top award and the
            // reset text are updated.
            if (bAllParam && null != m_uiListControl)
            {
                m_uiListControl.Refresh(false);
            }

            // 刷新总的奖励
            if (null != m_uiUpAward)
            {
                // Passes the daily reward level data and state straight from the level control,
                // with a fixed -1 for the third argument, the same call used in UpdateReward and
                // InitUi.
                m_uiUpAward.SetUp(m_iUiLogic, m_iUiLogic.MySamsaraLevelControl.DayRewadLevelData, -1, m_iUiLogic.MySamsaraLevelControl.eDayRewardState);
            }

            // 刷新文字显示
            UpdateResetText();
        }

        // 设置选中的轮回镜的特效显示
        private void SetUpSelectSamsarLevelEffect(SamsaraLevelModel aSelectSamsaraLevel)
        {
            // Maps a level to the group slot that displays it by level number modulo slot count;
            // for level 5 and 3 slots, (5 - 1) % 3 = 1.
            if (null != aSelectSamsaraLevel && null != aSelectSamsaraLevel.Template
                && null != m_arrSamsaraGroup && m_arrSamsaraGroup.Count > 0)
            {
                // 获取这一屏的对象
                int nIndex = (aSelectSamsaraLevel.Template.nLevel - 1) % m_arrSamsaraGroup.Count;
                if (null != m_arrSamsaraGroup[nIndex])
                {
                    // GetSamsaraLevelPanel may return null when the slot does not hold that level,
                    // and SelectSamsaraLevel then does nothing.
                    SelectSamsaraLevel(m_arrSamsaraGroup[nIndex].GetSamsaraLevelPanel(aSelectSamsaraLevel));
                }
            }
        }

        // 初始化解锁播放
        void InitPlayOpenEffect()
        {
            // 检测是否要解锁
            if (m_iUiLogic.MySamsaraLevelControl.bOpenLevel && null != m_arrSamsaraGroup && null != m_aSelectSamsaraLevelData)
            {
                // bDeblocking asks for the unlock animation on the selected level, while the model
                // from nChallengeSamsaraID gets the open effect.
                bool bIsDeblocking = m_iUiLogic.MySamsaraLevelControl.bDeblocking;
                UiSamsaraLevelPanel pChallengeSamsaraLevelPanel = null;
                UiSamsaraLevelPanel pOpenPlayLevel = null;

                // 获取TOP挑战的等级
                SamsaraLevelModel pChallengeSamsaraLevelModel = m_iUiLogic.MySamsaraLevelControl.GetNowSwamsaraLevelModel(m_iUiLogic.MySamsaraLevelControl.nChallengeSamsaraID);
                // Scans the group slots until it has every panel it needs: the unlocking panel
                // only when bDeblocking is set, and the challenge panel only when its model
                // exists.
                for (int i = 0; i < m_arrSamsaraGroup.Count; i++)
                {
                    // 这层不能为NULL
                    if (null == m_arrSamsaraGroup[i])
                    {
                        continue;
                    }

                    // 检测是否需要播放解锁动画
                    if (bIsDeblocking && null == pOpenPlayLevel)
                    {
                        pOpenPlayLevel = m_arrSamsaraGroup[i].GetSamsaraLevelPanel(m_aSelectSamsaraLevelData);
                    }

                    // 获取TOP轮回镜的对象
                    if (null == pChallengeSamsaraLevelPanel && null != pChallengeSamsaraLevelModel)
                    {
                        pChallengeSamsaraLevelPanel = m_arrSamsaraGroup[i].GetSamsaraLevelPanel(pChallengeSamsaraLevelModel);
                    }

                    // 如果已经找到播放轮回镜，和TOP挑战的对象，就中断循环
                    if ((null != pOpenPlayLevel || !bIsDeblocking) && (null != pChallengeSamsaraLevelPanel || null == pChallengeSamsaraLevelModel))
                    {
                        // Stops early once each needed panel is found, or is known not to be
                        // needed.
                        break;
                    }
                }

                // 如果TOP挑战的对象和播放的对象都找到了
                if (null != pChallengeSamsaraLevelPanel && null != pOpenPlayLevel)
                {
                    // 设置显示那一块
                    m_uiListControl.GotoIndex(pChallengeSamsaraLevelModel.Template.nLevel - 1);
                    // 刷新解锁的时候显示
                    pOpenPlayLevel.InitLock(true);
                    // 播放打开的动画
                    pChallengeSamsaraLevelPanel.PlayOpenEffect(() =>
                    {
                        // Runs after the challenge panel's open effect ends, so the unlocking
                        // panel, already drawn locked by InitLock(true), is scrolled into view as
                        // a zero-based page (level 3 goes to page 2) before its unlock animation
                        // plays.
                        if (null != m_uiSamsarLevelScrollView)
                        {
                            m_uiSamsarLevelScrollView.JumpPage(pOpenPlayLevel.m_aSamsaraLevel.Template.nLevel - 1);
                        }
                        // 播放解锁动画
                        pOpenPlayLevel.PlayDebLockingEffect();
                    });
                }
                else if (null != pOpenPlayLevel)
                {
                    // 设置显示那一块
                    m_uiListControl.GotoIndex(m_aSelectSamsaraLevelData.Template.nLevel - 1);
                    // 播放解锁动画
                    pOpenPlayLevel.PlayDebLockingEffect();
                }
                else if (null != pChallengeSamsaraLevelPanel)
                {
                    // Only the challenge panel was found: play its open effect with no follow-up,
                    // then move the list to its layer.
                    pChallengeSamsaraLevelPanel.PlayOpenEffect(null);
                    m_uiListControl.GotoIndex(pChallengeSamsaraLevelModel.Template.nLevel - 1);
                }
            }
        }

        // 更新领奖的显示状态
        private void UpdateReward(ESamsaraRewardType eType, SamsaraLevelModel aRewardMirrorModel)
        {
            // Daily rewards only redraw the top award; normal rewards update the box of the level
            // that was rewarded.
            if (eType == ESamsaraRewardType.ESRT_DAILY_REWARD)
            {
                // 更新至顶的每日奖励
                if (null != m_uiUpAward)
                {
                    m_uiUpAward.SetUp(m_iUiLogic, m_iUiLogic.MySamsaraLevelControl.DayRewadLevelData, -1, m_iUiLogic.MySamsaraLevelControl.eDayRewardState);
                }
            }
            else if (eType == ESamsaraRewardType.ESRT_REWARD && null != aRewardMirrorModel && null != aRewardMirrorModel.Template)
            {
                // 更新已经领取的普通奖励
                for (int i = 0; i < m_arrSamsaraGroup.Count; i++)
                {
                    if (null != m_arrSamsaraGroup[i])
                    {
                        // UpdateBoxState reporting true means that group owned the rewarded level,
                        // so the remaining groups are skipped.
                        if (m_arrSamsaraGroup[i].UpdateBoxState(aRewardMirrorModel))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新月卡的状态
        /// </summary>
        /// <param name="_CardId"></param>
        private void OnBuyCard(int _CardId)
        {
            // The card id is ignored; the card state is read again from the welfare state instead.
            RefreshMonthCardShow();
        }

        /// <summary>
        /// 刷新月卡的显示
        /// </summary>
        private void RefreshMonthCardShow()
        {
            // Stays null when the welfare state or its card dictionary is missing, or the fixed
            // card id is not present, and each of those cases shows the no-card part.
            CMonthCardInfo tmpCardInfo = null;
            if (m_iUiLogic.MoudlePlay.LogicWelfare.WelfareState != null)
            {
                System.Collections.Generic.Dictionary<int, CMonthCardInfo> dicMonthCard = m_iUiLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard;
                if (null != dicMonthCard)
                {
                    dicMonthCard.TryGetValue(96000201, out tmpCardInfo);
                }
            }
            // Shown for a missing card or one with zero days left; for example, 12 days left hides
            // it.
            CTools.SetActive(m_btnNoCardShow, tmpCardInfo == null || tmpCardInfo.nLeftDays == 0);
        }

        // 刷新轮回镜游戏内容
        private void RefreshSamsaraMirror()
        {
            // 刷新
            if (null != m_uiListControl)
            {
                // Rebuilds the list, then reselects the current level from the control, refreshes
                // details, selection effect and reset text, recomputes arrow red points as for
                // page 1, and updates the reset red point.
                m_uiListControl.Refresh(true);
            }

            // 更新全部参数
            m_aSelectSamsaraLevelData = m_iUiLogic.MySamsaraLevelControl.GetNowSwamsaraLevelModel();

            // 数据控制的地方
            SetUpSelectSamsaraLevelData(m_aSelectSamsaraLevelData);

            // 初始化选中的轮回镜的特效
            SetUpSelectSamsarLevelEffect(m_aSelectSamsaraLevelData);

            // 刷新重置文字显示
            UpdateResetText();

            // 按钮小红点刷新
            UpdateArrowRedPoint(1);

            // 更新重置红点
            UpdateReset();
        }

        /// <summary>
        /// Numbers the groups first, because the list callbacks wired below read those indexes.
        /// </summary>
        void InitUi()
        {
            // 被列表数据获取遍历的对象要在前面
            if (null == m_arrSamsaraGroup)
            {
                return;
            }
            for (int i = 0; i < m_arrSamsaraGroup.Count; i++)
            {
                if (null != m_arrSamsaraGroup[i])
                {
                    // SetupObjType returns this index as the cell type, so each slot prefab keeps
                    // its own identity in the list.
                    m_arrSamsaraGroup[i].m_nIndex = i;
                }
            }

            // 滚动区域滑动的回调
            if (null != m_uiSamsarLevelScrollView)
            {
                // The scroll view calls IsJumpPages on page changes and uses its zero-based
                // result.
                m_uiSamsarLevelScrollView.EventIsJumpPages = IsJumpPages;
            }

            // 设置List
            if (null != m_uiListControl)
            {
                m_uiListControl.EventSetupObj = SetUpObj;
                // One cell per row: every group layer takes a whole page.
                m_uiListControl.m_nCellHorizonCount = 1;
                m_uiListControl.EventSetupObjType = SetupObjType;
                // 刷新副本组的数量，从触发区跳转到战斗区
                m_uiListControl.RefreshCellCount(SamsaraLevelData.GetSamsaraGroupLayerMaxNum, true, true);
                // Opens on the current level's layer as a zero-based index, or index 0 when there
                // is no current level; level 4 gives index 3, and the arrow red points then use
                // page 4.
                int iGoToIndex = null != m_iUiLogic.MySamsaraLevelControl.NowSamsaraLevelData ? m_iUiLogic.MySamsaraLevelControl.NowSamsaraLevelData.nLevel - 1 : 0;
                m_uiListControl.GotoIndex(iGoToIndex);
                UpdateArrowRedPoint(iGoToIndex + 1);
            }

            // 初始化每日奖励
            if (null != m_uiUpAward)
            {
                m_uiUpAward.SetUp(m_iUiLogic, m_iUiLogic.MySamsaraLevelControl.DayRewadLevelData, -1, m_iUiLogic.MySamsaraLevelControl.eDayRewardState);
            }

            // 刷新每日奖励
            UpdateDayAward();

            // 刷新重置文字显示
            UpdateResetText();

            // 刷新重置红点
            UpdateReset();

            // 新增的自动跳关的开关
            if (null != m_btnAutoSkipSwitch)
            {
                // The toggle shows the stored setting.
                m_btnAutoSkipSwitch.Set(m_iUiLogic.MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel);

                // Clicking flips the stored setting through the logic object instead of reading
                // the toggle's own state, which keeps the two in step.
                UIEventListener.Get(m_btnAutoSkipSwitch.gameObject).onClick = OnClickAutoSamsaraSkipLevel;
            }
        }

        /// <summary>
        /// 点击了开关自动跳关的开关
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAutoSamsaraSkipLevel(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                // Sends the negation of the stored value, so each click toggles once.
                m_iUiLogic.SetSamsaraAutoSkipLevel(!m_iUiLogic.MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel);
            }
        }
        // 刷新重置文字显示
        private void UpdateResetText()
        {
            if (null != m_uiResetText)
            {
                // The control's refresh flag chooses between two fixed text ids.
                m_uiResetText.text = m_iUiLogic.MySamsaraLevelControl.BRefreshSamsaraMirror ? CTools.GetTextByStrID(90100361) : CTools.GetTextByStrID(90100360);
            }
        }
        // 刷新每日奖励
        private void UpdateDayAward()
        {
            // The red point shows only while the daily reward state is the can-get state.
            CommonDesigner.SetObjectVisable(m_BtnAwardRedPointSwitch, m_iUiLogic.MySamsaraLevelControl.eDayRewardState == EDayRewardState.EDRS_CAN_GET);
        }
        // 更新重置红点
        private void UpdateReset()
        {
            // The level control decides whether the reset red point shows.
            CommonDesigner.SetObjectVisable(m_BtnResetRedPointSwitch, m_iUiLogic.MySamsaraLevelControl.bRefreshSamsaraMirrorRedPoint());
        }

        // 选中左右的轮回镜，用来设置轮回镜和显示详细
        private void SelectSamsaraLevel(UiSamsaraLevelPanel panel)
        {
            // A null panel, such as one not found in a slot, leaves the current selection
            // untouched.
            if (null == panel)
            {
                return;
            }
            // 设置上一个为取消
            if (null != m_aSelectSamsaraLevelPanel)
            {
                // Only one panel keeps the selected look: the previous one is cleared before the
                // new one is marked.
                m_aSelectSamsaraLevelPanel.SetUpSelectState(false);
            }

            // 设置设置为选中
            m_aSelectSamsaraLevelPanel = panel;
            m_aSelectSamsaraLevelPanel.SetUpSelectState(true);

            // The panel's own model becomes the selected data before the detail area is refreshed
            // from it.
            m_aSelectSamsaraLevelData = m_aSelectSamsaraLevelPanel.m_aSamsaraLevel;

            // 更新数据
            SetUpSelectSamsaraLevelData(m_aSelectSamsaraLevelData);
        }

        // 创建物体的时候
        private GameObject SetUpObj(int nIndex)
        {
            // 获取轮回镜等级的列表
            System.Collections.Generic.List<SamsaraLevelModel> pSamsaraGroupData = m_iUiLogic.MySamsaraLevelControl.GetSwamsaraLevelByGroupLayer(nIndex + 1);

            // The list's zero-based cell index is turned into a one-based group layer; an empty or
            // missing layer yields no cell.
            if (null == pSamsaraGroupData || pSamsaraGroupData.Count == 0)
            {
                return null;
            }

            // 获取预设使用的Index
            int nArrayIndex = (pSamsaraGroupData[0].Template.nLevel - 1) % m_arrSamsaraGroup.Count;
            // The slot is chosen from the layer's first level modulo slot count; with 3 slots, a
            // layer starting at level 4 uses slot 0, and the same prefab is reused for every layer
            // with that remainder.
            if (null != m_arrSamsaraGroup[nArrayIndex])
            {
                // The slot gets the logic object and is initialised again before it is filled,
                // because it may have held another layer.
                m_arrSamsaraGroup[nArrayIndex].UiLogic = m_iUiLogic;
                m_arrSamsaraGroup[nArrayIndex].Init();
                // Uses the selected level's id when there is one, otherwise the id of the
                // control's current level data.
                int iChallengeId = null == m_aSelectSamsaraLevelData ? m_iUiLogic.MySamsaraLevelControl.NowSamsaraLevelData.iId : m_aSelectSamsaraLevelData.nSamsaraLevelID;
                m_arrSamsaraGroup[nArrayIndex].SetUp(pSamsaraGroupData, SelectSamsaraLevel, iChallengeId);
                // The slot's game object itself is returned as the list cell.
                return m_arrSamsaraGroup[nArrayIndex].gameObject;
            }
            return null;
        }

        // 喵个Index，不然Object就重复了
        private int SetupObjType(GameObject obj)
        {
            // Objects without a group panel report type -1.
            UiSamsaraGroupPanel panel = obj.GetComponent<UiSamsaraGroupPanel>();
            if (null != panel)
            {
                return panel.m_nIndex;
            }
            else
            {
                return -1;
            }
        }

        // 跳转页面
        private int IsJumpPages(int nPagesNum)
        {
            // The page count is made positive and offset by one, so -2 and 2 both become 3, before
            // the control turns it into a one-based layer in nPages.
            int nPages = 0;
            nPagesNum = Mathf.Abs(nPagesNum) + 1;
            m_iUiLogic.MySamsaraLevelControl.BJumpNexpGroupLayer(nPagesNum, ref nPages);

            // 按钮小红点刷新
            UpdateArrowRedPoint(nPages);

            // 判断显示是否跳转
            UpdateSelectSamsaraLevel(nPages);

            // 这边减一，由于服务器发的数据是从0开始的
            nPages--;

            // Clamps after the decrement, so a layer of 0 returns page 0 rather than -1; layer 3
            // returns 2.
            if (nPages < 0)
            {
                nPages = 0;
            }

            return nPages;
        }

        // 更新选中的关卡
        void UpdateSelectSamsaraLevel(int nShowLayer)
        {
            // Nothing changes when nothing is selected or the selected level already matches the
            // shown layer number.
            if (null == m_aSelectSamsaraLevelData || m_aSelectSamsaraLevelData.Template.nLevel == nShowLayer)
            {
                return;
            }

            // 更新选中的副本
            System.Collections.Generic.List<SamsaraLevelModel> pSamsaraGroupData = m_iUiLogic.MySamsaraLevelControl.GetSwamsaraLevelByGroupLayer(nShowLayer);
            // With no level list for the layer, the current selection is kept.
            if (null == pSamsaraGroupData)
            {
                return;
            }
            // Paging back from a later level selects the last level of the shown layer, otherwise
            // its first; for example, selected level 5 with layer 4 shown picks layer 4's last
            // level.
            bool bLineBehind = m_aSelectSamsaraLevelData.Template.nLevel > nShowLayer;
            // 获取显示的最后一个
            SamsaraLevelModel pShowLevel = bLineBehind ? pSamsaraGroupData[pSamsaraGroupData.Count - 1] : pSamsaraGroupData[0];

            // 数据控制的地方
            SetUpSelectSamsaraLevelData(pShowLevel);

            // 初始化选中的轮回镜的特效
            SetUpSelectSamsarLevelEffect(pShowLevel);
        }

        // 刷新按钮小红点
        void UpdateArrowRedPoint(int nPagesNum)
        {
            // The same page number is checked twice: true asks about the left arrow, false about
            // the right.
            CommonDesigner.SetObjectVisable(m_BtnLeftRedPointSwitch, m_iUiLogic.MySamsaraLevelControl.BArrowRedPoint(nPagesNum, true));
            CommonDesigner.SetObjectVisable(m_BtnRightRedPointSwitch, m_iUiLogic.MySamsaraLevelControl.BArrowRedPoint(nPagesNum, false));
        }

        // 初始化按钮
        private void InitBtn()
        {
            // 退出
            if (null != m_btnExit)
            {
                // Handlers are assigned rather than added, so calling UpdateParam again does not
                // stack duplicate click handlers.
                UIEventListener.Get(m_btnExit).onClick = OnClickClose;
            }

            // 帮助
            if (null != m_btnHelp)
            {
                UIEventListener.Get(m_btnHelp).onClick = OnClickHelp;
            }

            // 排行
            if (null != m_btnRank)
            {
                UIEventListener.Get(m_btnRank).onClick = OnClickRank;
            }

            // 重置
            if (null != m_btnReset)
            {
                UIEventListener.Get(m_btnReset).onClick = OnClickReset;
            }

            // 挑战
            if (null != m_btnStartChallenge)
            {
                UIEventListener.Get(m_btnStartChallenge).onClick = OnClickStartChallenge;
            }

            // 召唤
            if (null != m_btnSummon)
            {
                UIEventListener.Get(m_btnSummon).onClick = OnClickSummon;
            }

            // 左换页
            if (null != m_btnLeft)
            {
                UIEventListener.Get(m_btnLeft).onClick = OnClickLeft;
            }

            // 右换页
            if (null != m_btnRight)
            {
                UIEventListener.Get(m_btnRight).onClick = OnClickRight;
            }

            // 领取每日奖励
            if (null != m_btnAward)
            {
                UIEventListener.Get(m_btnAward).onClick = OnClickAward;
            }
        }

        // 更新已经选择的轮回镜的子
        private void SetUpSelectSamsaraLevelData(SamsaraLevelModel aSelectSamsaraLevel)
        {
            // A null model or template leaves the previous selection and its display unchanged.
            if (null == aSelectSamsaraLevel || null == aSelectSamsaraLevel.Template)
            {
                return;
            }
            // Stored here as well, because page jumps and refreshes reach this method without
            // going through SelectSamsaraLevel.
            m_aSelectSamsaraLevelData = aSelectSamsaraLevel;

            // 设置选中的关卡
            SetSelectSamsaraLevel(aSelectSamsaraLevel);

            // 设置已经选择的关卡
            SetUpSelectSamsaraLevelUi(aSelectSamsaraLevel);

            // 设置按钮状态
            SetUpBtnSwitch(aSelectSamsaraLevel);
        }

        // 设置选中的轮回镜的界面
        private void SetUpSelectSamsaraLevelUi(SamsaraLevelModel aSelectSamsaraLevel)
        {
            // 设置轮回镜的名称
            if (null != m_uiSamsaraLevelName)
            {
                // The template holds a text id, which is looked up here.
                m_uiSamsaraLevelName.text = CTools.GetTextByStrID(aSelectSamsaraLevel.Template.nName);
            }

            SetNeedLevel(m_uiChallengeLevel, aSelectSamsaraLevel.Template.nNeedLevel, true, CTools.GetTextByStrID(90100354));

            if (null != m_uiFightNum)
            {
                // 推荐战力
                int nNeedFight = aSelectSamsaraLevel.Template.nNeedFight;
                // Shown plainly when the player's value meets the need, otherwise in red with an
                // added text; a need of 5000 against 4000 gives the red form.
                if (nNeedFight <= m_iUiLogic.MoudlePlay.RoleInfo.GsValue)
                {
                    m_uiFightNum.text = nNeedFight.ToString();
                }
                else
                {
                    // The bracketed hex is an NGUI colour tag for the label.
                    m_uiFightNum.text = string.Format("[ff0000]{0}{1}", nNeedFight.ToString(), CTools.GetTextByStrID(90100354));
                }
            }

            // The reset time is a fixed text, not computed from the level.
            if (null != m_uiResetTime)
            {
                // 刷新时间
                m_uiResetTime.text = CTools.GetTextByStrID(90100334);
            }

            // Shows current/needed stamina, with the blue tag when current covers the cost, as in
            // 30/20, and the red tag otherwise, as in 10/20.
            if (null != m_uiConsume)
            {
                // 消耗的体力
                m_uiConsume.text = (m_iUiLogic.MoudlePlay.RoleInfo.Physical >= aSelectSamsaraLevel.Template.nNeedCost ? "[65B2D6]" : "[ff0000]") + m_iUiLogic.MoudlePlay.RoleInfo.Physical + "/" + aSelectSamsaraLevel.Template.nNeedCost;
            }

            if (null != m_uiSummonRoleNum)
            {
                // 召唤的人数
                m_uiSummonRoleNum.text = aSelectSamsaraLevel.Template.nHelpNum.ToString();
            }

            if (null != m_uiDropTable)
            {
                // 掉落
                if (null == m_uiDragItem)
                {
                    m_uiDragItem = new System.Collections.Generic.List<UiCommonSmallItemPanel>();
                }

                // Iterates over the larger of panel count and award count, so leftover panels are
                // hidden; 5 panels and 3 awards run 5 times and hide the last 2.
                int nMaxNum = m_uiDragItem.Count > aSelectSamsaraLevel.Template.arrShowAward.Length ? m_uiDragItem.Count : aSelectSamsaraLevel.Template.arrShowAward.Length;

                UiCommonSmallItemPanel pItemPanel = null;

                GameObject pObject = null;

                for (int i = 0; i < nMaxNum; i++)
                {
                    if (i >= m_uiDragItem.Count)
                    {
                        // Missing panels are created under the drop table, and a failed load ends
                        // the fill early.
                        pObject = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiDropTable.transform);
                        if (null == pObject)
                        {
                            break;
                        }

                        pItemPanel = pObject.GetComponent<UiCommonSmallItemPanel>();
                        if (null == pItemPanel)
                        {
                            // A created object without the item component is removed again and not
                            // kept in the list.
                            m_iUiLogic.RemovePanel(pObject);
                            break;
                        }

                        m_uiDragItem.Add(pItemPanel);
                    } else
                    {
                        pItemPanel = m_uiDragItem[i];
                        // Reused panels are shown first and hidden again below if there is no
                        // award for their slot.
                        CommonDesigner.SetObjectVisable(pItemPanel.gameObject, true);
                    }

                    if (null == pItemPanel)
                    {
                        continue;
                    }

                    if (i < aSelectSamsaraLevel.Template.arrShowAward.Length)
                    {
                        pItemPanel.SetupData(aSelectSamsaraLevel.Template.arrShowAward[i]);
                    } else
                    {
                        CommonDesigner.SetObjectVisable(pItemPanel.gameObject, false);
                    }
                }

                // Reposition runs after visibility changes so the table closes the gaps.
                m_uiDropTable.Reposition();
            }
        }

        // 设置选中的关卡
        private void SetSelectSamsaraLevel(SamsaraLevelModel aSelectSamsaraLevel)
        {
            if (null == m_arrSelectLevel)
            {
                return;
            }
            // The level type is used as an index: only the entry at that index is set as selected,
            // and a type outside the list selects none.
            int nLevelType = aSelectSamsaraLevel.Template.nLevelType;
            for (int i = 0; i < m_arrSelectLevel.Count; i++)
            {
                if (null != m_arrSelectLevel[i])
                {
                    m_arrSelectLevel[i].SetUp(i == nLevelType, this, aSelectSamsaraLevel);
                }
            }
        }

        // 按钮的时候显示

        private void SetUpBtnSwitch(SamsaraLevelModel aSelectSamsaraLevel)
        {
            if (null == aSelectSamsaraLevel || null == aSelectSamsaraLevel.Template)
            {
                return;
            }

            // A level can be challenged unless it is finished or at the max state.
            bool bChallenge = aSelectSamsaraLevel.eSamsaraType != ESamsaraLevelState.ESLS_FINISH
                && aSelectSamsaraLevel.eSamsaraType != ESamsaraLevelState.ESLS_MAX;

            // Helper levels show the summon switch instead of the challenge switch.
            bool bHelpBySomeBody = aSelectSamsaraLevel.Template.BHelpLevel;

            // The three conditions exclude each other, so exactly one switch is visible.
            CommonDesigner.SetObjectVisable(m_objChallengeSwitch, bChallenge && !bHelpBySomeBody);
            CommonDesigner.SetObjectVisable(m_objSummonSwitch, bChallenge && bHelpBySomeBody);
            CommonDesigner.SetObjectVisable(m_objChallengeFinishSwitch, !bChallenge);
        }

        /// <summary>
        /// 释放当前内容
        /// </summary>
        public override void Release()
        {
            // 清空逻辑
            if (null != m_iUiLogic)
            {
                // The drop panels are cleared through the logic object that created them, then
                // each subscription made in Init is removed.
                ToolsForUI.ClearPanelList(ref m_uiDragItem, m_iUiLogic);
                m_iUiLogic.MySamsaraLevelControl.EventRefreshSamsaraMirror -= RefreshSamsaraMirror;
                m_iUiLogic.MySamsaraLevelControl.EventUpdateReward -= UpdateReward;
                m_iUiLogic.EventUpdateSamsaraParam -= UpdateDayParam;
                m_iUiLogic.MoudlePlay.LogicWelfare.OnBuyMonthCardNofity -= OnBuyCard;
            }

            // 释放选中信息
            if (null != m_uiListControl)
            {
                // The list is released with the base logic reference.
                m_uiListControl.Release(UiLogic);
            }

            // 基类
            base.Release();
        }

        // 右
        private void OnClickRight(GameObject go)
        {
            if (null != m_uiSamsarLevelScrollView)
            {
                // Moves one page forward from the current page; the scroll view then reports the
                // change through IsJumpPages.
                m_uiSamsarLevelScrollView.ChangePageByNowPage(1, false);
            }
        }

        private void OnClickLeft(GameObject go)
        {
            if (null != m_uiSamsarLevelScrollView)
            {
                // Mirrors OnClickRight with a step of -1.
                m_uiSamsarLevelScrollView.ChangePageByNowPage(-1, false);
            }
        }

        // 关闭
        private void OnClickClose(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.Close();
            }
        }

        // 领取每日奖励
        private void OnClickAward(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.DayRewardAward();
            }
        }

        // 召唤帮助
        private void OnClickSummon(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                // Summons for the selected level's id.
                m_iUiLogic.OnClickSummon(m_aSelectSamsaraLevelData.nSamsaraLevelID);
            }
        }

        // 开始挑战
        private void OnClickStartChallenge(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                // Starts the challenge on the selected level's id.
                m_iUiLogic.OnClickChallenge(m_aSelectSamsaraLevelData.nSamsaraLevelID);
            }
        }

        // 重置
        private void OnClickReset(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.OnClickReset();
            }
        }

        // 排行榜
        private void OnClickRank(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.OnClickRanking();
            }
        }

        // 帮助
        private void OnClickHelp(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.OnClickHelp();
            }
        }

        /// <summary>
        /// 点击获取月卡
        /// </summary>
        /// <param name="go"></param>
        void OnClickGetMonthCard(GameObject go)
        {
            // Opens the settings UI type through the play module, with fixed arguments.
            m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_Setting, 8, 0, string.Empty);
        }
    }
}
