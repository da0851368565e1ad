// Stand-in of the game's servers: the role's amulet and its amulet equipment, answered from the role's state and the game's amulet tables
// (amuletbase: a grade and the cost of its rise, gradeup_cost "itemId:count,…"; amuletlevel: a level's grade, the cost of
// a strengthening, Cost, the experience that fills it, expMax, and the level after it, Next; amuletequip: an amulet
// equipment, the grade it is received at, amuletget, and the level, amuletgetlevel, a peak level from 1000000;
// amulettalent: an amulet equipment's level, the cost of the next, amulettalentexp, and the next; amulettask: the amulet's
// tasks, each done at the role's level AmuletTaskLevel, with its reward, Amulettaskreward; amuletskill: an amulet
// equipment's skills, amuletequip's amulettalentskill, unlocked at its level skillunlock and to be activated from its level
// skillactivation).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The experience one strengthening gives.</summary>
        const int AmuletStrengthenExp = 10;
        /// <summary>The amulet equipment's energy (E_CoinType.AmuletEquipEnergy).</summary>
        const int AmuletEnergy = 32;
        /// <summary>The role's level that finishes an amulet task.</summary>
        const int AmuletTaskLevel = 10;

        /// <summary>The role's amulet: its grade, level and the experience in it (a new role's: the tables' first rows).</summary>
        void OnAmuletInfo(CRequestAmuletInfoMsg1908 msg)
        {
            var ret = new SResponseAmuletInfoMsg1909();
            ret.curGrade = Role.AmuletGrade;
            ret.curLevel = Role.AmuletLevel;
            ret.currExp = Role.AmuletExp;
            ret.equipUnlockInfo = AmuletEquipUnlock();
            ret.taskInfo.AddRange(AmuletTasks());
            Send(1909, ret);
        }

        /// <summary>Each amulettask row with the role's progress (its level, up to AmuletTaskLevel) and state (AmuletTaskState:
        /// unfinished 0, its reward to take 1, taken 2).</summary>
        List<AmuletTaskInfo> AmuletTasks()
        {
            var tasks = new List<AmuletTaskInfo>();
            foreach (Dictionary<string, string> row in Tables.Rows("amulettask"))
            {
                int id = Tables.Int(row, "id");
                int state = Role.AmuletTasksTaken.Contains(id) ? 2 : Role.Info.level >= AmuletTaskLevel ? 1 : 0;
                tasks.Add(new AmuletTaskInfo { taskId = id, taskState = state, maxNum = AmuletTaskLevel, curNum = System.Math.Min(Role.Info.level, AmuletTaskLevel) });
            }
            return tasks;
        }

        /// <summary>A finished task's reward taken once (its items into the bag, 116): result 1 with the tasks' states; else 0.</summary>
        void OnRewardAmuletTask(CRewardAmuletTaskMsg1912 msg)
        {
            var ret = new SRewardAmuletTaskResultMsg1913();
            AmuletTaskInfo task = AmuletTasks().Find(t => t.taskId == msg.taskId);
            if (task != null && task.taskState == 1)
            {
                Role.AmuletTasksTaken.Add(msg.taskId);
                foreach (int[] item in Tables.Costs(Tables.Row("amulettask", msg.taskId)["Amulettaskreward"]))
                {
                    GiveItem(item[0], item[1]);
                }
                ret.result = 1;
            }
            ret.taskInfo.AddRange(AmuletTasks());
            Send(1913, ret);
        }

        /// <summary>
        /// The amulet equipment of amuletequip's first row and its state (AmuletEquipState): received (2); else receivable (1)
        /// once the amulet's grade reaches its amuletget's and the role its level (a peak level from
        /// 1000000); else none (0).
        /// </summary>
        AmuletEquipUnlockInfo AmuletEquipUnlock()
        {
            Dictionary<string, string> row = Tables.Rows("amuletequip")[0];
            int need = Tables.Int(row, "amuletgetlevel");
            var info = new AmuletEquipUnlockInfo();
            info.equip = Tables.Int(row, "id");
            bool grade = Tables.Int(Tables.Row("amuletbase", Role.AmuletGrade), "AmuletLevel") >= Tables.Int(Tables.Row("amuletbase", Tables.Int(row, "amuletget")), "AmuletLevel");
            bool level = (need >= 1000000 ? Role.Info.peakLevel : Role.Info.level) >= need % 1000000;
            info.state = Role.AmuletEquips.ContainsKey(info.equip) ? 2 : grade && level ? 1 : 0;
            return info;
        }

        /// <summary>A receivable amulet equipment joins the role's, at level 1, its item (amuletequip's amuletequip, an equipbase
        /// row) in the equipment bag (118), where the amulet window's put-on looks for it; and its state is sent (2048).</summary>
        void OnReceiveAmuletEquip(CReceiveAmuletEquip2057 msg)
        {
            var ret = new SUpdateAmuletEquipUnlockInfo2048();
            ret.equipUnlockInfo = AmuletEquipUnlock();
            if (ret.equipUnlockInfo.equip == msg.equip && ret.equipUnlockInfo.state == 1)
            {
                Role.AmuletEquips[msg.equip] = 1;
                ret.equipUnlockInfo.state = 2;
                int item = Tables.Int(Tables.Row("amuletequip", msg.equip), "amuletequip");
                EquipItemInfo equip = Role.NewEquip(item, Tables.Int(Tables.Row("equipbase", item), "type"));
                Role.Equips.Add(equip);
                Send(118, new SAddEquipResult118 { equipInfo = equip, bagType = RoleState.EquipBag });
            }
            Send(2048, ret);
        }

        /// <summary>The amulet equipment's state (2048) once its item is put on or taken off: the amulet window's card shows it worn
        /// or not (UiAmuletMainShowPanel, AmuletIsEquiped).</summary>
        void AmuletEquipWorn(EquipItemInfo equip)
        {
            if (equip.itemModelId == Tables.Int(Tables.Rows("amuletequip")[0], "amuletequip"))
            {
                Send(2048, new SUpdateAmuletEquipUnlockInfo2048 { equipUnlockInfo = AmuletEquipUnlock() });
            }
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
            ret.taskInfo.AddRange(AmuletTasks());
            Send(1911, ret);
        }

        /// <summary>The role's amulet equipment and their levels (a new role has received none).</summary>
        void OnAmuletEquips(CReqAmuletEquipList2049 msg)
        {
            var ret = new SRspAmuletEquipList2050();
            foreach (KeyValuePair<int, int> equip in Role.AmuletEquips)
            {
                var tab = new AmuletEquipTabInfo();
                tab.equip = equip.Key;
                tab.level = equip.Value;
                ret.tab.Add(tab);
            }
            Send(2050, ret);
        }

        /// <summary>
        /// A received amulet equipment goes to its level's next (amulettalent next) for the level's amulettalentexp, paid in
        /// the amulet equipment's energy (E_CoinType.AmuletEquipEnergy); without it, or at the last level, rst 1.
        /// </summary>
        void OnAmuletEquipLevelUp(CReqAmuletEquipLevelUp2053 msg)
        {
            var ret = new SRspAmuletEquipLevelUp2054 { equip = msg.equip, rst = 1 };
            int level;
            Dictionary<string, string> row = Role.AmuletEquips.TryGetValue(msg.equip, out level) ? Tables.Row("amulettalent", level) : null;
            int[] cost = row != null && Tables.Int(row, "next") > 0 ? Tables.Costs(row["amulettalentexp"])[0] : null;
            if (cost != null && Role.Coin(cost[0]) >= cost[1])
            {
                AddCoin(cost[0], -cost[1]);
                level = Role.AmuletEquips[msg.equip] = Tables.Int(row, "next");
                ret.rst = 0;
            }
            ret.level = level;
            ret.skillInfo.AddRange(AmuletSkills(msg.equip));
            Send(2054, ret);
        }

        /// <summary>
        /// The amulet equipment's skills (its amuletequip row's amulettalentskill), each with its progress, the equipment's
        /// level, and its state (E_SkillState): activated 3; else below skillunlock's level locked 0; from skillactivation's
        /// level to be activated 2; else unlocked 1.
        /// </summary>
        List<AmuletSkillInfo> AmuletSkills(int equip)
        {
            var skills = new List<AmuletSkillInfo>();
            int level;
            Role.AmuletEquips.TryGetValue(equip, out level);
            foreach (string id in Tables.Row("amuletequip", equip)["amulettalentskill"].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, string> skill = Tables.Row("amuletskill", int.Parse(id));
                int state = Role.AmuletSkills.Contains(int.Parse(id)) ? 3 : level < Tables.Costs(skill["skillunlock"])[0][1] ? 0
                    : level >= Tables.Costs(skill["skillactivation"])[0][1] ? 2 : 1;
                skills.Add(new AmuletSkillInfo { skillId = int.Parse(id), state = state, progress = level });
            }
            return skills;
        }

        /// <summary>A skill of the role's amulet equipment to be activated is (2056 rst 0); else rst 1.</summary>
        void OnAmuletEquipSkill(CReqAmuletEquipSkill2055 msg)
        {
            var ret = new SRspAmuletEquipSkill2056 { equip = msg.equip, skill = msg.skill, rst = 1 };
            if (Role.AmuletEquips.ContainsKey(msg.equip) && AmuletSkills(msg.equip).Exists(s => s.skillId == msg.skill && s.state == 2))
            {
                Role.AmuletSkills.Add(msg.skill);
                ret.rst = 0;
            }
            Send(2056, ret);
        }

        /// <summary>An amulet equipment's level and skills, which the tips of its item ask for (2064 -> 2065; the item's
        /// amuletequip row, 0 for none: level 0 and no skills).</summary>
        void OnAmuletEquipInfo(CReqAmuletEquipInfo2064 msg)
        {
            var ret = new SRspAmuletEquipInfo2065 { equip = msg.equip };
            if (Tables.Row("amuletequip", msg.equip) != null)
            {
                int level;
                Role.AmuletEquips.TryGetValue(msg.equip, out level);
                ret.level = level;
                ret.skillInfo.AddRange(AmuletSkills(msg.equip));
            }
            Send(2065, ret);
        }

        /// <summary>An amulet equipment's level, open once received, and its skills (its energy bills: none).</summary>
        void OnAmuletEquipDetail(CReqAmuletEquipDetail2051 msg)
        {
            var ret = new SRspAmuletEquipDetail2052();
            int level;
            ret.openState = Role.AmuletEquips.TryGetValue(msg.equip, out level) ? 1 : 0;
            ret.level = level;
            ret.skillInfo.AddRange(AmuletSkills(msg.equip));
            Send(2052, ret);
        }
    }
}
