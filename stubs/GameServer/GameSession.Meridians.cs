// Stand-in of the game's servers: the meridians of the role's career grade (its roletransfer row's meridian_id; the
// meridians table's acupoint_id). From grade 1 the role opens its grade's acupoints one after the other, in the meridians'
// order, each for its consume (1980 -> 1981: the coins taken, the meridian's acupoints with 1 where opened); the client gets
// the current meridian on entering and after a career change (1982). The status sent: 0 while the meridian has an acupoint
// to open, 1 when an opened acupoint ends a meridian and the grade's next one is current, 2 when it ends the grade's last
// meridian, 3 when that grade is the career's last. With 1 and 2 the line sent is the one after the meridian ended (the
// client reads lineId - 1 as the ended one); with 3 it is the ended one.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The meridians of the role's grade (roletransfer meridian_id); none at grade 0.</summary>
        List<int> GradeMeridians()
        {
            Dictionary<string, string> row = Tables.Rows("roletransfer").Find(r => Tables.Int(r, "role_base_id") == Role.Info.careerId
                && Tables.Int(r, "transfer_garde") == Role.Info.turnJobGrade);
            return IdList(row, "meridian_id");
        }

        /// <summary>The ids of a row's list column ("1,2"); none for a missing row.</summary>
        static List<int> IdList(Dictionary<string, string> row, string column)
        {
            return row == null ? new List<int>() : row[column].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        /// <summary>The meridian's acupoints, 1 where the role opened them.</summary>
        TurnJobAcupointsInfoInfo MeridianInfo(int meridian)
        {
            var info = new TurnJobAcupointsInfoInfo { lineId = meridian };
            foreach (int point in IdList(Tables.Row("meridians", meridian), "acupoint_id"))
            {
                info.pList.Add(new IntIntKeyVal { key = point, value = Role.OpenedAcupoints.Contains(point) ? 1 : 0 });
            }
            return info;
        }

        /// <summary>The grade's first meridian with an acupoint to open (status 0), else the grade's end (2 or 3).</summary>
        int CurrentMeridian(out int status)
        {
            List<int> meridians = GradeMeridians();
            status = 0;
            foreach (int meridian in meridians)
            {
                if (MeridianInfo(meridian).pList.Exists(point => point.value == 0))
                {
                    return meridian;
                }
            }
            status = NextTurnJob() == null ? 3 : 2;
            return meridians.Count == 0 ? 0 : status == 3 ? meridians[^1] : meridians[^1] + 1;
        }

        void EnteredMeridians()
        {
            if (GradeMeridians().Count > 0)
            {
                int status;
                int meridian = CurrentMeridian(out status);
                Send(1982, new STurnJobAcupointsInfoMsg1982 { info = MeridianInfo(meridian), status = status });
            }
        }

        /// <summary>Opens the acupoint if it is the current meridian's first one to open and the role holds its consume.</summary>
        void OnOpenAcupoint(CTurnJobAcupointsMsg1980 msg)
        {
            int status;
            int meridian = CurrentMeridian(out status);
            TurnJobAcupointsInfoInfo info = MeridianInfo(meridian);
            var ret = new STurnJobAcupointsResultMsg1981();
            ret.result = status == 0 && GradeMeridians().Count > 0 && info.pList.Find(point => point.value == 0).key == msg.pId
                && TakeCosts(Tables.Row("acupoints", msg.pId)["consume"]);
            if (ret.result)
            {
                Role.OpenedAcupoints.Add(msg.pId);
                int next = CurrentMeridian(out status);
                status = status == 0 && next != meridian ? 1 : status;
                info = MeridianInfo(next);
            }
            ret.status = status;
            ret.info = info;
            Send(1981, ret);
        }
    }
}
