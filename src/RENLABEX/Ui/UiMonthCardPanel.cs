/*
 * Shows the free, left and right month cards of a welfare board, filling each from pay
 * configuration looked up by fixed IDs and from the player's per-card entry in dic_monthcard. Init
 * subscribes to the buy, reward and red-tip events, then calls SetMonthCardInfo and ShowEffect.
 * Release removes those handlers and stops the effects. SetMonthCardInfo zeroes DayTotalGold and
 * DayTotalReiki, lets SetUIInfo add each card's daily amounts into them, and then writes the
 * title. Buy and claim clicks go out as a charge or a network message, and the panel redraws only
 * when OnBuyCard or OnGetReward is raised. ShowEffect plays one-shot activation effects gated by
 * each entry's bOldState and bNewState flags, on timers keyed by three owner objects that
 * StopShowEffect cancels.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using LiteNet;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Every handler reaches welfare state, charging and the network through m_iLogic, which is
    /// used only after base.Init has received iLogic.
    /// </summary>
    public class UiMonthCardPanel : UiWelfareBoardBase
    {
        /// <summary>
        /// Serializable so the inspector can fill one instance per card. The headers say several
        /// widgets are wired only on some cards, which is why SetUIInfo and OnGetReward null-check
        /// most fields before use.
        /// </summary>
        [System.Serializable]
        class CUICardInfo
        {
            /// <summary>
            /// Set at runtime by SetUIInfo from the pay row's iId, and passed by ClickBuy as the
            /// charge ID. It stays 0 until SetUIInfo has run for that card.
            /// </summary>
            [HideInInspector]
            public int nCardId;

            [Header("左上角特效,不勾选loadOnEnable")]
            public UiEffectLoadPanel CardEnableEffect;
            [Header("未激活，只有免费卡挂")]
            public GameObject NotActiveTip;
            [Header("失效")]
            public GameObject TipNotBuyBg;//失效背景图
            [Header("失效tip，免费卡不挂")]
            public UILabel ul_shixiaotip;
            [Header("剩余")]
            public GameObject TipLeftDayBg;//剩余背景图
            [Header("剩余tip")]
            public UILabel ul_leftdaytip;
            [Header("每日领取数量")]
            public UILabel ul_dayNum1;//元宝文字 

            [Header("超值卡 5% 文字，其他卡不挂")]
            public UILabel MidValue;



            [Header("购买即送数量,免费卡不挂")]
            public UILabel ul_rewardNum;//购买即送元宝文字
            [Header("购买即送节点")]
            public GameObject obj_buyAward;

            [Header("未激活状态，只有免费卡挂")]
            public GameObject NotActive;
            [Header("购买按钮,免费卡不挂")]
            public GameObject BuyBtn;

            [Header("购买文字,免费卡不挂")]
            public UILabel BuyMoneyNum;//购买的钱

            [Header("领奖按钮")]
            public GameObject GetRewardBtn;//领奖按钮
            [Header("领取按钮特效,勾选loadOnEnable")]
            public UiEffectLoadPanel GetRewardBtnEffect;//领取按钮特效

            [Header("领奖次数")]
            public UILabel RewardTimes;
            [Header("已领取")]
            public GameObject HaveGot;//已领取

        }



        [SerializeField]
        [Header("一行描述")]
        UILabel m_uiTitleLabel;


        /// <summary>
        /// SetMonthCardInfo pairs FreeCard with pay ID 96000200, LeftCard with 96000201 and
        /// RightCard with 96000202. ClickGetReward, OnGetReward and ShowEffect reuse the same
        /// pairing.
        /// </summary>
        [SerializeField]
        [Header("免费月卡信息")]
        CUICardInfo FreeCard;


        [SerializeField]
        [Header("左边月卡信息")]
        CUICardInfo LeftCard;

        [SerializeField]
        [Header("右边月卡信息")]
        CUICardInfo RightCard;

        



        /// <summary>
        /// ShowEffect turns this on only when the free card's entry has nonzero nLeftDays and the
        /// left card's does not.
        /// </summary>
        [SerializeField]
        [Header("免费卡上的特效")]
        UiEffectLoadPanel LeftActiveFreeEffect;

        /// <summary>
        /// ShowEffect turns this on only when the left card's entry has nonzero nLeftDays and the
        /// right card's does not.
        /// </summary>
        [SerializeField]
        [Header("超值卡上的特效")]
        UiEffectLoadPanel RightAddLeftEffect;

        /// <summary>
        /// Both arrows follow the same conditions as the two hint effects above, and ShowEffect
        /// resets them before each evaluation.
        /// </summary>
        [SerializeField]
        [Header("左边的箭头")]
        GameObject m_LeftArraw;

        [SerializeField]
        [Header("右边的箭头")]
        GameObject m_RightArraw;


        [SerializeField]
        [Header("查看特权按钮")]
        GameObject m_objWelfare;


        [SerializeField]
        [Header("特权红点")]
        GameObject m_RedTipWelfare;


        /// <summary>
        /// DayTotalGold and DayTotalReiki accumulate across SetUIInfo calls and are zeroed only in
        /// SetMonthCardInfo. Calls made from OnBuyCard therefore add onto the earlier sums without
        /// rewriting the title.
        /// </summary>
        int DayTotalGold=0;

        int DayTotalReiki=0;

        /// <summary>
        /// These three text IDs are formatted by CTools.GetTextByStrID with arguments. shixiaotxtid
        /// takes showInverstValue, lefttxtid takes nLeftDays, and totaltiptxtid takes both daily
        /// totals.
        /// </summary>
        int shixiaotxtid = 90098400;//到期时间

        int lefttxtid = 90098401;//剩余天数

        int totaltiptxtid = 90098402;//您每日可领取捉妖令XX个 和灵气X个。


        /// <summary>
        /// These three plain objects serve only as owner keys for TimeCallBack, so that StopAllSelf
        /// can cancel each group of timers. dragobj runs the percentage count-up, invadeobj the
        /// delayed free-card effect after a left-card activation, and freeobj the free-card effect
        /// on its own.
        /// </summary>
        object dragobj = new object();

        object invadeobj = new object();

        object freeobj = new object();

        /// <summary>
        /// Removes the same three handlers Init added and hides every effect, so that no
        /// notification or pending timer touches this panel after release.
        /// </summary>
        public override void Release()
        {
          m_iLogic.MoudlePlay.LogicWelfare.OnBuyMonthCardNofity -= OnBuyCard;
          m_iLogic.MoudlePlay.LogicWelfare.OnGetMonthCardRewardNofity -= OnGetReward;
          m_iLogic.MoudlePlay.LogicNewMouthCard.EventRefreshCardRedTip -= RefreshMouthCardRedTip;

          StopShowEffect();
        }
        /// <summary>
        /// base.Init must run first, because every following line reaches state through m_iLogic.
        /// The cards are filled before ShowEffect, so the effect timers start on top of freshly set
        /// labels.
        /// </summary>
        public override void Init(UiWelfareLogic iLogic, RENLABEX.Game.E_WelfareEnmu type)
        {

            base.Init(iLogic, type);

            ToolsForUI.AddClickEvent(m_objWelfare, OnClickNewMouthCard);

            // Removing before adding means a repeated Init leaves only one red-tip subscription.
            m_iLogic.MoudlePlay.LogicNewMouthCard.EventRefreshCardRedTip -= RefreshMouthCardRedTip;

            m_iLogic.MoudlePlay.LogicWelfare.OnBuyMonthCardNofity += OnBuyCard;
            m_iLogic.MoudlePlay.LogicWelfare.OnGetMonthCardRewardNofity += OnGetReward;
            m_iLogic.MoudlePlay.LogicNewMouthCard.EventRefreshCardRedTip += RefreshMouthCardRedTip;

            SetMonthCardInfo();
            ShowEffect();
        }





        /// <summary>
        /// A card is left untouched, and adds nothing to the totals, when its inspector slot is
        /// null or its pay ID is missing from AData&lt;ThePayData&gt;.Dict.
        /// </summary>
        void SetMonthCardInfo()
        {
            DayTotalGold = 0;
            DayTotalReiki = 0;

            ThePayData paydata;
            if (LeftCard != null && AData<ThePayData>.Dict.TryGetValue(96000201, out paydata))
            {
                SetUIInfo(LeftCard, paydata);
            }

            paydata = null;
            if (RightCard != null && AData<ThePayData>.Dict.TryGetValue(96000202, out paydata))
            {
                SetUIInfo(RightCard, paydata);
            }

            paydata = null;
            if (FreeCard != null && AData<ThePayData>.Dict.TryGetValue(96000200, out paydata))
            {
                SetUIInfo(FreeCard, paydata);
            }

            if (m_uiTitleLabel != null)
            {
                // The title shows the sums from every card filled in this pass. For example, daily
                // gold of 100 from the left card and 50 from the right card is written as 150.
                m_uiTitleLabel.text = CTools.GetTextByStrID(totaltiptxtid,DayTotalGold,DayTotalReiki);
            }

            RefreshMouthCardRedTip();
        }

        /// <summary>
        /// The red tip stays visible while isFristClick is false. EventRefreshCardRedTip calls back
        /// here, for example after OnClickNewMouthCard forwards the privilege button click.
        /// </summary>
        void RefreshMouthCardRedTip()
        {
            CommonDesigner.SetObjectVisable(m_RedTipWelfare, !m_iLogic.MoudlePlay.LogicWelfare.isFristClick);
        }


        /// <summary>
        /// Reads the card's state from dic_monthcard under the pay row's iId. A missing entry
        /// counts as never bought: the buy-award node and buy button are shown, and the reward
        /// button and HaveGot are hidden. extern_ids rows are sorted by paramType: 2 yields the
        /// integer used in the expiry tip, 1 the item list giving daily amounts, and 6 a percentage
        /// used only for the left card.
        /// </summary>
        void SetUIInfo(CUICardInfo _ui, ThePayData _paydata)
        {
            if (_ui == null || _paydata == null)
                return;


            // Assigned before any other step, so ClickBuy has the ID even when later widgets are
            // absent.
            _ui.nCardId = _paydata.iId;


            RENLABEX.Game.CMonthCardInfo wcardata = null;

            if(m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(_paydata.iId))
            {
                wcardata = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[_paydata.iId];
            }

            // isActive is true when the card is owned and has days left. A
            // negative nLeftDays also counts, and the branch below then shows the expired
            // background.
            bool isActive = (wcardata != null && wcardata.nLeftDays != 0);

             // The buy-award node is visible when there is no entry or when nLeftDays is exactly
             // 0.
             ToolsForUI.FastSetActive(_ui.obj_buyAward, !isActive);

            float showValue = 0;
            int showInverstValue = 0;
            List<IdAndIntValue> one_day_buy_award_List = null;//即时奖励集合


            // Each extern ID is looked up in RechargeExtrenData, and IDs with no row are skipped.
            if (_paydata.extern_ids != null)
            {
                for (int i = 0; i < _paydata.extern_ids.Length; i++)
                {
                    RechargeExtrenData redata;
                    if (AData<RechargeExtrenData>.Dict.TryGetValue(_paydata.extern_ids[i], out redata))
                    {
                        if (redata.paramType == 2)//倍数型
                        {
                            redata.GetINTParams(redata.strParams, ref showInverstValue);
                        }
                        else if (redata.paramType == 1)//物品奖励型
                        {
                            redata.GetListIdValueParams(redata.strParams, ref one_day_buy_award_List);

                        }
                        else if (redata.paramType == 6 )//额外增加百分比分割
                        {
                            // The percentage is doubled when the right card's entry has nonzero
                            // nLeftDays. For example, a stored 0.05 becomes 0.1, and the label
                            // gets showValue times 100 followed by "%".
                            if(_paydata.iId == 96000201)//只有金卡拿出来 
                            {
                                redata.GetFloatParams(redata.strParams, ref showValue);
                                RENLABEX.Game.CMonthCardInfo haveAddCard = null;
                                if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(96000202))//可能领取了没拿取 也算激活
                                {
                                    haveAddCard = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[96000202];
                                }
                                if (haveAddCard != null && haveAddCard.nLeftDays != 0)
                                {
                                    showValue *= 2f;//*2
                                }

                                if (_ui.MidValue != null)
                                {
                                    _ui.MidValue.text = (showValue * 100f).ToString() + "%";
                                }
                            }
                        }
                    }
                }
            }

            if (isActive)
            {
                //购买有效
                ToolsForUI.FastSetActive(_ui.NotActiveTip, false);
                ToolsForUI.FastSetActive(_ui.NotActive, false);
                if (_ui.ul_leftdaytip != null)
                {
                    // The remaining-days text and both backgrounds are switched only when
                    // ul_leftdaytip is wired. Without that label the backgrounds keep whatever
                    // state they had.
                    if (wcardata.nLeftDays > 0)
                    {
                        _ui.ul_leftdaytip.text = CTools.GetTextByStrID(lefttxtid, wcardata.nLeftDays);
                        ToolsForUI.FastSetActive(_ui.TipNotBuyBg, false);
                        ToolsForUI.FastSetActive(_ui.TipLeftDayBg, true);
                    }
                    else
                    {
                         ToolsForUI.FastSetActive(_ui.TipNotBuyBg, true);
                        ToolsForUI.FastSetActive(_ui.TipLeftDayBg, false);
                    }

                }
            }
            else
            {
                // An unbought paid card shows the not-bought background and the expiry text
                // formatted with showInverstValue. The free card shows NotActive instead, and
                // hides NotActiveTip while it still has reward times pending.
                if (_paydata.iId != 96000200)//没买不是免费卡
                {
                    ToolsForUI.FastSetActive(_ui.TipNotBuyBg, true);
                    ToolsForUI.FastSetActive(_ui.TipLeftDayBg, false);
                    if (_ui.ul_shixiaotip != null)
                    {
                        _ui.ul_shixiaotip.text = CTools.GetTextByStrID(shixiaotxtid, showInverstValue);
                    }
                }
                else
                {
                    ToolsForUI.FastSetActive(_ui.TipNotBuyBg, false);
                    ToolsForUI.FastSetActive(_ui.TipLeftDayBg, false);
                    ToolsForUI.FastSetActive(_ui.NotActive, true);
                    if (wcardata == null || wcardata.nRewardTimes <= 0)
                    {
                        ToolsForUI.FastSetActive(_ui.NotActiveTip, true);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(_ui.NotActiveTip, false);
                    }
                }
            }


            // The item list is scanned for two item IDs, and each of mony and reiki takes the last
            // matching value rather than a sum. Other items are ignored. For example, [(50000002,
            // 100), (50000241, 20)] gives mony 100 and reiki 20.
            int mony = 0;
            int reiki = 0;
            if (one_day_buy_award_List != null)
            {
                for (int i = 0; i < one_day_buy_award_List.Count; i++)
                {
                    if (one_day_buy_award_List[i] != null)
                    {
                        if (one_day_buy_award_List[i].nID == 50000002)//n元宝
                        {
                            mony = one_day_buy_award_List[i].nValue;
                        }
                        else if (one_day_buy_award_List[i].nID == 50000241)//数值
                        {
                            reiki = one_day_buy_award_List[i].nValue;
                        }
                    }
                }

            }

            // Added whether or not the card is active, so the title counts every card that was
            // filled.
            DayTotalGold += mony;
            DayTotalReiki += reiki;

            if (_ui.ul_rewardNum != null)
            {
                _ui.ul_rewardNum.text = ToolsForUI.GetOverCount(_paydata.gain_jade);
            }

            if (_ui.ul_dayNum1 != null)
            {
                _ui.ul_dayNum1.text = ToolsForUI.GetOverCount(mony);
            }

            if (_ui.BuyBtn != null)
            {
                // onClick is assigned rather than added, so repeated SetUIInfo calls leave a
                // single handler.
                UIEventListener.Get(_ui.BuyBtn).onClick = ClickBuy;
                // For example, nLeftDays -1 with nRewardTimes 0 shows the buy button, while
                // nLeftDays 0 with nRewardTimes 2 hides it until those rewards are claimed.
                _ui.BuyBtn.SetActive(wcardata == null || (wcardata != null && wcardata.nLeftDays <= 0 && wcardata.nRewardTimes <= 0));
                if (_ui.BuyMoneyNum != null)
                {
                    _ui.BuyMoneyNum.text = CTools.GetTextByStrID(90098403, _paydata.rmb_show_counts);
                }
            }

            if (_ui.GetRewardBtn != null)
            {
                UIEventListener.Get(_ui.GetRewardBtn).onClick = ClickGetReward;
                // Exactly one pending reward uses one text ID, and more than one uses another text
                // ID formatted with the count. The button effect is only switched on here;
                // StopShowEffect is what switches it off.
                _ui.GetRewardBtn.SetActive(wcardata != null && wcardata.nRewardTimes > 0);
                if (wcardata != null && wcardata.nRewardTimes > 0 && _ui.RewardTimes != null)
                {
                    if (wcardata.nRewardTimes == 1)
                    {
                        _ui.RewardTimes.text = CTools.GetTextByStrID(90098404);
                    }
                    else
                    {
                        _ui.RewardTimes.text = CTools.GetTextByStrID(90098405, wcardata.nRewardTimes);
                    }

                    if (_ui.GetRewardBtnEffect != null)
                    {
                        _ui.GetRewardBtnEffect.SetActive(true);
                    }
                }
            }

            if (_ui.HaveGot != null)
            {
                // Shown when the card has an entry with nonzero nLeftDays and no reward times
                // pending.
                _ui.HaveGot.SetActive(wcardata != null && wcardata.nLeftDays != 0 && wcardata.nRewardTimes <= 0);
            }
        }



        /// <summary>
        /// Blocked with a notice while bInBattleServer is set. The clicked object is matched
        /// against the left and right buy buttons to choose nCardId, and any other object does
        /// nothing.
        /// </summary>
        void ClickBuy(GameObject go)
        {

			if (m_iLogic.MoudlePlay.bInBattleServer) {
				m_iLogic.MoudlePlay.ShowNotice (90098954,0);
				return;
			}
            if (go == LeftCard.BuyBtn)
            {
                m_iLogic.MoudlePlay.ChargePay(LeftCard.nCardId, 0, E_RechargeType.MONTHCARD, 0, 0);
            }
            else if (go == RightCard.BuyBtn)
            {
                m_iLogic.MoudlePlay.ChargePay(RightCard.nCardId, 0, E_RechargeType.MONTHCARD, 0, 0);
            }
        }

        /// <summary>
        /// The message ID comes from whichever card's reward button was clicked. Nothing on the
        /// panel changes here; widgets update only when OnGetReward runs.
        /// </summary>
        void ClickGetReward(GameObject go)
        {
            //发领取奖励
            message.CTakeMonthCardAwardMsg1209 data = new message.CTakeMonthCardAwardMsg1209();
            if (go == LeftCard.GetRewardBtn)
            {
                data.id = 96000201;
            }
            else if (go == RightCard.GetRewardBtn)
            {
                data.id = 96000202;
            }
            else if (go == FreeCard.GetRewardBtn)
            {
                data.id = 96000200;
            }
            ATPackage.Instance.SendToServer(data, m_iLogic.MoudlePlay.Master.NetGame, (LiteClientEvent.OnSend)null);
        }


        /// <summary>
        /// Redraws only specific cards. Buying the left card also redraws the free card, and buying
        /// the right card also redraws the left card, whose percentage doubles while the right card
        /// is active. Any other ID redraws nothing, but ShowEffect still runs to play newly flagged
        /// activations.
        /// </summary>
        void OnBuyCard(int _CardId)
        {
            RENLABEX.Game.CMonthCardInfo wcardata = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[_CardId];
            ThePayData paydata;
            if (_CardId == 96000201)
            {
                if (AData<ThePayData>.Dict.TryGetValue(96000201, out paydata))
                {
                    SetUIInfo(LeftCard, paydata);
                }
                paydata = null;
                if (FreeCard != null && AData<ThePayData>.Dict.TryGetValue(96000200, out paydata))
                {
                    SetUIInfo(FreeCard, paydata);
                }
            }
            else if (_CardId == 96000202)
            {
                paydata = null;
                if (RightCard != null && AData<ThePayData>.Dict.TryGetValue(96000202, out paydata))
                {
                    SetUIInfo(RightCard, paydata);
                }
                paydata = null;
                if(AData<ThePayData>.Dict.TryGetValue(96000201, out paydata))
                {
                    SetUIInfo(LeftCard, paydata);
                }

            }

            ShowEffect();
        }


        /// <summary>
        /// Patches the matching card's widgets in place instead of calling SetUIInfo. For example,
        /// with 3 rewards left only the count label changes, with 1 the single-reward text is used,
        /// and at 0 the button hides and the card moves on to the buy, not-active or HaveGot state.
        /// </summary>
        void OnGetReward(int _CardId)
        {
            RENLABEX.Game.CMonthCardInfo wcardata = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[_CardId];
            CUICardInfo cuidata = null;
            if (_CardId == 96000201)
            {
                cuidata = LeftCard;
            }
            else if (_CardId == 96000202)
            {
                cuidata = RightCard;
            }
            else if (_CardId == 96000200)
            {
                cuidata = FreeCard;
            }

            if (wcardata.nRewardTimes > 0)
            {
                if (cuidata.RewardTimes != null)
                {
                    if (wcardata.nRewardTimes == 1)
                    {
                        cuidata.RewardTimes.text = CTools.GetTextByStrID(90098404);
                    }
                    else
                    {
                        cuidata.RewardTimes.text = CTools.GetTextByStrID(90098405, wcardata.nRewardTimes);
                    }

                }
            }
            else
            {
                if (cuidata.GetRewardBtn != null)
                {
                    cuidata.GetRewardBtn.SetActive(false);
                }

                //更新UI
                if (wcardata.nLeftDays == 0)
                {
                    if (_CardId != 96000200)
                    {
                        //过期了
                        if (cuidata.BuyBtn != null)
                        {
                            cuidata.BuyBtn.SetActive(true);
                        }
                        ToolsForUI.FastSetActive(cuidata.NotActiveTip, false);

                        ToolsForUI.FastSetActive(cuidata.NotActive, false);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(cuidata.NotActiveTip, true);
                        ToolsForUI.FastSetActive(cuidata.NotActive, true);
                    }
                }
                else if (cuidata.HaveGot != null)
                {
                    cuidata.HaveGot.SetActive(true);
                }
            }
        }



        /// <summary>
        /// Rebuilds every card's widgets but does not call ShowEffect, so no activation effects
        /// play on refresh.
        /// </summary>
        public override void Refresh()
        {
            SetMonthCardInfo();
        }

        /// <summary>
        /// Timers are cancelled before the effects are hidden, so a pending callback cannot switch
        /// an effect back on afterwards.
        /// </summary>
        public void StopShowEffect()
        {
            TimeCallBack.StopAllSelf(dragobj);
            TimeCallBack.StopAllSelf(invadeobj);
            TimeCallBack.StopAllSelf(freeobj);
            if (RightAddLeftEffect != null)
            {
                RightAddLeftEffect.SetActive(false);
            }

            if (LeftActiveFreeEffect != null)
            {
                LeftActiveFreeEffect.SetActive(false);
            }

            if (LeftCard.CardEnableEffect != null)
            {
                LeftCard.CardEnableEffect.SetActive(false);
            }

            if (LeftCard.GetRewardBtnEffect != null)
            {
                LeftCard.GetRewardBtnEffect.SetActive(false);
            }

            if (RightCard.CardEnableEffect != null)
            {
                RightCard.CardEnableEffect.SetActive(false);
            }

            if (RightCard.GetRewardBtnEffect != null)
            {
                RightCard.GetRewardBtnEffect.SetActive(false);
            }

            if (FreeCard.CardEnableEffect != null)
            {
                FreeCard.CardEnableEffect.SetActive(false);
            }

            if (FreeCard.GetRewardBtnEffect != null)
            {
                FreeCard.GetRewardBtnEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Each card's activation plays once: it needs an entry with !bOldState &amp;&amp;
        /// bNewState, and setting bOldState to true keeps later calls from replaying it. A
        /// right-card activation turns on its effect at once and, after 0.5s, counts the left
        /// card's percentage up one point per tick to double its value. For example, 5 climbs
        /// through 6, 7, 8 and 9 to 10, and then the ticker stops.
        /// </summary>
        public void ShowEffect()
        {
            RENLABEX.Game.CMonthCardInfo Invaderwcd = null;//超值
            RENLABEX.Game.CMonthCardInfo Leftwcd = null;//至尊
            RENLABEX.Game.CMonthCardInfo Freewcd = null;//免费

            if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(96000202))
            {
                Invaderwcd = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[96000202];
            }

            if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(96000201))
            {
                Leftwcd = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[96000201];
            }

            if (m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard.ContainsKey(96000200))
            {
                Freewcd = m_iLogic.MoudlePlay.LogicWelfare.WelfareState.dic_monthcard[96000200];
            }




            if (Invaderwcd != null && Invaderwcd.nLeftDays != 0 && !Invaderwcd.bOldState && Invaderwcd.bNewState)
            {
                if (RightCard.CardEnableEffect != null)
                {
                    RightCard.CardEnableEffect.SetActive(true);
                }

                Invaderwcd.bOldState = true;
                Invaderwcd.bNewState = true;
                TimeCallBack.BeginForNormalCallBack(dragobj, 0.5f, obj =>
                {
                    if (LeftCard.MidValue != null)
                    {
                        int curvalue = 0;
                        int newvalue = 0;

                        ThePayData paydata = AData<ThePayData>.Dict[96000201];
                        if (paydata.extern_ids != null)
                        {
                            for (int i = 0; i < paydata.extern_ids.Length; i++)
                            {
                                RechargeExtrenData redata;
                                if (AData<RechargeExtrenData>.Dict.TryGetValue(paydata.extern_ids[i], out redata))
                                {
                                    if (redata.paramType == 6 && paydata.iId == 96000201 )
                                    {
                                        float xx = 0;
                                        redata.GetFloatParams(redata.strParams, ref xx);

                                        curvalue = (int)(xx * 100f);
                                        newvalue = curvalue * 2;

                                        break;
                                    }
                                }
                            }
                        }

                        // newvalue exceeds curvalue only when the stored percentage gives a
                        // positive integer. A zero value, or no paramType 6 row, skips the
                        // count-up.
                        if (newvalue > curvalue)
                        {
                            // This ticker is keyed on dragobj, and it stops itself by stopping
                            // dragobj, the same owner that StopShowEffect stops.
                            TimeCallBack.BeginForNormalCallBack(dragobj, 0.1f, updateobj =>
                            {
                                if (curvalue < newvalue)
                                {
                                    ++curvalue;
                                    LeftCard.MidValue.text = curvalue.ToString() + "%";
                                }
                                else
                                {
                                    TimeCallBack.StopAllSelf(dragobj);
                                }
                            }, TimeCallBack.E_Style.E_Style_Repeat);

                        }
                    }

                }, TimeCallBack.E_Style.E_Style_Once);
            }

            // When the free card is also pending, its flags are set here so that the standalone
            // free block below is skipped. Its effect then follows the left card's effect after
            // 0.5s under invadeobj.
            if (Leftwcd != null && Leftwcd.nLeftDays != 0 && !Leftwcd.bOldState && Leftwcd.bNewState)
            {
                Leftwcd.bNewState = true;
                Leftwcd.bOldState = true;
               
                if (LeftCard.CardEnableEffect != null)
                {
                    LeftCard.CardEnableEffect.SetActive(true);
                }

                if (Freewcd != null && !Freewcd.bOldState && Freewcd.bNewState)
                {
                    Freewcd.bOldState = true;
                    Freewcd.bNewState = true;
                    TimeCallBack.BeginForNormalCallBack(invadeobj, 0.5f, updateobj =>
                    {
                        if (FreeCard.CardEnableEffect != null)
                        {
                            FreeCard.CardEnableEffect.SetActive(true);
                        }
                    }, TimeCallBack.E_Style.E_Style_Once);
                }
            }

            // Reached only when the left card did not already consume the free card's pending
            // flags. The effect shows after 0.1s under freeobj.
            if (Freewcd != null && !Freewcd.bOldState && Freewcd.bNewState)
            {
                Freewcd.bOldState = true;
                Freewcd.bNewState = true;
                TimeCallBack.BeginForNormalCallBack(freeobj, 0.1f, updateobj =>
                {
                    if (FreeCard.CardEnableEffect != null)
                    {
                        FreeCard.CardEnableEffect.SetActive(true);
                    }
                }, TimeCallBack.E_Style.E_Style_Once);
            }

            // Hint effects and arrows are hidden first, so that only the conditions below decide
            // what is visible after this call.
            if (LeftActiveFreeEffect != null)
            {
                LeftActiveFreeEffect.SetActive(false);
            }
            if (RightAddLeftEffect != null)
            {
                RightAddLeftEffect.SetActive(false);
            }
          ToolsForUI.FastSetActive(m_LeftArraw, false);//左箭头
          ToolsForUI.FastSetActive(m_RightArraw, false);//右箭头	

            // Each of these flags is true when that card's entry exists and its nLeftDays is
            // nonzero. For example, with free and left true and the right card false, only the
            // right arrow and RightAddLeftEffect show.
            bool isfreeInvalid = Freewcd != null && Freewcd.nLeftDays != 0;

            bool isLordInvalid = Leftwcd != null && Leftwcd.nLeftDays != 0;

            bool isInvaderInvalid = Invaderwcd != null && Invaderwcd.nLeftDays != 0;
            if (isfreeInvalid && !isLordInvalid)
            {
              if (LeftActiveFreeEffect != null)
              {
                LeftActiveFreeEffect.SetActive(true);
              }
              ToolsForUI.FastSetActive(m_LeftArraw, true);//左箭头
            }
            if (isLordInvalid && !isInvaderInvalid)
            {
              if (RightAddLeftEffect != null)
              {
                RightAddLeftEffect.SetActive(true);
              }
              ToolsForUI.FastSetActive(m_RightArraw, true);//右箭头	
			}
        }

      /// <summary>
      /// Bound to m_objWelfare in Init, and forwards the click to LogicNewMouthCard.
      /// </summary>
      private void OnClickNewMouthCard(GameObject go)
      {
        m_iLogic.MoudlePlay.LogicNewMouthCard.OnClickNewMouthCard();
      }

    }
}
