// Stand-in of the game's servers: the footmarks (the footmark tables): those the role has (the ones of its footmark grade,
// the first), showing one, and levelling the footmark system up with the items its level costs.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The footmark system's grade: the first (footmark_grade), as no grade-up is answered.</summary>
        const int FootMarkGrade = 1;

        /// <summary>Whether the role has the footmark: one of its footmark grade or below (footmark's grade_id).</summary>
        static bool HasFootMark(Dictionary<string, string> row)
        {
            return row != null && Tables.Int(row, "grade_id") <= FootMarkGrade;
        }

        /// <summary>The footmark system on entering: its grade, its level and experience, the footmark shown, each footmark open or not.</summary>
        void EnteredFootMarks()
        {
            var ret = new SSendFootMarkInfoMsg2560();
            ret.gradeId = FootMarkGrade;
            ret.levelId = Role.FootMarkLevel;
            ret.levelValue = Role.FootMarkExp;
            ret.currFootId = Role.FootMark;
            foreach (Dictionary<string, string> row in Tables.Rows("footmark"))
            {
                var info = new FootMarkInfo();
                info.foottId = Tables.Int(row, "id");
                info.isOpen = HasFootMark(row);
                ret.footInfos.Add(info);
            }
            Send(2560, ret);
        }

        /// <summary>Showing a footmark the role has.</summary>
        void OnUseFootMark(CUseFootMarkMsg2563 msg)
        {
            var ret = new SUseFootMarkMsg2564();
            ret.result = HasFootMark(Tables.Row("footmark", msg.footMarkId));
            if (ret.result)
            {
                Role.FootMark = msg.footMarkId;
            }
            ret.footMarkId = Role.FootMark;
            Send(2564, ret);
        }

        /// <summary>
        /// A level-up of footmark_level (Rise); without the items, or past the last row, the result is false.
        /// </summary>
        void OnUpLevelFootMark(CUpLevelFootMarkMsg2565 msg)
        {
            var ret = new SUpLevelFootMarkResultMsg2566();
            ret.result = Rise("footmark_level", ref Role.FootMarkLevel, ref Role.FootMarkExp);
            ret.currStarId = Role.FootMarkLevel;
            ret.currlevelExp = Role.FootMarkExp;
            ret.currGradeId = FootMarkGrade;
            Send(2566, ret);
        }
    }
}
