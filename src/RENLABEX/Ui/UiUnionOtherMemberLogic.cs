/*
 * Backs the member tab shown when viewing another union. Open closes the tab if it is already
 * showing, queues the member window prefab as a UI resource and the member list prefab as a panel,
 * reads the union id from Paras[0] and then opens the base view. strPanelPath exposes the list
 * prefab path, and EventShowMenuList carries one CUnionMemberInfo to its handlers.
 */
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiUnionOtherMemberLogic : UiFrameViewLogic
	{
		//玩家工会信息界面
		private const string m_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CheckOtherUnionWindow/CheckOtherUnionWindow_memberModel.prefab";
	
		private const string m_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CheckOtherUnionWindow/CheckOtherUnionWindow_memberlistModel.prefab";
	
		private CMoudlePlay m_iMoudlePlay;

		//工会信息
		private int m_unionId;


		public string strPanelPath
		{
			get { return m_strPanelPath; }
		}

		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		public int UnionId
		{
			get { return m_unionId; }
		}

		public DelegateShowMenuList EventShowMenuList;

		public delegate void DelegateShowMenuList(CUnionMemberInfo cUnionMemberInfo);
	
		public UiUnionOtherMemberLogic(CMoudlePlay moudlePlay)
		{
			m_iMoudlePlay = moudlePlay;
		}

		public override void Open()
		{
			if (IsShowing)
			{
				Close();
			}
			AddNeedResources(m_strPath, BomberUiLogicBase.TUiResourceType.EUi, false);
			AddNeedResources(m_strPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);

			// Paras must be non-null, and its first entry must be a boxed int; otherwise this
			// throws NullReferenceException or InvalidCastException.
			m_unionId =(int)Paras[0];

			base.Open();
		}
		public override void Close()
		{
			base.Close();
			
		}
		/// <summary>
		/// UI设计器加载完成
		/// </summary>
		public override void DesignerLoadFinish()
		{

			base.DesignerLoadFinish();
		}
	}
}
