// Stand-in of the game's servers: the role's amulet and its amulet equipment, answered from the role's state and the game's amulet tables
// (amuletbase: a grade and the cost of its rise, gradeup_cost "itemId:count,…"; amuletlevel: a level's grade, the cost of
// a strengthening, Cost, the experience that fills it, expMax, and the level after it, Next).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The experience one strengthening gives.</summary>
        const int AmuletStrengthenExp = 10;

        /// <summary>The role's amulet: its grade, level and the experience in it (a new role's: the tables' first rows).</summary>
        void OnAmuletInfo(CRequestAmuletInfoMsg1908 msg)
        {
            var ret = new SResponseAmuletInfoMsg1909();
            ret.curGrade = Role.AmuletGrade;
            ret.curLevel = Role.AmuletLevel;
            ret.currExp = Role.AmuletExp;
            Send(1909, ret);
        }

        /// <summary>
        /// Strengthening (upType 1) takes the level's Cost from the bag and adds its experience, up to expMax; rising (upType
        /// 2), with the level's experience full, takes the grade's gradeup_cost and goes to the level's Next (isChange 1,
        /// AmuletUpdateInfoType.Level). Without the cost, or with nothing to rise to, nothing changes.
        /// </summary>
        void OnUpgradeAmulet(CUpgradeOrLevelAmuletMsg1910 msg)
        {
            Dictionary<string, string> level = Tables.Row("amuletlevel", Role.AmuletLevel);
            int expMax = level != null ? Tables.Int(level, "expMax") : 0;
            bool rise = msg.upType == 2;
            List<int[]> cost = level == null ? null : rise ? Tables.Costs(Tables.Row("amuletbase", Role.AmuletGrade)["gradeup_cost"]) : Tables.Costs(level["Cost"]);
            bool can = cost != null && (rise ? Role.AmuletExp >= expMax && Tables.Int(level, "Next") > 0 : Role.AmuletExp < expMax);
            var ret = new SUpgradeOrLevelAmuletResultMsg1911();
            ret.upType = msg.upType;
            if (can && TakeItems(cost))
            {
                if (rise)
                {
                    Role.AmuletLevel = Tables.Int(level, "Next");
                    Role.AmuletExp = 0;
                    ret.isChange = 1;
                }
                else
                {
                    Role.AmuletExp = System.Math.Min(Role.AmuletExp + AmuletStrengthenExp, expMax);
                }
            }
            ret.curGrade = Role.AmuletGrade;
            ret.curLevel = Role.AmuletLevel;
            ret.currExp = Role.AmuletExp;
            Send(1911, ret);
        }

        /// <summary>The role's amulet equipment and their levels: none, a new role has received none.</summary>
        void OnAmuletEquips(CReqAmuletEquipList2049 msg)
        {
            Send(2050, new SRspAmuletEquipList2050());
        }
    }
}
