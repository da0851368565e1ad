// Stand-in of the game's servers: the union war's rounds. A round opens each day at the hours of its activebase row, or
// when the console's "open unionwar" opens it now (for as long; the line given again while it is open ends it now): the
// unions of the level that unionwarconfig takes are paired two by two in the order they were made (one left over is in
// no round). At the round's end each battle is settled by its points (the more wins, equal is a draw) and both unions
// keep it in their records. What the roles see of it is GameSession.UnionWar.cs.
using System;
using System.Collections.Generic;
using System.Threading;
using message;

namespace GameServer
{
    public class UnionWar
    {
        /// <summary>The activebase row of the union war's round (open_time, end_time: each day's "HH:mm[:ss]").</summary>
        public const int Activity = 94000046;

        /// <summary>Two unions' battle in the round: their points, their members that entered and the roles each felled there, the
        /// leader skills' cool downs (Unix seconds by skill index) and the marks each union set on the map.</summary>
        public class Battle
        {
            public readonly UnionState[] Sides = new UnionState[2];
            public readonly int[] Points = new int[2];
            public readonly List<RoleState> Entered = new List<RoleState>();
            public readonly Dictionary<RoleState, int> Kills = new Dictionary<RoleState, int>();
            public readonly Dictionary<int, int>[] SkillCds = { new Dictionary<int, int>(), new Dictionary<int, int>() };
            public readonly List<BattleMapMarkInfo>[] Marks = { new List<BattleMapMarkInfo>(), new List<BattleMapMarkInfo>() };
            /// <summary>The same unions' battle in the cross-server war's world: its own points, members that entered and kills.</summary>
            public Battle Tower;

            public int SideOf(UnionState union)
            {
                return Sides[0] == union ? 0 : 1;
            }

            /// <summary>The union of more points (its id), -1 for a draw at equal points.</summary>
            public int Winner()
            {
                return Points[0] == Points[1] ? -1 : Sides[Points[0] > Points[1] ? 0 : 1].Id;
            }

            public int KillsOf(RoleState role)
            {
                int kills;
                return Kills.TryGetValue(role, out kills) ? kills : 0;
            }
        }

        /// <summary>The round's battles, under the server's SocialLock; whether a round is open, its begin and end; the day
        /// whose round its hours opened.</summary>
        public readonly List<Battle> Battles = new List<Battle>();
        public bool Opened;
        public DateTime Begin;
        public DateTime End;
        DateTime m_openedDay;
        Timer m_clock;

        /// <summary>The hours' clock: each half minute it opens the day's round in its hours and settles one past its end.</summary>
        public void Start(StandInServer server)
        {
            m_clock = new Timer(state =>
            {
                Dictionary<string, string> row = Tables.Row("activebase", Activity);
                TimeSpan now = DateTime.Now.TimeOfDay;
                if (!Opened && m_openedDay != DateTime.Today && TimeSpan.Parse(row["open_time"]) <= now && now < TimeSpan.Parse(row["end_time"]))
                {
                    m_openedDay = DateTime.Today;
                    GameSession.OpenUnionWar(server, DateTime.Today + TimeSpan.Parse(row["end_time"]));
                }
                else if (Opened && DateTime.Now >= End)
                {
                    GameSession.SettleUnionWar(server);
                }
            }, null, 0, 30000);
        }

        /// <summary>The battle of the union in the round open now; null for none.</summary>
        public Battle BattleOf(UnionState union)
        {
            return union == null ? null : Battles.Find(battle => battle.Sides[0] == union || battle.Sides[1] == union);
        }

        /// <summary>The record of a settled battle as the union sees it: itself on the left, its result (1 won, 0 lost, -1 a draw).</summary>
        public static UnionBattleCreateInfo Record(Battle battle, int side, int time)
        {
            var record = new UnionBattleCreateInfo();
            record.leftUnionId = battle.Sides[side].Id;
            record.leftUnionName = battle.Sides[side].Name;
            record.rightUnionId = battle.Sides[1 - side].Id;
            record.rightUnionName = battle.Sides[1 - side].Name;
            int mine = battle.Points[side], theirs = battle.Points[1 - side];
            record.battleResult = mine == theirs ? -1 : mine > theirs ? 1 : 0;
            record.isWin = mine > theirs;
            record.battleTime = time;
            return record;
        }
    }
}
