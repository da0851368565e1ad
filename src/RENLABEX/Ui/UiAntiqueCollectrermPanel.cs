/*
 * Shows one condition as a name label and a value label. SetupAntiqueTerm sets both and truncates
 * the value, while SetupAntiqueValue replaces only the value with the full text.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAntiqueCollectrermPanel : NGUIPanelBase
    {
        [SerializeField]
        UILabel m_uiLabelTermName;
        [SerializeField]
        UILabel m_uiLabelTermNum;


        public int nTextId;




        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// 配置条件（配置属性名字和对应的值）
        /// </summary>
        public void SetupAntiqueTerm(string strKey, string strValue)
        {
            // Both strings must be non-empty, otherwise neither label changes.
            if (!string.IsNullOrEmpty(strKey) && !string.IsNullOrEmpty(strValue))
            {
                if (m_uiLabelTermName != null)
                {
                    m_uiLabelTermName.text = strKey;
                }
                if (m_uiLabelTermNum != null)
                {
                    // The value is cut through ToolsForUI.GetTxtByWordMaxNum with a limit of 7 and
                    // an ellipsis marker.
                    m_uiLabelTermNum.text = ToolsForUI.GetTxtByWordMaxNum(strValue, 7, "…");
                }


            }
        }
        public void SetupAntiqueValue(string strValue)
        {
            if (!string.IsNullOrEmpty(strValue) && m_uiLabelTermNum != null)
            {
                m_uiLabelTermNum.text = strValue;
            }
        }

        public override void Release()
        {
            // nTextId returns to 0 before the base release.
            nTextId = 0;
            base.Release();
        }


    }
}
