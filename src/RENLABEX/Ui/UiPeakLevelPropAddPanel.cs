/*
 * Fills a row showing one peak-level property bonus: Setup looks up the property's display name by
 * ID and writes the bonus value, and does nothing when given null.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiPeakLevelPropAddPanel : UiItemCommonPanelBase
    {
        public UILabel m_uiLabelPropName;
        public UILabel m_uiLabelValue;

        public override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }

        public void Setup(PlayerPeakLevelData.PropAddHelper aHelper)
        {
            if (aHelper == null) return;

            if (m_uiLabelPropName != null)
            {
                PropertyData aData = null;
                // A property ID missing from PropertyData leaves the name label empty.
                PropertyData.Dict.TryGetValue(aHelper.nPropertyID, out aData);
                m_uiLabelPropName.text = aData != null ? aData.clt_show : string.Empty;
            }

            if (m_uiLabelValue != null)
            {
                // The cast truncates toward zero, so a bonus of 12.9 displays as 12.
                m_uiLabelValue.text = ((int)aHelper.fAddValue).ToString();
            }
        }

    }
}
