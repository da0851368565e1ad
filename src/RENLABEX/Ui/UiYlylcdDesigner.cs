/*
 * Drives one Ylylcd panel. It shows a countdown to the next state change and a reward pool split
 * across a five-digit "wan" label and a four-digit remainder label, both animating toward the new
 * total. It also shows the first-prize winner, a list of reward rows, and a bottom-right card area
 * whose buttons follow a computed draw-card state. Init subscribes to LogicOperateActivity events
 * and button clicks, starts the countdown, then calls RefreshUI; Release undoes the subscriptions,
 * frees effects and rows, and restores world BGM. Card-use and reward-claim callbacks redraw only
 * the card area, and card use also replays a tail tween that animates the pool when it ends.
 * Update polls the server on an interval and ticks the countdown once a second, closing the panel
 * when time runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENLABEX.Engine;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer half of the panel; every server call and panel creation goes through m_Logic, which
    /// Init takes from UiLogic.
    /// </summary>
    public class UiYlylcdDesigner : NGUIDesignerBase
    {
        #region 实例化控件

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_uiBtnClose;
        [SerializeField]
        [Header("奖励列表scrollview")]
        private UIScrollView m_uiRewardListScrollView;
        [SerializeField]
        [Header("奖励列表无限列表挂点")]
        private UITable m_uiRewardListViewTable;
        [SerializeField]
        [Header("奖励倒计时")]
        private UILabel m_uiTimeL;
        [SerializeField]
        [Header("池中奖金 -万")]
        private UILabel m_uiPoolAllDiamondWan;
        [SerializeField]
        [Header("池中奖金 -零头")]
        private UILabel m_uiPoolAllDiamond;
        [SerializeField]
        [Header("一张dc奖池添加钻石数量")]
        private UILabel m_uiOneTicketAddDiamondL;
        [SerializeField]
        [Header("钻石icon")]
        private Transform m_uiIconDiamond;
        [SerializeField]
        [Header("昨日/今日一等奖得主文本")]
        private UILabel m_uiFirstPriceL;
        [SerializeField]
        [Header("一等奖角色信息")]
        private UILabel m_uiFirstPriceRoleL;
        [SerializeField]
        [Header("一等奖获得钻石数")]
        private UILabel m_uiFirstPriceDiamondL;
        [SerializeField]
        [Header("历史按钮")]
        private GameObject m_uiBtnHistory;
        [SerializeField]
        [Header("dc数量(我的dc:100)")]
        private UILabel m_uiNumLCardL;
        [SerializeField]
        [Header("右下角dcicon")]
        private GameObject m_uiDrawCardIcon;
        [SerializeField]
        [Header("当期dc使用情况")]
        private UILabel m_uiCurTrancheLCardUseL;
        [SerializeField]
        [Header("获取dc按钮")]
        private GameObject m_uiBtnGetDrawCard;
        [SerializeField]
        [Header("一键使用按钮")]
        private GameObject m_uiUseOneBtn;
        [SerializeField]
        [Header("toggle是否一键使用")]
        private UIToggle m_uiToggleUseAll;
        [SerializeField]
        [Header("获取奖励按钮")]
        private GameObject m_uiGetRewardBtn;
        [SerializeField]
        [Header("说明按钮")]
        private GameObject m_uiExplainBtn;
        [Header("特效部分")]
        [SerializeField]
        [Header("使用dc 增加奖池拖尾特效")]
        private UiEffectLoadPanel m_uiTailEffect;
        [SerializeField]
        [Header("拖尾位移动画")]
        private TweenPosition m_uiTailTweenPos;
        [SerializeField]
        [Header("结算获得奖励特效")]
        private UiEffectLoadPanel m_settleRewardEffect;
        [SerializeField]
        [Header("结算等级奖励特效面板")]
        private UiYlylcdRewardEffectPanel m_settleRankEffect;

        #endregion

        /// <summary>
        /// Audio id played as the background track in Init; Release swaps back to the world BGM.
        /// </summary>
        private const int BGMId = 91901634;
        /// <summary>
        /// Inventory item id used both to count the player's cards and as the item passed to
        /// UseDrawCard.
        /// </summary>
        private const int DrawCardItemId = 50002000;
        /// <summary>
        /// Seconds left until the next countdown tick in Update; reset to 1 on each tick.
        /// </summary>
        float timeSpace = 1;
        /// <summary>
        /// Seconds between server polls in UpdateInfoTiming.
        /// </summary>
        float updateInterval = 3;
        private UiYlylcdLogic m_Logic;
        /// <summary>
        /// Row controllers for the reward list, reused by index across refreshes so rows are only
        /// created when the list grows.
        /// </summary>
        private List<UiYlylcdRewardItemPanel> m_ltYlylcdRewardItem = new List<UiYlylcdRewardItemPanel>();
        /// <summary>
        /// Written by reference from GetTheTimeLeftBetweenTwoPoint; true once the countdown reaches
        /// its end.
        /// </summary>
        private bool isFinish;
        /// <summary>
        /// Gates the per-second countdown in Update; only SetUpTime turns it on, and Update turns
        /// it off on finish.
        /// </summary>
        private bool bstarttick;
        /// <summary>
        /// Current server time, refreshed every countdown tick.
        /// </summary>
        private DateTime aNow;
        /// <summary>
        /// Target time of the countdown, taken from NextStateTime; it is set only in SetUpTime, so
        /// it stays fixed after Init.
        /// </summary>
        private DateTime aEnd;

        /// <summary>
        /// Counts down to the next poll; starting at updateInterval means the first request comes
        /// about three seconds after Init, not on the first frame.
        /// </summary>
        private float timeSpaceUpdate;
        //右下角dc状态
        private E_DrawCard_State m_drawCardState;
        /// <summary>
        /// Chosen by SetDrawCardUiState and consumed by SetUiByDrawCardState; the two calls must
        /// run in that order.
        /// </summary>
        private enum E_DrawCard_State
        {
            PurchaseEnough,                   //购买dc并且满足使用条件满足
            PurchaseNoneDrawCard,             //购买dc但无dc
            SettleAndWinPriceUnGet,           //结算并且中奖未领取
            SettleAndGetReward,               //结算但中奖已领取
            SettleAndLosingYlylcd,            //结算但落榜
        };

        public override void Init()
        {
            // The cast assumes the logic attached to this designer is a UiYlylcdLogic; every later
            // member access depends on it.
            m_Logic = (UiYlylcdLogic)UiLogic;
            timeSpaceUpdate = updateInterval;
            // The per-card pool contribution comes from game config, not from the live round info,
            // so it is set once here.
            if (m_uiOneTicketAddDiamondL != null)
                m_uiOneTicketAddDiamondL.text = CTools.GetTextByStrID(90174163, RENLABEX.Data.GameConfigData.Get().drawcard_use_money);
            // The zero strings matter: RefreshUI and TweenTailEnd parse these labels as the
            // animation's start value, so they must always hold digits.
            if (m_uiPoolAllDiamondWan != null)
                m_uiPoolAllDiamondWan.text = "00000";
            if (m_uiPoolAllDiamond != null)
                m_uiPoolAllDiamond.text = "0000";
            if (m_uiTailEffect != null)
            {
                m_uiTailEffect.SetActive(false);
            }
            if (m_settleRewardEffect != null)
            {
                m_settleRewardEffect.SetActive(false);
            }
            if (m_settleRankEffect != null)
            {
                m_settleRankEffect.SetActive(false);
            }
            // Places the diamond icon 13 units past the label's local x plus its width, keeping
            // its y and z, so it sits after the text just set above.
            if (m_uiIconDiamond != null)
                m_uiIconDiamond.localPosition = new Vector3(m_uiOneTicketAddDiamondL.transform.localPosition.x + m_uiOneTicketAddDiamondL.width + 13, m_uiIconDiamond.localPosition.y, m_uiIconDiamond.localPosition.z);

            // Removing before adding keeps a second Init from subscribing the same handler twice.
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventYlylcdInfoRefresh -= RefreshUI;
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventYlylcdInfoRefresh += RefreshUI;
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventUseDrawCardCallBack -= UseDrawCardCallBack;
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventUseDrawCardCallBack += UseDrawCardCallBack;
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventGetRewardCallBack -= GetRewardCallBack;
            m_Logic.m_iMoudlePlay.LogicOperateActivity.EventGetRewardCallBack += GetRewardCallBack;

            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnHistory, OnHistoryBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnGetDrawCard, OnGetDrawCardBtnClick);
            ToolsForUI.AddClickEvent(m_uiUseOneBtn, OnUseOneBtnClick);
            ToolsForUI.AddClickEvent(m_uiExplainBtn, OnExplainBtnClick);
            ToolsForUI.AddClickEvent(m_uiGetRewardBtn, OnGetRewardBtnClick);

            // SetUpTime runs once here and fixes aEnd for the panel's life; later refreshes redraw
            // content but do not restart the countdown.
            SetUpTime();
            RefreshUI();

            // Replaces the current background track until Release calls PlayBGM.
            m_Logic.m_iMoudlePlay.Master.AudioPlay.Play(BGMId, RENLABEX.Game.CLogicAudioPlay.AudioType.eAT_Bg, null);

            base.Init();
        }

        public override void Release()
        {
            if (m_uiTailEffect != null)
            {
                m_uiTailEffect.Release();
            }
            if (m_settleRewardEffect != null)
            {
                m_settleRewardEffect.Release();
            }
            if (m_settleRankEffect != null)
            {
                m_settleRankEffect.Release();
            }
            // Only when m_Logic exists are the events unhooked and rows freed, since both were set
            // up through it.
            if (m_Logic != null)
            {
                m_Logic.m_iMoudlePlay.LogicOperateActivity.EventYlylcdInfoRefresh -= RefreshUI;
                m_Logic.m_iMoudlePlay.LogicOperateActivity.EventUseDrawCardCallBack -= UseDrawCardCallBack;
                m_Logic.m_iMoudlePlay.LogicOperateActivity.EventGetRewardCallBack -= GetRewardCallBack;
                // Each row is released first, then its GameObject is removed through the logic,
                // and the list is cleared so a later SetRewardList starts from zero rows.
                for (int i = 0; i < m_ltYlylcdRewardItem.Count; i++)
                {
                    m_ltYlylcdRewardItem[i].Release();
                }
                for (int i = 0; i < m_ltYlylcdRewardItem.Count; i++)
                {
                    m_Logic.RemovePanel(m_ltYlylcdRewardItem[i].gameObject);
                }
                m_ltYlylcdRewardItem.Clear();
            }

            if (m_Logic != null)
            {
                m_Logic.m_iMoudlePlay.World.PlayBGM();
            }
            base.Release();
        }

        private void RefreshUI()
        {
            // The settlement rank effect plays once per round per role. The stored key holds the
            // last CurId seen: for example, stored "12", CurId 13 and a non-null OwnerRewardInfo
            // play the effect and store "13", so reopening the panel in round 13 skips it.
            if (m_Logic.YlylcdInfo.YlylcdState == RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Acting)
            {
                string key = LocalSettingHelper.GetString("YlylcdSettle" + m_Logic.m_iMoudlePlay.RoleInfo.RoleId);
                if (key != m_Logic.YlylcdInfo.CurId.ToString() && m_Logic.YlylcdInfo.OwnerRewardInfo != null)
                {
                    PlayRewardRankEffect();
                    LocalSettingHelper.SetString("YlylcdSettle" + m_Logic.m_iMoudlePlay.RoleInfo.RoleId, m_Logic.YlylcdInfo.CurId.ToString());
                    // Save persists the key at once, so the effect is not replayed if the game
                    // exits before a normal save.
                    LocalSettingHelper.Save();
                }
            }

            //设置reward
            if (m_uiFirstPriceL != null && m_uiFirstPriceRoleL != null && m_uiFirstPriceDiamondL != null)
            {
                // Notice shows the first entry of the past results and Acting the first entry of
                // the current results; any other state leaves this null, which yields the "no
                // winner" text and an empty diamond label.
                RENLABEX.Game.CLogicOperateActivity.CYlylcdRewardInfo lastRewardInfo = null;
                switch (m_Logic.YlylcdInfo.YlylcdState)
                {
                    case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Notice:
                        m_uiFirstPriceL.text = CTools.GetTextByStrID(90174159);
                        if (m_Logic.YlylcdInfo.LtPastRewardInfos.Count > 0)
                        {
                            lastRewardInfo = m_Logic.YlylcdInfo.LtPastRewardInfos[0];
                        }
                        break;
                    case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Acting:
                        m_uiFirstPriceL.text = CTools.GetTextByStrID(90174160);
                        if (m_Logic.YlylcdInfo.LtRewardInfos.Count > 0)
                        {
                            lastRewardInfo = m_Logic.YlylcdInfo.LtRewardInfos[0];
                        }
                        break;
                }

                // Both checks are needed: a result can exist with no winning role, and then only
                // the role text falls back.
                if (lastRewardInfo != null && lastRewardInfo.LtRewardRoleInfo.Count > 0)
                {
                    m_uiFirstPriceRoleL.text = lastRewardInfo.LtRewardRoleInfo[0].ServerName + " " + lastRewardInfo.LtRewardRoleInfo[0].RoleName;
                }
                else
                {
                    m_uiFirstPriceRoleL.text = CTools.GetTextByStrID(90174161);
                }
                if(lastRewardInfo != null)
                    m_uiFirstPriceDiamondL.text = CTools.GetTextByStrID(90174130, lastRewardInfo.Reward);
                else
                    m_uiFirstPriceDiamondL.text = string.Empty;

            }


            // The settle reward effect is only ever turned on here, while Acting with a reward of
            // the player's own.
            if (m_Logic.YlylcdInfo.YlylcdState == RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Acting && m_Logic.YlylcdInfo.OwnerRewardInfo != null)
            {
                if (m_settleRewardEffect != null)
                    m_settleRewardEffect.SetActive(true);
            }
            // The state must be recomputed before the UI is set from it.
            SetDrawCardUiState();
            SetUiByDrawCardState();

            // The pool animation starts from what is on screen: labels "00012" and "3456" parse to
            // 12*10000+3456 = 123456, which then animates toward TotalReward.
            RefreshRewardPond(Int32.Parse(m_uiPoolAllDiamondWan.text) * 10000 + Int32.Parse(m_uiPoolAllDiamond.text), m_Logic.YlylcdInfo.TotalReward);
            SetRewardList();

        }

        /// <summary>
        /// Rows are matched to LtRewardInfos by index: existing rows are re-bound with SetUp, and a
        /// new prefab instance is created for each extra entry.
        /// </summary>
        private void SetRewardList()
        {
            bool isChange = false;
            if (m_uiRewardListViewTable != null)
            {
                for (int i = 0; i < m_Logic.YlylcdInfo.LtRewardInfos.Count; i++)
                {
                    if (i < m_ltYlylcdRewardItem.Count)
                    {
                        m_ltYlylcdRewardItem[i].UiLogic = m_Logic;
                        m_ltYlylcdRewardItem[i].SetUp(m_Logic.YlylcdInfo.LtRewardInfos[i], m_Logic.YlylcdInfo.YlylcdState);
                    }
                    else
                    {
                        // New rows are parented under the table so Reposition can lay them out.
                        var go = m_Logic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GGLWindow/GGLWindow_Model.prefab", m_uiRewardListViewTable.transform);
                        if (go != null)
                        {
                            var controller = go.GetComponent<UiYlylcdRewardItemPanel>();
                            controller.UiLogic = m_Logic;
                            m_ltYlylcdRewardItem.Add(controller);
                            controller.SetUp(m_Logic.YlylcdInfo.LtRewardInfos[i], m_Logic.YlylcdInfo.YlylcdState);
                            isChange = true;
                        }
                    }
                }
                // Layout and scroll reset run only when a row was added, so plain data refreshes
                // keep the player's scroll position.
                if (isChange)
                    m_uiRewardListViewTable.Reposition();
            }
            if (m_uiRewardListScrollView != null && isChange)
            {
                m_uiRewardListScrollView.ResetPosition();
            }
            
        }

        private void SetUpTime()
        {
            // Both times come from millisecond values converted by CTools, so the countdown
            // follows server time rather than the device clock.
            aNow = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS);
            aEnd = CTools.ConvertIntMsDateTime(m_Logic.YlylcdInfo.NextStateTime);
            if (m_uiTimeL != null)
            {
                if ((aEnd - aNow).Days > 365)//没开始时候给的时间是10000天后 大于这个时间就表示当前没数据
                {
                    ToolsForUI.FastSetActive(m_uiTimeL, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(m_uiTimeL, true);

                    // States other than Notice and Acting leave the label text unchanged, yet the
                    // tick is still started.
                    switch (m_Logic.YlylcdInfo.YlylcdState)
                    {
                        case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Notice:
                            m_uiTimeL.text = CTools.GetTextByStrID(90174125, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                            break;
                        case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Acting:
                            m_uiTimeL.text = CTools.GetTextByStrID(90174126, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                            break;
                    }
                    // If the end has already passed when the panel opens, the finished text is
                    // shown and the tick never starts, so Update will not close the panel.
                    if (isFinish)
                    {
                        m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    }
                    else
                    {
                        bstarttick = true;
                    }

                }
            }
        }

        /// <summary>
        /// Splits each total into ten-thousands and remainder. For example, old 123456 and new
        /// 130000 animate the wan label from 12 to 13 and the other from 3456 to 0, each on its
        /// own.
        /// </summary>
        private void RefreshRewardPond(int nOldValue, int nNowValue)
        {
            RefreshWanValue(nOldValue / 10000, nNowValue / 10000, m_uiPoolAllDiamondWan);
            RefreshValue(nOldValue % 10000, nNowValue % 10000, m_uiPoolAllDiamond);
        }

        private void RefreshValue(int nOldValue, int nNowValue, UILabel label)
        {
            // Stopping animations bound to this label first keeps an older animation from
            // overwriting the new one; the label is also the owner key for the new one.
            TimeCallBack.StopAllSelf(label);
            TimeCallBack.DelegateFactorCallBack ccb = (obj, fFactor) =>
            {
                // Lerp works in floats and the cast truncates, so the text steps down to whole
                // numbers; "0000" pads to four digits, matching the zero text set in Init.
                label.text = ((int)(Mathf.Lerp(nOldValue, nNowValue, fFactor))).ToString("0000");
            };
            TimeCallBack.BeginForFactorCallBack(label, 0.6f, ccb);
        }

        private void RefreshWanValue(int nOldValue, int nNowValue, UILabel label)
        {
            TimeCallBack.StopAllSelf(label);
            TimeCallBack.DelegateFactorCallBack ccb = (obj, fFactor) =>
            {
                // Same animation with five-digit padding; a custom format still prints every
                // digit, so larger values widen the text rather than being cut.
                label.text = ((int)(Mathf.Lerp(nOldValue, nNowValue, fFactor))).ToString("00000");
            };
            TimeCallBack.BeginForFactorCallBack(label, 0.6f, ccb);
        }

        //设置面板右下角dc ui展示状态
        private void SetDrawCardUiState()
        {
            //表示此时未结算
            if (m_Logic.YlylcdInfo.YlylcdState == RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Notice)
            {
                // Before settlement the only split is whether the player holds at least one card.
                if (m_Logic.m_iMoudlePlay.ItemLogic.GetItemCount(DrawCardItemId, false) > 0)
                {
                    m_drawCardState = E_DrawCard_State.PurchaseEnough;
                }
                else
                {
                    m_drawCardState = E_DrawCard_State.PurchaseNoneDrawCard;
                }
            }
            else
            {
                //表示结算中
                if (m_Logic.YlylcdInfo.BWinPrice)
                {
                    // Reached only when BWinPrice is true, and it reads OwnerRewardInfo, so a win
                    // is expected to come with the player's reward info.
                    if (m_Logic.YlylcdInfo.OwnerRewardInfo.BIsGet)
                    {
                        m_drawCardState = E_DrawCard_State.SettleAndGetReward;
                    }
                    else
                    {
                        m_drawCardState = E_DrawCard_State.SettleAndWinPriceUnGet;
                    }
                }
                else
                {
                    m_drawCardState = E_DrawCard_State.SettleAndLosingYlylcd;
                }
            }
        }

        private void SetUiByDrawCardState()
        {
            // The check only logs; the switch below still writes both labels.
            if (m_uiNumLCardL == null || m_uiCurTrancheLCardUseL == null)
            {
                BLog.E("文本挂点未空！！！");
            }
            switch (m_drawCardState)
            {
                // Both purchase states show the held card count and this round's use as
                // "used/max", for example "3/10"; they differ only in whether the use or the
                // get-card button is visible.
                case E_DrawCard_State.PurchaseEnough:
                    CTools.SetActive(m_uiDrawCardIcon, true);
                    CTools.SetActive(m_uiUseOneBtn, true);
                    CTools.SetActive(m_uiBtnGetDrawCard, false);
                    CTools.SetActive(m_uiGetRewardBtn, false);
                    m_uiNumLCardL.text = CTools.GetTextByStrID(90174127, m_Logic.m_iMoudlePlay.ItemLogic.GetItemCount(DrawCardItemId, false));
                    m_uiCurTrancheLCardUseL.text = CTools.GetTextByStrID(90174128, m_Logic.YlylcdInfo.UseCardNum + "/" + m_Logic.YlylcdInfo.UseCardMaxNum);
                    break;
                case E_DrawCard_State.PurchaseNoneDrawCard:
                    CTools.SetActive(m_uiDrawCardIcon, true);
                    CTools.SetActive(m_uiBtnGetDrawCard, true);
                    CTools.SetActive(m_uiUseOneBtn, false);
                    CTools.SetActive(m_uiGetRewardBtn, false);
                    m_uiNumLCardL.text = CTools.GetTextByStrID(90174127, m_Logic.m_iMoudlePlay.ItemLogic.GetItemCount(DrawCardItemId, false));
                    m_uiCurTrancheLCardUseL.text = CTools.GetTextByStrID(90174128, m_Logic.YlylcdInfo.UseCardNum + "/" + m_Logic.YlylcdInfo.UseCardMaxNum);
                    break;
                // Only this state shows the claim button; the rank text is built from
                // OwnerRewardInfo.Index through a nested text lookup.
                case E_DrawCard_State.SettleAndWinPriceUnGet:
                    CTools.SetActive(m_uiGetRewardBtn, true);
                    CTools.SetActive(m_uiDrawCardIcon, false);
                    CTools.SetActive(m_uiBtnGetDrawCard, false);
                    CTools.SetActive(m_uiUseOneBtn, false);

                    m_uiNumLCardL.text = CTools.GetTextByStrID(90174129, CTools.GetTextByStrID(90174182, m_Logic.YlylcdInfo.OwnerRewardInfo.Index));
                    m_uiCurTrancheLCardUseL.text = CTools.GetTextByStrID(90174130, m_Logic.YlylcdInfo.GetOwnerReward());
                    break;
                // After claiming, the get-card button returns and the second label switches to a
                // different text id for the claimed reward.
                case E_DrawCard_State.SettleAndGetReward:
                    CTools.SetActive(m_uiBtnGetDrawCard, true);
                    CTools.SetActive(m_uiDrawCardIcon, false);
                    CTools.SetActive(m_uiUseOneBtn, false);
                    CTools.SetActive(m_uiGetRewardBtn, false);
                    m_uiNumLCardL.text = CTools.GetTextByStrID(90174129, CTools.GetTextByStrID(90174182, m_Logic.YlylcdInfo.OwnerRewardInfo.Index));
                    m_uiCurTrancheLCardUseL.text = CTools.GetTextByStrID(90174131, m_Logic.YlylcdInfo.GetOwnerReward());
                    break;
                // A losing player gets fixed texts with no reward values.
                case E_DrawCard_State.SettleAndLosingYlylcd:
                    CTools.SetActive(m_uiBtnGetDrawCard, true);
                    CTools.SetActive(m_uiDrawCardIcon, false);
                    CTools.SetActive(m_uiUseOneBtn, false);
                    CTools.SetActive(m_uiGetRewardBtn, false);
                    m_uiNumLCardL.text = CTools.GetTextByStrID(90174129, CTools.GetTextByStrID(90174132));
                    m_uiCurTrancheLCardUseL.text = CTools.GetTextByStrID(90174133);
                    break;
            }
        }

        //定时时间请求服务器相关信息 因排行榜包含未做结算 只能通过轮询请求数据
        private void UpdateInfoTiming()
        {

            // Called every frame from Update whatever bstarttick is, so polling runs even after
            // the countdown has stopped.
            if (timeSpaceUpdate <= 0)
            {
                timeSpaceUpdate = updateInterval;
                m_Logic.RequestYlylcdInfo();
            }
            else
            {
                // Decrementing by frame time means the actual gap is updateInterval plus up to one
                // frame.
                timeSpaceUpdate -= UnityEngine.Time.deltaTime;
            }

        }

        #region 使用dc回调
        private void UseDrawCardCallBack()
        {
            if (m_uiTailTweenPos != null)
            {
                // Restarting from the beginning makes repeated card uses each replay the full
                // flight, even mid-tween.
                m_uiTailTweenPos.ResetToBeginning();
                m_uiTailTweenPos.PlayForward();
                // Remove before Add keeps TweenTailEnd registered once, so the pool animates once
                // per finish.
                EventDelegate.Remove(m_uiTailTweenPos.onFinished, TweenTailEnd);
                EventDelegate.Add(m_uiTailTweenPos.onFinished, TweenTailEnd);
            }
            else
            {
                // With no tween the pool update runs at once instead of waiting for the tail to
                // arrive.
                TweenTailEnd();
            }

            if (m_uiTailEffect != null)
            {
                m_uiTailEffect.SetActive(true);
                var traillist = m_uiTailEffect.GetComponentsInChildren<TrailRenderer>();
                for (int i = 0; i < traillist.Length; i++)
                {
                    // Clearing trails and particles removes traces left at the old
                    // position before the effect replays.
                    traillist[i].Clear();
                }
                var particlelist = m_uiTailEffect.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particlelist.Length; i++)
                {
                    particlelist[i].Clear();
                }
            }
            // The held card count and used count have changed, so the card area is redrawn; the
            // pool itself waits for TweenTailEnd.
            SetDrawCardUiState();
            SetUiByDrawCardState();
        }
        #endregion

        //领取奖励回调
        private void GetRewardCallBack()
        {
            // Claiming changes BIsGet, which moves the state from win-unclaimed to claimed.
            SetDrawCardUiState();
            SetUiByDrawCardState();
        }
        /// <summary>
        /// Ends the tail flight: hides the effect, then animates the pool from the displayed value
        /// to TotalReward, so the increase shows only after the tail lands.
        /// </summary>
        private void TweenTailEnd()
        {
            if (m_uiTailEffect != null)
            {
                m_uiTailEffect.SetActive(false);
            }
            RefreshRewardPond(Int32.Parse(m_uiPoolAllDiamondWan.text) * 10000 + Int32.Parse(m_uiPoolAllDiamond.text), m_Logic.YlylcdInfo.TotalReward);
        }

        //排行榜领取等级奖励
        private void PlayRewardRankEffect()
        {
            // The rank effect needs the player's own reward info; without it the method logs and
            // returns before touching the panel.
            if (m_Logic.YlylcdInfo.OwnerRewardInfo == null)
            {
                BLog.E("当前角色没有得奖!!");
                return;
            }

            if (m_settleRankEffect == null)
            {
                return;
            }

            m_settleRankEffect.SetActive(true);
            // UiLogic is set before Init so the effect panel can read round data through the same
            // logic.
            m_settleRankEffect.UiLogic = m_Logic;
            m_settleRankEffect.Init();

        }

        #region 按键回调

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.Close();
            }
        }

        private void OnHistoryBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
                m_Logic.OpenYlylcdHistoryUI();
            }
        }

        private void OnGetDrawCardBtnClick(GameObject go)
        {
            // Card shortage is handled by opening the store UI with zero arguments rather than
            // buying here.
            m_Logic.m_iMoudlePlay.OpenUiForType(E_UIForType.StoreMallUI, 0, 0, string.Empty);
        }

        private void OnUseOneBtnClick(GameObject go)
        {
            // The amount is capped by the remaining allowance: holding 7 with max 10 and 5 used
            // gives 5. With the toggle off it becomes 1. A count of zero or less skips the toggle
            // and is sent as is, and a missing toggle sends the full capped amount.
            int itemCount = m_Logic.m_iMoudlePlay.ItemLogic.GetItemCount(DrawCardItemId, false);
            if (itemCount > m_Logic.YlylcdInfo.UseCardMaxNum - m_Logic.YlylcdInfo.UseCardNum)
            {
                itemCount = m_Logic.YlylcdInfo.UseCardMaxNum - m_Logic.YlylcdInfo.UseCardNum;
            }
            //toggle为true一键使用
            if (m_uiToggleUseAll != null && itemCount > 0)
            {
                //没点击一键使用
                if (!m_uiToggleUseAll.value)
                {
                    itemCount = 1;
                }
            }
            m_Logic.UseDrawCard(DrawCardItemId, itemCount);
        }

        private void OnExplainBtnClick(GameObject go)
        {
            m_Logic.OpenYlylcdTips();
        }
        private void OnGetRewardBtnClick(GameObject go)
        {
            m_Logic.SendGetRewardMsg();
        }
        #endregion

        // Update is called once per frame
        void Update()
        {
            // Polling comes before the bstarttick check so it keeps going when the countdown is
            // idle.
            UpdateInfoTiming();
            if (!bstarttick)
                return;
            // Redraws the countdown roughly once a second rather than every frame; aEnd stays as
            // SetUpTime set it.
            if (timeSpace <= 0)
            {
                timeSpace = 1;
                aNow = CTools.ConvertIntMsDateTime(RENLABEX.Game.CGameMaster.Instance.CurServerTimeMS);
                if (m_uiTimeL != null)
                {
                    switch (m_Logic.YlylcdInfo.YlylcdState)
                    {
                        case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Notice:
                            m_uiTimeL.text = CTools.GetTextByStrID(90174125, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                            break;
                        case RENLABEX.Game.CLogicOperateActivity.CYlylcdInfo.E_YlylcdState.Acting:
                            m_uiTimeL.text = CTools.GetTextByStrID(90174126, CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                            break;
                    }
                }

                // When time runs out the tick stops and the panel closes itself through the same
                // path as the close button.
                if (isFinish)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    bstarttick = false;
                    OnCloseBtnClick(null);
                }
            }
            else
            {
                timeSpace -= Time.deltaTime;
            }
        }
    }
}
