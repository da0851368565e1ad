/*
 * Rule window that only wires its close button to the logic's Close.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInvadeRuleDesigner : NGUIDesignerBase
    {
        [Header("关闭按钮")]
        public GameObject m_objCloseBtn;

        private UiUnionInvadeRuleWndLogic m_uiLogic;

        public override void Init()
        {
            // Because of the as cast, a logic of another type yields null, and the close button
            // then does nothing.
            m_uiLogic = this.UiLogic as UiUnionInvadeRuleWndLogic;

            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);

            base.Init();
        }

        void OnClickClose(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
