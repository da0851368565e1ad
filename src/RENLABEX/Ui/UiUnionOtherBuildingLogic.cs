/*
 * Backs the building tab shown when viewing another union. Open queues the window, building, item
 * and union-info prefabs, then reads the union info, the list type and the apply flag from Paras.
 * It also subscribes to the union logic's apply event, and Close removes that subscription. When
 * an apply succeeds, the handler sets IsApply and raises EventSendApplyJoinUnion so the view can
 * refresh. EnterJoin opens an item message box that lists the items the union position requires.
 * Its send button passes the union id and ticket to TransToLeader, which sends a visit packet.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiUnionOtherBuildingLogic : UiFrameViewLogic
	{
		//玩家工会信息界面
		private const string strOtherUnionWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CheckOtherUnionWindow/CheckOtherUnionWindow_constructionModel.prefab";

		//工会信息建筑物
		public const string strBuildingPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CheckOtherUnionWindow/CheckOtherUnion_construction.prefab";

		//小道具
		public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

		//工会资料界面
		public const string strUnionInfoPath ="Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionMain_unionparticularsModel.prefab";

		private CMoudlePlay m_iMoudlePlay;
		//工会信息
		private CUnionInfo m_iUnionInfo;
		//工会申请状态
		private bool m_iUnionIsApply;
		//申请工会的方式
		private E_UnionListType m_eUnionListType;

		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		public CUnionInfo UnionInfo
		{
			get { return m_iUnionInfo; }
		}

		public UiUnionOtherBuildingLogic(CMoudlePlay moudlePlay)
		{
			m_iMoudlePlay = moudlePlay;
		}


		/// <summary>
		/// 工会是否已经申请
		/// </summary>
		public bool IsApply
		{
			get { return m_iUnionIsApply; }
		}

		/// <summary>
		/// 申请工会的方式
		/// </summary>
		public E_UnionListType UnionListType
		{
			get { return m_eUnionListType; }
		}

		/// <summary>
		/// 发送申请事件
		/// </summary>
		public DelegateSendApplyJoinUnion EventSendApplyJoinUnion;

		public delegate void DelegateSendApplyJoinUnion();

		public override void Open()
		{
			// Reopening closes the window first, so the apply handler is not subscribed twice.
			if (IsShowing)
			{
				Close();
			}

			AddNeedResources(strOtherUnionWindowPath, BomberUiLogicBase.TUiResourceType.EUi, false);
			AddNeedResources(strBuildingPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
			AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel, false);
			AddNeedResources(strUnionInfoPath, BomberUiLogicBase.TUiResourceType.EPanel, false);

            // The casts expect Paras in the order CUnionInfo, E_UnionListType, bool. If fewer than
            // three entries are given, the earlier values are kept.
            if (Paras != null &&Paras.Length >=3)
            {
                m_iUnionInfo = (CUnionInfo) Paras[0];
                m_eUnionListType = (E_UnionListType) Paras[1];
                m_iUnionIsApply = (bool) Paras[2];
            }

			#region 事件注册

			m_iMoudlePlay.LogicUnion.EventSendApplyJoinUniono += OnDelegateUnionApplyState;

			#endregion 事件注册

			base.Open();
		}

		public override void Close()
		{
			#region 事件解绑

			m_iMoudlePlay.LogicUnion.EventSendApplyJoinUniono -= OnDelegateUnionApplyState;

			#endregion 事件解绑
			
			base.Close();
		}

		#region 事件

		/// <summary>
		/// 申请状态改变
		/// </summary>
		/// <param name="unionId"></param>
		private void OnDelegateUnionApplyState(int unionId)
		{
			// The flag is set for any union id the event reports; unionId is not compared with
			// m_iUnionInfo.
			m_iUnionIsApply = true;

			if (EventSendApplyJoinUnion != null)
			{
				EventSendApplyJoinUnion();
			}
		}

		#endregion

		/// <summary>
		/// 申请加入
		/// </summary>
		public void UnionApply()
		{
			if (MoudlePlay != null)
			{
				// The union id comes from the CUnionInfo that Open read from Paras, so a null
				// m_iUnionInfo throws here.
				MoudlePlay.LogicUnion.SendApplyAddUnionMsg(m_iUnionInfo.UnionId);
			}
		}

		/// <summary>
		/// 请求进入工会
		/// </summary>
		/// <param name="_unionInfo"></param>
		public void EnterJoin(CUnionInfo _unionInfo)
		{
			UnionPositionData unionPositionData;
			// If the union position is not in the position table, no message box is shown.
			if (!AData<UnionPositionData >.Dict.TryGetValue(_unionInfo.UnionPosition,out unionPositionData))
				return;

			List<UiMessageBoxWithItemLogic.ItemDisplayInfo> itemDisplayInfos = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
			for (int i = 0; i < unionPositionData.resource.Length; i++)
			{
				//道具
				var itemDisPlay = new UiMessageBoxWithItemLogic.ItemDisplayInfo();
				// Each resource id must be in the item table, or the indexer throws
				// KeyNotFoundException.
				itemDisPlay.aItem = AData<ItemBaseData>.Dict[unionPositionData.resource[i]];
				itemDisPlay.eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_None;
				itemDisplayInfos.Add(itemDisPlay);
			}

			//传送1
			var aBtnDes1 = new UiMessageBoxWithItemLogic.BtnDesc();
			aBtnDes1.strBtnText = CTools.GetTextByStrID(90092223);
			aBtnDes1.EventCallback = () =>
			{
				// When GetItemCountIgnoreBind reports fewer than 1 of this item, the button shows
				// a notice only if that text entry exists. Nothing is sent and the box stays open.
				if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000001,true) < 1)
				{
					//提示材料不足									
					if (AData<TxtData>.Dict.ContainsKey(90091077))
						m_iMoudlePlay.ShowNotice(string.Format(AData<TxtData>.Dict[90091077].Txt, CTools.GetTextByStrID(90021502)), 0, true,false);
				}
				else
				{
					//如果处于回城状态  退出自动回城状态
					m_iMoudlePlay.World.Self.Stop();
					// The box closes only when SendToServer reports that the packet was sent;
					// otherwise it stays open.
					if (TransToLeader(_unionInfo.UnionId,_unionInfo.UnionTicket))
					{
						m_iMoudlePlay.MessageBoxWithItemLogic.Close();
					}
				}
			};

			//传送2
			var aBtnDes2 = new UiMessageBoxWithItemLogic.BtnDesc();
			aBtnDes2.strBtnText = CTools.GetTextByStrID(90094694);
			aBtnDes2.EventCallback = () =>
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			};
			// A box that is already showing is closed first, so it reopens with this content.
			if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			}
			// The close button, aBtnDes2, is passed ahead of the send button, aBtnDes1. The ticket
			// value is formatted into the message text.
			m_iMoudlePlay.MessageBoxWithItemLogic.SetupData(CTools.GetTextByStrID(90094695), CTools.GetTextByStrID(90091228,_unionInfo.UnionTicket), CTools.GetTextByStrID(90090087),
				itemDisplayInfos.ToArray(), aBtnDes2, aBtnDes1, true, "");
			m_iMoudlePlay.MessageBoxWithItemLogic.Open();
		}

		//传送
		public bool TransToLeader(int unionid,int ticket)
		{
		  CVisitUnionBaseMsg585 pack = new CVisitUnionBaseMsg585();
		    pack.unionId = unionid;
		    pack.ticket = ticket;
			// The result of SendToServer is returned, and EnterJoin's send button uses it to
			// decide whether to close the box.
			return ATPackage.Instance.SendToServer(pack, m_iMoudlePlay.Master.NetGame, null);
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
