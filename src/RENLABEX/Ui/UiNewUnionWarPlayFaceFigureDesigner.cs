/*
 * Closing is the only behaviour of this window: Init takes the logic object from UiLogic and wires
 * the close button, and a click asks that logic to close when the cast succeeded. ShowFinished and
 * Release only call the base class.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarPlayFaceFigureDesigner : NGUIDesignerBase
    {
        #region UI组件     

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiCloseBtn;
        #endregion
        private UiNewUnionWarPlayFaceFigureLogic m_logic = null;        

        public override void Init()
        {
            m_logic = this.UiLogic as UiNewUnionWarPlayFaceFigureLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, CloseUI);
            base.Init();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }     

        private void CloseUI(GameObject go)
        {
            if (this.m_logic != null)
            {
                m_logic.Close();
            }
        }
    }
}
