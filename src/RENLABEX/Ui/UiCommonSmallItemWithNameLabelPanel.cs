/*
 * Shows an item frame with a name label underneath. Init passes this panel's UiLogic to the inner
 * frame before initializing it, and Release frees the frame before the base panel. SetData sends
 * the item id and count to the frame and sets the label from a text id.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// <通用物品小框，带名字——代码生成>
    /// </summary>
    public class UiCommonSmallItemWithNameLabelPanel : NGUIPanelBase
    {
        [SerializeField,
            Tooltip("通用物品框")]
        public UiCommonSmallItemPanel CommonSmallItemPanel = null;
        [SerializeField,
            Tooltip("物品名字")]
        public UILabel m_nItemName;

        public override void Init()
        {
            base.Init();
            if (CommonSmallItemPanel != null)
            {
                // The inner frame is given the logic before its own Init runs, so that Init can
                // already use it.
                CommonSmallItemPanel.UiLogic = UiLogic;
                CommonSmallItemPanel.Init();
            }
        }
        public override void Release()
        {
            if (CommonSmallItemPanel != null)
                CommonSmallItemPanel.Release();

            base.Release();
        }

        /// <summary>
        /// A missing frame or label is skipped on its own, so either part can be left unassigned in
        /// the prefab.
        /// </summary>
        public void SetData(int id, int Num, int nameTxtId)
        {
            if (CommonSmallItemPanel != null)
                CommonSmallItemPanel.SetData(id, Num);

            if(m_nItemName != null)
                m_nItemName.text = CTools.GetTextByStrID(nameTxtId);
        }
    }
}
