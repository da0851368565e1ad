/*
 * Backs the information tab shown when viewing another union. It keeps the CMoudlePlay passed to
 * its constructor and exposes it, the union info and the apply flag through read-only properties.
 * DesignerLoadFinish passes straight to the base class.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiUnionOtherInfoLogic : UiFrameViewLogic
	{
		//玩家工会信息界面
		private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CheckOtherUnionWindow/CheckOtherUnionWindow_InformationModel.prefab";

		private CMoudlePlay m_iMoudlePlay;
		//工会信息
		private CUnionInfo m_iUnionInfo;
		//工会申请状态
		private bool m_iUnionIsApply;

		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		public CUnionInfo UnionInfo
		{
			get { return m_iUnionInfo; }
		}

		/// <summary>
		/// 工会是否已经申请
		/// </summary>
		public bool IsApply
		{
			get { return m_iUnionIsApply; }
		}

		/// <summary>
		/// 发送申请事件
		/// </summary>
		public DelegateSendApplyJoinUnion EventSendApplyJoinUnion;

		/// <summary>
		/// This is the handler type for EventSendApplyJoinUnion, and it takes no arguments.
		/// </summary>
		public delegate void DelegateSendApplyJoinUnion();

		public UiUnionOtherInfoLogic(CMoudlePlay moudlePlay)
		{
			m_iMoudlePlay = moudlePlay;
		}

		public override void Open()
		{
		}

		public override void Close()
		{
		}

		/// <summary>
		/// UI设计器加载完成
		/// </summary>
		public override void DesignerLoadFinish()
		{

			base.DesignerLoadFinish();

		}

		#region 事件

		/// <summary>
		/// 申请状态改变
		/// </summary>
		/// <param name="unionId"></param>
		private void OnDelegateUnionApplyState(int unionId)
		{

		}

		#endregion
	}
}
