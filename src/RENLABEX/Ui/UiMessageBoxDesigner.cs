/*
 * Binds a message box's title, message and two buttons to its UiMessageBoxLogic, and can run a
 * countdown that presses a button by itself when time runs out. Init copies the texts and the
 * single-button flag from the logic. When nRemainingTime is positive, Init moves the countdown
 * anchor onto the right or left button according to bRemainingPosByRight, sets a deadline in
 * milliseconds and starts a repeating one-second callback to UpdateTime. When the deadline passes,
 * UpdateTime presses the button the countdown sits on. With effects enabled, a left click shows
 * the button effect and runs the logic's left action 0.3 seconds later through a second timer
 * owner; Release stops both owners.
 */
using System;
using RENLABEX;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiMessageBoxDesigner : NGUIDesignerBase
    {
        //--------------------- Editor Start ---------------------------------
        public UILabel m_UILabelTitle;
        public UILabel m_UILabelMsgContent;
        public UILabel m_UILabelLeftBtnText;
        public UILabel m_UILabelRightBtnText;
        public GameObject m_objLeftBtn;
        public GameObject m_objRightBtn;
        public UITable m_aBtnTable;

        //倒计时文本
        [SerializeField]
        [Header("取消的剩余时间")]
        public UILabel m_uiCancelTimeText;

        //倒计时挂点
        [SerializeField]
        [Header("剩余时间的挂点")]
        public Transform m_traCancelTimePar;

        [SerializeField]
        [Tooltip("战场特效挂点(框)")]
        private UiEffectLoadPanel m_uiFrameBattleEffect;

        [SerializeField]
        [Tooltip("战场特效挂点（按键）")]
        private UiEffectLoadPanel m_uiButtonBattleEffect;
        //--------------------- Editor End ---------------------------------

        private UiMessageBoxLogic m_iUiMessageBoxLogic;
        /// <summary>
        /// Deadline as a CTools.TickCount value in milliseconds; it is set in Init only when a
        /// countdown is requested.
        /// </summary>
        private int nTime;
        /// <summary>
        /// Separate timer owner for the delayed left click, so stopping the delay does not cancel
        /// the countdown registered on this object, and the reverse.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

        public UiMessageBoxDesigner()
        {
            strTypeName = GetType().ToString();
        }

        public override void Init()
        {
            base.Init();

            // A direct cast, so a logic of any other type throws here instead of leaving the field
            // null.
            m_iUiMessageBoxLogic = (UiMessageBoxLogic)UiLogic;

            if (m_UILabelTitle != null)
            {
                m_UILabelTitle.text = m_iUiMessageBoxLogic.Title;
            }

            if (m_UILabelMsgContent != null)
            {
                m_UILabelMsgContent.text = m_iUiMessageBoxLogic.Msg;
            }

            if (m_uiCancelTimeText != null)
            {
                // The countdown text shows only for a positive nRemainingTime; zero or negative
                // hides it.
                CommonDesigner.SetObjectVisable(m_uiCancelTimeText.gameObject, m_iUiMessageBoxLogic.nRemainingTime > 0);
            }

            if (m_traCancelTimePar != null)
            {
                CommonDesigner.SetObjectVisable(m_traCancelTimePar.gameObject, true);
            }

            if (m_iUiMessageBoxLogic.nRemainingTime > 0)
            {
                //初始化倒计时挂点的位置
                if (m_traCancelTimePar != null)
                {
                    GameObject aBtnGo = m_iUiMessageBoxLogic.bRemainingPosByRight ? m_objRightBtn : m_objLeftBtn;
                    if (aBtnGo != null)
                    {
                        // The anchor moves under the chosen button, and the zeroed local position
                        // below puts it at that button's origin; if the button is missing it stays
                        // under its current parent.
                        m_traCancelTimePar.parent = aBtnGo.transform;
                    }

                    m_traCancelTimePar.localPosition = Vector3.zero;
                }

                // Example: nRemainingTime 5 at tick 10000 gives a deadline of 15000.
                nTime = CTools.TickCount() + m_iUiMessageBoxLogic.nRemainingTime * 1000;
                // Called once at once so the text is filled before the first one-second tick.
                UpdateTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 1, new TimeCallBack.DelegateNormalCallBack(UpdateTime), TimeCallBack.E_Style.E_Style_Repeat);
            }

            if (m_objLeftBtn != null)
            {
                UIEventListener.Get(m_objLeftBtn).onClick = LeftBtnClick;
            }

            if (m_objRightBtn != null)
            {
                UIEventListener.Get(m_objRightBtn).onClick = RightBtnClick;
            }

            if (m_UILabelLeftBtnText != null)
            {
                m_UILabelLeftBtnText.text = m_iUiMessageBoxLogic.LeftBtnText;
            }

            if (m_UILabelRightBtnText != null)
            {
                m_UILabelRightBtnText.text = m_iUiMessageBoxLogic.RightBtnText;
            }
            if (m_objRightBtn)
                m_objRightBtn.SetActive(!m_iUiMessageBoxLogic.SingleBtn);
            // Hiding the right button changes the row, so the table is told to lay out again.
            if (m_aBtnTable)
                m_aBtnTable.repositionNow = true;
        }

        public override void ShowFinished()
        {
            if (m_uiFrameBattleEffect != null)
            {
                // The frame effect follows IsShowEffect, while the button effect stays off until a
                // left click turns it on.
                m_uiFrameBattleEffect.SetActive(m_iUiMessageBoxLogic.IsShowEffect);
            }

            if (m_uiButtonBattleEffect != null)
            {
                m_uiButtonBattleEffect.SetActive(false);
            }

            base.ShowFinished();

        }
        private void UpdateTime(System.Object obj)
        {
            if (m_iUiMessageBoxLogic != null && m_uiCancelTimeText != null)
            {
                // Integer division rounds the remaining milliseconds down, so 2999 ms shows 2
                // seconds; Max keeps the value at 0 once the deadline has passed.
                m_uiCancelTimeText.text = CTools.Get00_00TimeFormatBySeconds(System.Math.Max((nTime - CTools.TickCount()) / 1000, 0));
            }

            if ((m_iUiMessageBoxLogic == null) || (nTime <= CTools.TickCount()))
            {
                // The repeat is stopped before the button is pressed so the auto-press cannot fire
                // on a later tick.
                TimeCallBack.StopAllSelf(this);

                // The button pressed by itself is the same one the countdown anchor was placed on
                // in Init.
                if (m_iUiMessageBoxLogic.bRemainingPosByRight)
                {
                    RightBtnClick(null);
                }
                else
                {
                    LeftBtnClick(null);
                }
            }
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            // The delayed-click owner is stopped as well, so a pending left action cannot run
            // after release.
            TimeCallBack.StopAllSelf(m_timer);
            m_iUiMessageBoxLogic = null;
            if (m_uiFrameBattleEffect != null)
            {
                m_uiFrameBattleEffect.Release();
            }

            if (m_uiButtonBattleEffect != null)
            {
                m_uiButtonBattleEffect.Release();
            }
            base.Release();
        }

        protected override void ClickMyBack(GameObject go)
        {
            // Back only closes the box when the logic allows it; otherwise the press is ignored.
            if (m_iUiMessageBoxLogic != null && m_iUiMessageBoxLogic.CanClickBackClose)
            {
                base.ClickMyBack(go);
            }
            else
            {
                //不能点击返回
            }
        }

        private void LeftBtnClick(GameObject obj)
        {
            if (m_iUiMessageBoxLogic.IsShowEffect)
            {
                // On this path the logic's LeftBtnClick runs later from the timer, not during the
                // click.
                EffectDelayClick(0.3f);
            }
            else if (m_iUiMessageBoxLogic != null)
            {
                m_iUiMessageBoxLogic.LeftBtnClick();
            }
        }

        private void RightBtnClick(GameObject obj)
        {
            if (m_iUiMessageBoxLogic != null)
            {
                m_iUiMessageBoxLogic.RightBtnClick();
            }
        }

        //带特效的延时点击事件
        private void EffectDelayClick(float delayTime)
        {
            if (m_uiButtonBattleEffect != null)
            {
                m_uiButtonBattleEffect.SetActive(m_iUiMessageBoxLogic.IsShowEffect);
            }

            // A click during the delay stops the pending callback and restarts it, so clicks in
            // quick succession give one left action.
            TimeCallBack.StopAllSelf(m_timer);
            TimeCallBack.BeginForNormalCallBack(m_timer, delayTime, (System.Object p) => {
                if (m_iUiMessageBoxLogic != null)
                {
                    m_iUiMessageBoxLogic.LeftBtnClick();
                }
            }, TimeCallBack.E_Style.E_Style_Once);
        }
    }
}
