// Stand-in of the game's servers: the role's pet, wings and achievements as their windows ask for them, and a wing opened.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's pets: the pet of the pet table's first row, with the role's level and experience of it, and
        /// the pets it synthesized or drew (from level 1), each with its growth; those set in a formation's eyes, and those
        /// resolved (0), are not listed.</summary>
        void OnPetList(CReqGhostPetInfo1094 msg)
        {
            var ret = new SGhostPetInfoList1095();
            if (Tables.Rows("pet").Count > 0)
            {
                ret.petList.Add(PetSimple(Role.PetId));
            }
            for (int i = 0; i < Role.CompoundPets.Count; i++)
            {
                GhostPetSimpleInfo pet = CompoundPet(i);
                if (pet.modelId != 0 && PetHolder(pet.id) == null)
                {
                    ret.petList.Add(pet);
                }
            }
            Send(1095, ret);
        }

        /// <summary>The role's synthesized pet of that place, with its growth: its id follows the role's first pet's.</summary>
        GhostPetSimpleInfo CompoundPet(int place)
        {
            return PetSimple(Role.PetId + (place + 1));
        }

        /// <summary>The role's pet of that sprite id, with its growth (a pet it resolved is of kind 0).</summary>
        public GhostPetSimpleInfo PetSimple(string id)
        {
            var pet = new GhostPetSimpleInfo();
            pet.id = id;
            pet.modelId = PetModel(id);
            if (pet.modelId == 0)
            {
                return pet;
            }
            PetGrowth growth = Growth(pet.id);
            pet.name = growth.Name;
            pet.level = growth.Level;
            pet.levelExp = growth.Exp;
            pet.rebornNum = growth.Reborn;
            pet.battlePower = PetPower(PetProperties(pet.id));
            pet.currPositionId = growth.Formation;
            pet.isHadPy = growth.Cultivated.Count > 0;
            pet.diamondSkillLeve = PetJewelSkill(pet.id);
            return pet;
        }

        /// <summary>
        /// One-key feeding of the role's pet: the items of petconfig's pet_add_exp in the bag leave it and add their
        /// experience (itembase's para4); at the need of its level (pet_levelup_exp, from level 1) the pet reaches the
        /// next level, and the answer carries its details. Another pet, or none of the items, is refused.
        /// </summary>
        void OnPetAutoUpLevel(CGhostPetAutoUpLevelMsg1760 msg)
        {
            var ret = new SFeedGhostPetResult1101();
            ret.petId = msg.gpId;
            ret.resultCode = 1;
            Dictionary<string, string> config = Tables.Rows("petconfig")[0];
            int level = Role.PetLevel;
            foreach (string item in msg.gpId == Role.PetId ? config["pet_add_exp"].Split(',') : new string[0])
            {
                int itemId = int.Parse(item);
                int count = Role.Count(itemId);
                if (count > 0)
                {
                    TakeItem(itemId, count);
                    Role.PetExp += count * Tables.Int(Tables.Row("itembase", itemId), "para4");
                    ret.resultCode = 0;
                }
            }
            string[] needs = config["pet_levelup_exp"].Split(',');
            while (Role.PetLevel <= needs.Length && Role.PetExp >= int.Parse(needs[Role.PetLevel - 1]))
            {
                Role.PetExp -= int.Parse(needs[Role.PetLevel - 1]);
                Role.PetLevel++;
            }
            ret.finalExpNum = Role.PetExp;
            if (Role.PetLevel != level)
            {
                ret.specInfo = new GhostPetSpecificInfo();
                ret.specInfo.id = msg.gpId;
                ret.specInfo.modelId = Tables.Int(Tables.Rows("pet")[0], "id");
                ret.specInfo.level = Role.PetLevel;
                ret.specInfo.exp = Role.PetExp;
            }
            Send(1101, ret);
        }

        /// <summary>The wings of the wing table (back_decoration_info), those the role opened with their level, and the one it wears.</summary>
        void OnWingList(CRequestCurrWingListMsg1476 msg)
        {
            var ret = new SSendWingsListMsg1467();
            ret.currWingId = Role.WornWing;
            ret.wingType = Role.WornWingType;
            foreach (Dictionary<string, string> row in Tables.Rows("back_decoration_info"))
            {
                ret.wingList.Add(WingInfo(Tables.Int(row, "id")));
            }
            Send(1467, ret);
        }

        /// <summary>
        /// A wing opened: a row of the wing table that the role has not opened, for the items of its activation_consume
        /// ("item:count,…", they leave the bag); the answer carries the wing, open at level 0. Without the items it is refused.
        /// </summary>
        void OnOpenWing(COpenWingMsg1468 msg)
        {
            Dictionary<string, string> row = Tables.Row("back_decoration_info", msg.wingId);
            List<int[]> costs = row != null ? Tables.Costs(Cell(row, "back_decoration_activation_consume")) : null;
            if (costs == null || Role.Wings.ContainsKey(msg.wingId) || !TakeItems(costs))
            {
                return;
            }
            Role.Wings[msg.wingId] = 0;
            var ret = new SOpenWingResultMsg1469();
            ret.wingInfo = WingInfo(msg.wingId);
            Send(1469, ret);
        }

        /// <summary>The achievement menus (ach_firsttype): the points of their achievements, and those the role finished.</summary>
        void OnAchievementMenus(CStartersListMsg544 msg)
        {
            var ret = new SStartersResultMsg545();
            foreach (Dictionary<string, string> menu in Tables.Rows("ach_firsttype"))
            {
                var info = new StartersResultInfo();
                info.startersId = Tables.Int(menu, "id");
                foreach (Dictionary<string, string> row in Tables.Rows("achievement"))
                {
                    if (Tables.Int(row, "ach_type") == info.startersId)
                    {
                        info.topValue += Tables.Int(row, "ach_point");
                        info.tempValue += Role.Achievements.Contains(Tables.Int(row, "id")) ? Tables.Int(row, "ach_point") : 0;
                    }
                }
                ret.info.Add(info);
            }
            Send(545, ret);
        }

        /// <summary>The role's progress in each achievement of the table.</summary>
        void OnAchievementInfo(CFetchAchievementInfoMsg517 msg)
        {
            var ret = new SPushAchievementInfoMsg518();
            foreach (Dictionary<string, string> row in Tables.Rows("achievement"))
            {
                ret.achievementUpdateInfo.Add(AchievementState(Tables.Int(row, "id")));
            }
            Send(518, ret);
        }
    }
}
