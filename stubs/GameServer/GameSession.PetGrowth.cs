// Stand-in of the game's servers: the pet window's details of a pet (1096 -> 1097), from the role's pets and their growth,
// another role's pet from its card (1222 -> 1223), a pet fed the items held (1100 -> 121, 1101) and a pet reborn
// (1103 -> 1104).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The pet table's id of the role's pet of that sprite id (its first pet, or one it synthesized or drew); 0
        /// for a pet the role does not have.</summary>
        int PetModel(string id)
        {
            if (id == Role.PetId)
            {
                return Tables.Int(Tables.Rows("pet")[0], "id");
            }
            for (int i = 0; i < Role.CompoundPets.Count; i++)
            {
                if (id == Role.PetId + (i + 1))
                {
                    return Role.CompoundPets[i];
                }
            }
            return 0;
        }

        PetGrowth Growth(string id)
        {
            PetGrowth growth;
            if (!Role.PetGrowths.TryGetValue(id, out growth))
            {
                growth = new PetGrowth();
                Role.PetGrowths[id] = growth;
            }
            if (id == Role.PetId)
            {
                growth.Level = Role.PetLevel;
                growth.Exp = Role.PetExp;
            }
            return growth;
        }

        /// <summary>The details of the role's pet (null for one it does not have): its kind, growth, properties and their power,
        /// its battle state (3 the team's leader, 1 none), its formation with the kinds set in its eyes, its learned skills, its
        /// jewel skill and its leader skill (the pet row's captain_skill, level 1).</summary>
        GhostPetSpecificInfo PetSpecific(string id)
        {
            int model = PetModel(id);
            if (model == 0)
            {
                return null;
            }
            PetGrowth growth = Growth(id);
            var info = new GhostPetSpecificInfo();
            info.id = id;
            info.modelId = model;
            info.name = growth.Name;
            info.level = growth.Level;
            info.exp = growth.Exp;
            info.rebornNum = growth.Reborn;
            info.breakLimitNum = growth.Breaks;
            info.allProperty.AddRange(PetProperties(id));
            info.battlePower = PetPower(info.allProperty);
            info.battleState = id == Role.PetId && Role.PetPosition == 1 ? 3 : 1;
            info.position = new GPPositionData { currPositionId = growth.Formation };
            foreach (KeyValuePair<int, string> eye in growth.Eyes)
            {
                info.position.positionInfo.Add(new message.KeyValuePair { key = eye.Key, value = PetModel(eye.Value) });
            }
            foreach (KeyValuePair<int, int> learned in growth.Skills)
            {
                info.randomSkill.Add(new GhostPetRandomSkill { position = learned.Key, randomSkillId = learned.Value, isLock = learned.Key == growth.ConciseLock });
            }
            info.diamondSkillLeve = PetJewelSkill(id);
            int skill = Tables.Int(Tables.Row("pet", model), "captain_skill");
            if (skill != 0)
            {
                info.leaderSkill = new GhostPetSkill { skillId = skill, skillLevel = 1 };
            }
            return info;
        }

        /// <summary>
        /// A pet's properties: those of its pet row's pet_base for its rebirths ("rebirths|property:value,…;…") with what
        /// cultivation added, each up to what its break_limit for its breakthroughs lets cultivation add.
        /// </summary>
        List<GhostPetProperty> PetProperties(string id)
        {
            Dictionary<string, string> row = Tables.Row("pet", PetModel(id));
            PetGrowth growth = Growth(id);
            var properties = new List<GhostPetProperty>();
            List<int[]> limits = Staged(Cell(row, "break_limit"), growth.Breaks);
            foreach (int[] property in Staged(Cell(row, "pet_base"), growth.Reborn))
            {
                int added, limit;
                growth.Cultivated.TryGetValue(property[0], out added);
                int[] cap = limits.Find(l => l[0] == property[0]);
                limit = cap != null ? cap[1] : 0;
                properties.Add(new GhostPetProperty { proId = property[0], value = property[1] + added, maxValue = property[1] + limit });
            }
            return properties;
        }

        /// <summary>A pet's power: the sum of its properties.</summary>
        static int PetPower(List<GhostPetProperty> properties)
        {
            int power = 0;
            properties.ForEach(p => power += p.value);
            return power;
        }

        /// <summary>The "id:value" pairs of a staged cell's part ("stage|id:value,…;stage|…") for the stage given, none
        /// where it has no such part.</summary>
        static List<int[]> Staged(string cell, int stage)
        {
            foreach (string part in cell.Split(';'))
            {
                if (part.StartsWith(stage + "|"))
                {
                    return Tables.Costs(part.Substring(part.IndexOf('|') + 1));
                }
            }
            return new List<int[]>();
        }

        /// <summary>A pet's details (1096 -> 1097); a pet the role does not have is code 1, with none.</summary>
        void OnPetDetails(CReqGhostPetSpecificInfo1096 msg)
        {
            var ret = new SGhostPetSpecificInfo1097();
            ret.specInfo = PetSpecific(msg.id);
            ret.resultCode = ret.specInfo != null ? 0 : 1;
            Send(1097, ret);
        }

        /// <summary>Another role's pet, from its card (1222 -> 1223): one of that role's pets while it plays; else code 1.</summary>
        void OnOtherPetDetails(CReqGhostPetInfo1222 msg)
        {
            var ret = new SReqGhostPetInfoResult1223();
            ret.roleId = msg.roleId;
            RoleState role = m_server.FindRole(msg.roleId);
            GhostPetSimpleInfo pet = role != null && role.Session != null ? role.Session.PetSimple(msg.petId) : null;
            ret.resultCode = pet != null && pet.modelId != 0 ? 0 : 1;
            ret.petInfo = ret.resultCode == 0 ? pet : null;
            Send(1223, ret);
        }

        /// <summary>
        /// A pet fed the items held on: that many of an item of petconfig's pet_add_exp leave the bag and add their
        /// experience (itembase para4); at the need of its level (pet_levelup_exp) it reaches the next, up to its rebirths'
        /// cap (pet_suicide_level) and the role's level. The answer carries its experience, and its details when its level
        /// rose. A pet the role does not have, another item, or too few, is code 1.
        /// </summary>
        void OnPetEat(CFeedGhostPetExpItem1100 msg)
        {
            var ret = new SFeedGhostPetResult1101();
            ret.petId = msg.petId;
            ret.resultCode = 1;
            Dictionary<string, string> config = Tables.Rows("petconfig")[0];
            if (PetModel(msg.petId) != 0 && msg.feedNum > 0 && Array.IndexOf(config["pet_add_exp"].Split(','), msg.feedItemId.ToString()) >= 0
                && TakeItems(new List<int[]> { new[] { msg.feedItemId, msg.feedNum } }))
            {
                PetGrowth growth = Growth(msg.petId);
                int level = growth.Level;
                int exp = growth.Exp + msg.feedNum * Tables.Int(Tables.Row("itembase", msg.feedItemId), "para4");
                string[] needs = config["pet_levelup_exp"].Split(',');
                int cap = Math.Min(PetMaxLevel(growth.Reborn), Role.Info.level);
                while (level < cap && level <= needs.Length && exp >= int.Parse(needs[level - 1]))
                {
                    exp -= int.Parse(needs[level - 1]);
                    level++;
                }
                bool rose = level != growth.Level;
                SetPetLevel(msg.petId, level, exp);
                ret.resultCode = 0;
                ret.finalExpNum = exp;
                ret.specInfo = rose ? PetSpecific(msg.petId) : null;
            }
            Send(1101, ret);
        }

        /// <summary>
        /// A pet reborn (1103 -> 1104): at its rebirths' level cap (petconfig pet_suicide_level, "rebirths:level"), with
        /// rebirths left (its pet row's max_suicide_times) and the role's level for them (petconfig suicide_level), for the
        /// suicide row's items of its quality (color2_need ... by pet_color; none for the first). Anything else is code 1.
        /// </summary>
        void OnPetReborn(CGhostReborn1103 msg)
        {
            var ret = new SGhostPetRebornResult1104();
            ret.resultCode = 1;
            int model = PetModel(msg.petId);
            Dictionary<string, string> config = Tables.Rows("petconfig")[0];
            PetGrowth growth = model != 0 ? Growth(msg.petId) : null;
            string[] roleLevels = config["suicide_level"].Split(',');
            Dictionary<string, string> row = growth != null ? Tables.Row("suicide", growth.Reborn) : null;
            if (row != null && growth.Level >= PetMaxLevel(growth.Reborn) && growth.Reborn < Tables.Int(Tables.Row("pet", model), "max_suicide_times")
                && growth.Reborn < roleLevels.Length && Role.Info.level >= int.Parse(roleLevels[growth.Reborn])
                && TakeItems(Tables.Costs(Cell(row, "color" + Tables.Int(Tables.Row("pet", model), "pet_color") + "_need"))))
            {
                growth.Reborn++;
                ret.resultCode = 0;
                ret.specInfo = PetSpecific(msg.petId);
            }
            Send(1104, ret);
        }

        /// <summary>The level cap of a pet of that many rebirths (petconfig pet_suicide_level; past its rows, the last).</summary>
        static int PetMaxLevel(int reborn)
        {
            string[] caps = Tables.Rows("petconfig")[0]["pet_suicide_level"].Split(',');
            foreach (string cap in caps)
            {
                if (cap.StartsWith(reborn + ":"))
                {
                    return int.Parse(cap.Substring(cap.IndexOf(':') + 1));
                }
            }
            return int.Parse(caps[caps.Length - 1].Split(':')[1]);
        }
    }
}
