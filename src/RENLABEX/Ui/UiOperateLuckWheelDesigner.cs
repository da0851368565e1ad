/*
 * Drives the lucky-wheel screen. ShowFinished binds the buttons, fills the currency panels, grid
 * items and cost labels from the logic's WheelData, and subscribes to logic events that Release
 * later removes. A draw starts in ClickOne or ClickMore, which check the activity end time and the
 * price and then ask the logic to play. The result arrives in OnRecievePlayResult, which caches
 * the hit grids, items and luck values. PlayRollWheel, DoRoll, ShowTarget and RollToNext then step
 * a highlight round the 16 grids with Invoke timers, and ShowAwardItem opens the reward window.
 * Update ticks the countdown once a second and animates the luck value each frame, while
 * ShowAwardModel cycles the prize models.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using static RENLABEX.Engine.ResourceManager;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UiLogic is cast to UiOperateLuckWheelLogic in ShowFinished, and every later use of mLogic
    /// depends on that cast having succeeded.
    /// </summary>
    public class UiOperateLuckWheelDesigner : NGUIDesignerBase
    {
        #region 界面挂点

        [SerializeField]
        [Header("轮盘左上角标题")]
        UITexture TitlePic = null;

        /// <summary>
        /// Full-screen mask shown while a draw plays. Tapping it runs ClickEmpty to skip to the
        /// result, and ShowAwardItem hides it again.
        /// </summary>
        [SerializeField]
        [Header("全屏幕遮罩点击空板")]
        GameObject EmptyClickObj = null;

        [SerializeField]
        [Header("货币显示挂点")]
        UITable m_uiTableCurrency = null;

        [SerializeField]
        [Header("活动时间")]
        UILabel ActivityTime = null;

        [SerializeField]
        [Header("规则按钮")]
        GameObject RuleObj = null;

        [SerializeField]
        [Header("返回按钮")]
        GameObject CloseObj = null;

        [SerializeField]
        [Header("模型切换的特效挂点")]
        Transform ChangeModelEffectTs = null;

        /// <summary>
        /// Key into the SourceData table that LoadChangeModelEffect uses for the effect played each
        /// time the prize model changes.
        /// </summary>
        int ChangeModelEffectSourceId = 91101513;//切换模型的特效ID

        [SerializeField]
        [Header("时装模型挂点")]
        Transform RoleModelHookTs = null;

        [SerializeField]
        [Header("武器模型挂点")]
        Transform WeaponModelHookTs = null;

        [SerializeField]
        [Header("坐骑模型挂点")]
        Transform HorseModelHookTs = null;

        [SerializeField]
        [Header("鬼宠模型挂点")]
        Transform PetModelHookTs = null;

        [SerializeField]
        [Header("背饰模型挂点")]
        Transform BackAccModelHookTs = null;

        [SerializeField]
        [Header("模型的名字")]
        UILabel ModelName = null;

        [SerializeField]
        [Header("模型来源")]
        UILabel ModelFromName = null;

        /// <summary>
        /// Grid panels in roll order. DoRoll and RollToNext index them with a position modulo
        /// CircleCount, so the array needs at least 16 entries. InitShowGrid fills entry i from
        /// ltShowGrid[i].
        /// </summary>
        [SerializeField]
        [Header("奖励物品列表，确定好起点和顺时针还是逆时针")]
        UiOperateLuckWheelItemPanel[] arrItem = null;

        [SerializeField]
        [Header("我的积分数值")]
        UILabel ScoreNumLabel = null;

        [SerializeField]
        [Header("排行榜按钮")]
        GameObject RankBtn = null;

        [SerializeField]
        [Header("我的排名节点")]
        GameObject myRankRootObj = null;

        [SerializeField]
        [Header("排名数值label")]
        UILabel myRankLabel = null;

        [SerializeField]
        [Header("单次按钮")]
        GameObject OneClickBtn = null;

        [SerializeField]
        [Header("单次获得幸运币")]
        UILabel OneClickAwardLabel = null;

        [SerializeField]
        [Header("单次免费label")]
        UILabel OneClickFreeLabel = null;

        [SerializeField]
        [Header("单次花费货币的节点，也是table")]
        UITable OneClickCostTable = null;

        [SerializeField]
        [Header("单次花费数量label")]
        UILabel OneClickCostNumLabel = null;

        [SerializeField]
        [Header("单次花费Icon")]
        RenlabexUISprite OneClickCostIcon = null;

        [SerializeField]
        [Header("抽一次的描述label")]
        UILabel OneClickDesLabel = null;

        [SerializeField]
        [Header("多次按钮")]
        GameObject MoreClickBtn = null;

        [SerializeField]
        [Header("多次获得幸运币label")]
        UILabel MoreClickAwardLabel = null;

        [SerializeField]
        [Header("多次花费货币的节点，也是table")]
        UITable MoreClickCostTable = null;

        [SerializeField]
        [Header("多次消耗数量label")]
        UILabel MoreClickCostNumLabel = null;

        [SerializeField]
        [Header("多次消耗折扣")]
        UILabel MoreClickReductionLabel = null;

        [SerializeField]
        [Header("多次消耗Icon")]
        RenlabexUISprite MoreClickCostIcon = null;

        [SerializeField]
        [Header("抽几次的描述label")]
        UILabel MoreClickDesLabel = null;

        [SerializeField]
        [Header("兑换箱子按钮,和积分排行互斥显示")]
        GameObject ExchangeBoxBtn = null;

        [SerializeField]
        [Header("幸运商店按钮")]
        GameObject ScoreShopBtn = null;

        /// <summary>
        /// The step sound is restarted by switching its GameObject off and on, so each highlight
        /// step replays it. ShowAwardItem leaves it off.
        /// </summary>
        [SerializeField]
        [Header("转动音效,勾选enable选项，隐藏自己")]
        UIPlaySound PlaySoundObj = null;

        [SerializeField]
        [Header("小奖音效，勾选enable选项，隐藏自己")]
        UIPlaySound SmallItemSoundObj = null;

        [SerializeField]
        [Header("大奖音效,勾选enable选项，隐藏自己")]
        UIPlaySound SpecailItemSoundObj = null;

        /// <summary>
        /// One selection effect per draw result. ShowTarget picks a slot from the number of targets
        /// still waiting, so a draw of N grids uses slots 0 to N-1.
        /// </summary>
        [SerializeField]
        [Header("抽中格子的选中特效,几连抽就是几个")]
        UiEffectLoadPanel[] TargetSelectEffectObj = null;

        [SerializeField]
        [Header("幸运值")]
        UILabel myLuckNum = null;

        [SerializeField]
        [Header("彩灯特效")]
        UiEffectLoadPanel LightEffect = null;

        [SerializeField]
        [Header("幸运值进度图片")]
        UISprite LuckPointProgress = null;

        [SerializeField]
        [Header("幸运值中心变化特效")]
        UiEffectLoadPanel LuckPointChangeEffect = null;

        /// <summary>
        /// Used round-robin by ShowSpecialTargetFlyEffect. A special hit beyond the array length
        /// wraps back to slot 0.
        /// </summary>
        [SerializeField]
        [Header("幸运值飞行特效, 应该最多四个吧")]
        UiEffectLoadPanel[] LuckPointFlyEffect = null;

        /// <summary>
        /// Draw kinds, sent as int to ClickPlayLuckWheel and compared with the type of the result.
        /// Mulity has the value 5, but the expected number of results is WheelData.lot_number, not
        /// this value.
        /// </summary>
        public enum EPLAYLUCKDRAWTYPE
        {
            Once = 0,
            Mulity = 5,
        }

        #endregion 界面挂点

        /// <summary>
        /// Set in ShowFinished by casting UiLogic. The handlers read it without a null check, so
        /// they must only run after ShowFinished.
        /// </summary>
        private UiOperateLuckWheelLogic mLogic = null;
        /// <summary>
        /// Currency panels created by InitCurrency and removed by ClearCurrency. UpdateCurrency and
        /// UpdateItemNum search this list by CurrencyID.
        /// </summary>
        private List<UiCurrencyPanel> m_ltCurrency = null;
        /// <summary>
        /// Items for the pending result. OnRecievePlayResult fills it, and ShowAwardItem consumes
        /// it once by copying it and then clearing it.
        /// </summary>
        private List<IdAndIntValue> cacheTargetItem = null;
        /// <summary>
        /// Luck value after each hit, in result order. This is the list passed in by the result
        /// event itself, and ShowLuckPointValue removes its head for each target shown.
        /// </summary>
        private List<int> cacheTargetLuckPoint = null;
        /// <summary>
        /// Grid indices still to roll to. PlayRollWheel and ShowTarget pop from the front, and
        /// ShowTarget uses the remaining count to choose a selection-effect slot.
        /// </summary>
        private List<int> cacheTargetIndex = null;
        private Dictionary<CNewLuckWheelData.EMODELHOOKTYPE, Transform> dic_modelhook = null;
        /// <summary>
        /// Set through GetTheTimeLeftBetweenTwoPoint once the end time has passed. It blocks new
        /// draws and stops the per-second countdown in Update.
        /// </summary>
        private bool bActivityCDFinished = false;
        /// <summary>
        /// True while FreePlayCountDownTime is at or below zero. It switches the single-draw button
        /// between the free label and the cost table.
        /// </summary>
        private bool bFreeOneClickState = false;
        /// <summary>
        /// Seconds accumulated since the last once-per-second tick in Update.
        /// </summary>
        private float bTimeDis = 0f;
        private DateTime aNow;
        private UiItemTipsLogic m_aItemTipsLogic = null;

        /// <summary>
        /// Entry of the prize-model list that ShowAwardModel loads next. It wraps to 0 when it
        /// passes the end.
        /// </summary>
        private int CurShowModelIndex = 0;
        private CSpriteModel m_aModel = null;
        /// <summary>
        /// m_aModel is the shown prize model and m_EffectModel the change effect. Both are
        /// destroyed before being replaced, and again in Release.
        /// </summary>
        private CSpriteModel m_EffectModel = null;

        /// <summary>
        /// Undoes ShowFinished. It clears the currency listeners and panels, the logic event
        /// handlers, both models, the effects and the repeating Invokes before calling
        /// base.Release.
        /// </summary>
        public override void Release()
        {
            ClearCurrency();
            if (mLogic != null)
            {
                mLogic.EventRecieveResult -= OnRecievePlayResult;
                mLogic.EventRefreshMainUI -= RefreshMainUI;
                mLogic.LogicOperate.EventClickPlay -= EventPlayLuckWheel;
                mLogic.EventRefreshMyRank -= SetMyRankInfo;
            }
            bActivityCDFinished = false;
            bTimeDis = 0;
            CurShowModelIndex = 0;
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }
            if (m_EffectModel != null)
            {
                m_EffectModel.Destroy();
                m_EffectModel = null;
            }
            if (LightEffect != null)
            {
                LightEffect.SetActive(false);
            }
            if (LuckPointChangeEffect != null)
            {
                LuckPointChangeEffect.SetActive(false);
            }
            if (LuckPointChangeEffect != null)
            {
                LuckPointChangeEffect.SetActive(false);
            }
            if (LuckPointFlyEffect != null)
            {
                for (int i = 0; i < LuckPointFlyEffect.Length; i++)
                {
                    if (LuckPointFlyEffect[i] != null)
                    {
                        LuckPointFlyEffect[i].SetActive(false);
                    }
                }
            }
            if (TargetSelectEffectObj != null)
            {
                for (int i = 0; i < TargetSelectEffectObj.Length; i++)
                {
                    if (TargetSelectEffectObj[i] != null)
                    {
                        TargetSelectEffectObj[i].SetActive(false);
                    }
                }
            }
            // Called with this as owner, which is the same owner ShowAwardModel passes to
            // BeginForNormalCallBack for its delayed model load.
            TimeCallBack.StopAllSelf(this);
            CancelInvoke("UpdateRankInfo");
            CancelInvoke("ShowAwardModel");
            StopPlayRoll();
            // Zeroing startValue and endValue stops the luck-value lerp in Update, which only runs
            // while the two differ.
            startValue = 0;
            endValue = 0;
            curVaule = 0;
            ftimeValue = 0;
            // Plays the world's BGM again after the wheel's own BGMId track that ShowFinished
            // started.
            if (mLogic != null)
            {
                var logicMoudle = mLogic.LogicOperate.moudlePlay;
                logicMoudle.World.PlayBGM();
            }
            base.Release();
        }

        /// <summary>
        /// Wheel music played in ShowFinished through the UI audio channel.
        /// </summary>
        private const int BGMId = 91901459;

        /// <summary>
        /// Setup order matters. The mask and close button are bound before the WheelData check, so
        /// with no data only closing works. InitModelHook must run before ShowAwardModel because
        /// LoadModel reads dic_modelhook. Logic events are subscribed last, after every widget they
        /// refresh has been filled.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            mLogic = UiLogic as UiOperateLuckWheelLogic;
            var logicMoudle = mLogic.LogicOperate.moudlePlay;
            logicMoudle.Master.AudioPlay.Play(BGMId, CLogicAudioPlay.AudioType.UI, null);
            ToolsForUI.AddClickEvent(EmptyClickObj, ClickEmpty);
            // The mask stays hidden until a draw request is sent.
            ToolsForUI.FastSetActive(EmptyClickObj, false);
            if (LightEffect != null)
            {
                LightEffect.SetActive(true);
            }
            ToolsForUI.AddClickEvent(CloseObj, ClickClose);
            if (mLogic.WheelData == null)
            {
                BLog.E(this, "DEV:轮盘数据为空");
                return;
            }
            DownLoadTheTexture(TitlePic, mLogic.WheelData.nTitlePicId);
            InitCurrency();
            ToolsForUI.AddClickEvent(OneClickBtn, ClickOne);
            ToolsForUI.AddClickEvent(MoreClickBtn, ClickMore);
            ToolsForUI.AddClickEvent(ExchangeBoxBtn, ClickExchangeBoxBtn);
            ToolsForUI.AddClickEvent(RankBtn, ClickRankBtn);
            ToolsForUI.AddClickEvent(ScoreShopBtn, ClickScoreShopBtn);
            ToolsForUI.AddClickEvent(RuleObj, ClickRuleBtn);
            // Fills the countdown, score, luck value and single-draw button before the
            // type-specific widgets below.
            RefreshMainUI();
            // 更新完信息赋空
            if (mLogic.WheelData.ltModelInfo != null)
            {
                mLogic.WheelData.ltModelInfo.Clear();
                mLogic.WheelData.ltModelInfo = null;
            }
            // Type 1 wheels show the rank info and rank button. Other types show the exchange-box
            // button instead, which matches the header note that the two are exclusive.
            if (mLogic.WheelData.nType == 1)
            {
                if (!mLogic.bMyInRank)
                {
                    SetLabelText(myRankLabel, CTools.GetTextByStrID(90095071));//未上榜
                }
                else
                {
                    SetLabelText(myRankLabel, mLogic.MyLuckWheelRank.ToString());
                }
                ToolsForUI.FastSetActive(myRankRootObj, true);
                ToolsForUI.FastSetActive(RankBtn, true);
                ToolsForUI.FastSetActive(ExchangeBoxBtn, false);
            }
            else
            {
                ToolsForUI.FastSetActive(myRankRootObj, false);
                ToolsForUI.FastSetActive(RankBtn, false);
                ToolsForUI.FastSetActive(ExchangeBoxBtn, true);
            }
            InitShowGrid();
            // The icon is set only when the cost id exists in ItemBaseData. The count label is set
            // either way.
            if (AData<ItemBaseData>.Dict.ContainsKey(mLogic.WheelData.MoreCost.Key))
            {
                SetIcon(MoreClickCostIcon, AData<ItemBaseData>.Dict[mLogic.WheelData.MoreCost.Key].icon);
            }
            SetLabelText(MoreClickCostNumLabel, mLogic.WheelData.MoreCost.Value.ToString());
            SetLabelText(MoreClickReductionLabel, mLogic.WheelData.Reduction.ToString());
            SetLabelText(MoreClickAwardLabel, CTools.GetTextByStrID(90161170, GameConfigData.Get().more_lucky_coin));//XX幸运币
            SetLabelText(MoreClickDesLabel, CTools.GetTextByStrID(90161173, mLogic.WheelData.lot_number));//抽X次
            if (MoreClickCostTable != null)
            {
                MoreClickCostTable.Reposition();
            }
            InitModelHook();
            ShowAwardModel();
            mLogic.EventRecieveResult += OnRecievePlayResult;
            mLogic.LogicOperate.EventClickPlay += EventPlayLuckWheel;
            mLogic.EventRefreshMainUI += RefreshMainUI;
            mLogic.EventRefreshMyRank += SetMyRankInfo;
            // 2秒钟后开始跑排行榜的自动刷新
            InvokeRepeating("UpdateRankInfo", 2, 5);
        }

        /// <summary>
        /// Maps each hook type to its Transform. Clearing first keeps Add from throwing on a second
        /// ShowFinished. SetHookVisible walks this map and reads each value's gameObject, so every
        /// hook must be assigned in the inspector.
        /// </summary>
        private void InitModelHook()
        {
            if (dic_modelhook == null)
            {
                dic_modelhook = new Dictionary<CNewLuckWheelData.EMODELHOOKTYPE, Transform>();
            }
            dic_modelhook.Clear();
            dic_modelhook.Add(CNewLuckWheelData.EMODELHOOKTYPE.Weapon, WeaponModelHookTs);
            dic_modelhook.Add(CNewLuckWheelData.EMODELHOOKTYPE.Role, RoleModelHookTs);
            dic_modelhook.Add(CNewLuckWheelData.EMODELHOOKTYPE.Horse, HorseModelHookTs);
            dic_modelhook.Add(CNewLuckWheelData.EMODELHOOKTYPE.Pet, PetModelHookTs);
            dic_modelhook.Add(CNewLuckWheelData.EMODELHOOKTYPE.Back, BackAccModelHookTs);
        }

        /// <summary>
        /// Pairs grid panel i with ltShowGrid[i] and passes i on. Null panels and panels beyond the
        /// data count are left untouched.
        /// </summary>
        private void InitShowGrid()
        {
            if (mLogic.WheelData != null && mLogic.WheelData.ltShowGrid != null && arrItem != null)
            {
                for (int i = 0; i < arrItem.Length; i++)
                {
                    if (arrItem[i] != null && i < mLogic.WheelData.ltShowGrid.Count)
                    {
                        arrItem[i].SetItemData(mLogic, mLogic.WheelData.ltShowGrid[i], i);
                    }
                }
            }
        }

        /// <summary>
        /// Shows either the free label or the cost table. The reward text with the single-draw coin
        /// amount is set in both cases.
        /// </summary>
        private void ShowOnePlayBtn()
        {
            SetLabelText(OneClickAwardLabel, CTools.GetTextByStrID(90161170, GameConfigData.Get().single_lucky_coin));
            if (bFreeOneClickState)
            {
                ToolsForUI.FastSetActive(OneClickCostTable, false);
                ToolsForUI.FastSetActive(OneClickFreeLabel, true);
                SetLabelText(OneClickFreeLabel, CTools.GetTextByStrID(90161171));//免费
            }
            else
            {
                ToolsForUI.FastSetActive(OneClickFreeLabel, false);
                ToolsForUI.FastSetActive(OneClickCostTable, true);
                if (AData<ItemBaseData>.Dict.ContainsKey(mLogic.WheelData.OnceCost.Key))
                {
                    SetIcon(OneClickCostIcon, AData<ItemBaseData>.Dict[mLogic.WheelData.OnceCost.Key].icon);
                }
                SetLabelText(OneClickCostNumLabel, mLogic.WheelData.OnceCost.Value.ToString());
                SetLabelText(OneClickDesLabel, CTools.GetTextByStrID(90161173, "1"));//抽X次
                if (OneClickCostTable != null)
                {
                    // The table is repositioned after the icon and count change so its layout
                    // follows the new contents.
                    OneClickCostTable.Reposition();
                }
            }
        }

        /// <summary>
        /// Recomputes the countdown from server time, then the score, luck value and progress bar,
        /// and finally the free-draw state. When the end time has passed, EventUpdateCDTime
        /// listeners get an empty string and strCDTime is cleared. Otherwise the text is only
        /// stored here, and Update sends it on its next tick.
        /// </summary>
        private void RefreshMainUI()
        {
            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            string cdtime = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, mLogic.EndTime, ref bActivityCDFinished);
            if (bActivityCDFinished)
            {
                SetLabelText(ActivityTime, CTools.GetTextByStrID(90161349));//合服延长
                mLogic.strCDTime = string.Empty;
                if (mLogic.EventUpdateCDTime != null)
                {
                    mLogic.EventUpdateCDTime.Invoke(string.Empty);
                }
            }
            else
            {
                SetLabelText(ActivityTime, CTools.GetTextByStrID(90161188, cdtime));
                mLogic.strCDTime = cdtime;
            }
            SetLabelText(ScoreNumLabel, mLogic.MyLuckWheelScore.ToString());
            SetLabelText(myLuckNum, mLogic.MyLuckWheelLuckPoint.ToString());
            if (LuckPointProgress != null)
            {
                // The luck value divided by 100 gives the bar fill, so 100 fills it. For example,
                // a value of 35 gives 0.35.
                LuckPointProgress.fillAmount = mLogic.MyLuckWheelLuckPoint / 100.0f;
            }
            bFreeOneClickState = mLogic.LogicOperate.FreePlayCountDownTime <= 0;
            ShowOnePlayBtn();
        }

        /// <summary>
        /// Handler for EventRefreshMyRank. It uses the same text rule as ShowFinished: the
        /// not-ranked string, or the rank number.
        /// </summary>
        private void SetMyRankInfo()
        {
            if (!mLogic.bMyInRank)
            {
                SetLabelText(myRankLabel, CTools.GetTextByStrID(90095071));//未上榜
            }
            else
            {
                SetLabelText(myRankLabel, mLogic.MyLuckWheelRank.ToString());
            }
        }

        /// <summary>
        /// Builds one panel for each currency listed in menu data 79000140 whose id maps to a coin
        /// type. It adds one more panel for item 50001329 when that item is the single-draw cost.
        /// Panels are only built when m_uiTableCurrency is set, and m_ltCurrency is created lazily
        /// only in that case.
        /// </summary>
        private void InitCurrency()
        {
            // 给货币改变的消息赋值需要写在前面
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += UpdateCurrency;
            CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
            // Any material change refreshes the cost-item panel through UpdateItemNum.
            itemLogic.EventUpdateMaterial += UpdateItemNum;
            if (m_uiTableCurrency != null)
            {
                if (m_ltCurrency == null)
                {
                    m_ltCurrency = new List<UiCurrencyPanel>();
                }
                MeunButtonData aMeunButtonData;
                if (AData<MeunButtonData>.Dict.TryGetValue(79000140, out aMeunButtonData))//拿到金币，仙玉，充值的数据
                {
                    for (int j = 0; j < aMeunButtonData.ltCurrency.Length; j++)
                    {
                        E_CoinType coinType = CTools.GetCurrencyType(aMeunButtonData.ltCurrency[j]);
                        // Ids that map to no coin type are skipped, so they get no panel.
                        if (coinType != E_CoinType.None)//钱
                        {
                            GameObject aCurrency = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);
                            if (aCurrency != null)
                            {
                                UiCurrencyPanel aCurrencyPanel = aCurrency.GetComponent<UiCurrencyPanel>();
                                if (aCurrencyPanel != null)
                                {
                                    aCurrencyPanel.SetUp(aMeunButtonData.ltCurrency[j], mLogic.LogicOperate.moudlePlay.RoleInfo.GetCurrencyNum(coinType));
                                    m_ltCurrency.Add(aCurrencyPanel);
                                    SetUpPanelBtnClick(aCurrencyPanel, coinType);
                                }
                            }
                        }
                    }
                }
                // 再添加上需要消耗物品的数量
                if (mLogic.WheelData.OnceCost.Key == 50001329)
                {
                    // Only OnceCost is checked here. The panel shows the count from
                    // GetItemCountIgnoreBind and is set up with E_CoinType.None, so
                    // SetUpPanelBtnClick gives it the item-tip handler.
                    GameObject aCurrency = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", m_uiTableCurrency.transform);
                    if (aCurrency != null)
                    {
                        UiCurrencyPanel aCurrencyPanel = aCurrency.GetComponent<UiCurrencyPanel>();
                        if (aCurrencyPanel != null)
                        {
                            aCurrencyPanel.SetUp(50001329, mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCountIgnoreBind(50001329));
                            m_ltCurrency.Add(aCurrencyPanel);
                            SetUpPanelBtnClick(aCurrencyPanel, E_CoinType.None);
                        }
                    }
                }
                // Lays out the table again once all panels have been added.
                m_uiTableCurrency.Reposition();
            }
        }

        /// <summary>
        /// Counterpart of InitCurrency, called first in Release. It unsubscribes both events and
        /// removes each panel through UiLogic, so a later InitCurrency starts from an empty list.
        /// Removing a handler that was never added has no effect on a C# event.
        /// </summary>
        public void ClearCurrency()
        {
            // 将监听等信息全部移除
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= UpdateCurrency;
            CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
            itemLogic.EventUpdateMaterial -= UpdateItemNum;
            if (m_ltCurrency != null)
            {
                for (int i = 0; i < m_ltCurrency.Count; i++)
                {
                    UiLogic.RemovePanel(m_ltCurrency[i].gameObject);
                }
                m_ltCurrency.Clear();
            }
        }

        /// <summary>
        /// Updates only the first panel whose CurrencyID matches the changed coin type, using the
        /// new amount. A coin type with no panel is ignored.
        /// </summary>
        private void UpdateCurrency(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (m_ltCurrency != null)
            {
                for (int i = 0; i < m_ltCurrency.Count; i++)
                {
                    if (m_ltCurrency[i].CurrencyID == CTools.GetCurrencyId(eCoinType))
                    {
                        m_ltCurrency[i].UpdateCurrency(nNowNum);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Whatever item changed, the panel for item 50001329 is refreshed with a fresh count.
        /// </summary>
        private void UpdateItemNum(int _ItemId)
        {
            if (m_ltCurrency != null)
            {
                for (int i = 0; i < m_ltCurrency.Count; i++)
                {
                    if (m_ltCurrency[i].CurrencyID == 50001329)
                    {
                        m_ltCurrency[i].UpdateCurrency(mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCountIgnoreBind(50001329));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the item tip for item 50000002. The tip logic is created once and shared by every
        /// tip handler here.
        /// </summary>
        private void OnClickGold(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                ItemBaseData aItemData = (AData<ItemBaseData>.Dict[50000002]);
                if (aItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(aItemData, null, null, false, false, true);
                }
            }
        }

        /// <summary>
        /// Same tip flow as OnClickGold, for item 50000008.
        /// </summary>
        private void OnClickContribution(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                ItemBaseData aItemData = (AData<ItemBaseData>.Dict[50000008]);
                if (aItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(aItemData, null, null, false, false, true);
                }
            }
        }

        /// <summary>
        /// Same tip flow as OnClickGold, for item 50000006.
        /// </summary>
        private void OnClickHonor(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                ItemBaseData aItemData = (AData<ItemBaseData>.Dict[50000006]);
                if (aItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(aItemData, null, null, false, false, true);
                }
            }
        }

        /// <summary>
        /// Tip for the wheel's cost item 50001329, wired up through the E_CoinType.None case of
        /// SetUpPanelBtnClick.
        /// </summary>
        private void OnClickLuckWheelCostItem(GameObject obj)
        {
            if (AData<ItemBaseData>.Dict.ContainsKey(50001329))
            {
                ItemBaseData aItemData = (AData<ItemBaseData>.Dict[50001329]);
                if (aItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(aItemData, null, null, false, false, true);
                }
            }
        }

        private void OnClickSilver(GameObject go)
        {
            if (mLogic.LogicOperate.moudlePlay.ItemLogic == null)
            {
                return;
            }
            if (mLogic.LogicOperate.moudlePlay.ItemLogic.ExchangeCoidLogic == null)
            {
                return;
            }
            mLogic.LogicOperate.moudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.eExchangeType_Sliver);
        }

        /// <summary>
        /// Handler for the credits coin. It opens the coin exchange with eExchangeType_BindGold and
        /// returns quietly if either logic object is missing.
        /// </summary>
        private void OnClickBindGold(GameObject go)
        {
            if (mLogic.LogicOperate.moudlePlay.ItemLogic == null)
            {
                return;
            }
            if (mLogic.LogicOperate.moudlePlay.ItemLogic.ExchangeCoidLogic == null)
            {
                return;
            }
            mLogic.LogicOperate.moudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.eExchangeType_BindGold);
        }

        /// <summary>
        /// Handler for the recharge currency. It opens the UI of type eUIForType_FirstDepositC.
        /// </summary>
        private void OnClickJade(GameObject obj)
        {
            mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.eUIForType_FirstDepositC);
        }

        private void OnClickLuckWheelCurrency(GameObject obj)
        {
            // 这里单击幸运值图片，弹出来显示幸运值货币的说明
            int iId = CTools.GetCurrencyId(E_CoinType.LuckWheelCurrency);
            if (AData<ItemBaseData>.Dict.ContainsKey(iId))
            {
                ItemBaseData aItemData = (AData<ItemBaseData>.Dict[iId]);
                if (aItemData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    // Unlike the other tip handlers here, this one passes false as the last flag
                    // to OpenWithItemData.
                    m_aItemTipsLogic.OpenWithItemData(aItemData, null, null, false, false, false);
                }
            }
        }

        /// <summary>
        /// Clears any previous handler so a panel never keeps a stale one, then picks a handler by
        /// coin type. Coin types without a case, and None panels for any id other than 50001329,
        /// end up with no click handler.
        /// </summary>
        private void SetUpPanelBtnClick(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }
            panel.EventOnClickCurrency = null;
            switch (eCoinType)
            {
                case E_CoinType.Gold://铜币
                    panel.EventOnClickCurrency = OnClickGold;
                    break;
                case E_CoinType.eCoinType_Credits://礼金
                    panel.EventOnClickCurrency = OnClickBindGold;
                    break;
                case E_CoinType.Medal://军功
                    panel.EventOnClickCurrency = OnClickHonor;
                    break;
                case E_CoinType.Contribution://帮贡
                    panel.EventOnClickCurrency = OnClickContribution;
                    break;
                case E_CoinType.LuckWheelCurrency:// 幸运币
                    panel.EventOnClickCurrency = OnClickLuckWheelCurrency;
                    break;
                case E_CoinType.eCoinType_Current://充值
                    panel.EventOnClickCurrency = OnClickJade;
                    break;
                case E_CoinType.None:// 指定需要消耗的物品ID
                    if (panel.CurrencyID == 50001329)
                    {
                        panel.EventOnClickCurrency = OnClickLuckWheelCostItem;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles a tap on the mask during a spin. It cancels the rolling Invokes, opens the
        /// reward window at once and jumps the luck display to the logic's cacheLuckPoint. A
        /// ShowAwardItem still pending from ShowTarget later finds cacheTargetItem empty and
        /// returns after hiding the effects.
        /// </summary>
        private void ClickEmpty(GameObject go)
        {
            // 直接变成结果，角度变成最终值
            StopPlayRoll();
            ShowAwardItem();
            // Zeroing these stops Update's luck-value lerp, so it cannot overwrite the value set
            // below.
            startValue = 0;
            endValue = 0;
            curVaule = 0;
            ftimeValue = 0;
            mLogic.MyLuckWheelLuckPoint = mLogic.cacheLuckPoint;
            SetLabelText(myLuckNum, mLogic.cacheLuckPoint.ToString());
            if (LuckPointProgress != null)
            {
                LuckPointProgress.fillAmount = mLogic.cacheLuckPoint / 100.0f;
            }
        }

        private void ClickClose(GameObject go)
        {
            mLogic.Close();
        }

        private void ClickRuleBtn(GameObject go)
        {
            mLogic.OpenTip();
        }

        /// <summary>
        /// Single draw. It refuses once the activity has ended, then checks the price unless the
        /// free draw is available. If the cost is item 50001329 and stock is short, quick-buy opens
        /// for the shortfall (a cost of 10 with 3 held asks for 7), and the draw starts in the buy
        /// callback. A short currency opens exchange or recharge and sends no draw. The mask is
        /// shown before each request so a tap can skip the coming animation.
        /// </summary>
        private void ClickOne(GameObject go)
        {
            if (bActivityCDFinished)
            {
                mLogic.LogicOperate.moudlePlay.ShowNotice(90161184, 0);
                return;
            }
            if (!bFreeOneClickState)
            {
                if (mLogic.WheelData.OnceCost.Key == 50001329)
                {
                    int iItemCount = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCountIgnoreBind(50001329);
                    if (iItemCount < mLogic.WheelData.OnceCost.Value)
                    {
                        // 物品不够打开快速购买
                        UiQuickBuyItemLogic.DelegateBuyFinsh aBuyFinishDelegate = (int _id, bool _bautobuy) =>
                        {
                            ToolsForUI.FastSetActive(EmptyClickObj, true);
                            mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Once);
                        };
                        mLogic.LogicOperate.moudlePlay.M_uiQuickBuyItemLogic.Open(50001329, mLogic.WheelData.OnceCost.Value - iItemCount, UiQuickBuyItemLogic.EQuickBuyItemType.LuckWheelPlay, aBuyFinishDelegate);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(EmptyClickObj, true);
                        mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Once);
                    }
                }
                else
                {
                    E_CoinType aCoinType = CTools.GetCurrencyType(mLogic.WheelData.OnceCost.Key);
                    if (aCoinType != E_CoinType.None)
                    {
                        int valueNum = mLogic.LogicOperate.moudlePlay.RoleInfo.GetCurrencyNum(aCoinType);
                        if (valueNum < mLogic.WheelData.OnceCost.Value)
                        {
                            // 货币不够，点击进入兑换或者充值
                            mLogic.LogicOperate.moudlePlay.OpenExchangeOrRecharge(aCoinType, mLogic.WheelData.OnceCost.Value);
                        }
                        else
                        {
                            ToolsForUI.FastSetActive(EmptyClickObj, true);
                            mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Once);
                        }
                    }
                    else
                    {
                        // Cost ids that are neither that item nor a currency only log, and no draw
                        // is sent.
                        BLog.E(this, "DEV:消耗非钱非指定物品id:" + mLogic.WheelData.OnceCost.Key);
                    }
                }
            }
            else
            {
                // 免费抽展示结果
                ToolsForUI.FastSetActive(EmptyClickObj, true);
                mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Once);
            }
        }

        /// <summary>
        /// Multi draw with the same checks as ClickOne, using MoreCost instead. There is no free
        /// path here.
        /// </summary>
        private void ClickMore(GameObject go)
        {
            if (bActivityCDFinished)
            {
                mLogic.LogicOperate.moudlePlay.ShowNotice(90161184, 0);
                return;
            }
            if (mLogic.WheelData.MoreCost.Key == 50001329)
            {
                int iItemCount = mLogic.LogicOperate.moudlePlay.ItemLogic.GetItemCountIgnoreBind(50001329);
                if (iItemCount < mLogic.WheelData.MoreCost.Value)
                {
                    // 物品不够打开快速购买
                    UiQuickBuyItemLogic.DelegateBuyFinsh aBuyFinishDelegate = (int _id, bool _bautobuy) =>
                    {
                        ToolsForUI.FastSetActive(EmptyClickObj, true);
                        mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Mulity);
                    };
                    mLogic.LogicOperate.moudlePlay.M_uiQuickBuyItemLogic.Open(50001329, mLogic.WheelData.MoreCost.Value - iItemCount, UiQuickBuyItemLogic.EQuickBuyItemType.LuckWheelPlay, aBuyFinishDelegate);
                }
                else
                {
                    ToolsForUI.FastSetActive(EmptyClickObj, true);
                    mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Mulity);
                }
            }
            else
            {
                E_CoinType aCoinType = CTools.GetCurrencyType(mLogic.WheelData.MoreCost.Key);
                if (aCoinType != E_CoinType.None)
                {
                    int valueNum = mLogic.LogicOperate.moudlePlay.RoleInfo.GetCurrencyNum(aCoinType);
                    if (valueNum < mLogic.WheelData.MoreCost.Value)
                    {
                        // 货币不够，点击进入兑换或者充值
                        mLogic.LogicOperate.moudlePlay.OpenExchangeOrRecharge(aCoinType, mLogic.WheelData.MoreCost.Value);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(EmptyClickObj, true);
                        mLogic.ClickPlayLuckWheel((int)EPLAYLUCKDRAWTYPE.Mulity);
                    }
                }
                else
                {
                    BLog.E(this, "DEV:消耗非钱非指定物品id:" + mLogic.WheelData.MoreCost.Key);
                }
            }
        }

        private void ClickScoreShopBtn(GameObject go)
        {
            mLogic.LogicOperate.moudlePlay.OpenUiForType(E_UIForType.eUiForType_StoreWindow, 8);
        }

        private void ClickRankBtn(GameObject go)
        {
            mLogic.OpenRankWindow();
        }

        private void ClickExchangeBoxBtn(GameObject go)
        {
            mLogic.OpenExchangeBoxWindow();
        }

        /// <summary>
        /// Entry point from the operate logic's EventClickPlay. It routes through ClickOne or
        /// ClickMore so the same end-time and price checks apply. Any other type value does
        /// nothing.
        /// </summary>
        private void EventPlayLuckWheel(int _Type)
        {
            if (_Type == (int)EPLAYLUCKDRAWTYPE.Once)
            {
                ClickOne(null);
            }
            else if (_Type == (int)EPLAYLUCKDRAWTYPE.Mulity)
            {
                ClickMore(null);
            }
        }

        // 收到网络的单抽结果
        private void OnRecievePlayResult(int _type, List<int> _ltItemIndex, List<int> _ltLuckPoint)
        {
            // 当前幸运值赋值,因为动画还没播完，先缓存起来
            cacheTargetLuckPoint = _ltLuckPoint;
            // 先直接检测是否有特殊格子,赋值做准备
            ToolsForUI.FastSetActive(EmptyClickObj, true);
            // Any spin still running is cancelled before the caches are rebuilt for the new
            // result.
            StopPlayRoll();
            // The caches are reused: they are created on the first result and cleared on later
            // ones.
            if (cacheTargetItem == null)
            {
                cacheTargetItem = new List<IdAndIntValue>();
            }
            else
            {
                cacheTargetItem.Clear();
            }
            if (cacheTargetIndex == null)
            {
                cacheTargetIndex = new List<int>();
            }
            else
            {
                cacheTargetIndex.Clear();
            }
            if (dicTargetSelectEffect == null)
            {
                dicTargetSelectEffect = new Dictionary<int, int>();
            }
            else
            {
                dicTargetSelectEffect.Clear();
            }
            if (ltSpecialTarget == null)
            {
                ltSpecialTarget = new List<int>();
            }
            else
            {
                ltSpecialTarget.Clear();
            }
            // Each grid index in range adds its item, its roll target and a selection slot marked
            // -1, which ShowTarget assigns later. If the index is listed in
            // ltShowTargetEffectItemId, it also gets a special mark. Out-of-range indices are
            // logged and skipped, so fewer targets than results can remain.
            if (_ltItemIndex != null && mLogic.WheelData.ltShowGrid != null)
            {
                for (int i = 0; i < _ltItemIndex.Count; i++)
                {
                    int iGridIndex = _ltItemIndex[i];
                    if (iGridIndex >= mLogic.WheelData.ltShowGrid.Count || iGridIndex < 0)
                    {
                        BLog.E(this, "DEV:格子索引为：" + iGridIndex);
                        continue;
                    }
                    CNewLuckWheelData.CGridShowInfo tmpShowInfo = mLogic.WheelData.ltShowGrid[iGridIndex];
                    IdAndIntValue tmpItemValue = new IdAndIntValue();
                    tmpItemValue.nID = tmpShowInfo.nItemId;
                    tmpItemValue.nValue = tmpShowInfo.nItemNum;
                    cacheTargetItem.Add(tmpItemValue);
                    cacheTargetIndex.Add(iGridIndex);
                    if (!dicTargetSelectEffect.ContainsKey(iGridIndex))
                    {
                        dicTargetSelectEffect.Add(iGridIndex, -1);
                    }
                    // 检测是不是特殊格子
                    if (mLogic.WheelData.ltShowTargetEffectItemId != null && mLogic.WheelData.ltShowTargetEffectItemId.Contains(iGridIndex))
                    {
                        ltSpecialTarget.Add(iGridIndex);
                    }
                }
            }
            // Count mismatches only log. The animation still plays with whatever was cached.
            if (_ltItemIndex != null && _ltItemIndex.Count != 1 && _type == (int)EPLAYLUCKDRAWTYPE.Once)
            {
                // 虽然这样也可以正常使用，只是表现可能会有问题
                BLog.E(this, "DEV:单次结果却是多个物品");
            }
            else if (_ltItemIndex != null && _ltItemIndex.Count != mLogic.WheelData.lot_number && _type == (int)EPLAYLUCKDRAWTYPE.Mulity)
            {
                // 虽然这样也可以正常使用，只是表现可能会有问题
                BLog.E(this, "DEV:多次结果抽奖次数和奖励不符");
            }
            // With no valid target, PlayRollWheel returns at once and the mask shown above stays
            // up. A tap on it then runs ClickEmpty, whose ShowAwardItem hides it.
            PlayRollWheel();
        }

        // 恢复状态
        private void StopPlayRoll()
        {
            // 全部恢复记录
            PlayCurIndex = 0;
            SpeedUpIndex = 0;
            MoonIndex = 0;
            DecayIndex = 0;
            PlayCurIndex = TargetIndex;
            // Emptying the pending targets means no further RollToNext legs are planned from them.
            if (cacheTargetIndex != null)
            {
                cacheTargetIndex.Clear();
            }
            // 停止播放
            CancelInvoke("DoRoll");
            CancelInvoke("ShowTarget");
            CancelInvoke("RollToNext");
        }

        #region 关于旋转逻辑

        /// <summary>
        /// Number of grids round the wheel. Positions past one lap are folded back with %
        /// CircleCount, so a TargetIndex of 35 lands on grid 3.
        /// </summary>
        private const int CircleCount = 16;
        /// <summary>
        /// Delay before the next highlight step, recomputed by DoRoll and RollToNext.
        /// </summary>
        private float fNextTime;
        /// <summary>
        /// Step counter of the current spin, laps included. It runs from 0 up to TargetIndex.
        /// </summary>
        private int PlayCurIndex;
        /// <summary>
        /// Absolute stop position, laps included. ShowTarget and RollToNext fold it with %
        /// CircleCount.
        /// </summary>
        private int TargetIndex;
        /// <summary>
        /// SpeedUpIndex, MoonIndex and DecayIndex count steps inside the speed-up, middle and
        /// slow-down phases of DoRoll.
        /// </summary>
        private int SpeedUpIndex;
        private int MoonIndex;
        private int DecayIndex;

        /// <summary>
        /// Steps 0 to SpeedUpCount, both included, form the speed-up phase.
        /// </summary>
        [Header("加速格子数")]
        public int SpeedUpCount = 5;

        /// <summary>
        /// The last DecayCount steps before the target form the slow-down phase.
        /// </summary>
        [Header("衰减格子数")]
        public int DecayCount = 8;

        /// <summary>
        /// Step delays in seconds: fTime1 to fTime2 during speed-up, fTime2 to fTime3 over the
        /// first half of the middle phase, fTime3 to fTime4 over its second half, and fTime4 to
        /// fTime5 while slowing down.
        /// </summary>
        [Header("时间1点")]
        public float fTime1 = 0.1f;

        [Header("时间2点")]
        public float fTime2 = 0.04f;

        [Header("时间3点")]
        public float fTime3 = 0.03f;

        [Header("时间4点")]
        public float fTime4 = 0.2f;

        [Header("时间5点")]
        public float fTime5 = 0.4f;

        // 开始播动画 
        private void PlayRollWheel()
        {
            // 没有目标
            if (cacheTargetIndex == null || cacheTargetIndex.Count == 0)
            {
                return;
            }
            // Resets the phase counters and the fly-effect slot for a new spin.
            PlayCurIndex = 0;
            SpeedUpIndex = 0;
            MoonIndex = 0;
            DecayIndex = 0;
            nSpecialFlyEffectIndex = 0;

            // A single target spins two full laps first and a multi draw one lap, since later
            // targets add their own legs in RollToNext. With one target on grid 3, TargetIndex is
            // 35 and the heartbeat starts at step 34 or 35, because Random.Range(0, 2) on ints
            // returns 0 or 1.
            if (cacheTargetIndex.Count == 1)
            {
                // 如果只有一个目标值，那么就直接定位即可
                TargetIndex = CircleCount * 2 + cacheTargetIndex[0];
                RandomHeartBeatCount = 3;
                RandomHeartBeatIndex = TargetIndex - UnityEngine.Random.Range(0, 2);
            }
            else
            {
                // A first multi target on grid 3 gives TargetIndex 19. Here the heartbeat starts
                // at the target step itself.
                TargetIndex = CircleCount + cacheTargetIndex[0];
                RandomHeartBeatCount = 3;
                RandomHeartBeatIndex = TargetIndex;
            }
            // The first target is being rolled to now, so it is removed. ShowTarget reads the
            // remaining count.
            cacheTargetIndex.RemoveAt(0);
            CancelInvoke("DoRoll");
            CancelInvoke("ShowTarget");
            Invoke("DoRoll", 0.0f);
        }

        // 抽中第一个幸运节点
        private void DoRoll()
        {
            // Phase by step, traced with the defaults and TargetIndex 35. Steps 0 to 5 speed up.
            // Steps 6 to 27 are the middle, split at (35 - 8) / 2 = 13, where MoonIndex restarts.
            // Steps 28 to 35 slow down. Mathf.Lerp clamps its fraction, so once MoonIndex passes
            // the half count the delay holds at fTime4.
            if (PlayCurIndex <= SpeedUpCount)
            {
                fNextTime = Mathf.Lerp(fTime1, fTime2, (SpeedUpIndex * 1.0f) / SpeedUpCount);
                SpeedUpIndex++;
            }
            else if (PlayCurIndex >= SpeedUpCount && PlayCurIndex <= TargetIndex - DecayCount)
            {
                if (PlayCurIndex <= (TargetIndex - DecayCount) / 2)
                {
                    fNextTime = Mathf.Lerp(fTime2, fTime3, (1.0f * MoonIndex) / ((TargetIndex - DecayCount) / 2));
                    // Restarting MoonIndex at the split makes the second half ramp from fTime3
                    // again.
                    if (PlayCurIndex == (TargetIndex - DecayCount) / 2)
                    {
                        MoonIndex = 0;
                    }
                }
                else
                {
                    fNextTime = Mathf.Lerp(fTime3, fTime4, (1.0f * MoonIndex) / ((TargetIndex - DecayCount) / 2));
                }
                MoonIndex++;
            }
            else if (PlayCurIndex > TargetIndex - DecayCount && PlayCurIndex <= TargetIndex)
            {
                fNextTime = Mathf.Lerp(fTime4, fTime5, (DecayIndex * 1.0f) / (DecayCount));
                // From the heartbeat step on, the delay is multiplied by 3, then 4, and so on. At
                // step 34 with the defaults it is Lerp(0.2, 0.4, 6/8) = 0.35 times 3, about 1.05
                // seconds.
                if (PlayCurIndex >= RandomHeartBeatIndex)
                {
                    fNextTime = fNextTime * RandomHeartBeatCount;
                    RandomHeartBeatCount++;
                }
                DecayIndex++;
            }
            // 展示当前格子的特效
            int showIndex = PlayCurIndex % CircleCount;
            // Every step highlights the grid under the folded position, including the final one.
            arrItem[showIndex].ShowPlayEffect();
            // At the target, the delay just computed is unused and ShowTarget runs instead.
            if (PlayCurIndex >= TargetIndex)
            {
                Invoke("ShowTarget", 0);
            }
            else
            {
                PlayCurIndex++;
                if (PlaySoundObj != null)
                {
                    // Switching the sound object off and on restarts its clip for each step.
                    ToolsForUI.FastSetActive(PlaySoundObj.gameObject, false);
                    ToolsForUI.FastSetActive(PlaySoundObj.gameObject, true);
                }
                Invoke("DoRoll", fNextTime);
            }
        }

        /// <summary>
        /// Special grids replay the centre change effect and the big-prize sound and launch a fly
        /// effect. Any other hit plays the small-prize sound.
        /// </summary>
        private void ShowSpecialTargetEffect(int _uiindex)
        {
            if (ltSpecialTarget != null && ltSpecialTarget.Contains(_uiindex))
            {
                // 展示变化特效
                if (LuckPointChangeEffect != null)
                {
                    LuckPointChangeEffect.SetActive(false);
                    LuckPointChangeEffect.SetActive(true);
                }
                if (SpecailItemSoundObj != null)
                {
                    ToolsForUI.FastSetActive(SpecailItemSoundObj.gameObject, false);
                    ToolsForUI.FastSetActive(SpecailItemSoundObj.gameObject, true);
                }
                ShowSpecialTargetFlyEffect(_uiindex);
            }
            else
            {
                if (SmallItemSoundObj != null)
                {
                    ToolsForUI.FastSetActive(SmallItemSoundObj.gameObject, false);
                    ToolsForUI.FastSetActive(SmallItemSoundObj.gameObject, true);
                }
            }
        }

        /// <summary>
        /// Next fly-effect slot, reset to 0 at the start of each spin.
        /// </summary>
        private int nSpecialFlyEffectIndex;

        // 展示飞行特效
        private void ShowSpecialTargetFlyEffect(int _uiindex)
        {
            // With 4 fly effects, the fifth special hit of a spin wraps to slot 0 and restarts
            // that effect.
            if (LuckPointFlyEffect != null)
            {
                if (nSpecialFlyEffectIndex >= LuckPointFlyEffect.Length)
                {
                    nSpecialFlyEffectIndex = 0;
                }
                UiEffectLoadPanel aFlyEffect = LuckPointFlyEffect[nSpecialFlyEffectIndex];
                if (aFlyEffect != null)
                {
                    TweenPosition aTweenPos = aFlyEffect.gameObject.GetComponent<TweenPosition>();
                    if (aTweenPos == null)
                    {
                        aTweenPos = aFlyEffect.gameObject.AddComponent<TweenPosition>();
                    }
                    if (aTweenPos != null && LuckPointChangeEffect != null)
                    {
                        aFlyEffect.SetActive(false);
                        aFlyEffect.SetActive(true);
                        // The tween runs from the centre effect's local position to the hit grid's
                        // local position over 0.5 seconds. ResetToBeginning after from and to are
                        // set restarts it from the centre.
                        aTweenPos.transform.localPosition = LuckPointChangeEffect.transform.localPosition;
                        aTweenPos.from = aTweenPos.transform.localPosition;
                        aTweenPos.to = arrItem[_uiindex].transform.localPosition;
                        aTweenPos.ResetToBeginning();
                        aTweenPos.duration = 0.5f;
                        aTweenPos.PlayForward();
                    }
                }
                nSpecialFlyEffectIndex++;
            }
        }

        /// <summary>
        /// Luck display animation. Update lerps curVaule from startValue to endValue, with
        /// ftimeValue as the elapsed seconds.
        /// </summary>
        private int startValue = 0;
        private int endValue = 0;
        private int curVaule = 0;
        private float ftimeValue = 0;
        /// <summary>
        /// Grid indices of the special hits in the current result, filled by OnRecievePlayResult.
        /// </summary>
        private List<int> ltSpecialTarget = null;

        /// <summary>
        /// Takes the next luck value for the target just shown. The logic's MyLuckWheelLuckPoint
        /// jumps to it at once while Update animates the label from the old value. With no values
        /// left, nothing changes.
        /// </summary>
        private void ShowLuckPointValue()
        {
            if (cacheTargetLuckPoint != null && cacheTargetLuckPoint.Count > 0)
            {
                startValue = mLogic.MyLuckWheelLuckPoint;
                endValue = cacheTargetLuckPoint[0];
                mLogic.MyLuckWheelLuckPoint = endValue;
                ftimeValue = 0;
                cacheTargetLuckPoint.RemoveAt(0);
            }
        }

        /// <summary>
        /// Values start at -1 and get an effect slot the first time that grid is shown, so a grid
        /// hit twice reuses one effect.
        /// </summary>
        Dictionary<int, int> dicTargetSelectEffect = null;//真是下标：特效播放的ui格子下标
        // 展示目标格子
        private void ShowTarget()
        {
            // The folded position of the step just reached is the hit grid.
            int iTargettt = TargetIndex % CircleCount;
            if (dicTargetSelectEffect != null && dicTargetSelectEffect.ContainsKey(iTargettt))
            {
                // The slot is the number of targets still pending. With 5 targets, the first one
                // shown leaves 4 pending and takes slot 4, and the last takes slot 0.
                int indeex = dicTargetSelectEffect[iTargettt];
                if (indeex == -1)
                {
                    dicTargetSelectEffect[iTargettt] = cacheTargetIndex.Count;
                    indeex = cacheTargetIndex.Count;
                }
                if (TargetSelectEffectObj != null && TargetSelectEffectObj.Length > 0)
                {
                    if (TargetSelectEffectObj[indeex] != null)
                    {
                        TargetSelectEffectObj[indeex].SetActive(false);
                        TargetSelectEffectObj[indeex].transform.position = arrItem[iTargettt].EffectHook.position;
                        TargetSelectEffectObj[indeex].SetActive(true);
                    }
                }
            }

            // 特殊格子显示变化特效
            ShowSpecialTargetEffect(iTargettt);
            // 这里需要展示幸运值的变化值，取出来
            ShowLuckPointValue();
            // After the last target, the reward window opens one second later, which leaves time
            // to see the final highlight.
            if (cacheTargetIndex.Count == 0)
            {
                // 没有目标格子了，结束
                // 直接结束协成
                StopPlayRoll();
                // 显示结果
                Invoke("ShowAwardItem", 1.0f);
            }
            else
            {
                // Plans the next leg forward from the current grid. Going from 14 to 3 gives 3 -
                // 14 + 16 = 5 steps (15, 0, 1, 2, 3). Hitting the same grid again makes NextIndex
                // 16 larger, which is a full 16-step lap.
                RollNextIndex = 0;
                CurIndex = TargetIndex % CircleCount;
                NextIndex = cacheTargetIndex[0];
                cacheTargetIndex.RemoveAt(0);
                if (CurIndex == NextIndex)
                {
                    NextIndex += CircleCount;
                }
                RollNextCount = (NextIndex - CurIndex) < 0 ? (NextIndex - CurIndex + CircleCount) : (NextIndex - CurIndex);
                // 开始连抽
                Invoke("RollToNext", fMulitDetalTime);
            }
        }

        /// <summary>
        /// Pause after a target before the next leg starts. Update also uses 0.7 of this value as
        /// the luck-animation duration.
        /// </summary>
        [Header("连抽间隔时间")]
        public float fMulitDetalTime = 0.5f;
        /// <summary>
        /// Leg state: steps done, current grid (it grows past 15 and is folded), target grid and
        /// leg length.
        /// </summary>
        private int RollNextIndex = 0;
        private int CurIndex = 0;
        private int NextIndex = 0;
        private int RollNextCount = 0;

        // 开始连抽操作
        private void RollToNext()
        {
            // Highlights the grid after CurIndex. Step delays fall from 0.03 to 0.02 seconds
            // across the leg.
            int RollNextTargett = (CurIndex % CircleCount + 1) % CircleCount;
            {
                arrItem[RollNextTargett].ShowPlayEffect();
                fNextTime = Mathf.Lerp(0.03f, 0.02f, (RollNextIndex * 1.0f) / RollNextCount);
                RollNextIndex++;
                CurIndex++;
                if (PlaySoundObj != null)
                {
                    ToolsForUI.FastSetActive(PlaySoundObj.gameObject, false);
                    ToolsForUI.FastSetActive(PlaySoundObj.gameObject, true);
                }
                if (RollNextIndex >= RollNextCount)
                {
                    // Advancing TargetIndex by the leg length makes TargetIndex % CircleCount
                    // equal the new grid for ShowTarget.
                    TargetIndex += RollNextCount;
                    Invoke("ShowTarget", 0);
                }
                else
                {
                    Invoke("RollToNext", fNextTime);
                }
            }
        }

        // 抽中奖品结果
        private void ShowAwardItem()
        {
            // Silences all three sounds and hides the fly effects, selection effects and mask
            // before the result check, so this cleanup runs even when there is nothing to show.
            if (PlaySoundObj != null)
            {
                ToolsForUI.FastSetActive(PlaySoundObj.gameObject, false);
            }
            if (SmallItemSoundObj != null)
            {
                ToolsForUI.FastSetActive(SmallItemSoundObj.gameObject, false);
            }
            if (SpecailItemSoundObj != null)
            {
                ToolsForUI.FastSetActive(SpecailItemSoundObj.gameObject, false);
            }

            if (LuckPointFlyEffect != null)
            {
                for (int i = 0; i < LuckPointFlyEffect.Length; i++)
                {
                    if (LuckPointFlyEffect[i] != null)
                    {
                        LuckPointFlyEffect[i].SetActive(false);
                    }
                }
            }
            if (TargetSelectEffectObj != null)
            {
                for (int i = 0; i < TargetSelectEffectObj.Length; i++)
                {
                    if (TargetSelectEffectObj[i] != null)
                    {
                        TargetSelectEffectObj[i].SetActive(false);
                    }
                }
            }
            ToolsForUI.FastSetActive(EmptyClickObj, false);
            // 这个时候应该展示结果，同时全部设置为非状态
            if (cacheTargetItem == null || cacheTargetItem.Count == 0)
            {
                return;
            }
            // Copies the cache and then clears it, so the window opens once per result even if
            // this method runs twice.
            List<IdAndIntValue> tmpTargetList = new List<IdAndIntValue>();
            tmpTargetList.AddRange(cacheTargetItem);
            cacheTargetItem.Clear();
            List<UiGetMulit_ItemLogic.TheItemInfo> ItemData = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < tmpTargetList.Count; i++)
            {
                UiGetMulit_ItemLogic.TheItemInfo tmpItem = new UiGetMulit_ItemLogic.TheItemInfo();
                tmpItem.ItemID = tmpTargetList[i].nID;
                tmpItem.isLock = false;
                tmpItem.num = tmpTargetList[i].nValue;
                ItemData.Add(tmpItem);
            }
            // The again button repeats a single draw when one item was shown and a multi draw
            // otherwise, and both go through the same checks.
            UiMessageBoxWithItemLogic.DelegateBtnCallback fun1 = delegate ()
            {
                // 展示结果后点击再抽一次的事件,直接调用相同的一次或者连抽事件
                if (tmpTargetList.Count == 1)
                {
                    ClickOne(null);
                }
                else
                {
                    ClickMore(null);
                }
            };
            string btnDesc = CTools.GetTextByStrID(90161177, tmpTargetList.Count);//再来X次
            var btnDesc1 = new UiMessageBoxWithItemLogic.BtnDesc(btnDesc, fun1);
            var btnDesc2 = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90098972), null);//关闭
            mLogic.LogicOperate.moudlePlay.GetMulit_ItemLogic.Open(ItemData, 91203465, btnDesc1, btnDesc2);
        }

        #endregion 关于旋转逻辑

        #region 模型部分

        /// <summary>
        /// 展示模型
        /// </summary>
        private void ShowAwardModel()
        {
            // Cancelling its own repeat first keeps the InvokeRepeating below from stacking. Each
            // run cancels, reloads and schedules again.
            CancelInvoke("ShowAwardModel");
            E_Sex aSex = mLogic.LogicOperate.moudlePlay.RoleInfo.Sex;
            int ajobId = mLogic.LogicOperate.moudlePlay.RoleInfo.JobID;
            // The model list depends on the player's sex and job. When it is empty, the current
            // model stays.
            List<CNewLuckWheelData.CShowModelInfo> ltmodel = mLogic.WheelData.GetShowModelInfo(aSex, ajobId);
            if (ltmodel != null && ltmodel.Count > 0)
            {
                // 当前展示的模型下标
                if (CurShowModelIndex >= ltmodel.Count)
                {
                    CurShowModelIndex = 0;
                }
                if (m_aModel != null)
                {
                    m_aModel.Destroy();
                    m_aModel = null;
                }
                // The change effect plays at once. The new model loads in the callback, after the
                // 0.8 delay passed to TimeCallBack.
                LoadChangeModelEffect();
                // 模型的名字暂时先做动画效果展示
                TimeCallBack.BeginForNormalCallBack(this, 0.8f, obj =>
                {
                    CNewLuckWheelData.CShowModelInfo tmpinfo = ltmodel[CurShowModelIndex];
                    LoadModel(tmpinfo);
                    // Only with two or more models does the index advance and a repeat start 5
                    // seconds later. A single model is loaded once.
                    if (ltmodel.Count > 1)
                    {
                        CurShowModelIndex = CurShowModelIndex + 1;
                        InvokeRepeating("ShowAwardModel", 5, 5);
                    }
                });
            }
        }

        /// <summary>
        /// Shows the hook equal to ts and hides every other one. A null ts, from an unmapped hook
        /// type, hides them all.
        /// </summary>
        private void SetHookVisible(Transform ts)
        {
            foreach (var item in dic_modelhook)
            {
                if (ts == item.Value)
                {
                    ts.gameObject.SetActive(true);
                }
                else
                {
                    item.Value.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Replaces any previous change effect with a new sprite model under ChangeModelEffectTs.
        /// Nothing is created when the source id is missing from SourceData.
        /// </summary>
        private void LoadChangeModelEffect()
        {
            if (m_EffectModel != null)
            {
                m_EffectModel.Destroy();
                m_EffectModel = null;
            }
            SourceData aSourceData;
            if (AData<SourceData>.Dict.TryGetValue(ChangeModelEffectSourceId, out aSourceData))
            {
                m_EffectModel = new CSpriteModel(null);
                m_EffectModel.ResourcePersistType = E_ResourcePersistType.Scene;
                m_EffectModel.Create("luckwheelchangemodel", aSourceData.SourcePath);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_EffectModel, ChangeModelEffectTs, true);
            }
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="_info"></param>
        private void LoadModel(CNewLuckWheelData.CShowModelInfo _info)
        {
            if (_info == null)
            {
                return;
            }
            // The hook type chooses the parent. An unknown type gives null, which hides all hooks.
            Transform hook = dic_modelhook.ContainsKey(_info.hooktype) ? dic_modelhook[_info.hooktype] : null;
            SetHookVisible(hook);
            SourceData aSourceData;
            // The model is only created when its source exists, but the name labels are set either
            // way.
            if (AData<SourceData>.Dict.TryGetValue(_info.nSource, out aSourceData))
            {
                m_aModel = new CSpriteModel(null);
                m_aModel.ResourcePersistType = E_ResourcePersistType.Scene;
                m_aModel.Create("luckwheelmodel", aSourceData.SourcePath);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, hook, true);
            }
            SetLabelText(ModelFromName, _info.fromname);
            SetLabelText(ModelName, _info.showname);
        }

        #endregion 模型部分

        #region 参数随机部分

        /// <summary>
        /// Set by PlayRollWheel. From step RandomHeartBeatIndex on, DoRoll multiplies the slow-down
        /// delays by RandomHeartBeatCount and raises the count by one per step.
        /// </summary>
        public int RandomHeartBeatCount = 0;
        public int RandomHeartBeatIndex = 0;

        #endregion 参数随机部分

        /// <summary>
        /// Does two jobs: a once-per-second tick for the countdown and free-draw state, and a
        /// per-frame luck-value animation. bTimeDis adds deltaTime until it passes 1 and then loses
        /// 1, so a tick at 1.008 leaves 0.008 and the timing error does not build up.
        /// </summary>
        private void Update()
        {
            if (bTimeDis > 1)
            {
                bTimeDis--;
                if (!bActivityCDFinished)
                {
                    aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                    string cdtime = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, mLogic.EndTime, ref bActivityCDFinished);
                    if (bActivityCDFinished)
                    {
                        SetLabelText(ActivityTime, CTools.GetTextByStrID(90161349));//合服延长
                        cdtime = string.Empty;
                    }
                    else
                    {
                        SetLabelText(ActivityTime, CTools.GetTextByStrID(90161188, cdtime));
                    }
                    mLogic.strCDTime = cdtime;
                    if (mLogic.EventUpdateCDTime != null)
                    {
                        mLogic.EventUpdateCDTime.Invoke(cdtime);
                    }
                }
                // The single-draw button is redrawn only when the free state flips.
                if (bFreeOneClickState != mLogic.LogicOperate.FreePlayCountDownTime <= 0)
                {
                    bFreeOneClickState = mLogic.LogicOperate.FreePlayCountDownTime <= 0;
                    ShowOnePlayBtn();
                }
            }
            else
            {
                // 一秒进一次
                bTimeDis = bTimeDis + Time.deltaTime;
            }
            // 每帧刷新，数值变化，为了防止1000次抽卡没办法显示，这里所有的变化时间应该进行修正
            int iskkk = endValue - startValue;
            // The lerp runs over fMulitDetalTime * 0.7 seconds, which is 0.35 with the default.
            // Going from 10 to 30, the halfway point gives 20. Mathf.Lerp clamps, so the value
            // ends exactly on endValue and the update stops.
            if (iskkk != 0)
            {
                if (curVaule != endValue)
                {
                    curVaule = (int)Mathf.Lerp(startValue, endValue, ftimeValue / (fMulitDetalTime * 0.7f));
                    SetLabelText(myLuckNum, curVaule.ToString());
                    if (LuckPointProgress != null)
                    {
                        LuckPointProgress.fillAmount = curVaule / 100.0f;
                    }
                    ftimeValue = ftimeValue + Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// Repeated every 5 seconds from ShowFinished to ask the logic for rank data. SetMyRankInfo
        /// is the handler for EventRefreshMyRank.
        /// </summary>
        private void UpdateRankInfo()
        {
            mLogic.AskLuckWheelRankInfo();
        }
    }
}
