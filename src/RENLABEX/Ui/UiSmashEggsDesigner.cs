/*
 * Runs the egg-smashing activity screen and the six eggs on it. Init reads the activity data held
 * by the logic object, wires the buttons, subscribes to five activity events, sets up the
 * countdown, lays out the eggs for the current pattern and starts a looping coroutine that takes
 * turns showing the better and the normal egg's showcase model and reward list. A smash request
 * goes to the logic, and the result comes back through SmashEggCallBack. That method plays each
 * egg's effect, then after a delay, or when the full-screen blocker is clicked, opens the rewards
 * window and chains any big-reward popups. Update polls the reward log, ticks the countdown and
 * the free-hammer timer about once a second, and auto-scrolls the log. Release must undo the
 * subscriptions, models, effects, coroutine and timers that Init set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiSmashEggsDesigner : NGUIDesignerBase
    {

        //顶部时间
        [SerializeField,Header("活动时间")]
        private UILabel m_uiTimeL;
        //规则说明按钮
        [SerializeField,Header("规则按钮")]
        private GameObject m_uiBtnExplain;

        [SerializeField,Header("返回按钮")]
        private GameObject m_uiBtnClose;
        //特效挂点
        [SerializeField,Header("模型切换的特效挂点")]
        private Transform m_uiChangeModelEffectTs;

        //模型加载挂点
        [SerializeField, Header("时装模型挂点")]
        private Transform m_uiRoleModelHookTs;

        [SerializeField, Header("武器模型挂点")]
        private Transform m_uiWeaponModelHookTs;

        [SerializeField, Header("坐骑模型挂点")]
        private Transform m_uiHorseModelHookTs;

        [SerializeField, Header("鬼宠模型挂点")]
        private Transform m_uiPetModelHookTs;

        [SerializeField, Header("背饰模型挂点")]
        private Transform m_uiBackAccModelHookTs;


        //砸出东西来的时候，锤子展示的根节点
        [SerializeField, Header("左侧展示根节点")]
        private GameObject m_uiLeftShowRoot;

        //特效
        [SerializeField, Header("蛋碎特效")]
        private UiEffectLoadPanel m_uiEggsEffect;

        [SerializeField, Header("蛋的bg")]
        private UITexture m_uiEggBgTex;


        [SerializeField, Header("模型的名字")]
        private UILabel m_uiModelName;

        [SerializeField, Header("模型来源bg")]
        private UITexture m_uiModelFromBg;

        [SerializeField, Header("模型来源")]
        private UILabel m_uiModelFromName;

        //奖励物品
        [SerializeField, Header("砸蛋奖励table")]
        private UITable m_uiTableReward;

        [SerializeField, Header("砸蛋奖励scrollView")]
        private UIScrollView m_uiScrollReward;
        
        //中间奖励log列表
        [SerializeField, Header("其他玩家奖励列表")]
        private UITable m_rewardLogTable;

        [SerializeField, Header("LogScrollview")]
        private UIScrollView m_rewardLogScrollView;

        [SerializeField, Header("其余玩家奖励显示预制体")]
        GameObject m_uiLogLabel;

        //我的积分
        [SerializeField, Header("我的积分数值")]
        private UILabel m_uiScoreNumLabel;

        [SerializeField, Header("积分领奖按钮")]
        private GameObject m_exchangeBoxBtn;

        //积分领奖红点
        [SerializeField, Header("积分奖励红点挂点")]
        private GameObject m_uiRankRedPoint;

        #region 六个蛋显示部分

        /// <summary>
        /// Egg slots filled from the inspector. InitEggs binds each one to this designer, and
        /// ShowEggs then gives slot i the i-th entry of the current pattern's egg list.
        /// </summary>
        [SerializeField, Header("六个蛋")]
        private EggsModel[] m_arrEggs;

        /// <summary>
        /// Full-screen blocker shown while a smash animation plays. Clicking it runs OnClickEmpty,
        /// which skips the remaining wait. ShowAwardItem hides it again, but only when there are
        /// cached rewards.
        /// </summary>
        [SerializeField, Header("全屏幕遮罩点击空板")]
        private GameObject m_uiEmptyClickObj;


        #endregion

        #region 刷新与全部砸开按钮相关显示

        [SerializeField, Header("刷新消耗道具数量")]
        private UiCommonSmallItemPanel m_uiRefreshConsume;

        [SerializeField, Header("全部砸开消耗道具数量")]
        private UiCommonSmallItemPanel m_uiSmashAllEggConsume;

        [SerializeField, Header("刷新按钮")]
        private GameObject m_uiBtnRefreshEgg;

        [SerializeField, Header("全部砸开按钮")]
        private GameObject m_uiBtnSmashAll;

        [SerializeField, Header("刷新特效挂点")]
        private UiEffectLoadPanel m_uiEffectRefresh;

        [SerializeField, Header("全砸锤子特效")]
        private UiEffectLoadPanel m_uiEffectHammer;

        [SerializeField, Header("砸蛋道具说明按钮")]
        private GameObject m_uiBtnSmashPropExplain;

        [SerializeField, Header("倒计时获取锤子label")]
        private UILabel m_uiTimeGetSmashProp;

        [SerializeField, Header("免费锤子获取上限")]
        private UILabel m_uiHammerLimit;

        [SerializeField, Header("免费获取锤子进度")]
        private UISlider m_uiGetHammerSlider;

        #endregion

        #region 二期新增显示部分

        [Header("二期新增挂点")]

        [SerializeField, Header("砸蛋模式切换按钮")]
        private GameObject m_uiSmashTypeChangeBtn;

        [SerializeField, Header("切换到高级砸蛋文字图")]
        private GameObject m_uiChange2AdvenceLabel;

        [SerializeField, Header("切换到普通砸蛋文字图")]
        private GameObject m_uiChange2NormalLabel;

        [SerializeField, Header("普通砸蛋模式根结点")]
        private GameObject m_uiNormalSmashRoot;

        [SerializeField, Header("高级砸蛋模式根结点")]
        private GameObject m_uiAdvanceSmashRoot;
                
        [SerializeField, Header("高级模式全砸按钮")]
        private GameObject m_uiBtnSmashAllEgg;

        [SerializeField, Header("高级模式全部砸开消耗道具数量")]
        private UiCommonSmallItemPanel m_uiAdvanceSmashAllEggConsume;
        #endregion

        /// <summary>
        /// Set in Init by casting UiLogic. If the cast fails, Init returns before any wiring and
        /// Release skips all of its own cleanup.
        /// </summary>
        private UiSmashEggsLogic m_Logic;

        private const int BGMId = 91901635;

        ///////////////////////右侧中间角色模型展示
        //左侧模型显示
        [SerializeField, Header("模型名称bg")]
        private UITexture m_uiModelNameBg;



        /// <summary>
        /// logo文字列表
        /// </summary>
        private List<UILabel> m_ltLogLabel = new List<UILabel>();
        //显示的文字间隔
        private float timeSpace = 1f;

        ///////////////////////////////
        //aNow当前服务器时间
        private DateTime aNow;
        //aEnd结束时间
        private DateTime aEnd;
        //是否已结束
        private bool isFinish = false;
        //开始倒计时时间
        private bool bstarttick = false;

        /// <summary>
        /// 中间物品列表
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltRewardList = new List<UiCommonSmallItemPanel>();
        /// <summary>
        /// 蛋的类型
        /// </summary>
        public enum E_CurEggType
        {
            /// <summary>
            /// Which reward pool the next ShowAwardModel cycle shows. The cycle flips the value
            /// after it loads the model, so the two pools take turns.
            /// </summary>
            betterEgg,
            normalEgg
        }

        /// <summary>
        /// Starts at the better pool, so the first showcase cycle shows the better egg's model and
        /// rewards.
        /// </summary>
        private E_CurEggType e_CurEggType = UiSmashEggsDesigner.E_CurEggType.betterEgg;


        //需要加载的各个模型挂点
        enum ModelHookType
        {
            /// <summary>
            /// Hook types are chosen by the number before the first colon in a ShowModel string.
            /// For example, a prefix of 3 casts to Weapon, and LoadModel looks that key up in
            /// dic_modelhook.
            /// </summary>
            None = 0,

            //坐骑
            Horse = 1,

            //时装
            Fashion = 2,

            //武器
            Weapon = 3,

            //鬼宠
            Pet = 4,

            //背饰
            Backacc = 5,
        };

        //挂点可以 只存一个表 里面拿 
        private Dictionary<ModelHookType, Transform> dic_modelhook;

        //整个模型切换需要播放的特效
        private CSpriteModel m_EffectModel;
        /// <summary>
        /// SourceData key for the transition effect that LoadChangeModelEffect plays at the start
        /// of every showcase cycle.
        /// </summary>
        private int ChangeModelEffectSourceId = 91101513;
        //改变模型需要加载特效的时间
        [SerializeField]
        private float m_loadChangeModelEffect = 1f;

        //砸开奖励时等待蛋碎的时间
        [SerializeField]
        private float m_waitForEggExplore = 1.6f;

        //时间切换时间
        [SerializeField]
        private float m_switchTime = 8f;

        //左侧大奖停留时间
        [SerializeField]
        private float m_bigRewardCloseTime = 4f;

        /// <summary>
        /// Seconds between reward-log requests sent by UpdateInfoTiming.
        /// </summary>
        [SerializeField]
        private float updateInterval = 3f;

        /// <summary>
        /// 当前展示的模型
        /// </summary>
        private CSpriteModel m_aSpriteModel;

        //奖励显示轮播
        private Coroutine RewardCoroutine;

        /// <summary>
        /// Extra height added to the model-name background beyond the label's own height. For
        /// example, a 30-pixel label gives an 80-pixel background with the default 50.
        /// </summary>
        [SerializeField]
        private int modelNameBgAddtiveHeight = 50;

        /// <summary>
        /// Countdown for the next log request. It starts at 0, so the first Update sends a request
        /// right away.
        /// </summary>
        private float timeSpaceUpdate = 0f;

        //砸蛋动画时间
        [SerializeField]
        private float smashEggEffectDuration = 1f;

        /// <summary>
        /// Delay before the rewards appear when more than one egg was smashed.
        /// smashEggEffectDuration is used for a single egg.
        /// </summary>
        [SerializeField]
        private float smashAllEggEffectDuration = 2f;

        /// <summary>
        /// Index values of the eggs hit by the last smash, taken straight from the callback's list.
        /// OnClickEmpty clears it.
        /// </summary>
        private List<int> m_ltCurSmashEggIndex = new List<int>();

        
        //换一换时间
        [SerializeField]
        private float refreshEggsEffectDuration = 1f;

        //缓存一下奖励信息
        private List<IdAndIntValue> cacheTargetItem;

        /// <summary>
        /// Hammer item record looked up in Init. While it is null, the hammer-limit label and the
        /// hammer countdown label are left unchanged.
        /// </summary>
        private ItemBaseData aDataHuammer;

        //记录当前砸的模式
        private E_SmashType smashType = E_SmashType.None;

        //记录当前要砸开的奖励物品
        private List<int> bigRewardList = new List<int>();

        //记录当前砸的索引
        private int smashIndex = 0;


        /// <summary>
        /// Current pattern: Ordinary or Advance. It decides which egg list ShowEggs binds, whether
        /// tapping a single egg is allowed, and which pattern ClickRewardBtnEvent asks the logic to
        /// reload.
        /// </summary>
        private UiSmashEggsLogic.E_SmashPattern m_curSmashType;


        /// <summary>
        /// Seconds for the log's scroll bar to go from 0 to 1. With 20, each second adds 0.05, and
        /// the bar jumps back to 0 once it reaches 0.98.
        /// </summary>
        private float scrollDuration = 20f;
       
    

        /// <summary>
        /// Optional button highlight effect. It is set up near the end of Init and released in
        /// Release.
        /// </summary>
        [SerializeField]
        private UiEffectLoadPanel m_uiButtonTipsEffPanel;


        #region 生命周期方法

        public UiSmashEggsDesigner()
        { }

        public override void Init()
        {
            // Everything below depends on m_Logic, so a screen opened with a different logic type
            // stays unwired.
            m_Logic = UiLogic as UiSmashEggsLogic;
            if (m_Logic == null)
            {
                return;
            }
            // If the hammer item id is missing from the table, aDataHuammer stays null and the
            // hammer labels are skipped later.
            ItemBaseData.Dict.TryGetValue(m_Logic.SmashEggsInfo.HammerPropId, out aDataHuammer);

            // The blocker starts hidden so the eggs can take clicks.
            ToolsForUI.FastSetActive(m_uiEmptyClickObj, false);


            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnExplain, OnExplainBtnClick);
            ToolsForUI.AddClickEvent(m_exchangeBoxBtn, OnExchangeBoxBtnClick);
            ToolsForUI.AddClickEvent(m_uiEmptyClickObj, OnClickEmpty);
            ToolsForUI.AddClickEvent(m_uiBtnRefreshEgg, OnRefreshBtnClick);

            ToolsForUI.AddClickEvent(m_uiBtnSmashAll, OnSmashAllBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnSmashPropExplain, OnSmashPropExplainBtnClick);
            ToolsForUI.AddClickEvent(m_uiSmashTypeChangeBtn, OnSmashTypeChangeBtnClick);

            ToolsForUI.AddClickEvent(m_uiBtnSmashAllEgg, OnSmashAllEggBtnClick);


            // Each event is removed before it is added, so a second Init does not attach the same
            // handler twice.
            m_Logic.MoudlePlay.LogicOperateActivity.EventSmashEggInfoRefresh -= RefreshMainUI;
            m_Logic.MoudlePlay.LogicOperateActivity.EventSmashEggInfoRefresh += RefreshMainUI;

            //以后升级做回调注册到这里
            m_Logic.MoudlePlay.LogicOperateActivity.EventSmashEggCallBack -= SmashEggCallBack;
            m_Logic.MoudlePlay.LogicOperateActivity.EventSmashEggCallBack += SmashEggCallBack;

            m_Logic.MoudlePlay.LogicOperateActivity.EventRefershEggsCallBack -= UpdateEggsShow;
            m_Logic.MoudlePlay.LogicOperateActivity.EventRefershEggsCallBack += UpdateEggsShow;

            m_Logic.MoudlePlay.LogicOperateActivity.EventUpdateScore -= UpdateScroe;
            m_Logic.MoudlePlay.LogicOperateActivity.EventUpdateScore += UpdateScroe;

            m_Logic.MoudlePlay.LogicOperateActivity.EventUpdateLog -= RefreshRewardLog;
            m_Logic.MoudlePlay.LogicOperateActivity.EventUpdateLog += RefreshRewardLog;

            // The screen always opens in the ordinary pattern, and the four objects below are set
            // to match it. OnSmashTypeChangeBtnClick keeps them in step afterwards.
            m_curSmashType = UiSmashEggsLogic.E_SmashPattern.Ordinary;

            CTools.SetActive(m_uiNormalSmashRoot, true);
            CTools.SetActive(m_uiAdvanceSmashRoot, false);
            CTools.SetActive(m_uiChange2AdvenceLabel, true);
            CTools.SetActive(m_uiChange2NormalLabel, false);

            InitCurrencyBase(79000231, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab"); //钻石权限

            //设置时间
            SetUpTime();

            RefreshMainUI();

            // The hook table must exist before the showcase coroutine reaches LoadModel. That call
            // comes after its first two waits, so building the table here is early enough.
            InitModelHook();

            RewardCoroutine = StartCoroutine(ShowAwardModel());

            // InitEggs must come before ShowEggs, because SetUp uses the parent designer reference
            // that Init stores when it draws the egg pedestal.
            InitEggs();
            //目前刷新不用请求刷新数据，永久显示
            ShowEggs(m_curSmashType);

            m_Logic.MoudlePlay.Master.AudioPlay.Play(BGMId, RENLABEX.Game.CLogicAudioPlay.AudioType.BGM, null);

            //播放缠绕光圈的特效
            if (m_uiButtonTipsEffPanel != null)
            {
                m_uiButtonTipsEffPanel.UiLogic = UiLogic;
                m_uiButtonTipsEffPanel.Init();
                m_uiButtonTipsEffPanel.SetEffectIdAndParent(91102274, null, true);
            }

            // Updates both the global red-point state for this activity and the local red-point
            // object.
            RefreshRankRedPoint();

            // The base Init runs last, after all the widgets have been set up.
            base.Init();
        }


        public override void Release()
        {
            if (m_Logic != null)
            {
                // Resets the remembered smash kind so it does not carry over to the next opening.
                smashType = E_SmashType.None;

                m_Logic.MoudlePlay.LogicOperateActivity.EventSmashEggInfoRefresh -= RefreshMainUI;
                m_Logic.MoudlePlay.LogicOperateActivity.EventSmashEggCallBack -= SmashEggCallBack;
                m_Logic.MoudlePlay.LogicOperateActivity.EventRefershEggsCallBack -= UpdateEggsShow;
                m_Logic.MoudlePlay.LogicOperateActivity.EventUpdateScore -= UpdateScroe;
                m_Logic.MoudlePlay.LogicOperateActivity.EventUpdateLog -= RefreshRewardLog;
                ReleaseRewardList();
                ReleaseModel();

                if (m_EffectModel != null)
                {
                    m_EffectModel.Destroy();
                    m_EffectModel = null;
                }

                // Releases every egg's effects and stops any shaking.
                for (int i = 0; i < m_arrEggs.Length; i++)
                {
                    m_arrEggs[i].Release();
                }

                if (m_ltLogLabel != null)
                {
                    // Destroys every log label created by RefreshRewardLog and empties the list,
                    // so the next opening builds them again.
                    while (m_ltLogLabel.Count > 0)
                    {
                        UILabel aLabel = m_ltLogLabel[0];
                        m_ltLogLabel.Remove(m_ltLogLabel[0]);
                        GameObject.Destroy(aLabel.gameObject);
                    }
                }

                // Stops whichever showcase cycle is running. ShowAwardModel stores each new cycle
                // in RewardCoroutine.
                if (RewardCoroutine != null)
                {
                    StopCoroutine(RewardCoroutine);
                }

                if (m_uiEggsEffect != null)
                {
                    m_uiEggsEffect.Release();
                }

                if (m_uiEffectHammer != null)
                { 
                    m_uiEffectHammer.Release(); 
                }

                if (m_uiButtonTipsEffPanel != null)
                {
                    m_uiButtonTipsEffPanel.Release();
                }

                // Cancels pending TimeCallBack calls owned by this designer, including the delayed
                // reward display started in SmashEggCallBack.
                TimeCallBack.StopAllSelf(this);

                // Switches back to the world's background music after this screen's music from
                // Init.
                m_Logic.MoudlePlay.World.PlayBGM();
            
            }

            base.Release();
        }

        #endregion

        #region 私有方法
        //初始化积分是否有红点
        private void RefreshRankRedPoint()
        {
            // The red point is shown when at least one exchange box has not been claimed and its
            // trigger_integral is at or below the current points.
            bool bShowPoint = false;
            for (int i=0; i<m_Logic.SmashEggsInfo.LtExchangeBox.Count; i++)
            {
                // For example, with boxes at 100 and 200 points, box 100 claimed and 250 points,
                // the 200 box qualifies and the loop stops there.
                if (!m_Logic.SmashEggsInfo.LtRewardReceived.Contains(m_Logic.SmashEggsInfo.LtExchangeBox[i].nId) && m_Logic.SmashEggsInfo.LtExchangeBox[i].trigger_integral <= m_Logic.SmashEggsInfo.CurrPointCount)
                {
                    bShowPoint = true;
                    break;
                }
            }
            m_Logic.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.ActivityLuckyEgg, bShowPoint);
            if (m_uiRankRedPoint != null)
            {
                m_uiRankRedPoint.SetActive(bShowPoint);
            }
        }

        private void RefreshMainUI()
        {
            // The pattern switch button is only visible while IsOpenCarnival is set.
            CommonDesigner.SetObjectVisable(m_uiSmashTypeChangeBtn, m_Logic.SmashEggsInfo.IsOpenCarnival);

            UpdateScroe();
            if (m_uiRefreshConsume != null)
            {
                m_uiRefreshConsume.SetData(m_Logic.SmashEggsInfo.UpdateConsumeInfo.nItemId, m_Logic.SmashEggsInfo.UpdateConsumeInfo.nItemNum);
            }
            if (m_uiSmashAllEggConsume != null)
            {
                m_uiSmashAllEggConsume.SetData(m_Logic.SmashEggsInfo.SmashAllEggConsume.nItemId, m_Logic.SmashEggsInfo.SmashAllEggConsume.nItemNum);
            }
            if (m_uiAdvanceSmashAllEggConsume != null)
            {
                m_uiAdvanceSmashAllEggConsume.SetData(m_Logic.SmashEggsInfo.SmashAdvanceEggConsume.nItemId, m_Logic.SmashEggsInfo.SmashAdvanceEggConsume.nItemNum);
            }
            if (m_uiHammerLimit != null)
            {
                if (aDataHuammer != null)
                {
                    // The last format argument is the current count over the cap. For example, 3
                    // of 5 free hammers gives "3/5".
                    m_uiHammerLimit.text = CTools.GetTextByStrID(90174987, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel.ToString(), aDataHuammer.name, (m_Logic.SmashEggsInfo.FreeCurrHanmmerNum + "/" + m_Logic.SmashEggsInfo.FreeMaxHammerNum));
                }
            }
            // The log is rebuilt on every main refresh, as well as when EventUpdateLog fires.
            RefreshRewardLog();
        }
        /// <summary>
        /// 刷新中间log列表
        /// </summary>
        private void RefreshRewardLog()
        {
            if (m_rewardLogTable != null)
            {
                // Set only when a new label was created, so the log view is moved back to its
                // start only when the list grew.
                bool bRepostion = false;
                for (int i = 0; i < m_Logic.SmashEggsInfo.LtGetPropLog.Count; i++)
                {
                    // Existing labels are reused in order, and only entries beyond the current
                    // label count get a new label.
                    if (i < m_ltLogLabel.Count)
                    {
                        m_ltLogLabel[i].text = m_Logic.SmashEggsInfo.LtGetPropLog[i];
                    }
                    else
                    {
                        bRepostion = true;
                        // Each new label is a copy of the m_uiLogLabel template, placed under the
                        // table. Its scale is reset so the parent's scale does not carry over.
                        GameObject aLabelObj = Instantiate(m_uiLogLabel);
                        aLabelObj.transform.parent = m_rewardLogTable.transform;

                        UILabel theLabel = aLabelObj.GetComponent<UILabel>();

                        theLabel.text = m_Logic.SmashEggsInfo.LtGetPropLog[i];

                        aLabelObj.transform.localScale = Vector3.one;

                        if (theLabel != null)
                        {
                            ToolsForUI.FastSetActive(theLabel, true);
                        }
                        m_ltLogLabel.Add(theLabel);
                    }
                }
                // Lays out the table again after the text changes, so rows of new heights do not
                // overlap.
                m_rewardLogTable.Reposition();

                if (bRepostion && m_rewardLogScrollView != null)
                {
                    m_rewardLogScrollView.ResetPosition();
                }


            }
        }

        private void UpdateInfoTiming()
        {
            // Called from every Update. When the countdown runs out, a log request goes out and
            // the countdown restarts at updateInterval. With 3 seconds, requests go out about
            // every 3 seconds, starting on the first frame.
            if (timeSpaceUpdate <= 0)
            {
                timeSpaceUpdate = updateInterval;
                m_Logic.RequestUpdateLogInfo();
            }
            else
            {
                timeSpaceUpdate -= Time.deltaTime;
            }
        }


        /// <summary>
        /// 设置开始和结束时间
        /// </summary>
        private void SetUpTime()
        {

            // Both times come in milliseconds and are turned into DateTime values. aEnd stays
            // fixed, while Update refreshes aNow on every tick.
            aNow = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS);
            aEnd = CTools.ConvertIntMsDateTime(m_Logic.SmashEggsInfo.EndTime);
            if (m_uiTimeL != null)
            {
                // When more than 365 whole days remain, the countdown label is hidden.
                if ((aEnd - aNow).Days > 365)
                {
                    ToolsForUI.FastSetActive(m_uiTimeL, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_uiTimeL, true);
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                    // GetTheTimeLeftBetweenTwoPoint sets isFinish through ref. When it is set, the
                    // remaining-time text is replaced by the finished text.
                    if (isFinish)
                    {
                        m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    }
                    else
                    {
                        // This is the only place the per-second tick in Update is turned on. It
                        // needs the label to exist and the activity to still be running, and that
                        // tick also drives SetUpGetPropTime.
                        bstarttick = true;
                    }
                }
            }
            SetUpGetPropTime();
        }

        private void InitModelHook()
        {
            // The table is cleared when it already exists, because Dictionary.Add throws on a key
            // that is already present.
            if (dic_modelhook == null)
            {
                dic_modelhook = new Dictionary<ModelHookType, Transform>();
            }
            else
            {
                dic_modelhook.Clear();
            }

            dic_modelhook.Add(ModelHookType.Horse, m_uiHorseModelHookTs);
            dic_modelhook.Add(ModelHookType.Fashion, m_uiRoleModelHookTs);
            dic_modelhook.Add(ModelHookType.Weapon, m_uiWeaponModelHookTs);
            dic_modelhook.Add(ModelHookType.Pet, m_uiPetModelHookTs);
            dic_modelhook.Add(ModelHookType.Backacc, m_uiBackAccModelHookTs);
        }


        /// <summary>
        /// 模型展示
        /// </summary>
        private IEnumerator ShowAwardModel()
        {        
            // Each cycle first clears the last model and reward list and hides the left panel,
            // then plays the transition effect before anything new appears.
            CTools.SetActive(m_uiLeftShowRoot, false);
            ReleaseModel();
            ReleaseRewardList();
            LoadChangeModelEffect(ChangeModelEffectSourceId);
            yield return new WaitForSeconds(m_loadChangeModelEffect);

            // The egg background, the scroll background and the burst effect all come from the
            // pool chosen by e_CurEggType.
            int eggExploreEffectId = 0;
            switch (e_CurEggType)
            {
                case E_CurEggType.betterEgg:
                    eggExploreEffectId = m_Logic.SmashEggsInfo.BetterEggReward.EggShowEffectId;
                    DownLoadTheTexture(m_uiEggBgTex, m_Logic.SmashEggsInfo.BetterEggReward.EggBg,false);
                    DownLoadTheTexture(m_uiModelFromBg, m_Logic.SmashEggsInfo.BetterEggReward.EggScroll,false);
                    break;
                case E_CurEggType.normalEgg:
                    eggExploreEffectId = m_Logic.SmashEggsInfo.NormalEggReward.EggShowEffectId;
                    DownLoadTheTexture(m_uiEggBgTex, m_Logic.SmashEggsInfo.NormalEggReward.EggBg,false);
                    DownLoadTheTexture(m_uiModelFromBg, m_Logic.SmashEggsInfo.NormalEggReward.EggScroll,false);
                    break;
            }
            if (m_uiEggsEffect != null)
            {
                m_uiEggsEffect.SetEffectIdAndParent(eggExploreEffectId, null, true);
                //音效
                CGameMaster.Instance.AudioPlay.Play(91901630,CLogicAudioPlay.AudioType.SmartAudio);
            }

            // Waits for the burst effect before showing the rewards. With the default timings, a
            // full cycle takes about 1 + 1.6 + 8 = 10.6 seconds, plus one frame.
            yield return new WaitForSeconds(m_waitForEggExplore);

            CTools.SetActive(m_uiLeftShowRoot, true);
            // RefreshRewardList reads e_CurEggType before the switch below flips it, so the
            // rewards and the model in one cycle come from the same pool.
            RefreshRewardList();
            // Waits one frame so the new items are laid out before the scroll view is moved back
            // to its start.
            yield return new WaitForEndOfFrame();
            if (m_uiScrollReward != null)
            {
                m_uiScrollReward.ResetPosition();
            }

            switch (e_CurEggType)
            {
                case E_CurEggType.betterEgg:
                    //内容存入数据  开始读取
                    LoadModel(m_Logic.SmashEggsInfo.BetterEggReward.ShowModel);
                    if (m_uiModelFromName != null)
                    {
                        m_uiModelFromName.text = CTools.GetTextByStrID(90174983, m_Logic.SmashEggsInfo.BetterEggReward.EggDes);
                    }
                    // Flipping here makes the next cycle show the other pool.
                    e_CurEggType = E_CurEggType.normalEgg;
                    break;
                case E_CurEggType.normalEgg:
                    LoadModel(m_Logic.SmashEggsInfo.NormalEggReward.ShowModel);
                    if (m_uiModelFromName != null)
                    {
                        m_uiModelFromName.text = CTools.GetTextByStrID(90174983, m_Logic.SmashEggsInfo.NormalEggReward.EggDes);
                    }
                    e_CurEggType = E_CurEggType.betterEgg;
                    break;
                default:
                    break;
            }

            // Keeps this model on screen for m_switchTime seconds, then starts a new cycle and
            // stores it in RewardCoroutine so Release can stop it.
            yield return new WaitForSeconds(m_switchTime);
            StopCoroutine(RewardCoroutine);
            RewardCoroutine = StartCoroutine(ShowAwardModel());
        }


        //切换动画
        private void LoadChangeModelEffect(int eggExploreEffectId)
        {
            // Only one transition effect exists at a time, so the previous one is destroyed first.
            if (m_EffectModel != null)
            {
                m_EffectModel.Destroy();
                m_EffectModel = null;
            }

            SourceData changeModelEffcetData;
            // If the id is not found in SourceData, no effect is created and m_EffectModel stays
            // null.
            var success3 = SourceData.Dict.TryGetValue(eggExploreEffectId, out changeModelEffcetData);
            if (success3)
            {
                m_EffectModel = new CSpriteModel(null);
                m_EffectModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Use;
                m_EffectModel.Create("smasheggschangemodel", changeModelEffcetData.SourcePath);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_EffectModel, m_uiChangeModelEffectTs);
            }
        }

        //加载模型
        private void LoadModel(string _show)
        {
            // The old model is always released first, so an empty or unreadable string leaves
            // nothing on display.
            ReleaseModel();

            if (string.IsNullOrEmpty(_show))
            {
                return;
            }
            // Only the first comma-separated entry is used. It takes the form hook:sourceId with
            // an optional :textId. For example, "2:500:700" selects the Fashion hook, model source
            // 500 and name text 700.
            string[] arr = _show.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 0)
            {
                string[] arr2 = arr[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                //模型挂点绑定
                if (arr2.Length > 0)
                {
                    int iKey = 0;
                    // A prefix of 0, or one that does not parse, loads nothing and leaves the
                    // hooks' visibility as it was.
                    int.TryParse(arr2[0], out iKey);
                    if (arr2.Length > 1 && iKey != 0)
                    {
                        int iValue = 0;
                        int.TryParse(arr2[1], out iValue);
                        // A prefix with no hook in the table gives a null target. SetHookVisible
                        // then hides every hook, and the model is attached with that null parent.
                        Transform targetT = dic_modelhook.ContainsKey((ModelHookType)iKey) ? dic_modelhook[(ModelHookType)iKey] : null;
                        SetHookVisible(targetT);
                        // The name text id is read with int.Parse, so a third part that is not a
                        // number throws here.
                        if (arr2.Length > 2 && m_uiModelName != null)
                        {
                            m_uiModelName.text = CTools.GetTextByStrID(int.Parse(arr2[2]));
                            if (m_uiModelNameBg != null)
                            {
                                // The background grows with the label, so a name on two lines
                                // still fits inside it.
                                m_uiModelNameBg.height = m_uiModelName.height + modelNameBgAddtiveHeight;
                            }
                        }

                        SourceData aData;
                        // If the model source is not found, the hook is still chosen and the name
                        // set, but no model is created.
                        var success = SourceData.Dict.TryGetValue(iValue, out aData);
                        if (success)
                        {
                            m_aSpriteModel = new CSpriteModel(null);
                            m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Use;
                            m_aSpriteModel.Create("warseasonmodel", aData.SourcePath);
                            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, targetT);
                        }
                    }
                }
            }
        }

        private void SetHookVisible(Transform ts)
        {
            // Shows only the matching hook and hides all the others. Null hooks are skipped, and a
            // null argument hides every hook.
            Dictionary<ModelHookType, Transform>.Enumerator it = dic_modelhook.GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Value != null)
                {
                    if (ts == it.Current.Value)
                    {
                        ts.gameObject.SetActive(true);
                    }
                    else
                    {
                        it.Current.Value.gameObject.SetActive(false);
                    }
                }
            }
        }

        //Release需要
        private void ReleaseModel()
        {
            // Destroys the current showcase model. LoadModel, each showcase cycle and Release call
            // this.
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
        }


        private void RefreshRewardList()
        {
            List<int> arr = null;

            // Chooses the current pool's item ids. Each id becomes one item panel under the reward
            // table.
            switch (e_CurEggType)
            {
                case E_CurEggType.betterEgg:
                    arr = m_Logic.SmashEggsInfo.BetterEggReward.LtItemReward;
                    break;
                case E_CurEggType.normalEgg:
                    arr = m_Logic.SmashEggsInfo.NormalEggReward.LtItemReward;
                    break;
                default:
                    break;
            }
            // One prefab copy is made per reward id, and each panel gets m_Logic as its UiLogic
            // before Init.
            for (int i = 0; i < arr.Count; i++)
            {
                GameObject aObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/LuckGoldenEggs_Info_ItemModel.prefab", m_uiTableReward.transform);
                if (aObj != null)
                {
                    UiCommonSmallItemPanel aPanel = aObj.GetComponent<UiCommonSmallItemPanel>();
                    if (aPanel != null)
                    {
                        aPanel.UiLogic = m_Logic;
                        aPanel.Init();
                        // Only the first item gets the highlight flag passed with SetupData.
                        aPanel.SetupData(arr[i],i==0,91102275);
                        m_ltRewardList.Add(aPanel);
                    }
                }
            }

            if (m_uiTableReward != null)
            {
                m_uiTableReward.Reposition();
            }
            if (m_uiScrollReward != null)
            {
                m_uiScrollReward.ResetPosition();
            }
        }

        private void ReleaseRewardList()
        {
            if (m_ltRewardList != null)
            {
                // Panels are removed through the logic that added them, then the list is emptied
                // so the next cycle starts fresh.
                for (int i = 0; i < m_ltRewardList.Count; i++)
                {
                    m_Logic.RemovePanel(m_ltRewardList[i].gameObject);
                }
                m_ltRewardList.Clear();
            }

        }

        private void InitEggs()
        {
            for (int i = 0; i < m_arrEggs.Length; i++)
            {
                // Gives every egg this designer and the OnEggClick handler. A tapped egg reports
                // its Type and Index back through the handler.
                m_arrEggs[i].Init(this, OnEggClick);
            }
        }


        /// <summary>
        /// 刷新显示
        /// </summary>
        private void UpdateEggsShow()
        {
            // Runs when the refresh event fires and when the pattern is switched. It plays the
            // refresh effect on all eggs, then binds the current pattern's data again.
            for (int i = 0; i < m_arrEggs.Length; i++)
            {
                m_arrEggs[i].PlayRefreshEffect();
            }
            //音效
            CGameMaster.Instance.AudioPlay.Play(91901629, CLogicAudioPlay.AudioType.SmartAudio);

            ShowEggs(m_curSmashType);
        }


        


        /// <summary>
        /// Binds slot i to entry i of the ordinary or the advanced egg list.
        /// </summary>
        private void ShowEggs(UiSmashEggsLogic.E_SmashPattern e_smashPattern)
        {
            switch (e_smashPattern)
            {
                case UiSmashEggsLogic.E_SmashPattern.Ordinary:
                    for (int i = 0; i < m_arrEggs.Length; i++)
                    {
                        // When the list is shorter than the slots, the extra slots log an error
                        // and keep whatever they last showed.
                        if (i >= m_Logic.SmashEggsInfo.LtSmashEggInfo.Count)
                        {
                            BLog.E("没有六个蛋的数据");
                            continue;
                        }
                        else
                        {
                            m_arrEggs[i].SetUp(m_Logic.SmashEggsInfo.LtSmashEggInfo[i]);
                        }

                    }
                    break;
                case UiSmashEggsLogic.E_SmashPattern.Advance:
                    for (int i = 0; i < m_arrEggs.Length; i++)
                    {
                        if (i >= m_Logic.SmashEggsInfo.LtBetterSmashEggInfo.Count)
                        {
                            BLog.E("没有高级六个蛋的数据");
                            continue;
                        }
                        else
                        {
                            m_arrEggs[i].SetUp(m_Logic.SmashEggsInfo.LtBetterSmashEggInfo[i]);
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 刷新玩家分数
        /// </summary>
        private void UpdateScroe()
        {
            // Shows the points value held in the activity data. EventUpdateScore and RefreshMainUI
            // both call this.
            if (m_uiScoreNumLabel != null)
            {
                m_uiScoreNumLabel.text = m_Logic.SmashEggsInfo.CurrPointCount.ToString();
            }
        }

        

        
        
        /// <summary>
        /// 统一砸的逻辑
        /// </summary>
        private void SmashEggCallBack(List<IdAndIntValue> rewardList, List<int> arrSmashEggs)
        {
            // Both results are cached for use later: ShowAwardItem reads the rewards, and
            // OnClickEmpty reads the egg indexes.
            cacheTargetItem = rewardList;
            m_ltCurSmashEggIndex = arrSmashEggs;

            // Takes a snapshot of smashIndex. OnClickEmpty increases it, so a click on the blocker
            // before the timer fires stops the timer from showing the rewards a second time.
            int curIndex = smashIndex;

             

            // The blocker stops further taps on the eggs until the rewards are shown.
            ToolsForUI.FastSetActive(m_uiEmptyClickObj, true);
            // More than one index means a smash-all. That path plays the hammer effect and the
            // all-smash effect on the listed eggs that are still intact (State 0).
            if(m_ltCurSmashEggIndex.Count >1)
            {

                //全部砸开的特效播放  
                if (m_uiEffectHammer != null)
                {
                    m_uiEffectHammer.SetActive(true);
                }
                for (int i = 0; i < m_arrEggs.Length; i++)
                {
                    for (int j = 0; j < m_ltCurSmashEggIndex.Count; j++)
                    {
                        if (m_arrEggs[i].eggInfo.Index == m_ltCurSmashEggIndex[j])
                        {
                            // PlayAllSmashEffect does not mark the egg as smashed. The timer below
                            // does that later by calling PlaySmashEffect(false).
                            if (m_arrEggs[i].eggInfo.State == 0)
                            {
                                m_arrEggs[i].PlayAllSmashEffect();
                            }
                        }
                    }
                }

                CGameMaster.Instance.AudioPlay.Play(91901628, CLogicAudioPlay.AudioType.SmartAudio);
            } 
            else
            {
                // A single smash uses PlaySmashEffect, which marks the egg smashed and swaps its
                // picture at once.
                for (int i = 0; i < m_arrEggs.Length; i++)
                {
                    for (int j = 0; j < m_ltCurSmashEggIndex.Count; j++)
                    {
                        if (m_arrEggs[i].eggInfo.Index == m_ltCurSmashEggIndex[j])
                        {
                            m_arrEggs[i].PlaySmashEffect();
                        }
                    }
                }
            }

            //砸蛋表现结束之后弹出窗口显示 一个playeffect时间
            float exactTime = arrSmashEggs.Count > 1 ? smashAllEggEffectDuration : smashEggEffectDuration;
            // Waits smashAllEggEffectDuration or smashEggEffectDuration, 2 or 1 seconds by
            // default, before the rewards window opens.
            TimeCallBack.BeginForNormalCallBack(this, exactTime, (obj) => {                
                
                // Reads the shared list when the timer fires. If the blocker was clicked first,
                // the list is already empty and this pass is skipped.
                if (m_ltCurSmashEggIndex.Count > 1)
                {
                    for (int i = 0; i < m_arrEggs.Length; i++)
                    {
                        m_arrEggs[i].PlaySmashEffect(false);
                    }
                }

                // Shows the rewards only if no blocker click has happened since this smash.
                if (curIndex == smashIndex)
                {
                    ShowAwardItem();
                }
                return;
            });
        }
        /// <summary>
        /// 砸蛋之后统一展示获得物品用
        /// </summary>
        private void ShowAwardItem()
        {
            // With no cached rewards this returns early, and the blocker is left as it was.
            if (cacheTargetItem.Count <= 0)
            {
                return;
            }
            // Hides the blocker once rewards are about to be shown, so the eggs take clicks again.
            ToolsForUI.FastSetActive(m_uiEmptyClickObj, false);

            List<UiGetMulit_ItemLogic.TheItemInfo> arrItemInfo = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < cacheTargetItem.Count; i++)
            {
                UiGetMulit_ItemLogic.TheItemInfo theInfo = new UiGetMulit_ItemLogic.TheItemInfo();
                theInfo.ItemID = cacheTargetItem[i].nID;
                theInfo.isLock = false;
                theInfo.num = cacheTargetItem[i].nValue;
                arrItemInfo.Add(theInfo);
            }
            // Clearing the cache makes a second call for the same smash return early.
            cacheTargetItem.Clear();
            //数据整理
            bigRewardList.Clear();
            // The lists of big rewards found and big rewards already shown start empty for each
            // reward window.
            m_Logic.alreadyShowBigRewardList.Clear();
            for (int j = 0; j < arrItemInfo.Count; j++)
            {
                GetBigReward(arrItemInfo[j].ItemID);
            }

            
            // ClickRewardBtnEvent is passed as the window's callback, and it starts the chain of
            // big-reward popups.
            m_Logic.MoudlePlay.GetMulit_ItemLogic.Open(arrItemInfo, 91203465, 90098972, ClickRewardBtnEvent, new GetMulit_ItemSmashEggModel(m_bigRewardCloseTime));          

        }

        /// <summary>
        /// 奖励面板关闭回调
        /// </summary>
        private void ClickRewardBtnEvent()
        {
            // Once every big reward has been shown, and only if no egg is still intact, the logic
            // is asked to reload the eggs for the current pattern.
            if (m_Logic.alreadyShowBigRewardList.Count >= bigRewardList.Count)
            {
                //如果没有砸完请求
                bool bAllSmashRequest = true;
                // Any egg with State 0 means the board is not finished, and in that case nothing
                // is requested.
                for (int i = 0; i < m_arrEggs.Length; i++)
                {
                    if (m_arrEggs[i].eggInfo.State == 0)
                    {
                        bAllSmashRequest = false;
                    }
                }
                if (bAllSmashRequest && m_Logic != null)
                {
                    m_Logic.GetAllEggInfo((int)m_curSmashType);
                }
            }
            else
            {
                // Opens the first big reward not yet shown, with this method as that popup's
                // callback, then marks it shown. For example, with big rewards A and B, closing
                // the window opens A, closing A opens B, and closing B checks the eggs.
                for (int i = 0; i < bigRewardList.Count; i++)
                {
                    if (!m_Logic.alreadyShowBigRewardList.Contains(bigRewardList[i]))
                    {
                        m_Logic.MoudlePlay.LogicOperateActivity.SmashEggSubdueLogic.Open(bigRewardList[i], m_bigRewardCloseTime, ClickRewardBtnEvent);
                        if (!m_Logic.alreadyShowBigRewardList.Contains(bigRewardList[i]))
                        {
                            m_Logic.alreadyShowBigRewardList.Add(bigRewardList[i]);
                        }
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 获得大奖
        /// </summary>
        /// <param name="iId"></param>
        private void GetBigReward(int iId)
        {
            for (int i = 0; i < m_Logic.SmashEggsInfo.LtBigReward.Count; i++)
            {
                // Collects each reward id that appears in the big-reward table, once per id.
                if (m_Logic.SmashEggsInfo.LtBigReward[i].ItemId == iId && !bigRewardList.Contains(iId))
                {
                    bigRewardList.Add(iId);
                }
            }
        }


        /// <summary>
        /// 每秒获取锤子
        /// </summary>
        private void SetUpGetPropTime()
        {
            // When the free hammers are at the cap, the countdown text is cleared and nothing more
            // is done.
            if (m_Logic.SmashEggsInfo.FreeCurrHanmmerNum >= m_Logic.SmashEggsInfo.FreeMaxHammerNum)
            {
                if (m_uiTimeGetSmashProp != null)
                {

                    m_uiTimeGetSmashProp.text = string.Empty;
                }
                return;
            }

            // Milliseconds until the next free hammer. Zero or less means one is due.
            long timeValue = m_Logic.SmashEggsInfo.NextFreeHammerTime - RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS;

            if (timeValue <= 0)
            {
                if (m_uiTimeGetSmashProp != null)
                {
                    m_uiTimeGetSmashProp.text = string.Empty;
                }
            }
            else
            {
                if (m_uiTimeGetSmashProp != null && aDataHuammer != null)
                {
                    m_uiTimeGetSmashProp.text = CTools.GetTextByStrID(90174986, CTools.Get00_00_00TimeFormat((int)timeValue), aDataHuammer.name);
                    // Shows how much of the refresh period has passed. FreeFreshTime is in
                    // seconds. For example, a period of 3600 with 900000 ms left gives (3600000 −
                    // 900000) / 3600000 = 0.75.
                    m_uiGetHammerSlider.value = (m_Logic.SmashEggsInfo.FreeFreshTime * 1000f - (int)timeValue) / (m_Logic.SmashEggsInfo.FreeFreshTime * 1000f);
                }
            }

            // When a hammer is due, the local count goes up by one and the next due time moves
            // forward by one full period. If several periods were missed, one hammer is added per
            // call until the count catches up.
            if (timeValue <= 0)
            {
                //如果每个小时刷新减少一次，没有也会继续执行，因此需要加上是否内存已经存在的锤子已经到达上限
                if (m_Logic.SmashEggsInfo.FreeCurrHanmmerNum < m_Logic.SmashEggsInfo.FreeMaxHammerNum)
                {
                    // This changes the client's copy of the data directly, then calls
                    // RefreshMainUI so the limit label shows the new count.
                    m_Logic.SmashEggsInfo.FreeCurrHanmmerNum++;
                    m_Logic.SmashEggsInfo.NextFreeHammerTime += m_Logic.SmashEggsInfo.FreeFreshTime * 1000;
                    RefreshMainUI();
                    if (m_uiTimeGetSmashProp!=null && aDataHuammer!=null)
                    {
                        m_uiTimeGetSmashProp.text = CTools.GetTextByStrID(90174986, CTools.Get00_00_00TimeFormat((int)timeValue), aDataHuammer.name);
                        m_uiGetHammerSlider.value = (m_Logic.SmashEggsInfo.FreeFreshTime * 1000f - (int)timeValue) / (m_Logic.SmashEggsInfo.FreeFreshTime * 1000f);
                    }
                }
                else
                {
                    m_uiGetHammerSlider.value = 1;
                }
            }


        }

        #endregion

        #region 按钮响应
        private void OnCloseBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                // Updates the red-point state before closing, so the global marker matches the
                // latest points.
                RefreshRankRedPoint();
                m_Logic.Close();
            }

        }
        private void OnExplainBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.OpenSmashEggsTips();
            }

        }

        /// <summary>
        /// 打开积分兑换
        /// </summary>
        private void OnExchangeBoxBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.OpenExchangeBoxWindow();
            }
        }

        private void OnEggClick(int type, int index)
        {
            // Tapping a single egg sends a request only in the ordinary pattern. The advanced
            // pattern shows a notice instead.
            if (m_Logic != null && m_curSmashType != UiSmashEggsLogic.E_SmashPattern.Advance)
            {
                smashType = E_SmashType.Single;
                // The request carries the smash kind as an int, the tapped egg's Index and its
                // Type.
                m_Logic.RequestSmashEggMsg((int)smashType, index, type);
            } else if(m_curSmashType == UiSmashEggsLogic.E_SmashPattern.Advance)
            {
                m_Logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90175260));

            }
        }
        //砸开响应事件
        private void OnClickEmpty(GameObject go)
        {
            // Increasing smashIndex cancels the reward display still waiting in SmashEggCallBack,
            // because this click shows the rewards straight away.
            smashIndex++;
            if (m_uiEffectHammer != null)
            {
                m_uiEffectHammer.SetActive(false);
            }
            //全砸特效终止  与smasheggcallback对应  与EggsModel中的特效对应
            for (int i = 0; i < m_arrEggs.Length; i++)
            {
                for (int j = 0; j < m_ltCurSmashEggIndex.Count; j++)
                {
                    if (m_arrEggs[i].eggInfo.Index == m_ltCurSmashEggIndex[j])
                    {
                        m_arrEggs[i].StopSmashEffect();
                    }
                }
            }
            // Emptied after the effects stop, so the pending timer, if it fires, skips its
            // all-smash cleanup pass.
            m_ltCurSmashEggIndex.Clear();
            ShowAwardItem();
        }

        //刷新按钮响应事件
        private void OnRefreshBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                int count = 0;
                // Counts ordinary eggs of Type 2. That count decides whether the refresh needs
                // confirmation.
                for (int i = 0; i < m_Logic.SmashEggsInfo.LtSmashEggInfo.Count; i++)
                {
                    if (m_Logic.SmashEggsInfo.LtSmashEggInfo[i].Type == 2)
                    {
                        count++;
                    }
                }
                //弹窗确认
                if (count >=2)
                {
                    // With two or more such eggs, a confirm box that includes the count is shown,
                    // and the refresh request is sent only if the player confirms.
                    m_Logic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90175259, count), () =>
                    {
                        m_Logic.RequestRefreshEggMsg();
                    });
                    
                }
                else
                {
                    m_Logic.RequestRefreshEggMsg();
                }                
            }
        }

        //砸开按钮响应事件
        private void OnSmashAllBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                smashType = E_SmashType.All;
                // Smash-all requests send 0 as the index and -1 as the type. The logic chooses the
                // eggs, and the callback gets their indexes.
                m_Logic.RequestSmashEggMsg((int)smashType, 0, -1);
            }
        }

        /// <summary>
        /// 高级模式的全部砸开
        /// </summary>
        private void OnSmashAllEggBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                smashType = E_SmashType.AdvancedAll;
                // The advanced pattern's smash-all differs only in the AdvancedAll kind it sends.
                m_Logic.RequestSmashEggMsg((int)smashType, 0, -1);
            }
        }
        private void OnSmashPropExplainBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.OpenSmashEggsPropGetTips();
            }
        }

        /// <summary>
        /// 切换高级砸蛋模式
        /// </summary>
        private void OnSmashTypeChangeBtnClick(GameObject go)
        {
            // Toggles between the two patterns and sets the four objects to match. UpdateEggsShow
            // then binds the egg list for the new pattern.
            switch (m_curSmashType)
            {
                case UiSmashEggsLogic.E_SmashPattern.Ordinary:
                    m_curSmashType = UiSmashEggsLogic.E_SmashPattern.Advance;
                    CTools.SetActive(m_uiNormalSmashRoot, false);
                    CTools.SetActive(m_uiAdvanceSmashRoot, true);
                    CTools.SetActive(m_uiChange2AdvenceLabel, false);
                    CTools.SetActive(m_uiChange2NormalLabel, true);

                    UpdateEggsShow();
                    break;
                case UiSmashEggsLogic.E_SmashPattern.Advance:
                    m_curSmashType = UiSmashEggsLogic.E_SmashPattern.Ordinary;
                    CTools.SetActive(m_uiNormalSmashRoot, true);
                    CTools.SetActive(m_uiAdvanceSmashRoot, false);
                    CTools.SetActive(m_uiChange2AdvenceLabel, true);
                    CTools.SetActive(m_uiChange2NormalLabel, false);


                    UpdateEggsShow();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Unity回调方法
        void Update()
        {
            // Log polling runs every frame, even when the countdown tick is off.
            UpdateInfoTiming();

            if (!bstarttick)
            {
                return;
            }

            // Runs about once a second. The timer resets to a full second instead of carrying over
            // the extra time, so each tick can arrive up to one frame late.
            if (timeSpace <= 0)
            {
                timeSpace = 1f;
                aNow = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS);
                if (m_uiTimeL != null)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                }
                SetUpGetPropTime();
                if (isFinish)
                {
                    // The label is used here without a check. bstarttick is only set inside
                    // SetUpTime's check that the label exists, so the label is present whenever
                    // this line runs.
                    m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    bstarttick = false;
                }
            }
            else
            {

                timeSpace -= Time.deltaTime;
            }

            // Auto-scrolls the log only while the player is not dragging it.
            if (m_rewardLogScrollView != null && !m_rewardLogScrollView.isDragging)
            {
                // Moves the bar forward by the frame time over scrollDuration and wraps it to the
                // top at 0.98.
                m_rewardLogScrollView.verticalScrollBar.value += Time.deltaTime / scrollDuration;
                if (m_rewardLogScrollView.verticalScrollBar.value >= 0.98f)
                {
                    m_rewardLogScrollView.verticalScrollBar.value = 0;
                }
            }
        }
        #endregion


        /// <summary>
        /// One egg's widgets and its current data. It is set up from the inspector as part of
        /// m_arrEggs and driven by the designer's ShowEggs, SmashEggCallBack and OnClickEmpty.
        /// </summary>
        [System.Serializable]
        public class EggsModel
        {
            [SerializeField, Header("蛋的贴图")]
            private UISprite m_uiTexEgg;

            [SerializeField, Header("显示特效")]
            private UiEffectLoadPanel m_uiEffect;


            [SerializeField, Header("刷新特效")]
            private UiEffectLoadPanel m_uiEffectRefresh;

            [SerializeField, Header("砸蛋按钮")]
            private GameObject m_uiBtnClick;

            [SerializeField, Header("单个奖励挂点")]
            private Transform m_uiSignleRewardRoot;

            [SerializeField, Header("单个砸蛋奖励")]
            private UiCommonSmallItemPanel m_uiSmashEggReward;

            [SerializeField, Header("多个奖励挂点")]
            private Transform m_uiMulitRewardRoot;

            [SerializeField, Header("多个砸蛋获得奖励")]
            private UiCommonSmallItemPanel[] m_uiSmashEggRewardArr;

            [Header("二期新增")]
            [SerializeField, Header("蛋的底座")]
            private UISprite m_uiEggPedestal;

            [SerializeField, Header("消耗锤子数量")]
            private UILabel m_uiConsumeHammer;

            [SerializeField, Header("蛋晃动脚本")]
            private EggShakeAnim m_shakeAnim;
            /// <summary>
            /// 父类引用
            /// </summary>
            private UiSmashEggsDesigner m_parentDesigner;

            /// <summary>
            /// Set by SetUp. Clicks and smash effects read it, and until it is set a tap on the egg
            /// is ignored.
            /// </summary>
            public CLogicOperateActivity.CEggInfo eggInfo;

            /// <summary>
            /// Receives the egg's Type and Index when an intact egg is tapped.
            /// </summary>
            public Action<int,int> EventOnClick;

            /// <summary>
            /// Hides both reward hooks and registers the egg's button. The designer reference
            /// stored here is used later for SetIcon.
            /// </summary>
            public void Init(UiSmashEggsDesigner m_designer, Action<int, int> EventClick)
            {
                m_parentDesigner = m_designer;

                EventOnClick = EventClick;
                CTools.SetActive(m_uiSignleRewardRoot.gameObject, false);
                CTools.SetActive(m_uiMulitRewardRoot.gameObject, false);

                ToolsForUI.AddClickEvent(m_uiBtnClick, OnEggClick);
            }
            /// <summary>
            /// 设置每个蛋的显示
            /// </summary>
            /// <param name="info"></param>
            public void SetUp(RENLABEX.Game.CLogicOperateActivity.CEggInfo info)
            {
                // Shaking is turned off first, and only an intact Type 2 egg turns it back on.
                if (m_shakeAnim != null)
                {
                    m_shakeAnim.enabled = false;
                }

                eggInfo = info;
                // State 0 shows the intact picture and normal effect, and State 1 shows the
                // smashed picture with no effect. Any other state leaves the picture unchanged.
                switch (info.State)
                {
                    case 0:
                        if (m_parentDesigner != null)
                        {
                            m_parentDesigner.SetIcon(m_uiTexEgg, int.Parse(info.CurEggStaticInfo.CommonPic));
                        }
                        if (m_uiEffect != null)
                        {
                            //特效每换一次切换一次就好
                            m_uiEffect.SetEffectIdAndParent(info.CurEggStaticInfo.EggNormalEffectId, null, true);
                        }
                        // Only intact eggs of Type 2 shake.
                        if (info.Type == 2 && m_shakeAnim != null)
                        {
                            m_shakeAnim.enabled = true;
                        }



                        break;
                    case 1:
                        if (m_parentDesigner != null)
                        {
                            m_parentDesigner.SetIcon(m_uiTexEgg, int.Parse(info.CurEggStaticInfo.SmashPic));
                        }
                        if (m_uiEffect != null)
                        {
                            m_uiEffect.Release();
                        }

                        break;
                }
                // The pedestal and the hammer cost are set for every state. The picture ids are
                // read with int.Parse, so a value that is not a number throws.
                if (m_uiEggPedestal != null)
                {
                    m_parentDesigner.SetIcon(m_uiEggPedestal, int.Parse(info.CurEggStaticInfo.EggPedestal));
                }
                if (m_uiConsumeHammer != null)
                {
                    m_uiConsumeHammer.text = info.CurEggStaticInfo.ConsumeNum.ToString();
                }
            }
            /// <summary>
            /// 砸开后播放特效
            /// </summary>
            public void PlaySmashEffect(bool BPlay = true)
            {
                // Marks the egg data as smashed, so a tap on it is ignored and later checks of
                // State see it as opened.
                if(eggInfo != null)
                {
                    eggInfo.SetSmash();
                }

                if (m_uiEffect != null)
                {
                    // With true, the smash sound and smash effect play. With false, the effect is
                    // only released, which is how the all-smash cleanup ends the effect.
                    if (BPlay)
                    {
                        CGameMaster.Instance.AudioPlay.Play(91901627, CLogicAudioPlay.AudioType.SmartAudio);
                        m_uiEffect.SetEffectIdAndParent(eggInfo.CurEggStaticInfo.EggSmashEffectId, null, true);
                    }
                    else
                    {
                        m_uiEffect.Release();
                    }
                    
                }
                if (m_parentDesigner != null)
                {
                    m_parentDesigner.SetIcon(m_uiTexEgg, int.Parse(eggInfo.CurEggStaticInfo.SmashPic));
                }
                if (m_shakeAnim != null)
                {
                    m_shakeAnim.enabled = false;
                }
            }

            /// <summary>
            /// Used for smash-all. It plays the all-smash effect and swaps the picture, but leaves
            /// the egg's state alone until the later PlaySmashEffect(false).
            /// </summary>
            public void PlayAllSmashEffect()
            {
                if (m_uiEffect != null)
                {
                    m_uiEffect.SetEffectIdAndParent(eggInfo.CurEggStaticInfo.EggAllSmashEffectId, null, true);
                }
                if (m_parentDesigner != null)
                {
                    m_parentDesigner.SetIcon(m_uiTexEgg, int.Parse(eggInfo.CurEggStaticInfo.SmashPic));
                }
                if (m_shakeAnim != null)
                {
                    m_shakeAnim.enabled = false;
                }
            }


            public void PlayRefreshEffect()
            {
                if (m_uiEffectRefresh != null)
                {
                    // Turns on the refresh effect and stops any shaking. SetUp runs right after
                    // this and may start the shaking again.
                    m_uiEffectRefresh.SetActive(true);
                }
                if (m_shakeAnim != null)
                {
                    m_shakeAnim.enabled = false;
                }
            }

            public void StopSmashEffect()
            {
                // Releases the egg's main effect, but only after SetUp has given the egg data.
                if (eggInfo != null)
                {
                    if (m_uiEffect != null)
                    {
                        m_uiEffect.Release();
                    }                                               
                }
            }

            private void OnEggClick(GameObject go)
            {               
                // Only intact eggs (State 0) report a tap, so a smashed egg cannot be requested
                // again.
                if(EventOnClick!=null && eggInfo != null && eggInfo.State == 0)
                {
                    EventOnClick.Invoke(eggInfo.Type, eggInfo.Index);
                }
            }

            public void Release()
            {
                // Releases both effects and stops the shaking. The designer calls this from its
                // own Release.
                if (m_uiEffect != null)
                {
                    m_uiEffect.Release();
                }
                if (m_uiEffectRefresh != null)
                {
                    m_uiEffectRefresh.Release();
                }
                if (m_shakeAnim != null)
                {
                    m_shakeAnim.enabled = false;
                }

            }    
   
        }

        /// <summary>
        /// 砸蛋的模式  去掉对应
        /// </summary>
        public enum E_SmashType
        {
            /// <summary>
            /// The numbers are sent as the first argument of RequestSmashEggMsg: Single from a tap
            /// on an egg, All from the ordinary smash-all, and AdvancedAll from the advanced one.
            /// None is set again on Release.
            /// </summary>
            None = 0,
            Single = 1,
            All = 2,
            AdvancedAll = 3
        }
    }
}
