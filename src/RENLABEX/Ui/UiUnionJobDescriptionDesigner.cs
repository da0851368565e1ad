/*
 * Runs a small dialog whose only control is a close button. Init gets the logic after base.Init
 * and wires the button, so a click asks that logic to close.
 */
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiUnionJobDescriptionDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        private UiUnionJobDescriptionLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = this.UiLogic as UiUnionJobDescriptionLogic;

            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
        }

        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.Close();
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
