/*
 * Holds one row of the union war season table, with each column copied onto the field named in its
 * ParamProperty attribute. The rank_reward and week_reward strings are turned into lists of
 * rank-range rewards by the nested converter only when the matching property is first read, and
 * the result is cached in a private field. The converter splits entries on semicolons, and each
 * entry on commas into a start rank, an end rank and an item list. It then splits the item list on
 * bars into item id and count pairs.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System.Collections.Generic;
	using System;

	[CSVData("unionwarseason", true)]
	public class UnionWarSeasonConfigData : LiteExtra.AData<UnionWarSeasonConfigData>
	{
		// 军团战名称
		
		[ADataAttribute.ParamProperty("txt_name")]public	int txt_name = 0;
		
		// 军团战立绘
		
		[ADataAttribute.ParamProperty("name_pic")]public	int name_pic = 0;
		
		// 军团战描述
		
		[ADataAttribute.ParamProperty("txt_des")]public	int txt_des = 0;
		
		// 军团战图标
		
		[ADataAttribute.ParamProperty("logo_pic")]public	int logo_pic = 0;
		
		// 开始时间
		
		[ADataAttribute.ParamProperty("season_begin")]public	string season_begin;
		
		// 结束时间
		
		[ADataAttribute.ParamProperty("season_end")]public	string season_end;
		
		// 军团战赛季奖励
		
		[ADataAttribute.ParamProperty("rank_reward")]public	string rank_reward;
		
		// 军团战周奖励
		
		[ADataAttribute.ParamProperty("week_reward")]public	string week_reward;
		
		// 展示奖励
		
		[ADataAttribute.ParamProperty("season_show")]public	string season_show;
		
		/// <summary>
		/// 排名奖励
		/// </summary>
		List<UnionWardSeasonRewardModle> aUnionWarSeasonRewardShow = null;
		
		/// <summary>
		/// 排名奖励
		/// </summary>
		public List<UnionWardSeasonRewardModle> UnionWarSeasonRewardShow
		{
			get
			{
				// Caches the parsed list. When the converter yields null, as for the string "0",
				// the field stays null and the string is parsed again on every read.
				if (null == aUnionWarSeasonRewardShow)
				{
					object oRes = null;
					new ConvertUnionWardSeasonRewardModle().To(rank_reward, out oRes);
					aUnionWarSeasonRewardShow = oRes as List<UnionWardSeasonRewardModle>;
				}
				return aUnionWarSeasonRewardShow;
			}
		}
		
		/// <summary>
		/// 周奖励
		/// </summary>
		List<UnionWardSeasonRewardModle> aUnionWarWeekRewardShow = null;
		
		/// <summary>
		/// 周奖励
		/// </summary>
		public List<UnionWardSeasonRewardModle> UnionWarWeekRewardShow
		{
			get
			{
				if (null == aUnionWarWeekRewardShow)
				{
					object oRes = null;
					// Same parsing as the season rewards, applied to week_reward with its own
					// cache.
					new ConvertUnionWardSeasonRewardModle().To(week_reward, out oRes);
					aUnionWarWeekRewardShow = oRes as List<UnionWardSeasonRewardModle>;
				}
				return aUnionWarWeekRewardShow;
			}
		}
		
		// 赛季结束时间
		
		[ADataAttribute.ParamProperty("rest_end")]public	string rest_end;
		
		// 主界面节点 军团战标志
		
		[ADataAttribute.ParamProperty("mainlogo_pic")]public	int mainlogo_pic = 0;
		
		// 主界面节点 军团战入口 * 报名阶段
		
		[ADataAttribute.ParamProperty("maintitle_pic_rank")]public	int maintitle_pic_rank = 0;
		
		// 主界面节点 军团战入口 * 防守阶段
		
		[ADataAttribute.ParamProperty("maintitle_pic_protect")]public	int maintitle_pic_protect = 0;
		
		// 主界面节点 军团战入口 * 可进攻阶段
		
		[ADataAttribute.ParamProperty("maintitle_pic_upgrade")]public	int maintitle_pic_upgrade = 0;
		
		// 主界面节点 军团战入口 * 休赛期
		
		[ADataAttribute.ParamProperty("maintitle_pic_rest")]public	int maintitle_pic_rest = 0;
		
		// 伙伴奖励
		
		[ADataAttribute.ParamProperty("awardPetId")]public	int awardPetId = 0;
		
		// 新赛季开启前奖励活动
		
		[ADataAttribute.ParamProperty("unionreward")]
		[ADataAttribute.ConvertIntArrayProperty()]public	int[] unionReward_Preseason = null;
		
		/// <summary>
		/// 军团战赛季奖励模型转换类
		/// </summary>
		public class ConvertUnionWardSeasonRewardModle : ADataAttribute.AConvertProperty
		{
			///<summary>
			/// 转换
			///</summary>
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				if( _Val is string == false ) return;
				
				string sVal = _Val as string;
				// The value "0" means no rewards, so the property returns null rather than an
				// empty list.
				if( sVal.Equals( "0" ) )
					return;
				
				// For "1,3,1001:5|1002:2;4,10,1001:1" this gives two entries: ranks 1 to 3 with
				// items 1001 x5 and 1002 x2, then ranks 4 to 10 with item 1001 x1.
				string[] arrString = sVal.Split( ";".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				List<UnionWardSeasonRewardModle> ltRewardShow = new List<UnionWardSeasonRewardModle>();
				
				for( int i = 0 ; i < arrString.Length ; i++ )
				{
					UnionWardSeasonRewardModle  oReward = new UnionWardSeasonRewardModle();
					string[] arrStrBase = arrString[i].Split( ",".ToCharArray() );
					// An entry with fewer than three comma parts is logged and skipped; the other
					// entries are still parsed.
					if( arrStrBase.Length < 3 )
					{
						LiteCommon.BLog.E( "数据解析失败 " + _Val + this );
						continue;
					}
					oReward = new UnionWardSeasonRewardModle();
					// int.Parse throws on a non-numeric rank, which aborts the whole conversion,
					// unlike the item pairs below that fall back to 0.
					oReward.nStartRank = int.Parse(arrStrBase[0]);
					oReward.nEndRank = int.Parse(arrStrBase[1]);
					oReward.ltItem = new List<ItemNeed>();
					string[] arrStrItem = arrStrBase[2].Split( "|".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
					for( int nIndex = 0 ; nIndex < arrStrItem.Length ; nIndex++ )
					{
						ItemNeed tgItem = null ;
						string[] arrStr = arrStrItem[ nIndex ].Split( ":".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
						
						// A pair with fewer than two parts is dropped, and a non-numeric id or
						// count becomes 0 through TryParse.
						if( arrStr.Length >= 2 )
						{
							tgItem = new ItemNeed();
							int.TryParse( arrStr[0], out tgItem.nItemDataID );
							int.TryParse( arrStr[1], out tgItem.nNumber );
							
							oReward.ltItem.Add(tgItem);
						}
					}
					
					// The entry is kept even when none of its item pairs were valid, leaving an
					// empty item list.
					ltRewardShow.Add(oReward);
				}
				
				_Obj = ltRewardShow;
			}
			
		}
	}
	
	/// <summary>
	/// 军团战赛季奖励模型
	/// </summary>
	public class UnionWardSeasonRewardModle
	{
		// 开始排行
		public int nStartRank = 0;
		// 结束排行
		public int nEndRank = 0;
		// 所有道具
		public List<ItemNeed> ltItem = null;
		
		
	}
	
}
