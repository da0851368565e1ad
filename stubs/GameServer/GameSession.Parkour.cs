// Stand-in of the game's servers: the race (parkour) activity. The activity is the first row of the client's activity_run
// table; a role's races left today are its row's daily limit (limit_type "1:n", its TimesLimit) less the races it started today; the
// ranking is the roles' best times, the fastest first, as far as its rewards' last rank (rank_reward), and the role's own
// place (-1 before its first race). It is sent on entering too, which shows the activity's function row. A race runs in
// the activity's world: it starts as the role stands there (no countdown), each pass of the finish gate (a point of the
// map, GameSession.World.cs) is a circle, and the last circle ends it.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredParkour()
        {
            OnParkourInfo(null);
        }

        void OnParkourInfo(CParkourInfoMsg20105 msg)
        {
            var ret = new SParkourInfoMsg20106();
            List<Dictionary<string, string>> activities = Tables.Rows("activity_run");
            if (activities.Count > 0)
            {
                ret.activityId = Tables.Int(activities[0], "id");
                ret.remainTimes = RacesLeft(activities[0]);
            }
            List<RoleState> ranked = m_server.Roles().ConvertAll(info => m_server.FindRole(info.roleId)).FindAll(role => role.ParkourBest > 0);
            ranked.Sort((a, b) => a.ParkourBest != b.ParkourBest ? a.ParkourBest.CompareTo(b.ParkourBest) : a.Info.roleId.CompareTo(b.Info.roleId));
            int places = activities.Count > 0 ? RankedPlaces(activities[0]) : 0;
            for (int i = 0; i < ranked.Count && i < places; i++)
            {
                ret.rankInfos.Add(new ParkourRankInfo { name = ranked[i].Info.roleName, ranking = i + 1, sec = ranked[i].ParkourBest });
            }
            int own = ranked.IndexOf(Role);
            ret.ownRankInfo = new ParkourRankInfo { name = Role.Info.roleName, ranking = own < 0 ? -1 : own + 1, sec = Role.ParkourBest };
            Send(20106, ret);
        }

        /// <summary>The ranking's length: the last rank that its rewards ("first,last,item:count…;…") reach.</summary>
        static int RankedPlaces(Dictionary<string, string> activity)
        {
            int places = 0;
            foreach (string band in activity["rank_reward"].Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                places = Math.Max(places, int.Parse(band.Split(',')[1]));
            }
            return places;
        }

        /// <summary>The races the role has left today: the row's daily limit less the races it started today.</summary>
        int RacesLeft(Dictionary<string, string> activity)
        {
            string[] limit = activity["limit_type"].Split(':');
            return (limit.Length > 1 ? int.Parse(limit[1]) : 0) - (Role.ParkourDay == Today() ? Role.ParkourRaces : 0);
        }

        /// <summary>
        /// A race of the activity, with races left today: one is taken, and the role goes to the activity's world, where its
        /// progress (20109) starts the race; quitting (424) brings it back. Else the result is false.
        /// </summary>
        void OnStartParkour(CStartParkourInstanceMsg20107 msg)
        {
            Dictionary<string, string> activity = Tables.Row("activity_run", msg.parkourActivityId);
            var ret = new SStartParkourInstanceMsg20108();
            ret.result = activity != null && RacesLeft(activity) > 0;
            Send(20108, ret);
            if (!ret.result)
            {
                return;
            }
            Role.ParkourRaces = (Role.ParkourDay == Today() ? Role.ParkourRaces : 0) + 1;
            Role.ParkourDay = Today();
            Role.ParkourCircles = 0;
            // A race is a fight with no boss (no hit points): the map, what its start sends, and the way back.
            var race = new AdventureFight();
            race.MapId = Tables.Int(activity, "world");
            race.Shown = session =>
            {
                session.Role.ParkourStart = DateTime.UtcNow;
                session.SendRaceProgress(msg.parkourActivityId);
            };
            race.Won = session => session.EndRace(activity);
            EnterFight(race);
        }

        void SendRaceProgress(int activityId)
        {
            var progress = new SUpdateParkourInstanceProgressMsg20109();
            progress.parkourActivityId = activityId;
            progress.curCircleNum = Role.ParkourCircles;
            progress.consumeTime = (int)(DateTime.UtcNow - Role.ParkourStart).TotalSeconds;
            Send(20109, progress);
        }

        /// <summary>
        /// A point that leads nowhere is a race's finish gate: passed in a race of its map, a circle, and after the row's last
        /// one the race's end.
        /// </summary>
        bool PassFinish(TransferPoint point)
        {
            if (point.ToMapId != 0)
            {
                return false;
            }
            Dictionary<string, string> activity = Tables.Rows("activity_run").Find(row => Tables.Int(row, "world") == point.MapId);
            int circles = Tables.Int(activity, "circle");
            if (Role.BossFight != null && Role.BossFight.MapId == point.MapId && Role.ParkourCircles < circles)
            {
                if (++Role.ParkourCircles < circles)
                {
                    SendRaceProgress(Tables.Int(activity, "id"));
                }
                else
                {
                    Role.BossFight.Won(this);
                }
            }
            return true;
        }

        /// <summary>
        /// The race's end: its time, the role's best, and the reward of the first personal_reward tier
        /// ("grade,seconds,box,item:count…;…") whose time it made, else the last, into the bag.
        /// </summary>
        void EndRace(Dictionary<string, string> activity)
        {
            var end = new SParkourEndMsg20110();
            end.result = true;
            end.parkourActivityId = Tables.Int(activity, "id");
            end.useTime = (int)(DateTime.UtcNow - Role.ParkourStart).TotalSeconds;
            Role.ParkourBest = Role.ParkourBest == 0 ? end.useTime : Math.Min(Role.ParkourBest, end.useTime);
            end.leastTime = Role.ParkourBest;
            end.remainTimes = RacesLeft(activity);
            string[] tiers = activity["personal_reward"].Split(';');
            string tier = Array.Find(tiers, t => end.useTime <= int.Parse(t.Split(',')[1])) ?? tiers[tiers.Length - 1];
            end.dropItems.AddRange(DropReward(string.Join(",", tier.Split(',')[3..])));
            Send(20110, end);
        }
    }
}
