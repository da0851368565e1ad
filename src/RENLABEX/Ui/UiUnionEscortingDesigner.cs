/*
 * Drives the escort status display for the player's own dart car. Init subscribes RefreshPage to
 * the logic's refresh event and the follow-effect handler to the escort's far-away tip event, then
 * hooks three buttons to logic calls. RefreshPage picks one action button from the player's escort
 * state and hides the health bar when the car is dead or delivered. It also sets the status text
 * and health fraction and restarts a repeating timer for the remaining time. Release unsubscribes
 * both handlers, removes the effect and stops the timer.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.DataTemplate;

namespace RENLABEX.Ui
{
    public class UiUnionEscortingDesigner : NGUIDesignerBase
    {
        [Tooltip("镖车状态Label")]
        public UILabel m_uiStateLabel;

        [Tooltip("血条Root点")]
        public GameObject m_uiDartCarHpRoot;

        [Tooltip("血条")]
        public UISlider m_uiDartCarHp;

        [Tooltip("剩余时间")]
        public UILabel m_uiRemainingTime;

        [Tooltip("跟随按钮")]
        public GameObject m_uiFollowCar;

        [Tooltip("跟随按钮特效")]
        public GameObject m_uiFollowCarEffect;

        [Tooltip("取消")]
        public GameObject m_uiCancel;

        [Tooltip("交付")]
        public GameObject m_uiPayment;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect for the follow effect, so the two
        /// calls share this one flag.
        /// </summary>
        private bool FollowCarEffectKey = false;

        private UiUnionEscortingLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = this.UiLogic as UiUnionEscortingLogic;
            if(m_iUiLogic != null)
            {
                m_iUiLogic.RefreshDartCarStateInfo += RefreshPage;
                m_iUiLogic.UnionEscort.EventDartCarFarAwaryTips += FollowEffectStateChange;
            }
            ToolsForUI.AddClickEvent(m_uiFollowCar, OnClickFollowCar);
            ToolsForUI.AddClickEvent(m_uiCancel, OnClickCancelFollowCar);
            ToolsForUI.AddClickEvent(m_uiPayment, OnClickPayment);
            base.Init();
        }

        private void FollowEffectStateChange(bool state)
        {
            LiteCommon.BLog.EI("跟随按钮状态  :   " + state);
            // The effect is loaded only when the tip turns on; when it turns off, the object is
            // just hidden.
            if (state)
            {
                if (m_uiFollowCarEffect != null)
                {
                    LoadUiEffect(91101125, m_uiFollowCarEffect.transform, ref FollowCarEffectKey);
                }
            }
            CommonDesigner.SetObjectVisable(m_uiFollowCarEffect, state);
        }

        public override void ShowFinished()
        {
            // Fills the page once when showing finishes, rather than waiting for the next
            // RefreshDartCarStateInfo event.
            if(null != m_iUiLogic.UnionEscort)
            {
                RefreshPage(m_iUiLogic.UnionEscort.SelfDartCarInfo);
            }
            base.ShowFinished();
        }

        public void RefreshPage(DartCar dartCar)
        {
            if (null == dartCar)
            {
                return;
            }
            // All three buttons are hidden first so the switch shows at most one, and states not
            // listed leave all of them hidden. The health bar is shown again before the
            // dead-or-delivered check below may hide it.
            CommonDesigner.SetObjectVisable(this.m_uiPayment, false);
            CommonDesigner.SetObjectVisable(this.m_uiCancel, false);
            CommonDesigner.SetObjectVisable(this.m_uiFollowCar, false);

            CommonDesigner.SetObjectVisable(this.m_uiDartCarHpRoot, true);

            switch (m_iUiLogic.GetSelfPlayerState())
            {
                case EscortPlayerState.AccompanyPlayer:
                    CommonDesigner.SetObjectVisable(this.m_uiFollowCar, true);
                    break;
                case EscortPlayerState.EscortPlayer:
                    CommonDesigner.SetObjectVisable(this.m_uiCancel, true);
                    break;
                case EscortPlayerState.EscortWhoEscortSuccessful:
                    CommonDesigner.SetObjectVisable(this.m_uiPayment, true);
                    break;
                default:
                    break;
            }

            if(dartCar.State == DartCarState.Dead
                || m_iUiLogic.GetSelfPlayerState() == EscortPlayerState.EscortWhoEscortSuccessful)
            {
                CommonDesigner.SetObjectVisable(this.m_uiDartCarHpRoot, false);
            }

            if (null != m_uiStateLabel)
            {
                // The text is cleared first so a state with no message shows nothing. If the car
                // is dead and also being attacked, the attacked text is written last and wins.
                m_uiStateLabel.text = string.Empty;
                if(m_iUiLogic.GetSelfPlayerState() == EscortPlayerState.EscortWhoEscortSuccessful)
                {
                    m_uiStateLabel.text = CTools.GetTextByStrID(90097393);
                }
                else
                {

                    if (dartCar.State == DartCarState.Dead)
                    {
                        m_uiStateLabel.text = CTools.GetTextByStrID(90097221);
                    }
                    if (m_iUiLogic.GetDartCarBeAttackedState() == DartCarBeAttackedState.BeAttacked)
                    {
                        m_uiStateLabel.text = CTools.GetTextByStrID(90097220);
                    }
                }
            }

            if (null != m_uiDartCarHp)
            {
                // Float division gives the slider fraction; for example, 300 of 1200 health gives
                // 0.25.
                m_uiDartCarHp.value = (float)dartCar.CurrentHealth / dartCar.MaxHealth;
            }


            // Stopping this object's timers first keeps repeated refreshes from stacking repeating
            // callbacks. The direct call fills the label at once instead of waiting for the first
            // tick.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 1, UpdateRemainingTime, TimeCallBack.E_Style.E_Style_Repeat);
            UpdateRemainingTime(null);
        }


        public void UpdateRemainingTime(object iTarget)
        {
            if (null != m_uiRemainingTime)
            {
                m_uiRemainingTime.text = m_iUiLogic.GetEscortRemainingTime();
            }
        }

        private void OnClickPayment(GameObject go)
        {
            m_iUiLogic.PaymentDartCar();
        }

        private void OnClickCancelFollowCar(GameObject go)
        {
            m_iUiLogic.CancelFollow();
        }

        private void OnClickFollowCar(GameObject go)
        {
            m_iUiLogic.FollowCar();
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.RefreshDartCarStateInfo -= RefreshPage;
                // Removes the same two handlers Init added, so the logic no longer calls into this
                // released designer.
                m_iUiLogic.UnionEscort.EventDartCarFarAwaryTips -= FollowEffectStateChange;
            }

            if (m_uiFollowCarEffect != null)
            {
                RemoveUiEffect(91101125, m_uiFollowCarEffect.transform, ref FollowCarEffectKey);
            }

            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
    }
}
