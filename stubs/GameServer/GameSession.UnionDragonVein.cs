// Stand-in of the game's servers: the union territories' dragon vein war. It is open on a server while dragonwar_config's
// activity of activebase is (its hours, or the console's "open dragonwar" for as long); closed, a member asking for the
// war's map gets each server's state (this one, closed) and the client's server status window. Open, the map (1294 ->
// 1295) holds dragonwar_territory's territories: a union's own land (the row the client's map sets apart, 9999) is held
// by that union; the others are taken in battles, and no union fights here, so they stay free and the war stays in its
// open stage to its end. The member's union's territories (1280 -> 1281: its own land), its war history (1304 -> 1305)
// and the rewards of its last battles (1292 -> 1293) hold none.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A union's own land (the map's self territory, which draws no arrow).</summary>
        const int DragonVeinOwnLand = 9999;
        /// <summary>E_DragonVeinActivityStage.Open: the war's open stage, which the map shows with no countdown.</summary>
        const int DragonVeinOpenStage = 18;
        /// <summary>E_DragonVeinTerritoryCaptureStatus.None and Captured.</summary>
        const int TerritoryFree = 0;
        const int TerritoryCaptured = 3;

        void OnDragonVeinInfo(CRequestDragonAllInfoMsg1294 msg)
        {
            var ret = new SResponseDragonAllInfoMsg1295();
            ret.isOpen = Role.Union != null && DragonVeinOpen() ? 1 : 0;
            if (ret.isOpen == 0)
            {
                var server = new ServerDragonOpenInfo();
                server.isOpen = ret.isOpen;
                server.serverId = StandInServer.ServerId;
                server.serverName = StandInServer.ServerName;
                ret.serverOpenInfo.Add(server);
                Send(1295, ret);
                return;
            }
            ret.currState = DragonVeinOpenStage;
            ret.currStateEndTime = DragonVeinEnd();
            foreach (Dictionary<string, string> row in Tables.Rows("dragonwar_territory"))
            {
                int id = Tables.Int(row, "id");
                if (id != DragonVeinOwnLand)
                {
                    ret.captureInfos.Add(TerritoryOf(id));
                }
            }
            ret.myCapture = TerritoryOf(DragonVeinOwnLand);
            Send(1295, ret);
        }

        /// <summary>The member's union's territories: its own land (no other is won here).</summary>
        void OnUnionDragonInfo(CRequestUnionDragonInfoMsg1280 msg)
        {
            if (Role.Union == null || !DragonVeinOpen())
            {
                return;
            }
            var ret = new SResponseUnionDragonInfoMsg1281();
            ret.currState = DragonVeinOpenStage;
            ret.currStateEndTime = DragonVeinEnd();
            ret.myCapture = TerritoryOf(DragonVeinOwnLand);
            Send(1281, ret);
        }

        /// <summary>The union's war history: its declarations, auctions and battles, none of which happen here.</summary>
        void OnUnionDragonHistory(CRequestUnionDragonHistoryMsg1304 msg)
        {
            Send(1305, new SResponseUnionDragonHistoryMsg1305());
        }

        /// <summary>The rewards of the union's battles in the last war: each territory it fought for; none is fought here.</summary>
        void OnDragonWarReward(CGetDragonWarRewardMsg1292 msg)
        {
            Send(1293, new SSendDragonWarRewardResultMsg1293());
        }

        /// <summary>A territory as the member sees it: its holder (the member's union for its own land; none for the others).</summary>
        UnionDragonCaptureInfo TerritoryOf(int id)
        {
            var info = new UnionDragonCaptureInfo();
            info.captureId = id;
            info.state = id == DragonVeinOwnLand ? TerritoryCaptured : TerritoryFree;
            if (id == DragonVeinOwnLand)
            {
                UnionState union = Role.Union;
                info.captureUnionInfo = new DragonUnionInfo { unionId = union.Id, unionName = union.Name, unionLevel = 1, unionNum = union.Members.Count,
                    unionLeaderName = union.Members[0].Info.roleName, iconId = union.Head.floorId, colorId = union.Head.floorColor, iconMarkName = union.Head.markName };
            }
            return info;
        }

        /// <summary>Whether the war is open: in its activity's hours (dragonwar_config's activity of activebase), or since the
        /// console opened it, for as long.</summary>
        bool DragonVeinOpen()
        {
            int activity = DragonVeinActivity();
            if (Tables.Row("activebase", activity) == null)
            {
                return false;
            }
            TimeSpan now = DateTime.Now.TimeOfDay;
            return ActivityTime(activity, "open_time") <= now && now < ActivityTime(activity, "end_time") || DateTime.Now < m_server.DragonVeinOpenUntil;
        }

        /// <summary>When the open war ends (Unix seconds).</summary>
        int DragonVeinEnd()
        {
            DateTime end = DateTime.Now < m_server.DragonVeinOpenUntil ? m_server.DragonVeinOpenUntil : DateTime.Today + ActivityTime(DragonVeinActivity(), "end_time");
            return (int)new DateTimeOffset(end).ToUnixTimeSeconds();
        }

        public static int DragonVeinActivity()
        {
            return Tables.Int(Tables.Row("dragonwar_config", 65000001), "activity_id");
        }
    }
}
