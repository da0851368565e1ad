// Stand-in of the game's servers: what it keeps of a role's bag: the items, the equipment (in the bag or worn) and the
// coins (RoleState.Shop.cs). A new role gets a few rows of itembase/equipbase.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The bag types of the bag list (the client's E_BagType): items, weapons, armours, ornaments, and the stars'
        /// feed (Jewel: the items the eight doors devour).</summary>
        public const int NormalBag = 1;
        public const int EquipBag = 2;
        public const int JewelBag = 10;
        public static readonly int[] BagTypes = { NormalBag, EquipBag, 3, 4, JewelBag };
        /// <summary>The kinds of items a bag holds: its bag row's begin_max (the client's RealBagSize with no VIP or extra cells).</summary>
        public static int BagSize
        {
            get { return Tables.Int(Tables.Row("bag", NormalBag), "begin_max"); }
        }

        /// <summary>The bag an item is kept in: its itembase row's bag_type, where that is a bag of the list; else the items' bag
        /// (the client keeps no items in its bag 5, its medals').</summary>
        public static int BagOf(int itemId)
        {
            Dictionary<string, string> item = Tables.Row("itembase", itemId);
            int bag = item == null ? NormalBag : Tables.Int(item, "bag_type");
            return System.Array.IndexOf(BagTypes, bag) >= 0 ? bag : NormalBag;
        }

        /// <summary>Item ids of the itembase rows a new role gets.</summary>
        public const int SilverPouch = 51000001;
        public const int StrengthenStone = 51000002;
        public const int IronSword = 52000001;
        public const int JadeNecklace = 52000002;
        public const int ClothRobe = 52000003;
        /// <summary>The propertyrnd row of the equipment's added property (its roll, which refining shares out).</summary>
        public const int AddedPropRoll = 1;

        /// <summary>Normal items in the bag: model id to count.</summary>
        public readonly Dictionary<int, int> Items = new Dictionary<int, int>();
        /// <summary>Every equipment of the role; postion 0 in the bag, else the slot it is worn in.</summary>
        public readonly List<EquipItemInfo> Equips = new List<EquipItemInfo>();
        /// <summary>The strengthen level of each slot (positions 1 to 10 at 0 to 9): it stays with the slot.</summary>
        public readonly int[] StrengthenLevels = new int[10];
        /// <summary>The materials of the last strengthening.</summary>
        public readonly List<int> LastMaterials = new List<int>();
        int m_nNextEquip;

        /// <summary>A new role's bag: three silver pouches, five strengthen stones, a worn sword, a robe and a necklace of level 10.</summary>
        void GiveNewRoleBag()
        {
            Items[SilverPouch] = 3;
            Items[StrengthenStone] = 5;
            EquipItemInfo sword = NewEquip(IronSword, 1);
            sword.postion = sword.equipPart;
            Equips.Add(sword);
            Equips.Add(NewEquip(ClothRobe, 2));
            Equips.Add(NewEquip(JadeNecklace, 6));
        }

        /// <summary>An appraised equipment of the part (its slot when worn) with its base properties (a roll of each of its
        /// equipbase row's basic_prop_rndbox1-3: one of the propertybox's propertyrnd rows, its property valued within
        /// prop1-prop2) and one added property, rolled likewise within its propertyrnd row (AddedPropRoll).</summary>
        public EquipItemInfo NewEquip(int modelId, int part)
        {
            var equip = new EquipItemInfo();
            equip.itemModelId = modelId;
            equip.equipId = Info.roleId + "-" + (++m_nNextEquip);
            equip.equipPart = part;
            // Appraised (AuthenticateType.Complete): worn, taken off and strengthened as it is.
            equip.authenticateType = 1;
            Dictionary<string, string> row = Tables.Row("equipbase", modelId);
            foreach (string column in new[] { "basic_prop_rndbox1", "basic_prop_rndbox2", "basic_prop_rndbox3" })
            {
                Dictionary<string, string> box = row == null ? null : Tables.Row("propertybox", Tables.Int(row, column));
                if (box == null)
                {
                    continue;
                }
                string[] rolls = box["prop_rnd_ids"].Split(',');
                Dictionary<string, string> roll = Tables.Row("propertyrnd", int.Parse(rolls[System.Random.Shared.Next(rolls.Length)]));
                var prop = new EquipItemPropInfo();
                prop.propType = 1;
                prop.propId = Tables.Int(roll, "prop_key");
                prop.propValue = System.Random.Shared.Next(Tables.Int(roll, "prop1"), Tables.Int(roll, "prop2") + 1);
                prop.propQuility = Tables.Int(roll, "quality");
                prop.randId = Tables.Int(roll, "id");
                equip.propInfo.Add(prop);
            }
            Dictionary<string, string> addedRoll = Tables.Row("propertyrnd", AddedPropRoll);
            var added = new EquipItemPropInfo();
            added.propType = 3;
            added.propId = Tables.Int(addedRoll, "prop_key");
            added.propValue = System.Random.Shared.Next(Tables.Int(addedRoll, "prop1"), Tables.Int(addedRoll, "prop2") + 1);
            added.propQuility = Tables.Int(addedRoll, "quality");
            added.randId = AddedPropRoll;
            equip.propInfo.Add(added);
            return equip;
        }

        public int Count(int itemId)
        {
            int count;
            return Items.TryGetValue(itemId, out count) ? count : 0;
        }

        public EquipItemInfo FindEquip(string equipId)
        {
            return Equips.Find(e => e.equipId == equipId);
        }
    }
}
