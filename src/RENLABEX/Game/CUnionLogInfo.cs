using message;
using System.Collections.Generic;
using System;

namespace RENLABEX.Game
{
/// <summary>
/// A guild log entry whose meaning depends on Type; Infoparams fill that type's text slots in
/// order.
/// </summary>
public class CUnionLogInfo
{
	private int type;
	private int createTime;
	private List<string> infoparams;

    /// <summary>
    /// 1:公会创建
    ///	2:公会建设
    /// 3:公会改名='%s' 改成%s'
    /// 4:公会加入'玩家名'
    /// 5:公会踢出'玩家名'
    /// 6:公会退出'玩家名'
    /// 7:公会晋升位置 被提升者 位置 提升者
    /// 8:公会禅让 被禅让者 禅让者
    /// 9:公会申请 玩家名
    /// 10:公会解散 玩家名
    /// 11:公会升级 等级
    /// 12:玩家名 弹劾 玩家名 成功
    /// 13:公会增加活跃 活跃值
    /// 14:公会增加资金 增加值
    /// 15:公会开启商店 商店名
    /// 16:公会开启建筑 建筑
    /// 18:没有联盟战，有%s胜利
    /// 19:有联盟战，有%s胜利
    /// 20:谁 禅让 自己为 等级
    /// 21:%s弹劾失败
    /// 22:解散公会投票结果不通过所有人%s加入公会
    /// 23:公会被攻击战斗失败消耗经验
    /// 24:%s弹劾失败(-邀请加入会长)
    /// 25:审批%s加入
    /// 26:审批%s拒绝加入
    /// 27:公会禅让 被禅让者 玩家自己
    /// 28:玩家%s加入公会活动%s
    /// 29:玩家%s退出了公会活动%s
    /// 30:玩家%s参加%s
    /// 31:拥有者%s开启镇妖塔层数%s，收益%s
    /// 32:公会争夺战镇妖塔名称%s获得了金币%s
    /// 33:公会朝拜活动公会获得了公会繁荣度%s,玩家获得了贡献值%s
    /// 34:文榜状元，玩家领取了公会文榜状元%s
    /// 35:文榜状元，文榜状元玩家领取了公会文榜状元%s
    /// 36:武榜状元，武榜状元玩家领取了公会武榜状元%s
    /// </summary>
	public CUnionLogInfo(UnionLogInfo loginfo)
	{
		type = loginfo.type;
		createTime = loginfo.createTime;

		infoparams = new List<string>();

        // Sorting by index puts parameters into slot order; this sorts the message's own list in
        // place, so the change is visible to anything else holding it.
        loginfo.mParams.Sort((TxtParaDataMsg a, TxtParaDataMsg b) =>{ return a.index.CompareTo(b.index); });

        for (int i = 0; i < loginfo.mParams.Count; i++)
        {
            // Each parameter is turned into display text here, so Infoparams holds ready strings
            // in slot order.
            infoparams.Add(CTools.GetStringByTxtParamData(loginfo.mParams[i]));
        }

	}

	public int Type
	{
		get{return type;}
	}
	public int CreateTime
	{
		get{return createTime;}
	}

	public List<string> Infoparams
	{
		get{return infoparams;}
	}
}
}
