/*
 * Chooses how many of an item to sell. The chosen Number lives in UiSaleItemCounterLogic, and
 * ChangeAllValue writes it there and mirrors it into the count label, input field, slider and
 * price label. Typed text, a finished slider drag and the plus and minus buttons all pass through
 * the logic's ValidNumber first. Holding plus or minus starts a TimeCallBack chain that repeats
 * Step with growing increments until the press ends or the window is released.
 */
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSaleItemCounterDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Cast from UiLogic in Init; every handler does nothing while it is null.
        /// </summary>
        UiSaleItemCounterLogic m_iUiLogic = null;

        /// <summary>
        /// Repeat ticks since the current press began; it sets the Step size and returns to 0 in
        /// ResetStep.
        /// </summary>
        int m_nStepCount = 0;

        public UIInput uiInputNumber;
        public UILabel uiLabelPrice;
        public UISprite uiSpriteQuailty;
        public UISprite uiSpriteItemIcon;
        public UILabel uiLabelCount;
        public UISlider uiSliderNumber;

        public GameObject objAddBtn;
        public GameObject objMinusBtn;

        public override void Init()
        {
            base.Init();
            //添加UI监听.

            if (null != UiLogic)
            {
                m_iUiLogic = (UiSaleItemCounterLogic)UiLogic;
                if(null != m_iUiLogic)
                {
                    SetupUi();
                    // The start value 1 is applied before the input listener is added, so setting
                    // the field here does not trigger OnValueChangeLabel.
                    ChangeAllValue(1);
                    if(null != uiInputNumber)
                    {
                        EventDelegate.Add(uiInputNumber.onChange, OnValueChangeLabel);
                    }
                    if(null != uiSliderNumber)
                    {
                        uiSliderNumber.onDragFinished += OnValueChangeProgress;
                    }
                    // Both buttons share OnBtnPress, and the pressed GameObject is passed on to
                    // Step to pick the direction.
                    UIEventListener.Get(objAddBtn).onPress += OnBtnPress;
                    UIEventListener.Get(objMinusBtn).onPress += OnBtnPress;
                }
            }
            //添加UI监听结束.
        }

        public override void Release()
        {
            // Pending Step callbacks are stopped first so none fire after release.
            ResetStep();

            if (null != uiInputNumber)
            {
                EventDelegate.Remove(uiInputNumber.onChange, OnValueChangeLabel);
            }
            if(null != uiSliderNumber)
            {
                uiSliderNumber.onDragFinished -= OnValueChangeProgress;
            }
            UIEventListener.Get(objAddBtn).onPress -= OnBtnPress;
            UIEventListener.Get(objMinusBtn).onPress -= OnBtnPress;
            base.Release();
        }

        //进来根据和数量配置UI显示.

        void SetupUi()
        {
            if(null != this.m_iUiLogic && null != this.m_iUiLogic.ItemInfo && null != this.m_iUiLogic.ItemInfo.aModelData)
            {
                Data.ItemBaseData iData = m_iUiLogic.ItemInfo.aModelData;
                if (null != uiSpriteQuailty)
                {
                    SetQualityIcon(uiSpriteQuailty, iData.quality);
                }
                if(null != uiSpriteItemIcon && null != iData.icon)
                {
                    SetIcon(uiSpriteItemIcon, iData.icon.SourcePath, null, false);
                }
            }
        }

        void ChangeAllValue(int nNumber)
        {
            if(null != m_iUiLogic)
            {
                // Number is stored in the logic before Count and Price are read back for display.
                m_iUiLogic.Number = nNumber;
                if (null != uiLabelCount)
                {
                    uiLabelCount.text = m_iUiLogic.Count.ToString();
                }
                if(null != uiInputNumber)
                {
                    uiInputNumber.value = nNumber.ToString();
                }
                if(null != uiSliderNumber)
                {
                    //这里保证 value选值没错，而且进度条不可能为0，因为为0 就卖不出去了.
                    uiSliderNumber.value = (float)nNumber / (float)m_iUiLogic.Count;
                }
                if(null != uiLabelPrice)
                {
                    uiLabelPrice.text = m_iUiLogic.Price.ToString();
                }
            }
        }

        private void OnValueChangeLabel()
        {
            if(null != m_iUiLogic && null != uiInputNumber && !string.IsNullOrEmpty(uiInputNumber.value))
            {
                // Text that is not a whole number in int range is skipped; empty text is
                // skipped above.
                int nParsed;
                if (int.TryParse(uiInputNumber.value, out nParsed))
                {
                    int nNumber = m_iUiLogic.ValidNumber(nParsed);
                    ChangeAllValue(nNumber);
                }
            }
        }

        private void OnValueChangeProgress()
        {
            if(null != m_iUiLogic && null != uiSliderNumber)
            {
                // The slider's fraction goes to ValidNumber, which returns the whole number to
                // show; this runs only when a drag finishes, not while dragging.
                int nNumber = m_iUiLogic.ValidNumber(uiSliderNumber.value);
                ChangeAllValue(nNumber);
            }
        }


        [BomberUiMethodEditor]
        public void OnClickAdd()
        {
            if(null != m_iUiLogic)
            {
                // Plus and minus change the number by one and leave the bounds to ValidNumber.
                ChangeAllValue(m_iUiLogic.ValidNumber(m_iUiLogic.Number + 1));
            }
        }
        [BomberUiMethodEditor]
        public void OnClickMinus()
        {
            if(null != m_iUiLogic)
            {
                ChangeAllValue(m_iUiLogic.ValidNumber(m_iUiLogic.Number - 1));
            }
        }
        [BomberUiMethodEditor]
        public void OnClickSale()
        {
            if(null != m_iUiLogic)
            {
                m_iUiLogic.OnClickSure();
            }
        }

        void ResetStep()
        {
            m_nStepCount = 0;
            // Stops every TimeCallBack owned by this designer, ending any repeat chain.
            TimeCallBack.StopAllSelf(this);
        }

        void Step(System.Object aSender, System.Object para)
        {
            if(null != m_iUiLogic)
            {
                this.m_nStepCount++;
                // Step size is ticks / 5 + 1: ticks 1 to 4 move by 1, ticks 5 to 9 by 2, and ticks
                // 10 to 14 by 3.
                int nStep = m_nStepCount / 5;
                nStep++;
                // The sender is compared by reference against the two buttons: plus steps up and
                // minus steps down.
                if (para == objAddBtn)
                {
                    m_iUiLogic.Step(nStep);
                }
                if (para == objMinusBtn)
                {
                    m_iUiLogic.Step(-nStep);
                }
                ChangeAllValue(m_iUiLogic.Number);
                // Re-schedules itself every 0.2 seconds, so the chain runs until ResetStep stops
                // it.
                TimeCallBack.BeginForParamCallBack(this, 0.2f, para, Step);
            }
        }

        public void OnBtnPress(GameObject aSender, bool bState)
        {
            if (bState)
            {
                // The first repeat comes after 0.5 seconds; a press released sooner cancels it
                // before any Step runs.
                TimeCallBack.BeginForParamCallBack(this, 0.5f, aSender, Step);
            }
            else
            {
                ResetStep();
            }
        }
    }
}
