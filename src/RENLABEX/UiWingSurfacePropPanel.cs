/*
 * Shows a property's name and current value, and adds an up arrow with the next value only when
 * the next level's value is higher. The name comes from PropertyData, and an unknown id leaves the
 * row unchanged.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiWingSurfacePropPanel : NGUIPanelBase
        {
            #region ------------------------字段------------------------
            /// <summary>
            /// 属性名称
            /// </summary>
            [SerializeField,Header("属性名称")] private UILabel m_uiLabelName;

            /// <summary>
            /// 属性值
            /// </summary>
            [SerializeField,Header("属性值")] private UILabel m_uiLabelValue;

            /// <summary>
            /// 增长的箭头
            /// </summary>
            [SerializeField,Header("增长的箭头")] private GameObject m_objUpRoot;

            /// <summary>
            /// 增长至的属性值
            /// </summary>
            [SerializeField,Header("增长至的属性值")] private UILabel m_uiLabelNewValue;
            #endregion

            #region ------------------------------
            /// <summary>
            /// 刷新属性
            /// </summary>
            /// <param name="nId">属性ID</param>
            /// <param name="nNextLvValue">下一等级属性数值</param>
            /// <param name="nCurValue">当前等级属性数值</param>
            public void Setup(int nId, int nNextLvValue, int nCurValue)
            {
                PropertyData aPropertyData = null;
                if (PropertyData.Dict.TryGetValue(nId, out aPropertyData))
                {
                    if (aPropertyData != null)
                    {
                        if (m_uiLabelName != null
                            && aPropertyData.clt_show != null)
                        {
                            m_uiLabelName.text = aPropertyData.clt_show;
                        }
                        if (m_uiLabelValue)
                        {
                            m_uiLabelValue.text = nCurValue.ToString();
                        }
                        // Example: current 50 and next 60 show the arrow with 60, while a next
                        // value that is equal or lower hides both the arrow and the new value
                        // label.
                        bool bIsShowUp = nNextLvValue > nCurValue;
                        CommonDesigner.SetObjectVisable(m_uiLabelNewValue, bIsShowUp);
                        CommonDesigner.SetObjectVisable(m_objUpRoot, bIsShowUp);
                        if(bIsShowUp)
                        {
                            m_uiLabelNewValue.text = nNextLvValue.ToString();
                        }
                    }
                }
            }
            #endregion
        }
    }
}
