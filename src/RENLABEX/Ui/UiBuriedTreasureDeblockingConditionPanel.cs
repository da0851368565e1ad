/*
 * Draws one unlock-condition row: the label shows the collection stage number, and exactly one of
 * the unlocked and locked markers is visible, chosen by the flag.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 藏宝解锁条件的一行：收集阶段数，已解锁和未解锁显示不同的标记
    /// </summary>
    public class UiBuriedTreasureDeblockingConditionPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("条件")]
        private UILabel m_uiLabelDesc = null;
        [SerializeField, Tooltip("已解锁")]
        private GameObject m_objDeblock = null;
        [SerializeField, Tooltip("未解锁")]
        private GameObject m_objLock = null;

        public void SetDesc(bool bIsDeblock, int nCollectionStage)
        {
            if (m_uiLabelDesc != null)
            {
                m_uiLabelDesc.text = nCollectionStage.ToString();
            }
            CommonDesigner.SetObjectVisable(m_objDeblock, bIsDeblock);
            CommonDesigner.SetObjectVisable(m_objLock, !bIsDeblock);
        }
    }
}
