/*
 * Builds the luck-wheel rank window's rows from the wheel's reward tiers and a rank reply.
 * SetUIInfo must run first: it stores the wheel data and countdown text and empties the rows.
 * SetRankInfo then reads LuckData.ltRankingReward, adds one row per tier whose lowest rank appears
 * in the reply, records the player's tier in MyInfo, and fires EventRefrehUI. UpdateCDTime
 * forwards countdown text from the owning wheel window, and Close clears both events.
 */
using System.Collections.Generic;
using UnityEngine;
using message;
using RENLABEX.Game;
using RENLABEX.Data;
namespace RENLABEX.Ui{
	public class UiOperateLuckWheelRankLogic : BomberUiLogicBase{
		public CLogicOperateActivity LogicOperate{
			get;
			private set;
		}

		public CNewLuckWheelData LuckData{
			get;
			private set;
		}
		public string strCDTime{
			get;
			private set;
		}
		public bool bMyInRank{
			get;
			private set;
		}
		public int MyRankLevel{
			get;
			private set;
		}
		public int MyRankScore{
			get;
			private set;
		}
		public bool bShowRankSprite{
			get;
			private set;
		}
		/// <summary>
		/// Reward tier that holds the player's rank, set during SetRankInfo.
		/// </summary>
		public CNewLuckWheelData.CRankAwardInfo MyInfo{
			get;
			private set;
		}
		const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/ui_LuckWheel_RankWindow.prefab";
		//名次资源
		public const string strRankItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/LuckWheelRankWindow_BigRankModel.prefab";
		//奖励样式资源
		public const string strCommonItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
		public System.Action EventUpdateCDTime;
		public System.Action EventRefrehUI;
		public List<CLuckWheelRankInfo> ltRankInfo;
		public UiOperateLuckWheelRankLogic(CLogicOperateActivity _logicoperate){
			LogicOperate = _logicoperate;
		}
		public override void Close()
		{
			EventRefrehUI = null;
			EventUpdateCDTime = null;
			base.Close ();
		}
		public override void Open ()
		{
			AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
			AddNeedResources(strRankItem, TUiResourceType.EPanel);
			AddNeedResources(strCommonItem, TUiResourceType.EPanel);
			base.Open ();
		}
		public void UpdateCDTime(string _strTime){
			strCDTime = _strTime;
			if(EventUpdateCDTime != null){
				EventUpdateCDTime();
			}
		}
		public void SetUIInfo(CNewLuckWheelData _data, string _strCDTime){
			if(ltRankInfo == null){
				ltRankInfo = new List<CLuckWheelRankInfo>();
			}
			ltRankInfo.Clear();
			strCDTime = _strCDTime;
			LuckData = _data;
		}
		/// <summary>
		/// 转盘排行榜更新
		/// </summary>
		/// <param name="_msg">Message message.</param>
		public  void SetRankInfo(SResponseRankListMsg648 _msg){
			// Taken from the reply, but reset to false at the end if the rank lies outside every
			// tier.
			bMyInRank = _msg.isInRank;
			MyRankScore = _msg.roleRankPara;
			if(_msg.isInRank){
				MyRankLevel = _msg.roleRank;
			}else{
				MyRankLevel = 0;
			}
			if(_msg.roleRankData != null){
				if(ltRankInfo == null){
					ltRankInfo = new List<CLuckWheelRankInfo>();
				}
				ltRankInfo.Clear();
				// Highest maxlevel over all tiers, including tiers that get no row.
				int nMaxRank = 0;
				if(LuckData.ltRankingReward != null){
					for(int i = 0; i < LuckData.ltRankingReward.Count; i++){
						CLuckWheelRankInfo Info = new CLuckWheelRankInfo();
						CNewLuckWheelData.CRankAwardInfo Awardinfo = LuckData.ltRankingReward[i];
						if(Awardinfo.maxlevel > nMaxRank){
							nMaxRank = Awardinfo.maxlevel;
						}
						//优先处理排名相同的
						RoleRankDataInfo data = _msg.roleRankData.Find(p=>p.rank == Awardinfo.minlevel);
						// A tier is shown only when some entry holds its minlevel rank. For
						// example, a 4–10 tier with nobody at rank 4 gets no row.
						if(data != null){
							// A single-rank tier shows that entry's name and score.
							if(Awardinfo.minlevel == Awardinfo.maxlevel){
								Info.nMinRank = Awardinfo.minlevel;
								Info.nMaxRank = Awardinfo.maxlevel;
								Info.strName = data.name;
								Info.nMinScore = data.rankPara;
								if(MyRankLevel == data.rank){
									MyInfo = Awardinfo;
								}
							}else{
								// A range tier is named from text 90161230 with its bounds, and
								// its score comes from the entry at maxlevel. For example, a 4–10
								// tier with only ranks up to 6 present shows 0.
								Info.strName = CTools.GetTextByStrID(90161230, Awardinfo.minlevel, Awardinfo.maxlevel);
								Info.nMinRank = Awardinfo.minlevel;
								Info.nMaxRank = Awardinfo.maxlevel;
								if(MyRankLevel >= Awardinfo.minlevel && MyRankLevel <= Awardinfo.maxlevel){
									MyInfo = Awardinfo;
								}
								RoleRankDataInfo data2 = _msg.roleRankData.Find(p=>p.rank == Awardinfo.maxlevel);
								if(data2 != null){
									Info.nMinScore = data2.rankPara;
								}else{
									Info.nMinScore = 0;
								}
							}
							ltRankInfo.Add(Info);
						}
					}
					// The player counts as in rank only within 1..nMaxRank. For example, rank 60
					// with tiers ending at 50 gives false.
					if(MyRankLevel <= 0 || MyRankLevel > nMaxRank){
						bMyInRank = false;
					}
				}
			}
			if(EventRefrehUI != null){
				EventRefrehUI();
			}
		}
		//要显示的转盘排行榜信息
		public class CLuckWheelRankInfo{
			public int nMinRank;
			public int nMaxRank;
			public string strName;
			/// <summary>
			/// Score of the entry at the tier's maxlevel rank, or 0 when no entry holds that rank.
			/// </summary>
			public int nMinScore;
		}
	}
}
