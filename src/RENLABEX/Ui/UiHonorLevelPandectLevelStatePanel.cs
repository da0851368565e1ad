/*
 * Shows whether one honor level is reached and whether it is the selected one, by toggling three
 * GameObjects.
 */
using UnityEngine;

namespace RENLABEX.Ui {
    public class UiHonorLevelPandectLevelStatePanel : NGUIPanelBase {

        /// <summary>
        /// 满足的开关
        /// </summary>
        [SerializeField]
        [Tooltip("满足的开关")]
        GameObject m_uiSatisfySwithch = null;

        /// <summary>
        /// 未满足的开关
        /// </summary>
        [SerializeField]
        [Tooltip("未满足的开关")]
        GameObject m_uiUnSatisfySwithch = null;

        /// <summary>
        /// 选中的开关
        /// </summary>
        [SerializeField]
        [Tooltip("选中的开关")]
        GameObject m_uiSelectStateSwitch = null;

        /// <summary>
        /// Shows exactly one of the satisfied and unsatisfied objects; the selection marker is
        /// cleared unless bSelect is true.
        /// </summary>
        public void SetUp(bool bSatisfy,bool bSelect = false)
        {
            CommonDesigner.SetObjectVisable(m_uiSatisfySwithch, bSatisfy);
            CommonDesigner.SetObjectVisable(m_uiUnSatisfySwithch, !bSatisfy);
            SetSelcet(bSelect);
        }
        public void SetSelcet(bool bSelect)
        {
            CommonDesigner.SetObjectVisable(m_uiSelectStateSwitch, bSelect);
        }
    }
}
