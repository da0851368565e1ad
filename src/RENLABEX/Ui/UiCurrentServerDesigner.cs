/*
 * Fills a small popup's hint and level labels once, from the attached UiCurrentServerLevelLogic,
 * and wires a close button that shuts the popup through that logic. The labels are read only in
 * Init, so changes in the logic afterwards are not shown.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCurrentServerDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("等级")]
        UILabel m_labelLevel;
        [SerializeField]
        [Header("封印提示内容")]
        UILabel m_labelHint;
        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_objClose;
        public override void Init()
        {
            base.Init();
            if(m_labelHint != null)
            {
                m_labelHint.text = (UiLogic as UiCurrentServerLevelLogic).HintText;
            }
            if(m_labelLevel != null)
            {
                m_labelLevel.text = (UiLogic as UiCurrentServerLevelLogic).SealLevel.ToString();
            }
            // Clicking m_objClose closes the popup through its logic.
            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
        }
        void OnClickClose(GameObject go)
        {
            this.UiLogic.Close();
        }
    }

}
