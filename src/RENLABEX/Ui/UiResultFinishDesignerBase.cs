/*
 * Drives the end-of-instance result screen for any result model type. When the show animation
 * finishes, it reads bWin from the logic's result model, activates either the win or the lose
 * panel, and wires that panel's buttons to its own click handlers. The win panel also receives
 * UpdateBtnTime, which runs a repeating countdown keyed on the aTime object; at expiry it either
 * continues or quits. Restart, award details, quit and Release each stop that countdown, and
 * subclasses supply the restart, next-instance, text ID, length and expiry behaviour.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public abstract class UiResultFinishDesignerBase<T> : NGUIDesignerBase where T : ResultModelBase
    {
        [SerializeField, Header("胜利相关Ui")]
        protected UiInstanceResultWinPanelBase m_uiResultWin;
        [SerializeField, Header("失败相关Ui")]
        protected UiInstanceResultLosePanelBase m_uiResultLose;


        private UiResultFinishLogicBase<T> m_uiLogicBase;
        object aTime=new object();
        public override void Init()
        {
            base.Init();
            // This is a direct cast, so a UiLogic of another type throws InvalidCastException
            // rather than leaving the field null. A null UiLogic leaves the field null, and
            // ShowFinished then skips InitUi.
            m_uiLogicBase = (UiResultFinishLogicBase<T>)base.UiLogic;
            if (m_uiResultWin != null)
            {
                m_uiResultWin.UiLogic = base.UiLogic;
                m_uiResultWin.Init();
            }
        }

        public override void Release()
        {
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release();
            }
            if (m_uiResultLose != null)
            {
                m_uiResultLose.Release();
            }
            TimeCallBack.StopAllSelf(aTime);
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (m_uiLogicBase != null)
            {
                InitUi();
            }
        }

        #region 初始化
        protected void InitUi()
        {
            if (m_uiLogicBase.ResultModel != null)
            {				
				bool bWin = m_uiLogicBase.ResultModel.bWin;
				
                if (m_uiResultWin != null)
                {
                    m_uiResultWin.SetActive(bWin);
                    if (bWin)
                    {
                        // UpdateBtnTime is only handed to the win panel as a callback; the
                        // countdown starts when the panel invokes it with a label and a bWin
                        // value.
                        m_uiResultWin.SetUp(m_uiLogicBase.ResultModel, UpdateBtnTime,m_uiLogicBase.GetVictoryEffectId());
                        m_uiResultWin.AddEvent(OnClickLookAwardDetails, OnClickContinueInstanceBtn, OnClickQuitInstanceBtn);
                    }
                }
                
                if (m_uiResultLose != null)
                {
                    m_uiResultLose.SetActive(!bWin);
                    if (!bWin)
                    {
                        // No countdown callback is passed here, so this class starts no countdown
                        // for the lose screen.
                        m_uiResultLose.SetUp(m_uiLogicBase.ResultModel, null);
                        m_uiResultLose.AddEvent(OnClickQuitInstanceBtn, OnRestartBtnClick, OnClickUpPower);
                    }
                }
            }
        }
        void UpdateBtnTime(UILabel uiLabel, bool bWin)
        {
            TimeCallBack.StopAllSelf(this);
            int nTime = GetEndInstanceTime();
            // Each tick shows nTime and then decrements it. With the default of 15, the label
            // shows 15 at once and then 14 down to 0 on later ticks. On the next tick nTime is -1,
            // so it is clamped to 0, the timer stops, expiry runs, and zero is shown again.
            TimeCallBack.DelegateNormalCallBack endTimeAction = (obj) =>
            {
                if (nTime < 0)
                {
                    nTime = 0;
                    TimeCallBack.StopAllSelf(aTime);
                    if (bWin)
                    {
                        ConuntDownCallBack();
                    }
                    else
                    {
                        OnClickQuitInstanceBtn(null);
                    }
                }

                if (uiLabel != null)
                {
                    uiLabel.text = CTools.GetTextByStrID(CountDownLabelId(), CTools.Get00_00TimeFormat(nTime * 1000));
                }

                nTime--;
            };
            // Called once directly so the label shows the full time at once instead of after the
            // first interval.
            endTimeAction(null);
            TimeCallBack.BeginForNormalCallBack(aTime, 1, endTimeAction, TimeCallBack.E_Style.E_Style_Repeat);
        }
        #endregion

        #region 结束界面点击事件
        protected void OnRestartBtnClick(GameObject go)
        {
            Restart();
            StopResidueTime();
        }

        protected void OnClickContinueInstanceBtn(GameObject go)
        {
            NextInstance();
        }

        protected void OnClickUpPower(E_UIForType eType)
        {
            m_uiLogicBase.OnClickUpPower(eType);
        }

        protected void OnClickLookAwardDetails(GameObject go)
        {
            StopResidueTime();
            m_uiLogicBase.OnClickLookAwardDetails();
        }

        /// <summary>
        /// Reached from the quit buttons and from a lose-side expiry. With no logic nothing
        /// happens, and the countdown is not stopped.
        /// </summary>
        protected void OnClickQuitInstanceBtn(GameObject go)
        {
            if (m_uiLogicBase != null)
            {
                m_uiLogicBase.QuitInstance();
                StopResidueTime();
            }
        }
        #endregion

        protected void StopResidueTime()
        {
            TimeCallBack.StopAllSelf(aTime);
        }
        protected virtual void Restart()
        {
        }
        protected virtual void NextInstance()
        {
        }
        protected virtual int CountDownLabelId()
        {
            return 90172951;
        }

        protected virtual void ConuntDownCallBack()
        {
            // By default, expiry on a win acts like pressing continue, which calls NextInstance;
            // NextInstance is empty unless overridden.
            OnClickContinueInstanceBtn(null);
        }

        protected virtual int GetEndInstanceTime()
        {
            // Countdown length in seconds, since UpdateBtnTime multiplies it by 1000 before
            // formatting.
            return 15;
        }
    }
}
