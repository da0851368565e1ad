/*
 * Fills one property row of a pet screen: icon and name from PropertyData, a value label, an
 * optional progress bar, and end and added-value labels. Each public method is a self-contained
 * fill for one display case. It reads either plain ints or a pair of CPetPropertyModel snapshots
 * (earlier and later) and writes only into the widgets that are assigned. Every widget is
 * null-checked, so a prefab may leave any of them out. The id overload resolves PropertyData and
 * forwards to the int overload.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPetPropertyPanel : NGUIPanelBase
    {
        #region Serializable Field

        [SerializeField, Tooltip("属性的图标")]
        private UISprite m_uiPropertyIcon;

        [SerializeField, Tooltip("属性的名字")]
        private UILabel m_uiPropertyName;

        [SerializeField, Tooltip("属性的值")]
        private UILabel m_uiPropertyValue;

        [SerializeField, Tooltip("属性的滑动条")]
        private UIProgressBar m_uiPropertyBar;

        [SerializeField, Tooltip("属性的最终值")]
        private UILabel m_uiPropertyEndValue;

        [SerializeField, Tooltip("属性的增长")]
        private UILabel m_uiPropertyAddValue;

        #endregion Serializable Field

        #region Method

        /// <summary>
        /// Looks the id up in AData&lt;PropertyData&gt;.Dict. On a miss aData stays null, so icon
        /// and name keep their old content while the values are still written. No base value is
        /// forwarded, so the bar here always runs from zero.
        /// </summary>
        public void SetUpProperty(int nPropertyId, int nNowValue, int nMaxValuse = 0, int nEndValue = 0)
        {
            PropertyData aData = null;
            AData<PropertyData>.Dict.TryGetValue(nPropertyId, out aData);

            SetUpProperty(aData, nNowValue, nMaxValuse, nEndValue);
        }

        /// <summary>
        /// Shows now against max, with the bar filling from nBasicsValue. For now 60, max 100 and
        /// base 20 the bar is (60-20)/(100-20) = 0.5, and the value label joins both formatted
        /// numbers with " / ". A max of 0 hides the bar and shows the now value alone.
        /// </summary>
        public void SetUpProperty(PropertyData aData, int nNowValue, int nMaxValuse = 0, int nEndValue = 0, int nBasicsValue = 0)
        {
            if (aData != null)
            {
                SetIcon(m_uiPropertyIcon, aData.icon_id);

                if (m_uiPropertyName != null)
                {
                    m_uiPropertyName.text = aData.clt_show;
                }
            }

            if (m_uiPropertyBar != null)
            {
                // Visibility is set before the fill, so a row reused with max 0 loses a bar left
                // from an earlier call.
                CommonDesigner.SetObjectVisable(m_uiPropertyBar.gameObject, nMaxValuse != 0);
            }

            if (m_uiPropertyBar != null && nMaxValuse != 0)
            {
                m_uiPropertyBar.value = (float)(nNowValue - nBasicsValue) / (nMaxValuse - nBasicsValue);

                if (m_uiPropertyValue != null)
                {
                    m_uiPropertyValue.text = CTools.ShowWPipecesOver(nNowValue) + " / " + CTools.ShowWPipecesOver(nMaxValuse);
                }
            }
            else if (m_uiPropertyValue != null)
            {
                m_uiPropertyValue.text = CTools.ShowWPipecesOver(nNowValue);
            }

            // When nEndValue is 0 the end and added labels are not written and keep any earlier
            // text. Otherwise the added label gets end minus now, e.g. end 80 and now 60 gives 20.
            if (m_uiPropertyEndValue != null && nEndValue != 0)
            {
                m_uiPropertyEndValue.text = nEndValue.ToString();
            }

            if (m_uiPropertyAddValue != null && nEndValue != 0)
            {
                m_uiPropertyAddValue.text = (nEndValue - nNowValue).ToString();
            }
        }

        /// <summary>
        /// Compares two snapshots of one property. aProperty is the earlier state and
        /// aLaterProperty the later one, whose template, now and max are what get shown. Both are
        /// read without null checks, so both must be non-null. The difference of the two now values
        /// drives both the colouring and the end and added labels.
        /// </summary>
        public void SetUpProperty(CPetPropertyModel aProperty, CPetPropertyModel aLaterProperty, bool bSetColor = false,
            bool bShowEndValue= false, int nBasicsValue = 0)
        {
            PropertyData aData = aLaterProperty.TempLate;
            int nPropertyNowPotency = aLaterProperty.PropertyNowPotency;
            int nPropertyMaxPotency = aLaterProperty.PropertyMaxPotency;
            int nPropertyPotency = aLaterProperty.PropertyNowPotency - aProperty.PropertyNowPotency;
            if (aData != null)
            {
                SetIcon(m_uiPropertyIcon, aData.icon_id);
                if (m_uiPropertyName != null)
                {
                    m_uiPropertyName.text = aData.clt_show;
                }
            }
            string strContent = "{0}";

            // With bSetColor only the now value is wrapped in an NGUI colour tag: green when the
            // later now is higher, red when lower, plain when equal. The max after the slash is
            // never tinted, so going from 50 to 60 with max 100 gives [00ff00]60[-] / 100 around
            // the formatted numbers.
            if (bSetColor)
            {
                if (nPropertyPotency > 0)
                {
                    strContent = "[00ff00]{0}[-]";
                }
                else if (nPropertyPotency < 0)
                {
                    strContent = "[ff0000]{0}[-]";
                }
            }

            // Unlike the int overload, a zero max leaves the bar's visibility as it was instead of
            // hiding it.
            if (m_uiPropertyBar != null && nPropertyMaxPotency != 0)
            {
                m_uiPropertyBar.value = (float)(nPropertyNowPotency - nBasicsValue) / (nPropertyMaxPotency - nBasicsValue);
                if (m_uiPropertyValue != null)
                {
                    m_uiPropertyValue.text = string.Format(strContent, CTools.ShowWPipecesOver(nPropertyNowPotency)) + " / " + CTools.ShowWPipecesOver(nPropertyMaxPotency);
                }
            }
            else if (m_uiPropertyValue != null)
            {
                m_uiPropertyValue.text = string.Format(strContent, CTools.ShowWPipecesOver(nPropertyNowPotency));
            }

            // Both labels receive the same difference. With bShowEndValue false they are left
            // untouched.
            if (m_uiPropertyEndValue != null && bShowEndValue)
            {
                m_uiPropertyEndValue.text = CTools.ShowWPipecesOver(nPropertyPotency);
            }

            if (m_uiPropertyAddValue != null && bShowEndValue)
            {
                // Shows the change in now-value, e.g. a rise from 50 to 60 gives 10.
                m_uiPropertyAddValue.text = CTools.ShowWPipecesOver(nPropertyPotency);
            }
        }

        /// <summary>
        /// 宠物突破上限时显示界面
        /// </summary>
        public void SetUpPetBreakThroughUpProperty(CPetPropertyModel aProperty)
        {
            // Uses a single snapshot. The max is always tinted green, and the bar is a plain
            // now/max ratio with no base offset, e.g. 30 of 120 gives 0.25. Without a max, only
            // the now value is shown, tinted green instead.
            PropertyData aData = aProperty.TempLate;
            int nPropertyNowPotency = aProperty.PropertyNowPotency;
            int nPropertyMaxPotency = aProperty.PropertyMaxPotency;
            if (aData != null)
            {
                SetIcon(m_uiPropertyIcon, aData.icon_id);
                if (m_uiPropertyName != null)
                {
                    m_uiPropertyName.text = aData.clt_show;
                }
            }
            
            var strContent = "[00ff00]{0}[-]";

            if (m_uiPropertyBar != null && nPropertyMaxPotency != 0)
            {
                m_uiPropertyBar.value = (float)nPropertyNowPotency / nPropertyMaxPotency;
                if (m_uiPropertyValue != null)
                {
                    m_uiPropertyValue.text = CTools.ShowWPipecesOver(nPropertyNowPotency) + " / " + string.Format(strContent, CTools.ShowWPipecesOver(nPropertyMaxPotency));
                }
            }
            else if (m_uiPropertyValue != null)
            {
                m_uiPropertyValue.text = string.Format(strContent, CTools.ShowWPipecesOver(nPropertyNowPotency));
            }
        }

        /// <summary>
        /// 宠物上限按随时间增长带有属性上限时调用
        /// </summary>
        /// <param name="aProperty">原始数值</param>
        /// <param name="aLaterProperty">之后数值</param>
        public void SetUpPropertyUpperLimitHasMaxValue(CPetPropertyModel aProperty, CPetPropertyModel aLaterProperty, bool bIsMaxProperty = false)
        {
            PropertyData aData = aLaterProperty.TempLate;
            int nPropertyNowPotency = aProperty.PropertyNowPotency;
            int nPropertyMaxPotency = aLaterProperty.PropertyMaxPotency;
            // The change is the rise in now value, or with bIsMaxProperty the rise in max.
            // Example: earlier 40/100 and later 45/120 give a change of 20 with bIsMaxProperty, or
            // 5 without it.
            int nPropertyPotency = aLaterProperty.PropertyNowPotency - aProperty.PropertyNowPotency;
            if (bIsMaxProperty)
            {
                nPropertyPotency = aLaterProperty.PropertyMaxPotency - aProperty.PropertyMaxPotency;
            }
            if (aData != null)
            {
                SetIcon(m_uiPropertyIcon, aData.icon_id);
                if (m_uiPropertyName != null)
                {
                    // The name gets the text for a fixed string id appended;
                    // SetUpPropertyUpperLimit appends the same one.
                    m_uiPropertyName.text = aData.clt_show + CTools.GetTextByStrID(90098134);
                }
            }

            // The bar pairs the earlier now with the later max, so in the example it sits at
            // 40/120, about 0.33. A zero later max leaves the bar untouched.
            if (m_uiPropertyBar != null && nPropertyMaxPotency != 0)
            {
                m_uiPropertyBar.value = (float)nPropertyNowPotency / nPropertyMaxPotency;
            }

            // The value label shows the earlier now and max unformatted (40 / 100) and the end
            // label the earlier now over the later max (40 / 120). The added label shows the
            // change in parentheses, (20), and a fall shows as a negative number inside them.
            if (m_uiPropertyValue != null)
            {
                m_uiPropertyValue.text = aProperty.PropertyNowPotency + " / " + aProperty.PropertyMaxPotency;
            }

            if (m_uiPropertyEndValue != null)
            {
                m_uiPropertyEndValue.text = nPropertyNowPotency + " / " + nPropertyMaxPotency;//现值
            }

            if (m_uiPropertyAddValue != null)//增加值
            {
                m_uiPropertyAddValue.text = "(" + nPropertyPotency + ")";
            }
        }
        /// <summary>
        /// Compares only the max of two snapshots. The value label gets the earlier max, the end
        /// label the later max and the added label their difference in parentheses, e.g. 100 to 120
        /// shows 100, 120 and (20). The bar is not touched here.
        /// </summary>
        public void SetUpPropertyUpperLimit(CPetPropertyModel aProperty, CPetPropertyModel aLaterProperty)
        {
            PropertyData aData = aLaterProperty.TempLate;
            int nPropertyNowPotency = aLaterProperty.PropertyNowPotency;
            int nPropertyMaxPotency = aLaterProperty.PropertyMaxPotency;
            int nPropertyPotency = aLaterProperty.PropertyMaxPotency - aProperty.PropertyMaxPotency;

            if (aData != null)
            {
                SetIcon(m_uiPropertyIcon, aData.icon_id);
                if (m_uiPropertyName != null)
                {
                    m_uiPropertyName.text = aData.clt_show + CTools.GetTextByStrID(90098134);
                }
            }

            if (m_uiPropertyValue != null)
            {
                m_uiPropertyValue.text = aProperty.PropertyMaxPotency.ToString();//原值
            }

            if (m_uiPropertyEndValue != null)
            {
                m_uiPropertyEndValue.text = nPropertyMaxPotency.ToString();//现值
            }

            if (m_uiPropertyAddValue != null)//增加值
            {
                m_uiPropertyAddValue.text = "(" + nPropertyPotency + ")";
            }
        }

        #endregion Method
    }
}
