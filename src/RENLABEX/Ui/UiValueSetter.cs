/*
 * Drives an integer stepper made of reduce, add and max buttons plus a text input. Init sets the
 * range and value, then wires the input (submit on mobile, every change elsewhere) and the
 * buttons. All paths funnel into NormalizeValue, which may clamp, writes the input text, refreshes
 * the buttons and raises EventValueChanged. Holding reduce or add steps once at once, then repeats
 * through TimeCallBack until release. EventLateValueChange fires after each input edit, press,
 * release and max click.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiValueSetter : UiItemCommonPanelBase
    {
        private int m_nValue;
        private int m_nMinValue;
        private int m_nMaxValue;

        public DelegateValueChanged EventValueChanged;
        public Action EventLateValueChange;

        /// <summary>
        /// Raised with true above the maximum and false below the minimum; whether it is set also
        /// decides whether NormalizeValue clamps at all.
        /// </summary>
        public DelegateOverEdgeValue EventOverEdgeValue;

        //timer小于0.5是默认计时开始
        public float m_fDelayTime = 0.5F;
        public float m_fStepTime = 0.1F;
        /// <summary>
        /// Amount each reduce or add step moves the value by.
        /// </summary>
        public int m_nStepNum = 1;

        [Tooltip("减少按钮")]
        public UIButton m_aReduceBtn = null;
        [Tooltip("增加按钮")]
        public UIButton m_aAddBtn = null;
        [Tooltip("输入框")]
        public UIInput m_aInputNum = null;
        [Tooltip("最大按钮")]
        public UIButton m_aMaxBtn = null;

        public int MinValue
        {
            get
            {
                return m_nMinValue;
            }

            set
            {
                m_nMinValue = value;

                // Stores the new bound and re-runs normalization with edge events suppressed,
                // which also skips clamping.
                NormalizeValueWithoutEdge();
            }
        }

        private void NormalizeValueWithoutEdge()
        {
            m_bHideEdgeEvent = true;
            NormalizeValue(m_nValue);
            m_bHideEdgeEvent = false;
        }

        private void NormalizeValueWithoutEdge(int nValue)
        {
            m_bHideEdgeEvent = true;
            NormalizeValue(nValue);
            m_bHideEdgeEvent = false;
        }

        public int MaxValue
        {
            get
            {
                return m_nMaxValue;
            }

            set
            {
                m_nMaxValue = value;

                NormalizeValueWithoutEdge();
            }
        }

        public int Value
        {
            get
            {
                return m_nValue;
            }

            set
            {
                // Goes through NormalizeValue, so edge events and clamping apply only when an edge
                // callback is set.
                NormalizeValue(value);
            }
        }

        private bool m_bGrayBtn = true;

        /// <summary>
        /// While true, NormalizeValue neither raises EventOverEdgeValue nor clamps.
        /// </summary>
        private bool m_bHideEdgeEvent = false;

        public void Init(int nValue, int nMinValue, int nMaxValue, bool bGrayBtn = true, DelegateOverEdgeValue EventTest = null)
        {
            EventOverEdgeValue = EventTest;

            // An inverted range collapses onto the maximum: Init(5, 10, 3) gives min 3 and max 3.
            if (nMinValue > nMaxValue)
            {
                nMinValue = nMaxValue;
            }
            m_bGrayBtn = bGrayBtn;

            m_nMinValue = nMinValue;
            m_nValue = nValue;
            m_nMaxValue = nMaxValue;
            

            if (m_aInputNum != null)
            {
                m_aInputNum.validation = UIInput.Validation.Integer;
                // Seven characters keep any typed number, at most 9999999, within int range for
                // int.Parse.
                m_aInputNum.characterLimit = 7;
            }

            // The initial value is shown without edge events, so an out-of-range nValue is stored
            // as given.
            NormalizeValueWithoutEdge(nValue);

            if (m_aInputNum != null)
            {
                if (Application.isMobilePlatform == true)
                {
                    // Removing before adding keeps repeated Init calls from registering
                    // OnChangeValue twice.
                    EventDelegate.Remove(m_aInputNum.onSubmit, OnChangeValue);
                    EventDelegate.Add(m_aInputNum.onSubmit, OnChangeValue);
                }
                else
                {
                    EventDelegate.Remove(m_aInputNum.onChange, OnChangeValue);
                    EventDelegate.Add(m_aInputNum.onChange, OnChangeValue);
                }
               
            }

            if (m_aReduceBtn != null)
            {
                // Reduce and add share OnBtnPress, which tells them apart by sender.
                UIEventListener.Get(m_aReduceBtn.gameObject).onPress = OnBtnPress;
            }
            if (m_aAddBtn != null)
            {
                UIEventListener.Get(m_aAddBtn.gameObject).onPress = OnBtnPress;
            }

            ToolsForUI.AddClickEvent(m_aMaxBtn, OnClickMax);

        }
        private void OnChangeValue()
        {
            if (m_aInputNum)
            {
                bool needChange = true;
                if (!string.IsNullOrEmpty(m_aInputNum.value))
                {
                    // Only digits pass, so a leading minus sign, which Integer validation allows,
                    // gets the input replaced with "1".
                    Regex re = new Regex(@"^[0-9]*$");
                    if (!re.IsMatch(m_aInputNum.value))
                    {
                        m_aInputNum.value = "1";
                    }
                    int nvalue = int.Parse(m_aInputNum.value);
                    m_nValue = nvalue;
                }
                else
                {
                    // Empty input counts as 0. On desktop the text is not rewritten, so the field
                    // can stay empty while typing; a mobile submit writes the result back.
                    m_nValue = 0;

                    if (Application.isMobilePlatform == false)
                    {
                        needChange = false;
                    }
                }

                NormalizeValue(m_nValue, needChange);

                if (EventLateValueChange != null)
                {
                    EventLateValueChange();
                }
            }
        }

        /// <summary>
        /// Clamps to the range only when an edge callback exists and edge events are not hidden.
        /// defaultText is always refreshed, the input value only when bSetInput, and
        /// EventValueChanged fires even when the value did not change.
        /// </summary>
        private void NormalizeValue(int nValue, bool bSetInput = true)
        {
            if (EventOverEdgeValue != null && false == m_bHideEdgeEvent)
            {
                if (nValue < m_nMinValue)
                {
                    EventOverEdgeValue(false);

                    nValue = m_nMinValue;
                }
                else if (nValue > m_nMaxValue)
                {
                    EventOverEdgeValue(true);

                    nValue = m_nMaxValue;
                }
            }

            m_nValue = nValue;

            // m_aInputNum may be null, since Init allows it to be null.
            if (m_aInputNum != null)
            {
                m_aInputNum.defaultText = m_nValue.ToString();
                if (bSetInput)
                {
                    m_aInputNum.value = nValue.ToString();
                }
            }

            SetBtns();

            if (EventValueChanged != null)
            {
                EventValueChanged(nValue);
            }
        }


        /// <summary>
        /// Acts only when graying was enabled in Init; SetReduceBtn and SetAddBtn set a state that
        /// holds until the next normalization.
        /// </summary>
        void SetBtns()
        {
            if (m_aReduceBtn && m_bGrayBtn)
            {
                m_aReduceBtn.isEnabled = m_nValue >= m_nMinValue;
            }
            if (m_aAddBtn && m_bGrayBtn)
            {
                m_aAddBtn.isEnabled = m_nValue <= m_nMaxValue;
            }
        }

        public void SetReduceBtn(bool bShow)
        {
            if (m_aReduceBtn)
            {
                m_aReduceBtn.isEnabled = bShow;
            }
        }

        public void SetAddBtn(bool bShow)
        {
            if (m_aAddBtn)
            {
                m_aAddBtn.isEnabled = bShow;
            }
        }
        void ResetStep()
        {
            // Stops every pending timer owned by this setter, which ends a held-button repeat.
            TimeCallBack.StopAllSelf(this);
        }

        /// <summary>
        /// Applies one step, then re-arms itself every m_fStepTime while the button stays pressed.
        /// </summary>
        void Step(object aSender, object para)
        {
            SetValue((GameObject)para);
            TimeCallBack.BeginForParamCallBack(this, m_fStepTime, para, Step);
        }


        /// <summary>
        /// Identifies the button by its GameObject; an unknown sender changes nothing.
        /// </summary>
        void SetValue(GameObject obj)
        {
            if (m_aReduceBtn != null && obj == m_aReduceBtn.gameObject)
            {
                m_nValue -= m_nStepNum;
                NormalizeValue(m_nValue);
            }
            else if (m_aAddBtn != null && obj == m_aAddBtn.gameObject)
            {
                m_nValue += m_nStepNum;
                NormalizeValue(m_nValue);
            }
            else if (m_aMaxBtn != null && obj == m_aMaxBtn.gameObject)
            {
                m_nValue = this.MaxValue;
                NormalizeValue(m_nValue);
            }
        }

        public void OnBtnPress(GameObject aSender, bool bState)
        {
            if (bState)
            {
                SetValue(aSender);
                // The first repeat waits m_fDelayTime before Step takes over.
                TimeCallBack.BeginForParamCallBack(this, m_fDelayTime, aSender, Step);
            }
            else
            {
                ResetStep();
            }
            if (EventLateValueChange != null)
            {
                EventLateValueChange();
            }
        }

        /// <summary>
        /// Registered on the max button in Init; jumps to MaxValue through SetValue.
        /// </summary>
        public void OnClickMax(GameObject aSender)
        {
            SetValue(aSender);
            if (EventLateValueChange != null)
            {
                EventLateValueChange();
            }
        }

        public delegate void DelegateValueChanged(int nValue);
        public delegate void DelegateOverEdgeValue(bool bIsUpper);

    }
}
