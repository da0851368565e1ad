/*
 * Connects the close button and the two mode buttons of a mode-selection panel to its logic
 * object. Init casts the base UiLogic to UiSelectModelLogic and registers one click handler per
 * button. Each handler forwards to the logic only while that reference is set. Release clears the
 * reference, so clicks after release do nothing.
 */
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    class UiSelectModelDesigner : NGUIDesignerBase
    {

        /// <summary>
        /// 模式选择关闭
        /// </summary>
        public UIButton m_ButtonClose;

        /// <summary>
        /// 模式选择潜伏
        /// </summary> 
        public UIButton m_Buttonqianfu;

        /// <summary>
        /// 模式选择掠夺
        /// </summary>
        public UIButton m_Buttonluedo;


        UiSelectModelLogic m_iSelectModelLogic;
        public UiSelectModelDesigner()
        {
            // GetType() gives the runtime type, so this holds the namespace-qualified name, such
            // as "RENLABEX.Ui.UiSelectModelDesigner", or a subclass's name when one is built.
            this.strTypeName = this.GetType().ToString();

        }

        /// <summary>
        /// 初始化Ui内部变量
        /// </summary>
        public override void Init()
        {
            base.Init();
            #region 界面组件的获取
            // A UiLogic of another type throws InvalidCastException here. A null UiLogic casts to
            // null, and the three handlers then ignore clicks.
            m_iSelectModelLogic = (UiSelectModelLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_ButtonClose.gameObject, ButtonClose);
            ToolsForUI.AddClickEvent(m_Buttonqianfu.gameObject, Buttonqianfu);
            ToolsForUI.AddClickEvent(m_Buttonluedo.gameObject, Buttonluedo);
            #endregion
        }

        

        /// <summary>
		/// 析构过程
		/// </summary>
		public override void Release()
        {
            if (null != m_iSelectModelLogic)
            {
                // With the reference cleared, the null checks in the click handlers turn later
                // clicks into no-ops.
                m_iSelectModelLogic = null;
            }
            base.Release();
        }

        /// <summary>
		/// 点击关闭相应函数
		/// </summary>
        void ButtonClose(GameObject go)
        {
            if (null != m_iSelectModelLogic)
            {
                m_iSelectModelLogic.Close();
             
            }            
        }

        /// <summary>
        /// 点击潜伏
        /// </summary>
        void Buttonqianfu(GameObject go)
        {
            if (null != m_iSelectModelLogic)
            {
                m_iSelectModelLogic.ClickLurk();
            }
        }

        /// <summary>
		/// 点击掠夺
		/// </summary>
        void Buttonluedo(GameObject go)
        {
            if (null != m_iSelectModelLogic)
            {
                m_iSelectModelLogic.ClickpLunder();
            }
        }

    }



}
