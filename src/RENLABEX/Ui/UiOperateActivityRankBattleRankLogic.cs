/*
 * Requests a rank list from the server and turns the reply into a display list for a rank window.
 * Open(int, string, string) stores the rank type and titles, registers HandleSResponseRankListMsg
 * for message 648 and sends the request. Only when the reply arrives does the handler rebuild
 * ltRankInfo, report the player's own rank and score through EventSetSelfRankInfo, and call
 * Open(), which queues the window and row prefabs before base.Open. Type 310 replies become a
 * union list; other types become a window of player rows around the player's own position.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
namespace RENLABEX.Ui{
	/// <summary>
	/// 该界面基本为 活动-公会乱斗-fight排行使用逻辑
	/// </summary>
	public class UiOperateActivityRankBattleRankLogic : BomberUiLogicBase {
		/// <summary>
		/// 排行榜玩家缓存信息。
		/// </summary>
		public class CRankPlayerInfo{
			/// <summary>
			/// Rank position copied from the reply; ltRankInfo is sorted ascending on this value.
			/// </summary>
			public int nRankLevel = 0;
			public int Carrer = 0;
			public int Sex = 0;
			public string sName;
			public string UnionName;
			public int RankValue = 0;//排行值
			public int peakLevel = 0;
			public int nVipLv = 0;
		}
		/// <summary>
		/// True when the last reply had type 310. Union rows then carry only union name, rank and
		/// value, and the player-only fields stay 0 or empty.
		/// </summary>
		public bool bIsUnionRank{
			get;
			private set;
		}
		public bool bMyInRank{
			get;
			private set;
		}
		public int MyRankScore{
			get;
			private set;
		}
		/// <summary>
		/// Own rank from the reply, or 0 when not in rank. The handler also uses it as the index
		/// that splits the player list into rows above and below the player.
		/// </summary>
		public int MyRankLevel{
			get;
			private set;
		}
		public int RankType{
			get;
			private set;
		}
		public string strRankName{
			get;
			private set;
		}
		public string strRankValueName{
			get;
			private set;
		}
		const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/ui_RankBattleRankWindow.prefab";
		public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/RankBattleRankWindowList_Model.prefab";
        public const string strUnionItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/RankBattleRankWindowList_ModelNew.prefab";
        /// <summary>
        /// Cap for the player list. The second loop stops only once the list holds more than this,
        /// so the list has at most 21 rows.
        /// </summary>
        const int ShowRankCount = 20;

		public List<CRankPlayerInfo> ltRankInfo = new List<CRankPlayerInfo>();
		/// <summary>
		/// Called with (MyRankLevel, MyRankScore) on every reply, before ltRankInfo is rebuilt.
		/// Close clears it.
		/// </summary>
		public System.Action<int, int> EventSetSelfRankInfo;
		void HandleSResponseRankListMsg(SResponseRankListMsg648 _msg){
			bMyInRank = _msg.isInRank;
			MyRankScore = _msg.roleRankPara;
			// For type 101, a secondary value of 0 or more replaces the score; a value of -1 or
			// less keeps roleRankPara.
			if(_msg.typdId == 101 && _msg.roleRankPara2 > -1){
				MyRankScore = _msg.roleRankPara2;
			}
			if(_msg.isInRank){
				MyRankLevel = _msg.roleRank;
			}else{
				MyRankLevel = 0;
			}
			if(EventSetSelfRankInfo != null){
				EventSetSelfRankInfo(MyRankLevel, MyRankScore);
			}
			ltRankInfo.Clear();
			bIsUnionRank = _msg.typdId == 310;
			if(_msg.typdId == 310){
				if(_msg.unionRankData != null){
					for(int i = 0; i < _msg.unionRankData.Count; i++){
						UnionRankDataInfo cinfo = _msg.unionRankData[i];
						CRankPlayerInfo info = new CRankPlayerInfo();
						info.Carrer = 0;
						info.sName = "";
						info.UnionName = cinfo.unionName;
						info.Sex = 0;
						info.nRankLevel = cinfo.rank;
						info.RankValue = cinfo.rankPara;
						info.peakLevel = 0;
						info.nVipLv = 0;
						ltRankInfo.Add(info);
					}
					// Sorts ascending by rank; a single entry is left as it is.
					if(ltRankInfo.Count > 1){
						ltRankInfo.Sort(delegate(CRankPlayerInfo x, CRankPlayerInfo y){
							return x.nRankLevel - y.nRankLevel;
						});
					}
				}
			}else if(_msg.roleRankData != null){
				// Walks from the player's own index (MyRankLevel - 1) toward index 0 and takes at
				// most 10 rows, counting the player. For example, MyRankLevel 15 takes indices 14
				// down to 5. With MyRankLevel 0 this loop does not run.
				for(int i = (MyRankLevel - 1); i >= 0; i--){
					RoleRankDataInfo cinfo = _msg.roleRankData[i];
					CRankPlayerInfo info = new CRankPlayerInfo();
					info.Carrer = cinfo.carrer;
					info.sName = cinfo.name;
					info.UnionName = cinfo.unionName;
					info.Sex = cinfo.sex;
					info.nRankLevel = cinfo.rank;
					info.RankValue = cinfo.rankPara;
					info.peakLevel = cinfo.peakLevel;
					info.nVipLv = cinfo.vipLevel;
					ltRankInfo.Add(info);
					if(ltRankInfo.Count >= 10){
						break;
					}
				}
				// Continues from index MyRankLevel, the rows after the player, until the list
				// exceeds ShowRankCount. After the 10 rows in the example above, indices 15 to 25
				// add 11 more for 21 in total. When the player is not in rank, this loop alone
				// takes indices 0 to 20.
				for(int i = MyRankLevel; i < _msg.roleRankData.Count; i++){
					RoleRankDataInfo cinfo = _msg.roleRankData[i];
					CRankPlayerInfo info = new CRankPlayerInfo();
					info.Carrer = cinfo.carrer;
					info.sName = cinfo.name;
					info.UnionName = cinfo.unionName;
					info.Sex = cinfo.sex;
					info.nRankLevel = cinfo.rank;
					info.RankValue = cinfo.rankPara;
					info.peakLevel = cinfo.peakLevel;
					info.nVipLv = cinfo.vipLevel;
					ltRankInfo.Add(info);
					if(ltRankInfo.Count > ShowRankCount){
						break;
					}
				}
				// The first loop added rows in descending rank, so this sort restores ascending
				// order for the whole list.
				ltRankInfo.Sort(delegate(CRankPlayerInfo x, CRankPlayerInfo y){
					return x.nRankLevel - y.nRankLevel;
				});
			}
			// The window is opened here, after ltRankInfo is rebuilt, not when the request is
			// sent.
			Open();
		}

		
		public override void Close()
		{
			EventSetSelfRankInfo = null;
			// Without this, any later 648 reply would run the handler again and reopen the window.
			ATPackage.Instance.UnregistResponseCallBack<SResponseRankListMsg648>(648, HandleSResponseRankListMsg);
			base.Close ();
		}
		public override void Open ()
		{
			AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
			AddNeedResources(strItemPath, TUiResourceType.EPanel);
		    AddNeedResources(strUnionItemPath, TUiResourceType.EPanel);
            base.Open ();
		}
		public void Open(int _RankType, string _RankTitle, string _RankValueName){
			RankType = _RankType;
			strRankName = _RankTitle;
			strRankValueName = _RankValueName;
			// The callback is registered before the request is sent, so the reply finds a handler;
			// Close removes the same callback.
			ATPackage.Instance.RegistResponseCallback<SResponseRankListMsg648>(648, HandleSResponseRankListMsg);
			CRequestRankListMsg647 msg = new CRequestRankListMsg647();
			// The reply's typdId carries this value back, and the handler branches on it.
			msg.typdId = _RankType;
			msg.isRankData = true;
			msg.camp = 1;
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
		}
	}
}
