/*
 * Confirmation dialog for leaving a dragon team that is in preparation. A team leader sees the
 * cancel-create text and button. Anyone else sees the cancel-response text and button, and each
 * text is filled with the preparing group's name. Handlers are attached and the text is built in
 * ShowFinished, so the dialog reads DragonLogic's state when it appears. Each cancel button sends
 * its request and then closes the dialog. The close and think buttons only close it.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 取消面板
    /// </summary>
    [BomberUiPanelEditor]
    public class UIDragonTeamCancleDesigner : NGUIDesignerBase
    {
        #region 面板控件
        [SerializeField]
        [Header("取消创建文本")]
        private UILabel m_CancleCreateLabel;
        [SerializeField]
        [Header("取消响应文本")]
        private UILabel m_CancleResponseLabel;
        [SerializeField]
        [Header("取消创建Btn")]
        /// <summary> 退出队伍按钮 </summary>
        private GameObject m_CancleCreateBtn;
        [SerializeField]
        [Header("取消响应Btn")]
        /// <summary> 取消响应队伍按钮 </summary>
        private GameObject m_CancleResponseBtn;
        [SerializeField]
        [Header("想想Btn")]
        /// <summary> 取消解散队伍按钮 </summary>
        private GameObject m_ThinkBtn;
        [SerializeField]
        [Header("关闭Btn")]
        /// <summary> 关闭按钮 </summary>
        private GameObject m_CloseBtn;
        #endregion

        #region 变量
        private UIDragonTeamCancleLogic CancleLogic;
        #endregion

        #region 初始化/释放
        public override void Init()
        {
            // All handlers and InitUI reach the dragon data through this cast without a null
            // check.
            CancleLogic = UiLogic as UIDragonTeamCancleLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            RegisterEvents();
            InitUI();
        }

        public override void Release()
        {
            // Any TimeCallBack timers owned by this instance are stopped before the base release.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化界面
        /// </summary>
        void InitUI()
        {
            // BTeamLeader chooses the branch. Both labels and both buttons are set in each branch,
            // so exactly one label and button pair shows.
            if (CancleLogic.MoudlePlay.DragonLogic.BTeamLeader)
            {
                CommonDesigner.SetObjectVisable(m_CancleResponseLabel.gameObject, false);
                CommonDesigner.SetObjectVisable(m_CancleCreateLabel.gameObject, true);
                CommonDesigner.SetObjectVisable(m_CancleCreateBtn, true);
                CommonDesigner.SetObjectVisable(m_CancleResponseBtn, false);
                // The prompt template is formatted with the group name as its first argument and
                // then passed through GetTextByText. This requires DragonTeamInfo.preparationInfo
                // to be non-null.
                m_CancleCreateLabel.text = CTools.GetTextByText(string.Format(CommonLogicDesigner.ShowPromptMessage(90095263), 
                    CancleLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.groupName));
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_CancleResponseLabel.gameObject, true);
                CommonDesigner.SetObjectVisable(m_CancleCreateLabel.gameObject, false);
                CommonDesigner.SetObjectVisable(m_CancleCreateBtn, false);
                CommonDesigner.SetObjectVisable(m_CancleResponseBtn, true);
                // The same formatting is applied here, using the response prompt in place of the
                // create prompt.
                m_CancleResponseLabel.text = CTools.GetTextByText(string.Format(CommonLogicDesigner.ShowPromptMessage(90095262), 
                    CancleLogic.MoudlePlay.DragonLogic.DragonTeamInfo.preparationInfo.groupName));
			}
		}

		#endregion

		#region 点击事件
		private void RegisterEvents()
        {
            ToolsForUI.AddClickEvent(m_CloseBtn, OnClickClose);
            // The think button shares the close handler, so choosing to reconsider sends nothing.
            ToolsForUI.AddClickEvent(m_ThinkBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_CancleCreateBtn, OnCancleCreate);
            ToolsForUI.AddClickEvent(m_CancleResponseBtn, OnCancleResponse);
        }

        private void CancleEvents()
        {
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="vObj"></param>
        private void OnClickClose(GameObject vObj)
        {
            CancleLogic.Close();
        }

        /// <summary>
        /// 取消创建按钮事件
        /// </summary>
        /// <param name="vObj"></param>
        private void OnCancleCreate(GameObject vObj)
        {
            // The request is sent before Close, while CancleLogic is still available for the send.
            CancleLogic.CancleCreateUpMsg();
            CancleLogic.Close();
        }

        /// <summary>
        /// 取消响应按钮事件
        /// </summary>
        /// <param name="vObj"></param>
        private void OnCancleResponse(GameObject vObj)
        {
            CancleLogic.CancleResponseUpMsg();
            CancleLogic.Close();
        }

		#endregion
	}
}
