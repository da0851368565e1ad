/*
 * Describes union war rank tiers from the "unionwarrank" CSV. Each row holds its name text, icons,
 * effect name and total points, and points to the next tier through nNextRank, so the tiers form a
 * chain.
 */
using UnityEngine;
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	[Serializable]
    [CSVData( "unionwarrank" )]
	public class UnionWarRankData : AData<UnionWarRankData>
	{
		// 军团等级背景
		public const int UnionWarRankBaseId = 75000500;

		[ParamProperty("txt_name" )]
		public int nName;           // 名字

		[ParamProperty("name_pic" )]
		public int nNameIcon;           // 文字

		[ParamProperty("rank_heng" )]
		public int nLvBgIcon;           // 级别背景单级图

		[ParamProperty("rank_picb" )]
		public int nBigIcon;           // 段位背景金色大图

		[ParamProperty( "rank_effect" )]
		public string nStrBigEffect;          // 段位背景特效
		
		[ParamProperty( "rank_nextrankid" )]
		public int nNextRank;       // 下一个段位配置

		[ParamProperty( "rank_teambg" )]
		public int nRankTeamPic;    // 队组阶段积分图，用于军团战的表现，地图进度条等地方,按积分范围显示

		[ParamProperty("rank_zongfen" )]
		public int nRankTotalPoints;   // 阶段总积分
	}
}
