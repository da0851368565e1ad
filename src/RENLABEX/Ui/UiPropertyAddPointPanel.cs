/*
 * One row of the allocation column: shows a property's name, its already allocated points as a
 * progress bar, and its current total (allocated plus pending) as a slider and a label. Single
 * presses on the minus and plus buttons, held presses repeated by Update, and slider drags all
 * turn into a delta passed to AddProperty. AddProperty asks the EventAddProperty callback how much
 * may actually apply and adds only that to nAddValue. Setup must run first, since it stores the
 * callback and the bar scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPropertyAddPointPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("增加的属性条")]
        private UISlider m_uiAddPointSlider;//增加的条数

        [SerializeField]
        [Tooltip("当前拥有的属性条")]
        private UIProgressBar m_uiPropertyNowPropertyValue;//当前可拥有的加点属性条

        [SerializeField]
        [Tooltip("属性的名字")]
        private UILabel m_uiPropertyName;//属性的名字

        [SerializeField]
        [Tooltip("当前的属性点")]
        private UILabel m_uiPropertyResidueValue;//当前加点的点数

        [SerializeField]
        [Tooltip("-号")]
        private GameObject m_uiBtnReduce;//点击减少属性

        [SerializeField]
        [Tooltip("+号")]
        private GameObject m_uiBtnAdd;//点击增加属性

        /// <summary>
        /// Upper bound for this row's total: allocated points plus the remaining points given to
        /// Setup, at least 1.
        /// </summary>
        private int nMaxValue;//当前可增加点数
        /// <summary>
        /// Bar scale shared by all rows, forced to at least 1 so the divisions in Setup and
        /// RefreshProperty never divide by zero.
        /// </summary>
        private int nMaxPoint;
        /// <summary>
        /// Truncated from the property value in Setup; a slider drag can never take the total below
        /// it.
        /// </summary>
        private int nNowValue;//之前的属性点数

        public Game.CPropertyInfo aPropertyInfo;//属性数据
        /// <summary>
        /// Pending points on top of nNowValue; AddProperty never leaves it negative.
        /// </summary>
        public int nAddValue { get; set; }//当前增加的点数
        public DelegateAddProperty EventAddProperty;//增加点数的回调

        public override void Release()
        {
            nAddValue = 0;
            nNowValue = 0;
            nMaxValue = 0;
            aPropertyInfo = null;
            EventAddProperty = null;
            if (m_uiAddPointSlider != null)
            {
                // Detach the slider handler so a released row no longer reacts to value changes.
                EventDelegate.Remove(m_uiAddPointSlider.onChange, OnDragFinished);
            }
            base.Release();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="cPropertyInfo"></param>
        /// <param name="nResiduePoint"></param>
        /// <param name="callBack"></param>
        public void Setup(Game.CPropertyInfo cPropertyInfo, int nResiduePoint, DelegateAddProperty callBack, int _nMaxPoint)
        {
            nAddValue = 0;
            if (cPropertyInfo == null)
            {
                return;
            }
            aPropertyInfo = cPropertyInfo;
            nNowValue = (int)(cPropertyInfo.fPropertyValue);
            nMaxValue = nNowValue + nResiduePoint;
            // A zero bound is replaced by 1 so the row can still be edited and the ratios stay
            // defined.
            nMaxValue = nMaxValue == 0 ? 1 : nMaxValue;
            nMaxPoint = _nMaxPoint == 0 ? 1 : _nMaxPoint;
            if (m_uiPropertyNowPropertyValue != null)
            {
                m_uiPropertyNowPropertyValue.value = (float)(nNowValue) / (float)(nMaxPoint);
            }
            if (cPropertyInfo.Template != null && m_uiPropertyName != null)
            {
                m_uiPropertyName.text = CTools.GetTextByStrID(cPropertyInfo.Template.n_clt_show);
            }
            if (m_uiBtnReduce != null)
            {
                // onPress reports both press and release, which arm and disarm the repeat in
                // Update.
                UIEventListener.Get(m_uiBtnReduce).onPress = OnClickReduce;
            }
            if (m_uiBtnAdd != null)
            {
                UIEventListener.Get(m_uiBtnAdd).onPress = OnClickAdd;
            }
            EventAddProperty = callBack;
            RefreshProperty();
            if (m_uiAddPointSlider != null)
            {
                // Removing before adding keeps a single handler when Setup runs again on a reused
                // row.
                EventDelegate.Remove(m_uiAddPointSlider.onChange, OnDragFinished);
                EventDelegate.Add(m_uiAddPointSlider.onChange, OnDragFinished);
            }
        }

        /// <summary>
        /// 减少加点
        /// </summary>
        void OnClickReduce(GameObject go, bool state)
        {
            if (state)
            {
                // Arms the repeat; Update performs the steps while bOnClick stays set.
                nOffsetValue = -1;
                bOnClick = true;
            }
            else
            {
                // Release resets the timing, so the next hold starts again at the slow interval.
                nNowTime = 0;
                nOffsetValue = 0;
                nOffsetTimeIndex = 0;
                bOnClick = false;
            }
        }

        /// <summary>
        /// 增加加点
        /// </summary>
        void OnClickAdd(GameObject go, bool state)
        {
            if (state) 
            {
                nOffsetValue = 1;
                bOnClick = true;
            }
            else
            {
                nNowTime = 0;
                nOffsetValue = 0;
                nOffsetTimeIndex = 0;
                bOnClick = false;
            }
        }

        int nOffsetValue;//每次变化的点数
        bool bOnClick;//是否长按
        int nNowTime;//之前运行的时间
        int nOffsetTimeIndex;//幅度变化
        int nAddTimer = 200;//默认增加的时间
        int OffsetTime = 20;//每次增加或减少的时间
        int nMinTimer = 50;//默认最低等待时间
        /// <summary>
        /// 检测鼠标按住行为
        /// </summary>
        public void Update()
        {
            if (!bOnClick)
            {
                return;
            }

            if (nNowTime < CTools.TickCount())
            {
                // The wait shrinks by OffsetTime per step down to nMinTimer: 200, 180, 160 and so
                // on to 60, then 50 for every later step.
                int nTimer = nAddTimer - OffsetTime * nOffsetTimeIndex++;//获取等待时间
                if (nTimer < nMinTimer)//不能低于最低等待时间
                {
                    nTimer = nMinTimer;
                }
                nNowTime = CTools.TickCount() + nTimer;
                AddProperty(nOffsetValue);
            }
        }

        /// <summary>
        /// 拖动
        /// </summary>
        void OnDragFinished()
        {
            if (m_uiAddPointSlider != null)
            {
                float dValue = m_uiAddPointSlider.value * nMaxPoint;
                // A slider within half a point of the current total counts as unchanged and is
                // only snapped back to the exact value.
                if (Mathf.Abs(dValue - (nNowValue + nAddValue)) < 0.5f)
                {
                    RefreshProperty();
                    return;
                }
                // Round up, clamp to [nNowValue, nMaxValue], and send the difference from the
                // current total; for example nMaxPoint 20, nNowValue 5, nAddValue 0 and slider
                // 0.42 give 8.4, which rounds to 9, so the delta is +4.
                int fAfterVaule = (int)Math.Ceiling(dValue);
                if (fAfterVaule < nNowValue)
                {
                    fAfterVaule = nNowValue;
                }
                else if (fAfterVaule > nMaxValue)
                {
                    fAfterVaule = nMaxValue;
                }
                
                fAfterVaule = fAfterVaule - (nNowValue + nAddValue);
                AddProperty(fAfterVaule);
            }
        }

        /// <summary>
        /// 增加属性加点
        /// </summary>
        /// <param name="nOffsetProperty">偏移值</param>
        public void AddProperty(int nOffsetProperty, bool bRestore = false)
        {
            // A decrease with nothing pending is refused and the hold stops; the notice appears
            // only when the row already had allocated points.
            if (nOffsetProperty < 0 && nAddValue < 1)//已经没有多余的了
            {
                if (nNowValue > 0)//如果属性原始值大于0，那么给出提示
                {
                    Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90161215);
                }
                bOnClick = false;
                return;
            }
            else if (nAddValue + nOffsetProperty < 0)
            {
                nOffsetProperty = -nAddValue;//在现有加点值基础上，如果要减少，那么最多能减到没有加点为止
            }
            int nAddPointNum = 0;
            if (EventAddProperty != null)
            {
                // The callback returns the delta it actually applied, which may be smaller or 0;
                // without a callback nothing is added.
                nAddPointNum = EventAddProperty(nOffsetProperty, aPropertyInfo);
            }
            // With bRestore the applied delta replaces the pending value instead of adding to it.
            if (bRestore)
            {
                nAddValue = 0;//撤销加点
            }
            nAddValue += nAddPointNum;
            // A negative applied delta can never take the pending value below zero.
            if (nAddValue < 0)
            {
                nAddValue = 0;
            }
            RefreshProperty();
        }

        /// <summary>
        /// 刷新属性
        /// </summary>
        public void RefreshProperty()
        {
            if (m_uiPropertyResidueValue != null)
            {
                m_uiPropertyResidueValue.text = (nNowValue + nAddValue).ToString();
            }
            if (m_uiAddPointSlider != null)
            {
                m_uiAddPointSlider.value = (float)(nNowValue + nAddValue) / (float)nMaxPoint;
            }
        }

        /// <summary>
        /// 增加点数的委托
        /// </summary>
        /// <param name="nAddProperty">偏移值</param>
        /// <param name="aPropertyInfo">准备增加点数的属性</param>
        /// <returns>返回实际的偏移量</returns>
        public delegate int DelegateAddProperty(int nAddProperty, Game.CPropertyInfo aPropertyInfo);
    }
}
