/*
 * Drives the union party main window's countdown display. Init subscribes to two update events on
 * the window's logic object and to message 207, then lays out the question and bonfire timers;
 * Release undoes those subscriptions and resets the cached state. Each frame, Update recomputes
 * the seconds left from the server clock and rewrites a label only when the whole-second value
 * changes. A question result shows a victory or fail effect, and a one-shot timer keyed on a
 * shared token object closes it after a configured delay.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using System;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiUnionPartyMainWndDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("答题倒计时根节点")]
        private GameObject m_objQuesetionTime;
        [Header("答题倒计时类型标题"), SerializeField]
        private UILabel m_uiLabelQuesetionTimeType;
        [SerializeField, Header("答题倒计时")]
        private UILabel m_uiLabelQuesetionTime;
        [SerializeField, Header("聚会倒计时")]
        private UILabel m_uiLabelPartyTime;
        [SerializeField, Header("聚会倒计时进度条")]
        private UIProgressBar m_uiProgressPartyTime;
        [SerializeField, Header("添火倒计时组")]
        private UiUnionPartyBonfirePanel[] m_arrBonfiresTimePanels;
        [SerializeField, Header("两个倒计时的Table用于刷新两个倒计时位置")]
        private UITable m_uiTableContent;
        [Header("答题错误特效存留时间"), SerializeField]
        private float m_fQuestionFailFxTime;
        [Header("答题正确特效存留时间"), SerializeField]
        private float m_fQuestionSuccessFxTime;
        /// <summary>
        /// Token that groups this window's effect timers, so StopAllSelf can cancel any pending
        /// close at once.
        /// </summary>
        private object m_objQuesetionFxTimeCallback = new object();
        private UiUnionPartyMainWndLogic m_aLogic;
        private bool m_bPartyTime;
        /// <summary>
        /// Last seconds values written to the labels; Update skips the text rewrite while they stay
        /// equal, and Release zeroes them.
        /// </summary>
        private int m_nLastTimeQuesetion;
        private int m_nLastParty;
        /// <summary>
        /// Which phase the question countdown shows; None stops Update from touching the question
        /// label.
        /// </summary>
        private E_QuesetionHintType e_QuestionHintType;
        /// <summary>
        /// Absolute server time the question countdown runs toward, set by SetupQuesetionTime.
        /// </summary>
        private int m_nTime;

        public override void Init()
        {
            base.Init();
            this.m_aLogic = base.UiLogic as UiUnionPartyMainWndLogic;
            // Without the expected logic type nothing is subscribed or laid out, and Release then
            // skips the event removal.
            if (this.m_aLogic == null)
            {
                return;
            }
            m_aLogic.EventBonfireCDUpdate = (UiUnionPartyMainWndLogic.DelegateBonfireCDUpdate) System.Delegate.Combine(m_aLogic.EventBonfireCDUpdate, new UiUnionPartyMainWndLogic.DelegateBonfireCDUpdate(this.OnBonfireCDUpdate));
            m_aLogic.EventQuesetionTimeUpdate = (UiUnionPartyMainWndLogic.DelegateQuesetionTimeUpdate) System.Delegate.Combine(m_aLogic.EventQuesetionTimeUpdate, new UiUnionPartyMainWndLogic.DelegateQuesetionTimeUpdate(this.OnQuesetionUpdate));
            this.SetupQuesetionTime();
            // The party countdown runs in Update only when its label exists, so Update can write
            // to it without a null check.
            if (this.m_uiLabelPartyTime != null)
            {
                this.m_bPartyTime = true;
            }
            MessageDispatcher.Instance.RegisterMsgCallback(207, new MessageDispatcher.DelegateRecevieMsg(this.OnQuesetionResult), 0);
            this.SetupBonfireTime();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(m_objQuesetionFxTimeCallback);
            this.m_nLastParty = 0;
            this.m_nLastTimeQuesetion = 0;
            this.m_bPartyTime = false;
            this.e_QuestionHintType = E_QuesetionHintType.None;
            // A newly built delegate still removes the one added in Init, because delegate
            // equality compares target and method.
            MessageDispatcher.Instance.UnRegisterMsgCallback(207, new MessageDispatcher.DelegateRecevieMsg(this.OnQuesetionResult), 0);
            if (this.m_aLogic != null)
            {
                m_aLogic.EventBonfireCDUpdate = (UiUnionPartyMainWndLogic.DelegateBonfireCDUpdate) System.Delegate.Remove(m_aLogic.EventBonfireCDUpdate, new UiUnionPartyMainWndLogic.DelegateBonfireCDUpdate(this.OnBonfireCDUpdate));
                m_aLogic.EventQuesetionTimeUpdate = (UiUnionPartyMainWndLogic.DelegateQuesetionTimeUpdate) System.Delegate.Remove(m_aLogic.EventQuesetionTimeUpdate, new UiUnionPartyMainWndLogic.DelegateQuesetionTimeUpdate(this.OnQuesetionUpdate));
                this.m_aLogic = null;
            }
            base.Release();
        }

        private void HideSuccessFx()
        {
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.Close();
        }

        private void HideFailFx()
        {
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.Close();
        }

        private void ShowTheSuccessFX()
        {
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.ShowResultEffect(E_Result.Victory);
        }

        private void ShowTheFailFX()
        {
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.ShowResultEffect(E_Result.Fail);
        }

        private void OnQuesetionResult(Delegram delegram)
        {
            // Cancel any earlier close timer first, so a quick second result is not closed early
            // by the previous result's timer.
            TimeCallBack.StopAllSelf(m_objQuesetionFxTimeCallback);
            // The message payload is read as a bool: true shows the victory effect, false the fail
            // effect, and each is closed after its own configured delay.
            if ((bool) delegram.ValuePara)
            {
                this.ShowTheSuccessFX();
                TimeCallBack.BeginForNormalCallBack(m_objQuesetionFxTimeCallback, m_fQuestionSuccessFxTime, (target) =>
                {
                    this.HideSuccessFx();
                }, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                this.ShowTheFailFX();
                TimeCallBack.BeginForNormalCallBack(m_objQuesetionFxTimeCallback, m_fQuestionFailFxTime, (target) =>
                {
                    this.HideFailFx();
                }, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        private void OnQuesetionUpdate(int nEndTime)
        {
            this.SetupQuesetionTime();
        }

        [BomberUiMethodEditor]
        public void OpenBonfire()
        {
            if (this.m_aLogic != null)
            {
                this.m_aLogic.OpenBonfire();
            }
        }

        private void SetupBonfireTime()
        {
            // Panels pair with bonfires by index, so the refresh is skipped unless both arrays
            // exist and have the same length; a null panel slot is passed over.
            if (this.m_aLogic.Bonfires == null || this.m_arrBonfiresTimePanels == null || this.m_aLogic.Bonfires.Length != this.m_arrBonfiresTimePanels.Length)
            {
                return;
            }
            for (int i = 0; i < this.m_arrBonfiresTimePanels.Length; i++)
            {
                if (this.m_arrBonfiresTimePanels[i] == null)
                {
                    continue;
                }
                this.m_arrBonfiresTimePanels[i].Setup(this.m_aLogic.Bonfires[i].CDEndTime);
            }
        }

        private void OnBonfireCDUpdate(CUnionPartyBuildInfo.CBonfire aBonfire)
        {
            this.SetupBonfireTime();
        }

        private void SetupQuesetionTime()
        {
            // Without both widgets the hint stays None, which keeps Update from writing to a
            // missing label.
            if (this.m_objQuesetionTime == null || this.m_uiLabelQuesetionTime == null)
            {
                this.e_QuestionHintType = E_QuesetionHintType.None;
                return;
            }
            // The answering window takes precedence over the wait for the next question. For
            // example, with server time 100, end time 130 and next time 200, the label counts down
            // to 130 as Questing, and after 130 it counts down to 200 as WaitNext.
            if (CGameMaster.Instance.CurServerTime < this.m_aLogic.PartyQuesetionEndTime)
            {
                this.m_objQuesetionTime.SetActive(true);
                this.e_QuestionHintType = E_QuesetionHintType.Questing;
                if (this.m_uiLabelQuesetionTimeType != null)
                {
                    this.m_uiLabelQuesetionTimeType.text = CTools.GetTextByStrID(0x55ec052);
                }
                this.m_nTime = this.m_aLogic.PartyQuesetionEndTime;
            }
            else if (CGameMaster.Instance.CurServerTime < this.m_aLogic.PartyNextQuestionTime)
            {
                this.m_objQuesetionTime.SetActive(true);
                this.e_QuestionHintType = E_QuesetionHintType.WaitNext;
                if (this.m_uiLabelQuesetionTimeType != null)
                {
                    this.m_uiLabelQuesetionTimeType.text = CTools.GetTextByStrID(0x55ec053);
                }
                this.m_nTime = this.m_aLogic.PartyNextQuestionTime;
            }
            else
            {
                this.m_objQuesetionTime.SetActive(false);
                this.e_QuestionHintType = E_QuesetionHintType.None;
            }
            // Showing or hiding the question block changes the table's content, so the table is
            // repositioned to place the two countdowns again.
            if (this.m_uiTableContent != null)
            {
                this.m_uiTableContent.Reposition();
            }
        }

        private void Update()
        {
            if (this.e_QuestionHintType != E_QuesetionHintType.None)
            {
                // Whole seconds left; the server time is truncated to int before the subtraction.
                int time = this.m_nTime - ((int) CGameMaster.Instance.CurServerTime);
                if (time != this.m_nLastTimeQuesetion)
                {
                    this.m_nLastTimeQuesetion = time;
                    this.m_uiLabelQuesetionTime.text = CTools.Get00_00TimeFormatBySeconds(time);
                }
                // At zero the phase is re-evaluated, which moves to WaitNext, starts a new
                // question countdown, or hides the block.
                if (time <= 0)
                {
                    this.SetupQuesetionTime();
                }
            }
            if (this.m_bPartyTime)
            {
                int partyLeft = this.m_aLogic.PartyEndTime - ((int) CGameMaster.Instance.CurServerTime);
                if (partyLeft != this.m_nLastParty)
                {
                    this.m_nLastParty = partyLeft;
                    this.m_uiLabelPartyTime.text = CTools.Get00_00TimeFormatBySeconds(partyLeft);
                    if (this.m_uiProgressPartyTime != null)
                    {
                        // The fill is seconds left divided by the configured party_time over 1000;
                        // with party_time 600000 and 300 seconds left, the value is 300 / 600 =
                        // 0.5.
                        this.m_uiProgressPartyTime.value = ((float) partyLeft) / (((float) UnionConfigData.GetData().party_time) / 1000f);
                    }
                }
                // Once the party ends the countdown stops, leaving the label on its last value.
                if (partyLeft <= 0)
                {
                    this.m_bPartyTime = false;
                }
            }
        }

        /// <summary>
        /// Phases of the question countdown, chosen in SetupQuesetionTime.
        /// </summary>
        private enum E_QuesetionHintType
        {
            None,
            Questing,
            WaitNext
        }
    }
}
