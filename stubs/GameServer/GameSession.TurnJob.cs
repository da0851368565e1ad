// Stand-in of the game's servers: the role's career change (roletransfer, the rows of the role's career). The next grade's
// conditions (its reach_condition, one a place) reach the client on entering and when the role's level rises (1984: a
// place's value 1 when met); the stand-in's own rule is that each is met from level ten times the grade. A change (1898)
// with them met gives the role that grade (1899; the role keeps it, turnJobGrade, which the client reads at its login); then
// its meridians (GameSession.Meridians.cs).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The roletransfer row of the role's career at the grade after its own; null past its last.</summary>
        Dictionary<string, string> NextTurnJob()
        {
            return Tables.Rows("roletransfer").Find(r => Tables.Int(r, "role_base_id") == Role.Info.careerId
                && Tables.Int(r, "transfer_garde") == Role.Info.turnJobGrade + 1);
        }

        /// <summary>Whether the grade's conditions are met: the role's level is ten times the grade or more.</summary>
        bool TurnJobConditionsMet(Dictionary<string, string> row)
        {
            return Role.Info.level >= 10 * Tables.Int(row, "transfer_garde");
        }

        /// <summary>The next grade's conditions, met or not at the role's level.</summary>
        void EnteredTurnJob()
        {
            Dictionary<string, string> row = NextTurnJob();
            if (row == null)
            {
                return;
            }
            var ret = new STurnJobConditionInfoMsg1984();
            int met = TurnJobConditionsMet(row) ? 1 : 0;
            for (int i = 0; i < row["reach_condition"].Split(',').Length; i++)
            {
                ret.apList.Add(new IntIntKeyVal { key = i, value = met });
            }
            Send(1984, ret);
        }

        /// <summary>The role changes to the next grade if its conditions are met; then the conditions of the one after it.</summary>
        void OnTurnJob(CTurnJobMsg1898 msg)
        {
            Dictionary<string, string> row = NextTurnJob();
            var ret = new STurnJobResultMsg1899();
            ret.job = Role.Info.careerId;
            ret.result = row != null && TurnJobConditionsMet(row);
            if (ret.result)
            {
                Role.Info.turnJobGrade++;
            }
            ret.jobLv = Role.Info.turnJobGrade;
            Send(1899, ret);
            EnteredTurnJob();
            if (ret.result)
            {
                // The new grade's meridian.
                EnteredMeridians();
            }
        }
    }
}
