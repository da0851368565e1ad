// Stand-in of the game's servers: a role's level. Experience that reaches what the role's level needs (playerlevel: the
// row 26000000 + level, its exp) raises the level, up to gameconfig's player_max_level (and the peak seal's level until the
// role opens its peak levels: GameSession.Peak.cs), and what is left over stays; the
// role's client and the others in its map read the new level from BRoleLevelExpUpMsg183 (sent by AddExp), and the
// function rows that the new level opens (construction open_level) reach the client as SOpenNewFunctionMsg437.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>Raises the role's level while its experience reaches its level's need; gives the level it had.</summary>
        int RaiseLevel()
        {
            int old = Role.Info.level;
            int max = Math.Min(Tables.Int(Tables.Rows("gameconfig")[0], "player_max_level"), Sealed ? SealLevel : int.MaxValue);
            Dictionary<string, string> row;
            while (Role.Info.level < max && (row = Tables.Row("playerlevel", 26000000 + Role.Info.level)) != null && Role.Exp >= Tables.Int(row, "exp"))
            {
                Role.Exp -= Tables.Int(row, "exp");
                Role.Info.level++;
            }
            return old;
        }

        /// <summary>
        /// Past the last level (gameconfig's player_max_level, where the client counts peak levels, CRoleInfo.CurrentLevelType)
        /// the role's experience, its peak levels open, fills its peak level (playerpeaklevel, 28000000 and the level: the
        /// experience to the next): its client and the others in its map get its peak level and experience (184).
        /// </summary>
        void RaisePeakLevel()
        {
            if (Sealed || Role.Info.level < Tables.Int(Tables.Rows("gameconfig")[0], "player_max_level") || Role.Exp == 0)
            {
                return;
            }
            Role.PeakExp += Role.Exp;
            Role.Exp = 0;
            Dictionary<string, string> row;
            while ((row = Tables.Row("playerpeaklevel", 28000000 + Role.Info.peakLevel)) != null && Tables.Row("playerpeaklevel", 28000001 + Role.Info.peakLevel) != null
                && Role.PeakExp >= Tables.Int(row, "peakexp"))
            {
                Role.PeakExp -= Tables.Int(row, "peakexp");
                Role.Info.peakLevel++;
            }
            var peak = new BRolePeakLevelExpUpMsg184 { spriteId = Role.Info.roleId, level = Role.Info.peakLevel, exp = Role.PeakExp };
            Send(184, peak);
            SendToOthers(184, peak);
        }

        /// <summary>The role's level rose from the old one: the others in its map see it, its client gets the functions it opened.</summary>
        void LevelRaised(int old, BRoleLevelExpUpMsg183 exp)
        {
            SendToOthers(183, exp);
            var open = new SOpenNewFunctionMsg437();
            foreach (Dictionary<string, string> row in Tables.Rows("construction"))
            {
                int level = Tables.Int(row, "open_level");
                if (level > old && level <= Role.Info.level)
                {
                    open.functionId.Add(Tables.Int(row, "id"));
                }
            }
            if (open.functionId.Count > 0)
            {
                Send(437, open);
            }
            // The career change's conditions rest on the level, as do the peak's rank and the heralded functions.
            EnteredTurnJob();
            PeakLevelRaised(old);
            SendFunctionAdvance();
        }
    }
}
