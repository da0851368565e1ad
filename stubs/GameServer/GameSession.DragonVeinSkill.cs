// Stand-in of the game's servers: the dragon vein battle's skills, the rows of the dragon_skill table. A member that finds
// its battle gets their list (1721: each skill's uses in the battle and what is left of its cool down, ms), which opens
// its skill window; a use (1722) costs the item of its next level (cost_type "level,item:count;…", a level a use) from the
// bag and cools down for the row's cd (ms): 1723 with the skill's uses, or false where its levels are used up, it cools
// down, the bag lacks the item or the role is out of its battle.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void SendDragonVeinSkills()
        {
            var ret = new SSendBattleSkillListMsg1721();
            foreach (Dictionary<string, string> row in Tables.Rows("dragon_skill"))
            {
                ret.battleSkillInfo.Add(DragonVeinSkillOf(Tables.Int(row, "id")));
            }
            Send(1721, ret);
        }

        BattleSkillInfo DragonVeinSkillOf(int skill)
        {
            int uses;
            Role.DragonVeinSkillUses.TryGetValue(skill, out uses);
            DateTime end;
            Role.DragonVeinSkillEnds.TryGetValue(skill, out end);
            return new BattleSkillInfo { battleSkillId = skill, useCount = uses, useCd = Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds) };
        }

        void OnUseBattleSkill(CUseBattleSkillMsg1722 msg)
        {
            Dictionary<string, string> row = Tables.Row("dragon_skill", msg.battleskillId);
            var ret = new SUseBattleSkillResultMsg1723();
            if (row != null && InDragonVeinBattle(Role))
            {
                BattleSkillInfo skill = DragonVeinSkillOf(msg.battleskillId);
                string[] levels = row["cost_type"].Split(';', StringSplitOptions.RemoveEmptyEntries);
                int[] cost = skill.useCount < levels.Length ? Tables.Costs(levels[skill.useCount].Split(',')[1])[0] : null;
                if (cost != null && skill.useCd == 0 && Role.Count(cost[0]) >= cost[1])
                {
                    TakeItem(cost[0], cost[1]);
                    Role.DragonVeinSkillUses[msg.battleskillId] = skill.useCount + 1;
                    Role.DragonVeinSkillEnds[msg.battleskillId] = DateTime.Now.AddMilliseconds(Tables.Int(row, "cd"));
                    ret.result = true;
                }
                ret.battleSkill = DragonVeinSkillOf(msg.battleskillId);
            }
            Send(1723, ret);
        }
    }
}
