// Stand-in of the game's servers: the union territories' dragon vein war. It is open on a server while dragonwar_config's
// activity of activebase is (its hours, or the console's "open dragonwar" for as long); closed, a member asking for the
// war's map gets each server's state (this one, closed) and the client's server status window. Open, the war goes
// through its stages in order, each a sixth of its hours (declaring war, auction, sign-up, battle, reward, rest; the
// console's line again ends the stage now). The map (1294 -> 1295) holds dragonwar_territory's territories: a union's own
// land (the row the client's map sets apart, 9999) is held by that union; the others are taken in battles and held from
// war to war. The member's union's territories (1280 -> 1281: its own land, those it attacks and those it won, to defend
// while another union attacks them), its last battles (1292 -> 1293: won or lost) and its war history (1304 -> 1305: its
// declarations and bids). A member stays in a territory of its union (1726 -> 1727, to dragonwar_territory's settled_places), whose settled_reward it takes after each settled_hour of its stay (1728 ->
// 1729); the chairman or a vice chairman lists the members staying (1730 -> 1731) and sends one away (1732 -> 1733, to
// that member too). Each day (the server's day turning, the console's "open day") a member of a union may take the day's
// reward of the union's territories, which it is told of (1772) then and on entering the world: each territory's specialty,
// as many as its production (prosperity and its prosperity's power of dragonwar_config's produce_coefficient), once a day
// (1773 -> 1774).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A union's own land (the map's self territory, which draws no arrow).</summary>
        const int DragonVeinOwnLand = 9999;
        /// <summary>E_DragonVeinActivityStage's stages of the war, in order: DeclareWar 1, Auction, SignUp, Battle, Reward, Rest 6.</summary>
        const int DragonVeinStages = 6;
        /// <summary>E_DragonVeinTerritoryCaptureStatus.None, ToAttack, ToDefend and Captured.</summary>
        const int TerritoryFree = 0;
        const int TerritoryToAttack = 1;
        const int TerritoryToDefend = 2;
        const int TerritoryCaptured = 3;

        void OnDragonVeinInfo(CRequestDragonAllInfoMsg1294 msg)
        {
            var ret = new SResponseDragonAllInfoMsg1295();
            DateTime end;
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
            ret.currState = DragonVeinStage(m_server, out end);
            ret.currStateEndTime = (int)new DateTimeOffset(end).ToUnixTimeSeconds();
            ret.selectEnterCaptureId = Role.DragonVeinStay;
            ret.enterCaptureTime = Role.DragonVeinStayTime;
            int[] sign;
            lock (m_server.SocialLock)
            {
                sign = DragonVeinSignOf(Role);
            }
            ret.signCaptureId = sign[0];
            ret.signCaptureType = sign[1];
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

        /// <summary>The member's union's territories: its own land, those it declared war on and those it won.</summary>
        void OnUnionDragonInfo(CRequestUnionDragonInfoMsg1280 msg)
        {
            if (Role.Union == null || !DragonVeinOpen())
            {
                return;
            }
            var ret = new SResponseUnionDragonInfoMsg1281();
            DateTime end;
            ret.currState = DragonVeinStage(m_server, out end);
            ret.currStateEndTime = (int)new DateTimeOffset(end).ToUnixTimeSeconds();
            ret.selectEnterCaptureId = Role.DragonVeinStay;
            ret.enterCaptureTime = Role.DragonVeinStayTime;
            int[] sign;
            lock (m_server.SocialLock)
            {
                sign = DragonVeinSignOf(Role);
            }
            ret.signCaptureId = sign[0];
            ret.signCaptureType = sign[1];
            ret.myCapture = TerritoryOf(DragonVeinOwnLand);
            foreach (Dictionary<string, string> row in Tables.Rows("dragonwar_territory"))
            {
                UnionDragonCaptureInfo territory = Tables.Int(row, "id") != DragonVeinOwnLand ? TerritoryOf(Tables.Int(row, "id")) : null;
                if (territory != null && (territory.state == TerritoryToAttack || territory.captureUnionInfo != null && territory.captureUnionInfo.unionId == Role.Union.Id))
                {
                    ret.captureInfos.Add(territory);
                }
            }
            Send(1281, ret);
        }

        /// <summary>The union's war history: its declarations and bids, as the territories recorded them (under the union's
        /// name), the oldest first.</summary>
        void OnUnionDragonHistory(CRequestUnionDragonHistoryMsg1304 msg)
        {
            var ret = new SResponseUnionDragonHistoryMsg1305();
            UnionState union = Role == null ? null : Role.Union;
            lock (m_server.SocialLock)
            {
                foreach (List<DragonWarAuctionListInfo> records in m_server.DragonVeinRecords.Values)
                {
                    ret.hisoryInfo.AddRange(records.FindAll(r => union != null && r.txtParamId[0].context == union.Name));
                }
            }
            ret.hisoryInfo.Sort((a, b) => a.recordTime.CompareTo(b.recordTime));
            Send(1305, ret);
        }

        /// <summary>The union's battles in the last war: each territory it fought for, whether it won it and its side.</summary>
        void OnDragonWarReward(CGetDragonWarRewardMsg1292 msg)
        {
            var ret = new SSendDragonWarRewardResultMsg1293();
            lock (m_server.SocialLock)
            {
                Dictionary<int, int[]> results;
                if (Role.Union != null && m_server.DragonVeinResults.TryGetValue(Role.Union, out results))
                {
                    foreach (KeyValuePair<int, int[]> result in results)
                    {
                        ret.rewardInfo.Add(new DragonWarRewardInfo { captureId = result.Key, battleResult = result.Value[0], captureState = result.Value[1] });
                    }
                }
            }
            Send(1293, ret);
        }

        /// <summary>A territory as the member sees it: its holder (the member's union for its own land; for the others, the union
        /// that won its battle, if any), the
        /// members of the union staying in it, and whether the member's stay there gives its reward now.</summary>
        UnionDragonCaptureInfo TerritoryOf(int id)
        {
            var info = new UnionDragonCaptureInfo();
            info.captureId = id;
            info.state = id == DragonVeinOwnLand ? TerritoryCaptured : TerritoryFree;
            if (id == DragonVeinOwnLand)
            {
                info.captureUnionInfo = DragonUnionOf(Role.Union);
            }
            lock (m_server.SocialLock)
            {
                info.currEnterCaptureNum = Role.Union.Members.FindAll(r => r.DragonVeinStay == id).Count;
                if (id != DragonVeinOwnLand)
                {
                    // The union's bid on it; after the auction, the union that attacks it (a union that lost has its bid back).
                    int bid;
                    DragonVeinBidsOf(id).TryGetValue(Role.Union, out bid);
                    UnionState attacker = DragonVeinAttacker(id);
                    if (attacker != null)
                    {
                        info.attackUnionInfo = DragonUnionOf(attacker);
                        bid = attacker == Role.Union ? bid : 0;
                    }
                    info.signAllMoney = bid;
                    info.isSignMoney = bid > 0 ? 1 : 0;
                    // Attacked until its battle is over; then held, or free.
                    DateTime end;
                    bool fought = DragonVeinStage(m_server, out end) <= DragonVeinBattleStage;
                    info.state = bid > 0 && fought ? TerritoryToAttack : TerritoryFree;
                    info.currBattleNum = DragonVeinSigned(id).Count;
                    UnionState holder;
                    if (m_server.DragonVeinHolders.TryGetValue(id, out holder))
                    {
                        info.captureUnionInfo = DragonUnionOf(holder);
                        // The state is the member's union's: its own held (defended while another union attacks it); another's, free
                        // to attack.
                        info.state = holder != Role.Union ? info.state : attacker != null && attacker != holder && fought ? TerritoryToDefend : TerritoryCaptured;
                    }
                }
            }
            info.selectEnterCanReward = Role.DragonVeinStay == id && StayDone() ? 1 : 0;
            return info;
        }

        /// <summary>Staying in a territory of the union (type 1, while it has room) or leaving it (type 2).</summary>
        void OnSelectEnterDragonCapture(CSelectEnterDragonCaptureMsg1726 msg)
        {
            var ret = new SSelectEnterDragonCaptureResultMsg1727 { captureId = msg.captureId, type = msg.type };
            Dictionary<string, string> territory = Tables.Row("dragonwar_territory", msg.captureId);
            lock (m_server.SocialLock)
            {
                if (msg.type == 2 && Role.DragonVeinStay == msg.captureId)
                {
                    Role.DragonVeinStay = 0;
                    Role.DragonVeinStayTime = 0;
                    ret.result = 1;
                }
                else if (msg.type == 1 && Role.Union != null && msg.captureId == DragonVeinOwnLand && DragonVeinOpen()
                    && Role.Union.Members.FindAll(r => r.DragonVeinStay == msg.captureId).Count < Tables.Int(territory, "settled_places"))
                {
                    Role.DragonVeinStay = msg.captureId;
                    Role.DragonVeinStayTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    ret.result = 1;
                }
            }
            Send(1727, ret);
        }

        /// <summary>The stay's reward, once its settled_hour is over: the territory's unlocked settled_reward (item:count:prosperity
        /// needed, which none has here); the next stay's hours start.</summary>
        void OnGetEnterDragonCaptureReward(CGetEnterDragonCaptureRewardMsg1728 msg)
        {
            var ret = new SRewardEnterDragonCaptureResultMsg1729 { captureId = msg.captureId, result = Role.DragonVeinStay == msg.captureId && StayDone() };
            if (ret.result)
            {
                foreach (string reward in Tables.Row("dragonwar_territory", msg.captureId)["settled_reward"].Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = reward.Split(':');
                    if (int.Parse(parts[2]) == 0)
                    {
                        GiveItem(int.Parse(parts[0]), int.Parse(parts[1]));
                    }
                }
                Role.DragonVeinStayTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            Send(1729, ret);
        }

        /// <summary>The members of the union staying in the territory, for its chairman or a vice chairman.</summary>
        void OnGetEnterDragonCaptureList(CGetEnterDragonCaptureListMsg1730 msg)
        {
            var ret = new SSendEnterDragonCaptureListMsg1731 { captureId = msg.captureId };
            lock (m_server.SocialLock)
            {
                if (!UnionLeader())
                {
                    return;
                }
                foreach (RoleState member in Role.Union.Members.FindAll(r => r.DragonVeinStay == msg.captureId))
                {
                    int job;
                    ret.enterPlayInfo.Add(new DragonBattlePlayerInfo { roleId = member.Info.roleId, name = member.Info.roleName, level = member.Info.level,
                        career = member.Info.careerId, sex = member.Info.sex, isOnline = member.Session != null ? 1 : 0, battlePower = member.Info.battlePower,
                        enterCaptureTime = member.DragonVeinStayTime, unionJob = member == Role.Union.Members[0] ? UnionChairman : member.Union.Jobs.TryGetValue(member, out job) ? job : 0 });
                }
            }
            Send(1731, ret);
        }

        /// <summary>The chairman or a vice chairman sends a member staying in the territory away (set type 1); the member is told.</summary>
        void OnLeaderSetEnterDragonCapture(CLeaderSetEnterDragonCaptureListMsg1732 msg)
        {
            var ret = new SLeaderSetEnterDragonCaptureListResultMsg1733 { captureId = msg.captureId, setType = msg.setType, roleId = msg.roleId };
            RoleState member = m_server.FindRole(msg.roleId);
            lock (m_server.SocialLock)
            {
                ret.result = msg.setType == 1 && UnionLeader() && member != null && member.Union == Role.Union && member.DragonVeinStay == msg.captureId;
                if (ret.result)
                {
                    member.DragonVeinStay = 0;
                    member.DragonVeinStayTime = 0;
                }
                ret.currNum = Role.Union != null ? Role.Union.Members.FindAll(r => r.DragonVeinStay == msg.captureId).Count : 0;
            }
            Send(1733, ret);
            if (ret.result && member != Role && member.Session != null)
            {
                member.Session.Send(1733, ret);
            }
        }

        /// <summary>The member is told that the day's reward of its union's territories waits for it.</summary>
        void DragonVeinDailyRewardWaits()
        {
            if (Role.Union != null && Role.DragonVeinDailyReward)
            {
                Send(1772, new SSendCaptureDailyCanRewardMsg1772());
            }
        }

        /// <summary>The day's reward of the union's territories (its own land and those it won): each one's specialty, as many as
        /// its production with no prosperity gained.</summary>
        void OnCaptureDailyReward(CRewardCaptureDailyRewardMsg1773 msg)
        {
            var ret = new SRewardCaptureDailyRewardResultMsg1774 { result = Role.Union != null && Role.DragonVeinDailyReward ? 1 : 0 };
            if (ret.result == 1)
            {
                var held = new List<int> { DragonVeinOwnLand };
                lock (m_server.SocialLock)
                {
                    foreach (KeyValuePair<int, UnionState> holder in m_server.DragonVeinHolders)
                    {
                        if (holder.Value == Role.Union)
                        {
                            held.Add(holder.Key);
                        }
                    }
                }
                double coefficient = double.Parse(Tables.Row("dragonwar_config", 65000001)["produce_coefficient"], System.Globalization.CultureInfo.InvariantCulture);
                foreach (int id in held)
                {
                    Dictionary<string, string> territory = Tables.Row("dragonwar_territory", id);
                    GiveItem(Tables.Int(territory, "specialty"), Tables.Int(territory, "prosperity") + (int)Math.Pow(0, coefficient));
                }
                Role.DragonVeinDailyReward = false;
            }
            Send(1774, ret);
        }

        /// <summary>Whether the role is its union's chairman or a vice chairman (under SocialLock).</summary>
        bool UnionLeader()
        {
            int job;
            return Role.Union != null && (Role.Union.Members[0] == Role || Role.Union.Jobs.TryGetValue(Role, out job) && job == UnionViceChairman);
        }

        /// <summary>Whether the role's stay lasted its territory's settled_hour.</summary>
        bool StayDone()
        {
            int hours = Tables.Int(Tables.Row("dragonwar_territory", Role.DragonVeinStay), "settled_hour");
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= Role.DragonVeinStayTime + hours * 3600L;
        }

        /// <summary>Whether the war is open: in its activity's hours (dragonwar_config's activity of activebase), or since the
        /// console opened it, for as long.</summary>
        bool DragonVeinOpen()
        {
            DateTime end;
            return DragonVeinStage(m_server, out end) != 0;
        }

        /// <summary>The open war's stage, each a sixth of its hours, and when that stage ends; 0 while the war is closed.</summary>
        public static int DragonVeinStage(StandInServer server, out DateTime end)
        {
            int activity = DragonVeinActivity();
            end = DateTime.Now;
            if (Tables.Row("activebase", activity) == null)
            {
                return 0;
            }
            TimeSpan stage = (ActivityTime(activity, "end_time") - ActivityTime(activity, "open_time")) / DragonVeinStages;
            DateTime warEnd = DateTime.Now < server.DragonVeinOpenUntil ? server.DragonVeinOpenUntil : DateTime.Today + ActivityTime(activity, "end_time");
            int stagesLeft = (int)Math.Ceiling((warEnd - DateTime.Now) / stage);
            if (stagesLeft < 1 || stagesLeft > DragonVeinStages)
            {
                return 0;
            }
            end = warEnd - stage * (stagesLeft - 1);
            return DragonVeinStages + 1 - stagesLeft;
        }

        public static int DragonVeinActivity()
        {
            return Tables.Int(Tables.Row("dragonwar_config", 65000001), "activity_id");
        }
    }
}
