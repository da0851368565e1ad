/*
 * Shows one property's icon, name and value, and can briefly show an increase from an old value to
 * a new one. Setup fills the row and, when showUp is set, schedules OnReSet through TimeCallBack
 * 1.5 seconds later. OnReSet hides the increase and leaves only the new value. m_nNewValue carries
 * that value between the two calls.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiWingQianghuaPropPanel : NGUIPanelBase
        {
            #region ------------------------字段------------------------
            /// <summary>
            /// 属性图标
            /// </summary>
            [SerializeField,Header("属性图标")] private UISprite m_spriteIcon;

            /// <summary>
            /// 属性名称
            /// </summary>
            [SerializeField,Header("属性名称")] private UILabel m_uiLabelName;

            /// <summary>
            /// 属性值
            /// </summary>
            [SerializeField,Header("属性值")] private UILabel m_uiLabelValue;

            /// <summary>
            /// 增长的属性根节点
            /// </summary>
            [SerializeField,Header("增长的属性根节点")] private GameObject m_objUpRoot;

            /// <summary>
            /// 增长至的属性值
            /// </summary>
            [SerializeField,Header("增长至的属性值")] private UILabel m_uiLabelNewValue;

            /// <summary>
            /// 增长至的属性数值
            /// </summary>
            private int m_nNewValue;
            #endregion

            #region ------------------------------
            /// <summary>
            /// 刷新属性
            /// </summary>
            /// <param name="nId">属性ID</param>
            /// <param name="nValue">属性数值</param>
            /// <param name="showUp">是否显示+属性的显示</param>
            /// <param name="nOldValue">如果显示增长节点是的原有属性值</param>
            public void Setup(int nId, int nValue, bool showUp = false,int nOldValue = 0)
            {
                // Cancels any reset still pending from an earlier Setup, so it can't hide the
                // increase or overwrite the label after this call.
                TimeCallBack.StopAllSelf(this);
                PropertyData aPropertyData = null;
                // An unknown id leaves the row untouched, apart from the cancelled reset.
                if (PropertyData.Dict.TryGetValue(nId, out aPropertyData))
                {
                    if (aPropertyData != null)
                    {
                        SetIcon(m_spriteIcon, aPropertyData.icon_id);
                        if (m_uiLabelName != null
                            && aPropertyData.clt_show != null)
                        {
                            m_uiLabelName.text = aPropertyData.clt_show;
                        }
                        // Example: nOldValue 100 and nValue 120 show 100 with 120 beside it for
                        // 1.5 seconds, then 120 alone.
                        if (showUp)
                        {
                            //展示状态
                            if (m_uiLabelValue)
                            {
                                m_uiLabelValue.text = nOldValue.ToString();
                            }
                            if(m_uiLabelNewValue)
                            {
                                m_uiLabelNewValue.text = nValue.ToString();
                            }
                            if (m_objUpRoot)
                            {
                                m_objUpRoot.SetActive(true);
                            }
                            m_nNewValue = nValue;
                            TimeCallBack.BeginForNormalCallBack(this, 1.5f, new TimeCallBack.DelegateNormalCallBack(OnReSet));
                        }
                        else
                        {
                            // Without showUp, nOldValue is ignored and the increase root is
                            // hidden.
                            if (m_objUpRoot)
                            {
                                m_objUpRoot.SetActive(false);
                            }
                            if(m_uiLabelValue)
                            {
                                m_uiLabelValue.text = nValue.ToString();
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Called by the timer with this panel as the target; iTarget isn't read.
            /// </summary>
            private void OnReSet(object iTarget)
            {
                if (m_objUpRoot)
                {
                    m_objUpRoot.SetActive(false);
                }
                if (m_uiLabelValue)
                {
                    // This uses the value stored by Setup, so m_uiLabelNewValue may be absent.
                    m_uiLabelValue.text = m_nNewValue.ToString();
                }
            }
            #endregion
        }
    }
}
