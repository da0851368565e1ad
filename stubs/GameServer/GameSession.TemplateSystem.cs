// Stand-in of the game's servers: the template systems. A system's functions are the temp_system rows whose construction
// row opens that system (go_serial 802:<system id>); the strengthen ones (module_type 1) are sent with each module of their
// module_id_group at the role's level (2008 -> 2009). A module rises one level (2000 -> 121, 2001) while temp_strengthen's
// level_character holds the next level and the role pays upgrade_consume's cost of its level; every rise paid for succeeds.
// A devour function (module_type 3) is sent with its module's state (a new role's: the first of module_id_group); the bag's
// items chosen are devoured for temp_devour's devour_type2 experience each, up to its full_experience (2002 type 0 -> 121,
// 2003), and a full module advances for its advance_consume_ID_group (type 1: grade 1, then the next module of the group).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int TemplateStrengthen = 1;
        const int TemplateDevour = 3;

        void OnTempletSysInfo(CTempletSysInfoMsg2008 msg)
        {
            var ret = new STempletSysInfoListMsg2009 { sysId = msg.sysId };
            foreach (Dictionary<string, string> row in Tables.Rows("temp_system"))
            {
                Dictionary<string, string> construction = Tables.Row("construction", Tables.Int(row, "construction_function_id"));
                string[] serial = construction == null ? new string[0] : construction["go_serial"].Split(':');
                if (serial.Length < 2 || serial[0] != "802" || serial[1] != msg.sysId.ToString())
                {
                    continue;
                }
                if (Tables.Int(row, "module_type") == TemplateDevour)
                {
                    var devour = new TempletSwallowFunctionInfo { functionId = Tables.Int(row, "id") };
                    devour.templetSwallowInfo.Add(TemplateDevourOf(row));
                    ret.templetSwallowFunctionInfo.Add(devour);
                    ret.functionIds.Add(devour.functionId);
                }
                if (Tables.Int(row, "module_type") != TemplateStrengthen)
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

        /// <summary>The devour function's module state: the first module of its group until the role devours into it.</summary>
        TempletSwallowInfo TemplateDevourOf(Dictionary<string, string> function)
        {
            TempletSwallowInfo info;
            if (!Role.TemplateDevours.TryGetValue(Tables.Int(function, "id"), out info))
            {
                info = Role.TemplateDevours[Tables.Int(function, "id")] = new TempletSwallowInfo { moduleId = int.Parse(function["module_id_group"].Split(',')[0]) };
            }
            return info;
        }

        void OnTempletSwallow(CTempletSwallowMsg2002 msg)
        {
            Dictionary<string, string> function = Tables.Row("temp_system", msg.functionId);
            TempletSwallowInfo info = function == null || Tables.Int(function, "module_type") != TemplateDevour ? null : TemplateDevourOf(function);
            Dictionary<string, string> module = info == null ? null : Tables.Row("temp_devour", info.moduleId);
            var ret = new STempletSwallowResultMsg2003 { sysId = msg.sysId, functionId = msg.functionId, type = msg.type, templetSwallowInfo = info };
            int full = module == null ? 0 : Tables.Int(module, "full_experience");
            if (module != null && msg.type == 0 && info.exp < full)
            {
                // Each item chosen is worth its devour_type2 experience; only items of the list, held, are taken.
                var worth = new Dictionary<int, int>();
                foreach (int[] entry in Tables.Costs(module["devour_type2"]))
                {
                    worth[entry[0]] = entry[1];
                }
                var costs = new List<int[]>();
                foreach (IntIntKeyVal item in msg.reqTempletSwallowInfo.itemIds)
                {
                    if (worth.ContainsKey(item.key))
                    {
                        costs.Add(new[] { item.key, item.value });
                        ret.swallowExp += worth[item.key] * item.value;
                    }
                }
                ret.result = costs.Count > 0 && TakeItems(costs);
                if (ret.result)
                {
                    info.exp = Math.Min(full, info.exp + ret.swallowExp);
                }
            }
            else if (module != null && msg.type == 1 && info.exp >= full && info.grade == 0 && TakeItems(Tables.Costs(module["advance_consume_ID_group"])))
            {
                ret.result = true;
                info.grade = 1;
                string[] group = function["module_id_group"].Split(',');
                int next = Array.IndexOf(group, info.moduleId.ToString()) + 1;
                if (next < group.Length)
                {
                    info.moduleId = int.Parse(group[next]);
                    info.exp = 0;
                    info.grade = 0;
                }
            }
            Send(2003, ret);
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
