// Stand-in of the game's servers: the template systems. A system's functions are the temp_system rows whose construction
// row opens that system (go_serial 802:<system id>); the strengthen ones (module_type 1) are sent with each module of their
// module_id_group at the role's level (2008 -> 2009). A module rises one level (2000 -> 121, 2001) while temp_strengthen's
// level_character holds the next level and the role pays upgrade_consume's cost of its level; every rise paid for succeeds.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int TemplateStrengthen = 1;

        void OnTempletSysInfo(CTempletSysInfoMsg2008 msg)
        {
            var ret = new STempletSysInfoListMsg2009 { sysId = msg.sysId };
            foreach (Dictionary<string, string> row in Tables.Rows("temp_system"))
            {
                Dictionary<string, string> construction = Tables.Row("construction", Tables.Int(row, "construction_function_id"));
                string[] serial = construction == null ? new string[0] : construction["go_serial"].Split(':');
                if (Tables.Int(row, "module_type") != TemplateStrengthen || serial.Length < 2 || serial[0] != "802" || serial[1] != msg.sysId.ToString())
                {
                    continue;
                }
                var function = new TempletStrengthenFunctionInfo { functionId = Tables.Int(row, "id") };
                foreach (string module in row["module_id_group"].Split(new[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    function.templetStrengthenInfo.Add(TemplateModule(int.Parse(module)));
                }
                ret.templetStrengthenFunctionInfo.Add(function);
                ret.functionIds.Add(function.functionId);
            }
            Send(2009, ret);
        }

        void OnTempletStrengthenOrGrade(CTempletStrengthenOrGradeMsg2000 msg)
        {
            Dictionary<string, string> module = Tables.Row("temp_strengthen", msg.moduleId);
            int level = TemplateModule(msg.moduleId).level;
            bool risen = module != null && Array.Exists(module["level_character"].Split(','), step => step.Split(':')[0] == (level + 1).ToString())
                && TakeItems(TemplateCost(module["upgrade_consume"], level));
            if (risen)
            {
                Role.TemplateLevels[msg.moduleId] = level + 1;
            }
            Send(2001, new STempletStrengthenOrGradeResultMsg2001 { result = risen, sysId = msg.sysId, functionId = msg.functionId, templetStrengthenInfo = TemplateModule(msg.moduleId) });
        }

        TempletStrengthenInfo TemplateModule(int moduleId)
        {
            int level;
            Role.TemplateLevels.TryGetValue(moduleId, out level);
            return new TempletStrengthenInfo { moduleId = moduleId, level = level };
        }

        /// <summary>The cost of a level in an upgrade_consume cell ("level#item:count,…;…"); none where the level has no cost.</summary>
        static List<int[]> TemplateCost(string consume, int level)
        {
            foreach (string part in consume.Split(';'))
            {
                string[] levelAndCost = part.Split('#');
                if (levelAndCost.Length == 2 && levelAndCost[0] == level.ToString())
                {
                    return Tables.Costs(levelAndCost[1]);
                }
            }
            return new List<int[]>();
        }
    }
}
