/*
 * Each row of the equipment affix table holds per-step costs and attribute bonuses as arrays. Each
 * step is indexed as level * 6 + subLevel, which gives each level six sublevels, 0 to 5. Material
 * and currency lookups read that index directly. Attribute lookups treat index 0 as a zero-value
 * starting state and read group index - 1 for later steps. GetNextAttributeAddByLevel moves one
 * step forward before doing the same lookup, and ConvertPropListGroup builds the attribute groups
 * from the raw column text.
 */
using System;
using System.Collections.Generic;


using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("spiritual_equipment_affixes")]
    public class SpiritualEquipData : LiteExtra.AData<SpiritualEquipData>
    {
        [LiteExtra.ADataAttribute.ParamProperty("name")]
        public int name_id;

        [LiteExtra.ADataAttribute.ParamProperty("zhuling_consume_currency")]
        [ConvertItemNeedListPropperty]
        public ItemNeed[] zhuling_consume_currency;

        [LiteExtra.ADataAttribute.ParamProperty("zhuling_consume_material1")]
        [ConvertItemNeedListPropperty]
        public ItemNeed[] zhuling_consume_material1;

        [LiteExtra.ADataAttribute.ParamProperty("zhuling_consume_material2")]
        [ConvertItemNeedListPropperty]
        public ItemNeed[] zhuling_consume_material2;

        [LiteExtra.ADataAttribute.ParamProperty("zhuling_consume_material3")]
        [ConvertItemNeedListPropperty]
        public ItemNeed[] zhuling_consume_material3;

        [LiteExtra.ADataAttribute.ParamProperty("zhuling_add_attribute")]
        [ConvertPropListGroup]
        public IdAndIntValue[][] zhuling_add_attribute;

        /// <summary>
        /// This scratch list is static, so all instances share it. It is cleared before and after
        /// each use, and callers get a new array copied from it.
        /// </summary>
        private static List<ItemNeed> _materials = new List<ItemNeed>();

        private IdAndIntValue[] _Default = null;

        public ItemNeed[] GetMaterialConsumeByLevel(int level, int subLevel)
        {
            _materials.Clear();

            // For example, level 2 with subLevel 3 gives index 15. A material array that is null
            // or too short is skipped, so the result holds zero to three entries in the order
            // material1, material2, material3.
            int index = (level * 6) + subLevel;

            if (zhuling_consume_material1 != null && zhuling_consume_material1.Length > index)
            {
                _materials.Add(zhuling_consume_material1[index]);
            }

            if (zhuling_consume_material2 != null && zhuling_consume_material2.Length > index)
            {
                _materials.Add(zhuling_consume_material2[index]);
            }

            if (zhuling_consume_material3 != null && zhuling_consume_material3.Length > index)
            {
                _materials.Add(zhuling_consume_material3[index]);
            }

            ItemNeed[] ret = _materials.ToArray();

            _materials.Clear();

            return ret;
        }

        public ItemNeed GetCurrencyConsumeByLevel(int level, int subLevel)
        {
            int index = (level * 6) + subLevel;

            // Returns null when the currency array is missing or shorter than index + 1.
            if (zhuling_consume_currency != null && zhuling_consume_currency.Length > index)
            {
                return zhuling_consume_currency[index];
            }

            return null;
        }

        public IdAndIntValue[] GetAttributeAddByLevel(int level, int subLevel)
        {
            int index = (level * 6) + subLevel;

            // Index 0 means no step has been applied yet. The result uses the attribute IDs of
            // group 0 with every value set to 0, is built once per instance, and the same cached
            // array is returned on each call.
            if (index == 0)
            {
                if (_Default == null)
                {
                    // Returns null when zhuling_add_attribute is absent; otherwise it has at least
                    // one group.
                    if (zhuling_add_attribute == null)
                    {
                        return null;
                    }

                    _Default = new IdAndIntValue[zhuling_add_attribute[0].Length];

                    for (int i = 0; i < _Default.Length; ++i)
                    {
                        _Default[i] = new IdAndIntValue();
                        _Default[i].nID = zhuling_add_attribute[0][i].nID;
                        _Default[i].nValue = 0;
                    }
                }

                return _Default;
            }

            // Stored groups are offset by one step, so index 1 reads group 0. For example, level 0
            // with subLevel 2 gives index 2 and reads group 1.
            index = index - 1;

            if (zhuling_add_attribute != null && zhuling_add_attribute.Length > index)
            {
                return zhuling_add_attribute[index];
            }

            return null;
        }

        public IdAndIntValue[] GetNextAttributeAddByLevel(int level, int subLevel)
        {
            // Sublevel 5 is the last of a level, so it rolls over to sublevel 0 of the next level.
            // For example, (1,5) becomes (2,0), which is index 12 and reads group 11, while (1,2)
            // becomes (1,3), which is index 9 and reads group 8.
            if (subLevel >= 5)
            {
                level += 1;
                subLevel = 0;
            }
            else
            {
                subLevel += 1;
            }

            return GetAttributeAddByLevel(level,subLevel);
        }


        public class ConvertPropListGroup : LiteExtra.ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Groups are separated by "|", pairs by "," and the ID from the value by ":". For
            /// example, "1:10,2:20|3:5" gives [{1,10},{2,20}] and [{3,5}]. A pair without exactly
            /// two integer parts is dropped, an empty group is dropped, and if nothing valid
            /// remains the result is null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] ss = ((string)_Val).Split("|".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);

                var resultList = new List<IdAndIntValue[]>();

                for (int x = 0; x < ss.Length; ++x)
                {
                    var tmpSs = ss[x].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    var list = new List<IdAndIntValue>();

                    for (int i = 0; i < tmpSs.Length; ++i)
                    {
                        var tmpValues = tmpSs[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (tmpValues != null && tmpValues.Length == 2)
                        {
                            int nId = 0;
                            int nNum = 0;
                            if (int.TryParse(tmpValues[0], out nId) && int.TryParse(tmpValues[1], out nNum))
                            {
                                IdAndIntValue tmp = new IdAndIntValue();
                                tmp.nID = nId;
                                tmp.nValue = nNum;

                                list.Add(tmp);
                            }
                        }             
                    }

                    if (list.Count > 0)
                    {
                        resultList.Add(list.ToArray());
                    }
                }

                if (resultList.Count > 0)
                {
                    _Obj = resultList.ToArray();
                }
            }
        }
    }
}
