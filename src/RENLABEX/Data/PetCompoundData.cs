/*
 * Holds one pet_compound row describing what a pet needs, and parses its raw strings on demand.
 * materialPet holds colon-separated groups of petId,type,value,count. GetMaterialPet extracts and
 * caches the pet ids, which ContainPetId searches, while GetCondition rebuilds full Condition
 * objects on each call and pairs group i with the i-th id from textId. SpecialItem reads
 * material_item as id:count, and GetDataByPetId scans Dict for a row by petId.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("pet_compound", true)]
    public class PetCompoundData : AData<PetCompoundData>
    {
        /// <summary>
        /// Values are cast straight from the second field of each materialPet group, so they must
        /// match the numbers used in the table; no member has a value from 1 to 3.
        /// </summary>
        public enum PetCompoundCondition
        {
            /// <summary>
            /// 贯入
            /// </summary>
            Breach = 0,
            /// <summary>
            /// 神力
            /// </summary>
            Power = 4,
            Rebirth = 5,
            /// <summary>
            /// 吞噬
            /// </summary>
            Devour = 6,
            /// <summary>
            /// 聚魂等级
            /// </summary>
            GatherGhostLevel = 7,
            HID_TYPE_PET_FORMAT = 8,
            HID_TYPE_REBIRTH = 9,
            HID_TYPE_PET_BATTLE_FORMATION = 10,
            HID_TYPE_PET_BREAK_LEVEL = 11,
            HID_TYPE_PET_FUSE = 12,
        }

        public class Condition
        {
            public int petId;
            public PetCompoundCondition type;
            public int value;
            public int txtId;
            public int needCount;
        }

        [ParamProperty("pet_id")]
        public int petId;

        [ParamProperty("material_pet")]
        public string materialPet;

        [ParamProperty("text_id")]
        public string textId;

        [ParamProperty("material_item")]
        public string material_item;

        [ParamProperty("material_debris_num")]
        public int material_debris_num;

        /// <summary>
        /// Cache for GetMaterialPet, filled on the first call and not rebuilt afterwards, so later
        /// changes to materialPet are not reflected.
        /// </summary>
        private int[] materialPetIds;


        /// <summary>
        /// Parsed on every read; "50000:3" gives nID 50000 and nValue 3, and any other part count
        /// gives null.
        /// </summary>
        public IdAndIntValue SpecialItem
        {
            get
            {
                string[] args = material_item.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (args.Length == 2)
                {
                    return new IdAndIntValue() { nID = int.Parse(args[0]), nValue = int.Parse(args[1]) };
                }
                else
                {
                    return null;
                }
            }
        }

        public bool ContainPetId(int petId)
        {
            int[] ids = GetMaterialPet();
            foreach (int id in ids)
            {
                if (id == petId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Comma-separated ids, one per materialPet group; every part must be an integer, since
        /// int.Parse is used.
        /// </summary>
        public int[] GetConditionTextId()
        {
            var tids = textId.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var res = new int[tids.Length];
            for (int i = 0; i < tids.Length; i++)
            {
                res[i] = int.Parse(tids[i]);
            }
            return res;
        }

        public int[] GetMaterialPet()
        {
            if (materialPetIds == null)
            {
                // A slot whose first field fails to parse stays 0, so the array keeps one entry
                // per group; "1001,0,5,1:1002,4,3,2" gives [1001, 1002].
                string[] material = materialPet.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                materialPetIds = new int[material.Length];
                for (int i = 0; i < material.Length; i++)
                {
                    int id;
                    if (int.TryParse(material[i].Split(new char[] { ',' })[0], out id))
                    {
                        materialPetIds[i] = id;
                    }
                }
            }

            return materialPetIds;
        }

        public List<Condition> GetCondition()
        {
            int[] textIds = GetConditionTextId();
            string[] args = materialPet.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<Condition> res = new List<Condition>(args.Length);
            // Groups without exactly four fields, or with a field that fails to parse, are
            // skipped, yet textIds is still indexed by the group position i, so textId needs at
            // least as many entries as materialPet has groups. With the example above, the second
            // group becomes petId 1002, type Power, value 3, needCount 2 and txtId textIds[1].
            for (int i = 0; i < args.Length; i++)
            {
                string[] condition = args[i].Split(new char[] { ',' });
                if (condition.Length == 4)
                {
                    int id;
                    if (int.TryParse(condition[0], out id))
                    {
                        int type;
                        if (int.TryParse(condition[1], out type))
                        {
                            int value;
                            if (int.TryParse(condition[2], out value))
                            {
                                int count;
                                if (int.TryParse(condition[3], out count))
                                {
                                    Condition c = new Condition() { petId = id, type = (PetCompoundCondition)type, value = value, txtId = textIds[i], needCount = count };
                                    res.Add(c);
                                }
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Linear scan that returns the first row the enumeration reaches with a matching petId, or
        /// null if none matches.
        /// </summary>
        public static PetCompoundData GetDataByPetId(int petId)
        {
            var enumator = Dict.GetEnumerator();
            while (enumator.MoveNext())
            {
                if (enumator.Current.Value.petId == petId)
                {
                    return enumator.Current.Value;
                }
            }
            return null;
        }
    }
}
