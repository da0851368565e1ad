// Stand-in of the game's servers: what a union member is sent of its union beyond the union's info: its technologies
// and the union's activities (unionactivity: those with an activity of activebase are in that activity's state, enterable
// in its hours (666), the union's services, the union window's tiles of activity_ascription 1, open, the others not open
// yet), when it creates or joins a union and when it enters the world. The union dungeon of the
// activities (worlddungeon_grade): its tiers, and the chairman opening the current tier with the union's funds for its
// model's time (worlddungeon_model), also to the dungeon select window; its inside in GameSession.UnionDungeon.cs. The union party (activity 6) may be held at any time (GameSession.UnionParty.cs).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_UnionActivityState's Open, and Close: not open yet (the activity tab's eUnOpened, the union window's NoOpen).</summary>
        const int ActivityOpen = 1;
        const int ActivityNotOpened = 0;

        static void SendUnionState(GameSession session)
        {
            SendTechnologies(session);
            var activities = new SResponseUnionActivityMsg577();
            // The client takes an activity of activebase as open where it can be entered (666): in its hours, all day where it
            // names none (the union dungeon's).
            var enterable = new SUpdateActCanEnterMsg666();
            TimeSpan now = DateTime.Now.TimeOfDay;
            foreach (Dictionary<string, string> row in Tables.Rows("unionactivity"))
            {
                var activity = new UnionActivityInfo();
                activity.activeId = Tables.Int(row, "id");
                Dictionary<string, string> active = Tables.Row("activebase", Tables.Int(row, "para_2"));
                activity.state = active != null || Tables.Int(row, "activity_ascription") == 1 ? ActivityOpen : ActivityNotOpened;
                activities.activityInfo.Add(activity);
                if (active != null)
                {
                    int id = Tables.Int(active, "id");
                    enterable.actStateInfo.Add(new UpdateActCanEnterInfo { actId = id, updateState = active["open_time"] == ""
                        || ActivityTime(id, "open_time") <= now && now < ActivityTime(id, "end_time") });
                }
            }
            session.Send(666, enterable);
            session.Send(577, activities);
        }

        /// <summary>A member entering the world gets its union's info and state (with the union dungeon while it is open) and its
        /// contribution (not among the coins of 151).</summary>
        void EnteredUnionState()
        {
            Role.EnteredOn = Today();
            if (Role.Union != null)
            {
                Send(347, UnionDetailOf(Role));
                SendUnionState(this);
                if (Role.Union.DungeonOpen)
                {
                    SendUnionDungeonState(new[] { Role }, UnionDungeonState(Role.Union));
                }
                DragonVeinDailyRewardWaits();
            }
            SendCoin(Contribution, Role.Coin(Contribution));
        }

        /// <summary>The union dungeon's tiers: the current one is the tier that opens next (the one the chairman set, the first
        /// until then), waiting for the chairman until it is open; those of the union's level are unlocked; the tiers the
        /// union cleared, and those whose first clear reward the role took.</summary>
        SDungeonInfoResultMsg1485 UnionDungeonInfo(UnionState union)
        {
            var info = new SDungeonInfoResultMsg1485();
            info.currModelId = NextDungeonTier(union);
            foreach (Dictionary<string, string> tier in Tables.Rows("worlddungeon_grade"))
            {
                if (Tables.Int(tier, "union_level") <= union.Level)
                {
                    info.openModelId.Add(Tables.Int(tier, "id"));
                }
            }
            info.needOpendModelId = union.DungeonOpen ? 0 : info.currModelId;
            info.rewardModelId.AddRange(union.DungeonCleared);
            info.ownerRewardModelId.AddRange(Role.UnionDungeonFirstRewards);
            return info;
        }

        static int NextDungeonTier(UnionState union)
        {
            return union.DungeonNextTier != 0 ? union.DungeonNextTier : Tables.Int(Tables.Rows("worlddungeon_grade")[0], "id");
        }

        /// <summary>The chairman or a vice-chairman sets an unlocked tier to open next (1481 -> 1482).</summary>
        void OnChangeDungeonTier(CChangeDungeonGardeModelMsg1481 msg)
        {
            var ret = new SChangeDungeonGardeModelResultMsg1482();
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                Dictionary<string, string> tier = Tables.Row("worlddungeon_grade", msg.worldDungeonGradeId);
                int job;
                if (union != null && tier != null && Tables.Int(tier, "union_level") <= union.Level
                    && (union.Members[0] == Role || union.Jobs.TryGetValue(Role, out job) && job == UnionViceChairman))
                {
                    union.DungeonNextTier = msg.worldDungeonGradeId;
                    ret.result = true;
                }
            }
            Send(1482, ret);
        }

        /// <summary>The dungeon select window asks for the dungeons' state: the role's union dungeon, open or not (157; the
        /// dungeon 0, none, outside a union).</summary>
        void OnRequestDungeonInfo(CRequestDungeonInfoMsg156 msg)
        {
            SendUnionDungeonState(new[] { Role }, Role.Union != null ? UnionDungeonState(Role.Union) : new SDungeonInfoMsg157());
        }

        void OnUnionDungeonInfo(CDungeonInfoMsg1484 msg)
        {
            if (Role.Union != null)
            {
                Send(1485, UnionDungeonInfo(Role.Union));
            }
        }

        void OnOpenUnionDungeon(COpenDungeonMsg159 msg)
        {
            UnionState union = Role.Union;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                Dictionary<string, string> tier = union == null ? null : Tables.Row("worlddungeon_grade", NextDungeonTier(union));
                if (union == null || union.Members[0] != Role || union.DungeonOpen || union.Money < Tables.Int(tier, "unlock_cost"))
                {
                    return;
                }
                union.Money -= Tables.Int(tier, "unlock_cost");
                union.DungeonOpen = true;
                union.DungeonTier = Tables.Int(tier, "id");
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendUnionFunds(union);
            SDungeonInfoMsg157 open = UnionDungeonState(union);
            SendUnionDungeonState(members, open);
            // It stays open for its model's time (worlddungeon_model, in ms).
            var close = new SDungeonCDSecondsMsg476();
            close.closeTime = Tables.Int(Tables.Row("worlddungeon_model", open.dungeonId), "time");
            SendToEach(members, 476, close);
            Send(1485, UnionDungeonInfo(union));
        }
    }
}
