// Stand-in of the game's servers: the boss mirrors of transmigration (the personalmirror table): the role's progress,
// and a challenge, which takes the role to the mirror's world to fight its boss.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's boss mirrors: the last one cleared (maxOpenMirrorId, 0 none), none with a reward to take.</summary>
        void OnBossMirrors(CRequestMirrorBossInstanceMsg2034 msg)
        {
            var ret = new SResponseMirrorBossInstanceMsg2035();
            ret.maxOpenMirrorId = Role.TransmigrationCleared;
            Send(2035, ret);
        }

        /// <summary>
        /// A challenge of the first mirror the role has not cleared (the first row, else the one after the last cleared)
        /// whose level_need its level reaches: the result, then the role fights the mirror's boss in its world (world_id;
        /// the progress 2062 on arriving), whose fall clears the mirror (its first_reward into the bag, 2040); a role whose power
        /// is below the mirror's fight loses it at its first cast (2040 false). Else the result is false.
        /// </summary>
        void OnStartBossMirror(CStartMirrorBossInstanceMsg2038 msg)
        {
            Dictionary<string, string> row = Tables.Row("personalmirror", msg.mirrorId);
            var ret = new SStartMirrorBossInstanceResultMsg2039();
            int next = Role.TransmigrationCleared == 0 ? int.Parse(Tables.Rows("personalmirror")[0]["id"]) : Role.TransmigrationCleared + 1;
            ret.result = row != null && msg.mirrorId == next && Role.Info.level >= Tables.Int(row, "level_need");
            Send(2039, ret);
            if (!ret.result)
            {
                return;
            }
            AdventureFight fight = MirrorFight(Tables.Int(row, "world_id"));
            fight.Shown = session =>
            {
                var progress = new SUpdateMirrorBossInstanceProgressMsg2062();
                progress.mirrorId = msg.mirrorId;
                progress.lastTime = Tables.Int(row, "boss_time_limited");
                progress.bossId = MirrorBoss;
                progress.bossName = MirrorBossName();
                session.Send(2062, progress);
            };
            System.DateTime start = System.DateTime.UtcNow;
            fight.Won = session =>
            {
                session.Role.TransmigrationCleared = msg.mirrorId;
                var end = new SMirrorBossInstanceEndMsg2040();
                end.result = true;
                end.mirrorId = msg.mirrorId;
                end.useTime = (int)(System.DateTime.UtcNow - start).TotalMilliseconds;
                end.dropItems.AddRange(session.DropReward(row["first_reward"]));
                session.Send(2040, end);
            };
            // A role whose power is below the mirror's fight is the weaker side: it loses.
            fight.Weaker = session => session.Role.Info.battlePower < Tables.Int(row, "fight");
            fight.Lost = session => session.Send(2040, new SMirrorBossInstanceEndMsg2040 { result = false, mirrorId = msg.mirrorId, useTime = (int)(System.DateTime.UtcNow - start).TotalMilliseconds });
            EnterFight(fight);
        }
    }
}
