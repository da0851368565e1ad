/*
 * Holds the data for the luck-wheel points-exchange box window. SetBoxInfo stores the wheel data,
 * the list of box ids already received and the player's score. It then sorts the wheel data's
 * ltExchangeBox in place so unclaimed boxes come first, each group by ascending id, and fires
 * EventRefrehUI. Open queues the window and box prefabs; Close clears the event.
 */
using System.Collections.Generic;
using UnityEngine;
using message;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui{
	public class UiOperateLuckWheelExchangeBoxLogic : BomberUiLogicBase{
		public CNewLuckWheelData LuckData{
			get;
			private set;
		}
		public CLogicOperateActivity LogicOperate{
			get;
			private set;
		}
		//我的积分
		public int MyLuckWheelScore{
			get;
			private set;
		}
		const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/ui_LuckWheel_RankBoxWindow.prefab";
		//宝箱资源
		public const string strBoxItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/LuckWheelRankWindow_RankBoxModel.prefab";
		/// <summary>
		/// The caller's list, held by reference. A null list makes every box count as unclaimed in
		/// isGet.
		/// </summary>
		public List<int> ltHaveGotBoxId;
		public System.Action EventRefrehUI;
		public UiOperateLuckWheelExchangeBoxLogic(CLogicOperateActivity _logicoperate){
			LogicOperate = _logicoperate;
		}
		public override void Close()
		{
			EventRefrehUI = null;
			base.Close ();
		}
		public override void Open ()
		{
			AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
			AddNeedResources(strBoxItem, TUiResourceType.EPanel);
			base.Open ();
		}
		public void SetBoxInfo(CNewLuckWheelData _data, List<int> _ltHaveGotBoxId, int MyScore){
			LuckData = _data;
			ltHaveGotBoxId = _ltHaveGotBoxId;
			// Sorts the shared wheel data's own list in place, so its owner sees the new order
			// too.
			LuckData.ltExchangeBox.Sort(SortData);
			MyLuckWheelScore = MyScore;
			if(EventRefrehUI != null){
				EventRefrehUI();
			}
		}
		bool isGet(int id){
			return (ltHaveGotBoxId != null && ltHaveGotBoxId.Contains(id));
		}
		/// <summary>
		/// Claimed boxes sort after unclaimed ones, with ties broken by id. For example, claimed 3
		/// and unclaimed 5 and 2 give the order 2, 5, 3.
		/// </summary>
		int SortData(CNewLuckWheelBoxData a, CNewLuckWheelBoxData b){
			if(isGet(a.nId) && !isGet(b.nId)){
				return 1;
			}
			if(!isGet(a.nId) && isGet(b.nId)){
				return -1;
			}
			if(a.nId > b.nId){
				return 1;
			}
			if(a.nId < b.nId){
				return -1;
			}
			return 0;
		}

	}
}
