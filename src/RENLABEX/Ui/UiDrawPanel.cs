/*
 * Drives a lottery-draw activity panel and the result tip it opens. UiDrawPanel reads shared draw
 * state from the game master's operate-activity logic, hooks that logic's refresh and
 * countdown-end events in Init, and redraws buttons, counters and a minute-by-minute countdown
 * from that state; RestThePanel, called from Release, undoes those hooks and any pending invokes.
 * A click sends either a draw or a buy request to the server. The server's refresh event with type
 * 1 then runs a fixed chain: the tween, the effect 0.6 s later, and the result window a further
 * 1.6 s after that. UiDrawResultTipDesigner waits for its first tweener to finish, then shows one
 * of three result sprites and counts the award number up from 1 over one second.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteNet;
using message;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using ProtoBuf;

namespace RENLABEX.Ui
{
    //抽签活动
    public class UiDrawPanel : UiOperaActivityPanelBase
    {
        /// <summary>
        /// Scene references set in the inspector; many are null-checked before use and may be left
        /// empty in the prefab, but obj_GetBtn, obj_Done, obj_Button and CDLabelRoot are passed on
        /// without a check.
        /// </summary>
        [SerializeField, Header("每日领取按钮")]
        GameObject obj_GetBtn;
        [SerializeField, Header("已领取背景")]
        GameObject obj_Done;
        [SerializeField, Header("倒计时跟节点")]
        GameObject CDLabelRoot;
        [SerializeField, Header("倒计时")]
        UILabel CDLabel;
        [SerializeField, Header("活动结束")]
        UILabel ActivityEndRoot;
        [SerializeField, Header("上签数量")]
        UILabel GoodNumLabel;
        [SerializeField, Header("中签数量")]
        UILabel NomallNumLabel;
        [SerializeField, Header("下签数量")]
        UILabel BadNumLabel;
        [SerializeField, Header("金币数量")]
        UILabel GoldLabel;
        [SerializeField, Header("绑定金币数量")]
        UILabel BindGoldLabel;

        [SerializeField, Header("按钮")]
        GameObject obj_Button;
        [SerializeField, Header("按钮上的文字")]
        UILabel btn_label;
        [SerializeField, Header("按钮上的icon")]
        RenlabexUISprite btn_icon;

        [SerializeField, Header("次数用完提示")]
        GameObject outoftimetip;
        [SerializeField, Header("剩余次数文字")]
        UILabel LeftTimeLabel;
        [SerializeField, Header("下次需要显隐节点")]
        GameObject obj_next;
        [SerializeField, Header("下次抽签需要文字")]
        UILabel nextcost_label;
        [SerializeField, Header("抽签动画")]
        UITweener drawTweener;
        [SerializeField, Header("抽签特效")]
        UiEffectLoadPanel mEffectPanel;
        [SerializeField, Header("音效对象")]
        UIPlaySound PlayVoiceObj;

        /// <summary>
        /// Set when a draw request is sent and cleared only in OpenResultWindow or RestThePanel;
        /// while it is set, ClickBtn ignores clicks so one draw's animation chain cannot overlap
        /// another.
        /// </summary>
        bool bInDrawEffect = false;
        /// <summary>
        /// Handle that PlayAnimation, PlayEffect and RestThePanel detach from drawTweener and set
        /// to null.
        /// </summary>
        EventDelegate m_aEventDel;

        /// <summary>
        /// Read from the game master on every access, so the panel keeps no draw state of its own
        /// and always shows the logic's current values.
        /// </summary>
        RENLABEX.Game.CLogicOperateActivity.CDrawInfo mDrawInfo
        {
            get { return RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.mDrawInfo; }
        }
        /// <summary>
        /// Remaining activity time in milliseconds, as GetTimeFormatDHM divides it by 1000; it is 0
        /// when theInfo is null, which the panel treats as time up and so switches the button to
        /// the buy path.
        /// </summary>
        long LeftTime
        {
            get
            {
                if (theInfo != null)
                    return theInfo.activityLeftTime;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Base release runs first, then RestThePanel detaches events, cancels timers and resets
        /// the animation and effect.
        /// </summary>
        public override void Release()
        {
            base.Release();
            RestThePanel();
        }
        /// <summary>
        /// When no draw info exists only the base init runs, so no events are hooked and SetUI
        /// never runs; SetActivityState and the other helpers rely on this to dereference mDrawInfo
        /// without checks. A zero draw count only logs an error and setup continues.
        /// </summary>
        public override void Init(UiOperateActivityLogic iLogic, int _index)
        {
            base.Init(iLogic, _index);
            if (mDrawInfo == null)
                return;

            if (mDrawInfo.nCurLeftDrawTime <= 0)
            {
                BLog.E(this, "DRW:应该没有入口才对的！！！！！");
            }

            if (mEffectPanel != null)
            {
                mEffectPanel.UiLogic = iLogic;
            }

            // Removing before adding keeps a repeated Init from hooking the same handler twice.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshDrawNoity -= OnRefreshUIInfo;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.OnDrawCDEndNofity -= OnCDEnd;

            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshDrawNoity += OnRefreshUIInfo;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.OnDrawCDEndNofity += OnCDEnd;

            // Detached again in RestThePanel.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += RefreshCoin;

            SetUI();
            // The first countdown refresh comes 60 s after opening; SetUI has already written the
            // initial text, and the label shows only days, hours and minutes.
            InvokeRepeating("CDUpdateSeconds", 60, 60f);

            // The sound stays off until PlayAnimation enables it for a draw.
            if (PlayVoiceObj != null)
                PlayVoiceObj.enabled = false;
        }
        /// <summary>
        /// Resets the draw tween to its start, rebinds both button clicks (assigning onClick
        /// replaces any earlier handler), then refreshes the daily-award, activity and reward
        /// sections.
        /// </summary>
        public void SetUI()
        {
            if (drawTweener != null)
            {
                drawTweener.ResetToBeginning();
                drawTweener.enabled = false;
            }

            UIEventListener.Get(obj_Button).onClick = ClickBtn;
            UIEventListener.Get(obj_GetBtn).onClick = ClickGetDayAwardBtn;
            SetDayAwardState();
            SetActivityState();
            SetDrawAwardUI();
        }
        //每日领取按钮的状态
        void SetDayAwardState()
        {
            if (mDrawInfo == null)
                return;
            // The two objects are shown mutually exclusive: the claim button while the daily award
            // is unclaimed, the done background after it is claimed.
            CTools.SetActive(obj_GetBtn, !mDrawInfo.bDayAwardState);
            CTools.SetActive(obj_Done, mDrawInfo.bDayAwardState);
        }
        /// <summary>
        /// Picks one of three layouts. With draws and time left, the button shows the GetCost price
        /// with icon item 50000002 plus the countdown. With draws left but no time, the button
        /// shows RefreshCost with icon 50000003 and obj_next shows the next draw cost. With no
        /// draws left, the button is hidden, the tip is shown and the remaining-count label is
        /// forced visible.
        /// </summary>
        void SetActivityState()
        {
            bool bOutTime = mDrawInfo.nCurLeftDrawTime <= 0;
            CTools.SetActive(outoftimetip, bOutTime);
            CTools.SetActive(obj_Button, !bOutTime);
            //没有没有用完
            if (!bOutTime)
            {
                bool bIn = LeftTime > 0;
                if (obj_next != null)
                    CTools.SetActive(obj_next, !bIn);
                if (LeftTimeLabel != null)
                    CTools.SetActive(LeftTimeLabel.gameObject, bIn);

                if (btn_label != null)
                {
                    if (bIn)
                        btn_label.text = CTools.GetTextByStrID(90098575, ToolsForUI.GetOverCount(mDrawInfo.GetCost()));
                    else
                        btn_label.text = CTools.GetTextByStrID(90098567, mDrawInfo.RefreshCost);
                }

                // Item ids are looked up in ItemBaseData.Dict; if an id is missing, the icon keeps
                // whatever sprite it had.
                int icon = bIn ? 50000002 : 50000003;
                ItemBaseData BaseData;
                if (btn_icon != null && ItemBaseData.Dict.TryGetValue(icon, out BaseData))
                {
                    SetIcon(btn_icon, BaseData.icon);
                }

                CTools.SetActive(CDLabelRoot, bIn);

                if (ActivityEndRoot != null)
                {
                    CTools.SetActive(ActivityEndRoot.gameObject, !bIn);
                }

                if (bIn)
                {
                    if (CDLabel != null)
                        CDLabel.text = GetTimeFormatDHM(LeftTime);
                    if (LeftTimeLabel != null)
                        LeftTimeLabel.text = CTools.GetTextByStrID(90098571, mDrawInfo.nCurLeftDrawTime);
                }
                else
                {

                    if (ActivityEndRoot != null)
                        ActivityEndRoot.text = CTools.GetTextByStrID(90098564);

                    if (nextcost_label != null)
                        nextcost_label.text = CTools.GetTextByStrID(90098566, ToolsForUI.GetOverCount(mDrawInfo.GetCost()));
                }
            }
            else
            {
                // With no draws left the next-cost line is hidden, even though obj_next may still
                // be shown below when time is up.
                if (nextcost_label != null)
                    CTools.SetActive(nextcost_label.gameObject, false);

                if (LeftTimeLabel != null)
                {
                    CTools.SetActive(LeftTimeLabel.gameObject, true);
                    LeftTimeLabel.text = CTools.GetTextByStrID(90098571, mDrawInfo.nCurLeftDrawTime);
                }

                bool bIn = LeftTime > 0;

                if (obj_next != null)
                    CTools.SetActive(obj_next, !bIn);

                CTools.SetActive(CDLabelRoot, bIn);
                if (ActivityEndRoot != null)
                {
                    CTools.SetActive(ActivityEndRoot.gameObject, !bIn);
                }

                if (bIn)
                {
                    if (CDLabel != null)
                        CDLabel.text = GetTimeFormatDHM(LeftTime);
                }
                else if (ActivityEndRoot != null)
                    ActivityEndRoot.text = CTools.GetTextByStrID(90098564);
            }
        }
        /// <summary>
        /// Fills the three reward counters from GetCurDrawAward's ref outputs, which all start at
        /// 0, plus both gold balances; GetCurrencyNum(Gold, true) is the balance ClickBtn tests
        /// against the draw cost.
        /// </summary>
        void SetDrawAwardUI()
        {
            int _bad = 0;
            int _normal = 0;
            int _good = 0;
            mDrawInfo.GetCurDrawAward(ref _bad, ref _normal, ref _good);
            if (BadNumLabel != null)
                BadNumLabel.text = ToolsForUI.GetOverCount(_bad);
            if (NomallNumLabel != null)
                NomallNumLabel.text = ToolsForUI.GetOverCount(_normal);
            if (GoodNumLabel != null)
                GoodNumLabel.text = ToolsForUI.GetOverCount(_good);
            if (GoldLabel != null)
                GoldLabel.text = ToolsForUI.GetOverCount(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true));
            if (BindGoldLabel != null)
                BindGoldLabel.text = ToolsForUI.GetOverCount(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, false));
        }
        void ClickGetDayAwardBtn(GameObject go)
        {
            // Sends the claim request only; the button state changes when the server raises
            // RefreshDrawNoity with type 0.
            CReceiveDrawDailyReward1274 packageSend = new CReceiveDrawDailyReward1274();
            ATPackage.Instance.SendToServer(packageSend, RENLABEX.Game.CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// While time remains, a click is a draw paid against GetCost in gold; otherwise it buys
        /// more draws for RefreshCost crown coins. Either way, a shortfall shows a notice and opens
        /// the exchange or recharge window for the needed amount instead of sending. For example, a
        /// cost of 100 with 80 held stops at the notice. Only the draw path sets bInDrawEffect.
        /// </summary>
        void ClickBtn(GameObject go)
        {
            if (bInDrawEffect == true)
                return;

            if (LeftTime > 0)
            {
                int nHaveGold = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold,true);
                if (nHaveGold < mDrawInfo.GetCost())
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90090214,0);
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, mDrawInfo.GetCost(), false);
                    return;
                }

                bInDrawEffect = true;
                CDoDraw1272 packageSend = new CDoDraw1272();
                ATPackage.Instance.SendToServer(packageSend, RENLABEX.Game.CGameMaster.Instance.NetGame);

                // Turned off here so the sound stays off until PlayAnimation enables it for this
                // draw.
                if (PlayVoiceObj != null)
                    PlayVoiceObj.enabled = false;
            }
            else
            {
                int nHaveCrown = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.CrownCoin,true);
                if (nHaveCrown < mDrawInfo.RefreshCost)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90090252,0);
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.CrownCoin, mDrawInfo.RefreshCost, false);
                    return;
                }

                CBuyDraw1270 packageSend = new CBuyDraw1270();
                ATPackage.Instance.SendToServer(packageSend, RENLABEX.Game.CGameMaster.Instance.NetGame);
            }
        }
        /// <summary>
        /// Runs on the server's type 1 refresh: it restarts the tween from the beginning and
        /// schedules PlayEffect 0.6 s later; without drawTweener, no effect or result window
        /// follows.
        /// </summary>
        void PlayAnimation()
        {
            if (PlayVoiceObj != null)
                PlayVoiceObj.enabled = true;

            if (drawTweener != null)
            {
                if (drawTweener.enabled == false)
                    drawTweener.enabled = true;
                if (m_aEventDel != null)
                {
                    m_aEventDel.Clear();
                    m_aEventDel = null;
                }
                drawTweener.ResetToBeginning();
                drawTweener.PlayForward();
                Invoke("PlayEffect", 0.6f);
            }
        }

        /// <summary>
        /// Shows the effect and schedules OpenResultWindow 1.6 s on, which is 2.2 s after the tween
        /// began.
        /// </summary>
        void PlayEffect()
        {
            if (drawTweener != null)
            {
                drawTweener.RemoveOnFinished(m_aEventDel);
                m_aEventDel = null;
            }

            if (mEffectPanel != null)
            {
                // An effect panel with no child objects is released and given the UI logic again
                // before being shown.
                if (mEffectPanel.transform.childCount == 0)
                {
                    mEffectPanel.Release();
                    mEffectPanel.UiLogic = UiLogic;
                }
                mEffectPanel.SetActive(true);
            }

            Invoke("OpenResultWindow", 1.6f);
        }
        /// <summary>
        /// Ends the draw chain: it opens the result window through the activity logic, refreshes
        /// the counters only while draws remain, recomputes the buttons, re-enables clicks and
        /// hides the effect.
        /// </summary>
        void OpenResultWindow()
        {
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.OpenDrawResultWindow();
            if (mDrawInfo.nCurLeftDrawTime > 0)
            {
                SetDrawAwardUI();
            }
            SetActivityState();
            bInDrawEffect = false;

            if (mEffectPanel != null)
            {
                mEffectPanel.SetActive(false);
            }
        }
        /// <summary>
        /// Server-driven refresh: 0 updates the daily reward, 1 plays a finished draw, and 2
        /// recomputes the activity state and restarts the minute countdown; other values are
        /// ignored.
        /// </summary>
        void OnRefreshUIInfo(int _type)
        {
            if (_type == 0)
            {
                SetDayAwardState();
            }
            else if (_type == 1)
            {
                PlayAnimation();
            }
            else if (_type == 2)
            {
                InvokeRepeating("CDUpdateSeconds", 60f, 60f);
                SetActivityState();
            }
        }
        /// <summary>
        /// Every 60 s this updates the countdown text; once time or draws run out it recomputes the
        /// layout and stops itself, and only a type 2 refresh or a new Init starts it again.
        /// </summary>
        void CDUpdateSeconds()
        {
            if (mDrawInfo.nCurLeftDrawTime > 0)
            {
                if (LeftTime > 0)
                {
                    if (CDLabel != null)
                        CDLabel.text = GetTimeFormatDHM(LeftTime);
                }
                else
                {
                    SetActivityState();
                    CancelInvoke("CDUpdateSeconds");
                }
            }
            else
            {
                CancelInvoke("CDUpdateSeconds");
            }
        }
        void OnCDEnd()
        {

            SetActivityState();
        }
        /// <summary>
        /// Splits a millisecond count into days, hours and minutes, using integer division by 1000
        /// and dropping the seconds. Example: 90061000 gives 90061 s, which is 1 day with 3661 left
        /// over, then 1 hour with 61 left, then 1 minute. Each part uses its TxtData template and
        /// gets a leading 0 when under 10; a missing template skips that part.
        /// </summary>
        public string GetTimeFormatDHM(long nMicroSceonds)
        {
            float m_time = Mathf.Ceil(nMicroSceonds / 1000);

            int day = Mathf.FloorToInt(m_time / (60f * 60 * 24));
            int hour = Mathf.FloorToInt((m_time % (60f * 60 * 24)) / (60f * 60));
            int minute = Mathf.FloorToInt((m_time % (60f * 60 * 24)) % (60f * 60) / 60f);
            StringBuilder str = new StringBuilder();
            TxtData txtData = null;
            if (TxtData.Dict.TryGetValue(90091360, out txtData))
            {
                if (day < 10)
                    str.Append("0");
                str.Append(string.Format(txtData.Txt, day));
            }
            if (TxtData.Dict.TryGetValue(90091361, out txtData))
            {
                if (hour < 10)
                    str.Append("0");
                str.Append(string.Format(txtData.Txt, hour));
            }
            if (TxtData.Dict.TryGetValue(90091362, out txtData))
            {
                if (minute < 10)
                    str.Append("0");
                str.Append(string.Format(txtData.Txt, minute));
            }
            return str.ToString();
        }

        /// <summary>
        /// Returns the panel to idle: it detaches the tween callback, clears the effect, unhooks
        /// all three event handlers and cancels all three pending invokes, so no delayed step fires
        /// on a closed panel.
        /// </summary>
        public override void RestThePanel()
        {
            if (drawTweener != null)
            {
                drawTweener.RemoveOnFinished(m_aEventDel);
                drawTweener.ResetToBeginning();
            }

            if (m_aEventDel != null)
            {
                m_aEventDel.Clear();
                m_aEventDel = null;
            }

            if (mEffectPanel != null)
            {
                mEffectPanel.RemoveUiEffect();
                mEffectPanel.Release();
            }

            bInDrawEffect = false;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.RefreshDrawNoity -= OnRefreshUIInfo;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicOperateActivity.OnDrawCDEndNofity -= OnCDEnd;

            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= RefreshCoin;

            CancelInvoke("CDUpdateSeconds");
            CancelInvoke("OpenResultWindow");
            CancelInvoke("PlayEffect");


            if (PlayVoiceObj != null)
                PlayVoiceObj.enabled = false;
        }

        /// <summary>
        /// Ignores the event arguments and rereads both gold balances, so any coin change refreshes
        /// the labels.
        /// </summary>
        void RefreshCoin(E_CoinType coinType, int lastValue,int newValue)
        {
            if (GoldLabel != null)
                GoldLabel.text = ToolsForUI.GetOverCount(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true));
            if (BindGoldLabel != null)
                BindGoldLabel.text = ToolsForUI.GetOverCount(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold,false));
        }
    }

    //根据传过来的抽签结果信息，显示结果：上签or中签orＸ签，奖励信息
    public class UiDrawResultTipDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Each sprite stands for one outcome, and ShowResult shows at most one of them.
        /// </summary>
        [SerializeField, Header("下签")]
        GameObject spr_bad;
        [SerializeField, Header("中签")]
        GameObject spr_normal;
        [SerializeField, Header("上签")]
        GameObject spr_good;
        [SerializeField, Header("奖励数目")]
        UILabel award_label;
        [SerializeField, Header("确定按钮")]
        GameObject btn_ok;
        [SerializeField, Header("抽签结果特效")]
        UiEffectLoadPanel mResultEffectPanel;


        /// <summary>
        /// Cast from UiLogic in ShowFinished; ShowResult, ClickOK and Update all use it, so they
        /// depend on ShowFinished having run first.
        /// </summary>
        UiDrawResultLogic mlogic;
        EventDelegate m_aEventDel;

        /// <summary>
        /// Count-up state: Update advances fLerpTime while bShowLerp is set and writes nNum to the
        /// award label.
        /// </summary>
        bool bShowLerp = false;
        float fLerpTime = 0;
        float nNum = 1;
        /// <summary>
        /// Stops the count-up, resets the effect and detaches ShowResult from the first tweener, so
        /// a reused tip does not fire an old callback.
        /// </summary>
        public override void Release()
        {
            bShowLerp = false;
            fLerpTime = 0;
            nNum = 1;
            if (mResultEffectPanel != null)
            {
                mResultEffectPanel.SetActive(false);
                mResultEffectPanel.Release();
            }

            if (ArrTweener.Count > 0 && ArrTweener[0] != null)
            {
                ArrTweener[0].RemoveOnFinished(m_aEventDel);
                m_aEventDel = null;
            }

            base.Release();
        }
        /// <summary>
        /// Hides all result sprites so nothing shows before the first tweener finishes; ShowResult
        /// is attached only when ArrTweener has a first entry, and otherwise the result never
        /// appears.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            mlogic = (UiDrawResultLogic)UiLogic;
            UIEventListener.Get(btn_ok).onClick = ClickOK;

            if (mResultEffectPanel != null)
            {
                mResultEffectPanel.SetActive(true);
            }

            ToolsForUI.FastSetActive(spr_bad, false);
            ToolsForUI.FastSetActive(spr_normal, false);
            ToolsForUI.FastSetActive(spr_good,false);

            if (ArrTweener.Count > 0 && ArrTweener[0] != null)
            {
                m_aEventDel = new EventDelegate(ShowResult);
                ArrTweener[0].AddOnFinished(m_aEventDel);
            }
        }
        /// <summary>
        /// nResult 0 shows spr_good, 1 shows spr_normal and 2 shows spr_bad; any other value leaves
        /// all three hidden. It then starts the count-up from 1.
        /// </summary>
        void ShowResult()
        {
            if (spr_bad != null)
                spr_bad.SetActive(mlogic.nResult == 2);
            if (spr_normal != null)
                spr_normal.SetActive(mlogic.nResult == 1);
            if (spr_good != null)
                spr_good.SetActive(mlogic.nResult == 0);

            bShowLerp = true;
            nNum = 1;
            fLerpTime = 0;
        }
        void ClickOK(GameObject go)
        {
            mlogic.Close();
        }
        /// <summary>
        /// Mathf.Lerp clamps its factor to 1, so the last frame shows exactly mlogic.nNum. Example:
        /// with nNum 50, at 0.5 s the value is 25.5, shown as 25 after the int cast.
        /// </summary>
        void Update()
        {
            if (bShowLerp)
            {
                fLerpTime += Time.deltaTime;
                nNum = Mathf.Lerp(1, mlogic.nNum, fLerpTime);
                if (award_label != null)
                    award_label.text = ToolsForUI.GetOverCount((int)nNum);
                if (fLerpTime >= 1)
                    bShowLerp = false;
            }
        }
    }
}
