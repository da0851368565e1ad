/*
 * Holds one row of the equipbase table, with each public field filled from the CSV column named in
 * its ParamProperty attribute and turned into a typed value by the converter attribute under it.
 * The getters work on those fields after loading: some pick a per-sex model id and look it up in
 * the SourceData table, some map random property box ids to PropertyBoxData rows, and others turn
 * an overall refining or upgrade level into an index into the per-tier arrays. The lookups read
 * AData<SourceData>.Dict and AData<PropertyBoxData>.Dict when they are called, so those tables
 * must be loaded before the getters are used. The nested converter classes parse the colon, comma
 * and semicolon formats used by the appraisal, refining-cost and equip-id columns.
 */
using System;
using LiteExtra;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// Row of the equipbase table: models per sex, upgrade, refining, random property boxes,
    /// breakthrough and set data.
    /// </summary>
    [CSVData("equipbase")]
    public class EquipBaseData : AData<EquipBaseData>
    {
        /// <summary>
        /// One entry of the authenticate_item column, filled by AppraisalProperty from an
        /// "id:count" pair.
        /// </summary>
        public struct AppraisalData
        {
            public int m_itemId;
            public int m_strAppraisalCount;
        }


        /// <summary>
        /// Gives one slot per non-blank comma-separated pair, or null when the cell value is not a
        /// string.
        /// </summary>
        [ADataAttribute.ParamProperty("authenticate_item")]

        [AppraisalProperty]
        public AppraisalData[] authenticate_itemId;
        
        /// <summary>
        /// ConvertEnumTypeEquipType casts the parsed integer without checking it against the
        /// defined members, so any number in the column is stored as it is.
        /// </summary>
        [ADataAttribute.ParamProperty("type")]
        [ConvertEnumTypeEquipType]
        public E_EquipType type;

        [ADataAttribute.ParamProperty("mod_id")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrModMenSourceID;

        [ADataAttribute.ParamProperty("mod_id2")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrModWomenSourceID;

        /// <summary>
        /// The first column of this pair serves E_Sex_Boy and the second serves E_Sex_Girl in
        /// GetHighModBySex and GetHighModsBySex; only element 0 is used for the SourceData lookup.
        /// </summary>
        [ADataAttribute.ParamProperty("high_mod_id")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrHighMod1SourceID;

        [ADataAttribute.ParamProperty("high_mod_id2")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrHighMod2SourceID;

        /// <summary>
        /// Same boy/girl split as the high models, read by SourceSelectModBySex, which also uses
        /// only element 0.
        /// </summary>
        [ADataAttribute.ParamProperty("select_mod_id")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrSelectModSourceId;

        [ADataAttribute.ParamProperty("select_mod_id2")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrSelectMod2SourceId;

        [ADataAttribute.ParamProperty("weight")]
        public int weight;
        [ADataAttribute.ParamProperty("upgrade_level")]
        public int upgrade_max_level;
        /// <summary>
        /// These three ids are counted by GetUnEquipBasePropNumber just for being non-zero, without
        /// the PropertyBoxData lookup that the prop_rndbox ids get.
        /// </summary>
        [ADataAttribute.ParamProperty("basic_prop_rndbox1")]
        public int basic_prop_rndbox1;
        [ADataAttribute.ParamProperty("basic_prop_rndbox2")]
        public int basic_prop_rndbox2;
        [ADataAttribute.ParamProperty("basic_prop_rndbox3")]
        public int basic_prop_rndbox3;

        /// <summary>
        /// upgrade_data1..3 are chosen by nIndex 0..2 in getUpgradeDataByIndexAndLevel, and each
        /// one is indexed by level minus one.
        /// </summary>
        [ADataAttribute.ParamProperty("upgrade_data1")]
        [ADataAttribute.ConvertFloatArrayProperty(1)]
        public float[] upgrade_data1;
        [ADataAttribute.ParamProperty("upgrade_data2")]
        [ADataAttribute.ConvertFloatArrayProperty(1)]
        public float[] upgrade_data2;
        [ADataAttribute.ParamProperty("upgrade_data3")]
        [ADataAttribute.ConvertFloatArrayProperty(1)]
        public float[] upgrade_data3;
        /// <summary>
        /// upgrade_prop and upgrade_value share the same level index in GetSuccessPercent: prop is
        /// the success percentage, and value is the addon amount that reaches that full percentage.
        /// </summary>
        [ADataAttribute.ParamProperty("upgrade_prop")]
        [ADataAttribute.ConvertFloatArrayProperty(1)]
        public float[] upgrade_prop;
        [ADataAttribute.ParamProperty("upgrade_value")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] upgrade_value;

        /// <summary>
        /// Number of refining levels in each colour tier, in order; refining_color_level_count sums
        /// it and GetRefiningLevel walks through it.
        /// </summary>
        [ADataAttribute.ParamProperty("rebuild_color_level")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] refining_color_level;
        /// <summary>
        /// One ItemNeed array per tier, indexed by the tier that GetRefiningLevel returns.
        /// </summary>
        [ADataAttribute.ParamProperty("rebuild_cost")]
        [ConvertNeedRefineListPropperty]
        public ItemNeed[][] refining_costs;
        [ADataAttribute.ParamProperty("rebuild_money")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] silverCost;

        [ADataAttribute.ParamProperty("explain_ratio")]
        [ADataAttribute.ConvertFloatArrayProperty(1)]
        public float[] refining_costs_back_ratio;

        [ADataAttribute.ParamProperty("explain_result")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] explain_result;

        /// <summary>
        /// The attribute string must match the column header exactly, so it stays as written even
        /// though the field name differs.
        /// </summary>
        [ADataAttribute.ParamProperty("unpgrade_spend")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] upgrade_spend;


        /// <summary>
        /// Raw ids for the seven random property boxes; the prop_rndbox1..7 properties resolve them
        /// to PropertyBoxData rows on every access.
        /// </summary>
        [ADataAttribute.ParamProperty("prop_rndbox1")]
        public int nPropRndBox1ID;

        [ADataAttribute.ParamProperty("prop_rndbox2")]
        public int nPropRndBox2ID;

        [ADataAttribute.ParamProperty("prop_rndbox3")]
        public int nPropRndBox3ID;

        [ADataAttribute.ParamProperty("prop_rndbox4")]
        public int nPropRndBox4ID;

        [ADataAttribute.ParamProperty("prop_rndbox5")]
        public int nPropRndBox5ID;

        [ADataAttribute.ParamProperty("prop_rndbox6")]
        public int nPropRndBox6ID;

        [ADataAttribute.ParamProperty("prop_rndbox7")]
        public int nPropRndBox7ID;

        /// <summary>
        /// refine_info1..7 use the same index scheme as prop_rndbox1..7, so GetRefineCostByIndex(n)
        /// and GetPropertyBoxByIndex(n) refer to the same slot.
        /// </summary>
        [ADataAttribute.ParamProperty("refine_info1")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info1;

        [ADataAttribute.ParamProperty("refine_info2")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info2;

        [ADataAttribute.ParamProperty("refine_info3")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info3;

        [ADataAttribute.ParamProperty("refine_info4")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info4;

        [ADataAttribute.ParamProperty("refine_info5")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info5;

        [ADataAttribute.ParamProperty("refine_info6")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info6;

        [ADataAttribute.ParamProperty("refine_info7")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] refine_info7;

        /// <summary>
        /// Read from its end by GetPropRandomMaxNum and GetPropRandomMinNum, so trailing zeros
        /// matter and leading ones do not.
        /// </summary>
        [ADataAttribute.ParamProperty("prop_rndnum")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] prop_rndnum;

        [ADataAttribute.ParamProperty("prop_add_rndbox1")]
        public int prop_add_rndbox1;

        [ADataAttribute.ParamProperty("prop_add_rndbox2")]
        public int prop_add_rndbox2;

        [ADataAttribute.ParamProperty("prop_add_rndbox3")]
        public int prop_add_rndbox3;

        /// <summary>
        /// IsSuitIdCompatible checks this id and the suits_id2 list together.
        /// </summary>
        [ADataAttribute.ParamProperty("suits_id")]
        public int suits_id;

        [ADataAttribute.ParamProperty("suits_id2")]
        [ConvertIntArry()]
        public int[] suits_id2;

        [ADataAttribute.ParamProperty("series")]
        public int series;

        [ADataAttribute.ParamProperty("refine_coin_info")]
        public int refine_coin_info;

        [ADataAttribute.ParamProperty("devour")]
        public int devour;

        /// <summary>
        /// Kept as raw strings; GetEquipCurrEquipBreakThroughLevelExp parses breakthrough entries
        /// to float with the invariant culture on each call.
        /// </summary>
        [ADataAttribute.ParamProperty("break_devour")]
        [ConvertStringArr(',')]
        public string[] break_devour;

        [ADataAttribute.ParamProperty("breakthrough")]
        [ConvertStringArr(',')]
        public string[] breakthrough;

        /// <summary>
        /// The converter gets ';', ',' and ':' as its separators, and GetEquipBreakThroughMaxLevel
        /// takes the outer list's Count as the maximum breakthrough level.
        /// </summary>
        [ADataAttribute.ParamProperty("break_material")]
        [ConvertListListIdAndValue(';', ',', ':')]
        public List<List<IdAndIntValue>> break_material;

        [ADataAttribute.ParamProperty("break_basic")]
        [ConvertIntArrayArray(';', ',')]
        public int[][] break_basic;

        /// <summary>
        /// Returns the first high model of the matching sex from the SourceData table. Returns null
        /// when the list is empty, the id is unknown, or the sex is any other value.
        /// </summary>
        public SourceData GetHighModBySex(E_Sex eSex)
        {
            SourceData pSourceData = null;
            switch (eSex)
            {
                case E_Sex.E_Sex_Boy:
                    // The null and length check comes before reading [0], so an empty column
                    // returns null here and does not throw.
                    if (arrHighMod1SourceID != null && arrHighMod1SourceID.Length > 0)
                    {
                        // On a missing id, TryGetValue sets pSourceData to null, so the caller
                        // gets null instead of an exception.
                        AData<SourceData>.Dict.TryGetValue(arrHighMod1SourceID[0], out pSourceData);
                        return pSourceData;
                    }
                    break;
                case E_Sex.E_Sex_Girl:
                    if (arrHighMod2SourceID != null && arrHighMod2SourceID.Length > 0)
                    {
                        AData<SourceData>.Dict.TryGetValue(arrHighMod2SourceID[0], out pSourceData);
                        return pSourceData;
                    }
                    break;
                // Any sex value other than boy or girl ends at the final return null.
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetHighModBySex, but for the select-screen models.
        /// </summary>
        public SourceData SourceSelectModBySex(E_Sex eSex)
        {
            SourceData pSourceData = null;
            switch (eSex)
            {
                case E_Sex.E_Sex_Boy:
                    if (arrSelectModSourceId != null && arrSelectModSourceId.Length > 0)
                    {
                        AData<SourceData>.Dict.TryGetValue(arrSelectModSourceId[0], out pSourceData);
                        return pSourceData;
                    }
                    break;
                case E_Sex.E_Sex_Girl:
                    if (arrSelectMod2SourceId != null && arrSelectMod2SourceId.Length > 0)
                    {
                        AData<SourceData>.Dict.TryGetValue(arrSelectMod2SourceId[0], out pSourceData);
                        return pSourceData;
                    }
                    break;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns the field's own array, so changes made by the caller affect this row; the result
        /// is null for other sex values or an empty column.
        /// </summary>
        public int[] GetHighModsBySex(E_Sex eSex)
        {
            switch (eSex)
            {
                case E_Sex.E_Sex_Boy:
                    return arrHighMod1SourceID;
                case E_Sex.E_Sex_Girl:
                    return arrHighMod2SourceID;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// -1 marks "not yet computed", so the sum is taken only once per instance.
        /// </summary>
        private int cache_refining_color_level_count = -1;

        /// <summary>
        /// Total refining levels over all colour tiers. For example, tiers {5,5,10} give 20.
        /// </summary>
        public int refining_color_level_count
        {
            get
            {
                // After the first read the cached sum is returned as is, so later changes to
                // refining_color_level are not seen.
                if (cache_refining_color_level_count == -1)
                {
                    // Setting 0 before summing means a null array caches 0 and is never summed
                    // again.
                    cache_refining_color_level_count = 0;
                    if (refining_color_level != null)
                    {
                        for (int i = 0; i < refining_color_level.Length; i++)
                        {
                            cache_refining_color_level_count += refining_color_level[i];
                        }
                    }
                }

                return cache_refining_color_level_count;
            }
        }

        /// <summary>
        /// Maps an overall refining level to its colour tier index. With tiers {5,5,10}, level 7
        /// gives tier 1 and level 25 gives tier 2. Past the end, the last index is returned.
        /// </summary>
        public int GetRefiningLevel(int refiningLevel)
        {
            // A null or empty tier array leaves this at 0, and so does a negative level, which
            // breaks out on the first tier.
            int level = 0;
            if (refining_color_level != null)
            {
                for (int i = 0; i < refining_color_level.Length; i++)
                {
                    // Set before the test, so when every tier is used up the last index stays as
                    // the result.
                    level = i;
                    // A level equal to a tier's size moves on to the next tier. For example, with
                    // {5,5,10}, level 5 gives 5<5 false, leaves 0 and then 0<5, so it returns tier
                    // 1.
                    if (refiningLevel < refining_color_level[i])
                    {
                        break;
                    }

                    // Takes away the levels of each finished tier. Tracing level 7 with {5,5,10}:
                    // 7-5=2, then 2<5 stops at tier 1.
                    refiningLevel -= refining_color_level[i];
                }
            }
            return level;
        }

        public ItemNeed[] GetRefiningCost(int refiningLevel)
        {
            // The result is never negative, but the index is still checked against refining_costs,
            // which may have fewer tiers than refining_color_level.
            int level = GetRefiningLevel(refiningLevel);
            // refining_costs can be null if its column was empty.
            if (refining_costs != null && level >= 0 && level < refining_costs.Length)
            {
                return refining_costs[level];
            }
            // An empty array, not null, so callers can loop over the result without a null check.
            return new ItemNeed[0];
        }

        /// <summary>
        /// Chance of success as a fraction, with nAddOn capped at upgrade_value[nLevel]. For
        /// example, prop 80 with addon 50 of 100 gives 0.5*80/100 = 0.4.
        /// </summary>
        public float GetSuccessPercent(int nLevel, int nAddOn)
        {
            // These guards cover each array being absent or shorter than nLevel, and a zero
            // upgrade_value, which would otherwise be a divisor.
            if (this.upgrade_prop == null
                || nLevel >= this.upgrade_prop.Length
                || this.upgrade_value == null
                || nLevel >= this.upgrade_value.Length
                || this.upgrade_value[nLevel] == 0)
            {
                return 0.0f;
            }

            // The ratio is capped at 1, so an addon above the requirement gives no extra chance.
            // For example, addon 150 of 100 with prop 80 gives 1.0*80/100 = 0.8.
            return Math.Min((float)nAddOn / (float)this.upgrade_value[nLevel], 1.0f) * this.upgrade_prop[nLevel] / 100.0f;
        }

        /// <summary>
        /// nLevel is 1-based. Levels below 1 or a bad index return 0, and levels past the table
        /// clamp to its last entry.
        /// </summary>
        public float getUpgradeDataByIndexAndLevel(int nIndex, int nLevel)
        {
            // Converts to a 0-based index. For example, level 1 reads entry 0, and with three
            // entries level 5 clamps to entry 2.
            nLevel -= 1;

            float[] upgrade_data = null;
            // Any nIndex other than 0, 1 or 2 leaves upgrade_data null, so the method returns 0.
            switch (nIndex)
            {
                case 0:
                    upgrade_data = upgrade_data1;
                    break;
                case 1:
                    upgrade_data = upgrade_data2;
                    break;
                case 2:
                    upgrade_data = upgrade_data3;
                    break;
                default:
                    break;
            }

            if (upgrade_data == null || nLevel < 0)
            {
                return 0;
            }

            if (nLevel >= upgrade_data.Length)
            {
                nLevel = upgrade_data.Length - 1;
            }

            return upgrade_data[nLevel];
        }

        /// <summary>
        /// Each of these seven properties does a dictionary lookup on every access without caching,
        /// and returns null for an id that is not in PropertyBoxData.
        /// </summary>
        public PropertyBoxData prop_rndbox1
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox1ID, out item);
                return item;
            }
        }

        public PropertyBoxData prop_rndbox2
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox2ID, out item);
                return item;
            }
        }

        public PropertyBoxData prop_rndbox3
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox3ID, out item);
                return item;
            }
        }

        public PropertyBoxData prop_rndbox4
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox4ID, out item);
                return item;
            }
        }

        public PropertyBoxData prop_rndbox5
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox5ID, out item);
                return item;
            }
        }

        public PropertyBoxData prop_rndbox6
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox6ID, out item);
                return item;
            }
        }

        public PropertyBoxData prop_rndbox7
        {
            get
            {
                PropertyBoxData item = null;
                AData<PropertyBoxData>.Dict.TryGetValue(nPropRndBox7ID, out item);
                return item;
            }
        }

        /// <summary>
        /// Index 0..6 maps to prop_rndbox1..7. Any other index returns null.
        /// </summary>
        public PropertyBoxData GetPropertyBoxByIndex(int nIndex)
        {
            // Goes through the properties, so every call makes a fresh PropertyBoxData lookup.
            if (nIndex == 0)
            {
                return this.prop_rndbox1;
            }
            else if (nIndex == 1)
            {
                return this.prop_rndbox2;
            }
            else if (nIndex == 2)
            {
                return this.prop_rndbox3;
            }
            else if (nIndex == 3)
            {
                return this.prop_rndbox4;
            }
            else if (nIndex == 4)
            {
                return this.prop_rndbox5;
            }
            else if (nIndex == 5)
            {
                return this.prop_rndbox6;
            }
            else if (nIndex == 6)
            {
                return this.prop_rndbox7;
            }

            return null;
        }

        /// <summary>
        /// Index 0..6 maps to refine_info1..7. Any other index returns null.
        /// </summary>
        public ItemNeed[] GetRefineCostByIndex(int nIndex)
        {
            // Returns the field's own array, so the caller shares it with this row.
            if (nIndex == 0)
            {
                return this.refine_info1;
            }
            else if (nIndex == 1)
            {
                return this.refine_info2;
            }
            else if (nIndex == 2)
            {
                return this.refine_info3;
            }
            else if (nIndex == 3)
            {
                return this.refine_info4;
            }
            else if (nIndex == 4)
            {
                return this.refine_info5;
            }
            else if (nIndex == 5)
            {
                return this.refine_info6;
            }
            else if (nIndex == 6)
            {
                return this.refine_info7;
            }

            return null;
        }

        /// <summary>
        /// Count up to and including the last non-zero entry. For example, {3,0,5,0} gives 3.
        /// </summary>
        public int GetPropRandomMaxNum()
        {
            if (prop_rndnum != null)
            {
                // Scans from the end to find the highest non-zero slot. Tracing {3,0,5,0}: i=3 is
                // zero, i=2 is 5, so the result is 3.
                for (int i = prop_rndnum.Length - 1; i >= 0; --i)
                {
                    if (prop_rndnum[i] != 0)
                    {
                        return i + 1;
                    }
                }
            }

            // A null array or one with only zeros gives 0.
            return 0;
        }

        /// <summary>
        /// One plus the number of trailing zeros. For example, {3,0,5,0} gives 2, and an empty or
        /// null array gives 1.
        /// </summary>
        public int GetPropRandomMinNum()
        {
            int index = 0;

            if (prop_rndnum != null)
            {
                // Stops at the first non-zero value from the end. Tracing {3,0,5,0}: i=3 is zero
                // so index becomes 1, then i=2 breaks, giving 2.
                for (int i = prop_rndnum.Length - 1; i >= 0; --i)
                {
                    if (prop_rndnum[i] != 0)
                    {
                        break;
                    }

                    // Counts every zero when all entries are zero, so {0,0} gives 3 here while
                    // GetPropRandomMaxNum gives 0.
                    ++index;
                }
            }

            return index + 1;
        }

        public class AppraisalProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;


                // A non-string cell, including null, leaves the field null.
                if (_Val is string == false)
                {
                    return;
                }
                // RemoveEmptyEntries drops blank pairs, so "1:2,,3:4" gives two slots and not
                // three.
                string[] valpair = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
               // A pair without ':' leaves a default struct (id 0, count 0) in its slot.
               AppraisalData [] appraisals = new AppraisalData[valpair.Length];
               for (int i = 0; i < valpair.Length; i++)
               {
                   string[] status = valpair[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                   if (status.Length >= 2)
                   {
                       appraisals[i] = new AppraisalData();
                       // int.Parse throws on non-numeric text, whereas
                       // ConvertNeedRefineListPropperty falls back to 0 in the same case.
                       appraisals[i].m_itemId = int.Parse(status[0]);
                       appraisals[i].m_strAppraisalCount = int.Parse(status[1]);
                   }
               }
               _Obj = appraisals;
            }
        }

        /// <summary>
        /// Parses "id:n,id:n;id:n" into one ItemNeed array per tier. Bad numbers become 0, and
        /// entries without ':' are skipped.
        /// </summary>
        public class ConvertNeedRefineListPropperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (_Val is string == false)
                {
                    return;
                }

                // StringSplitOptions.None keeps empty tiers. For example, "1:2;;3:4" gives three
                // tiers, with an empty array in the middle.
                string[] dataPair = ((string)_Val).Split(";".ToCharArray(), System.StringSplitOptions.None);

                List<ItemNeed[]> status = new List<ItemNeed[]>();
                for (int i = 0; i < dataPair.Length; i++)
                {
                    List<ItemNeed> list = new List<ItemNeed>();

                    if (dataPair[i] != null)
                    {
                        string[] subPair = dataPair[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                        for (int j = 0; j < subPair.Length; j++)
                        {
                            // A new ItemNeed is made for each comma entry but added only when the
                            // entry splits into at least two parts.
                            ItemNeed item = new ItemNeed();

                            string[] obj = subPair[j].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            if (obj.Length >= 2)
                            {
                                int nItemID = TryParseDataString.ToInt(obj[0], 0);
                                item.nItemDataID = nItemID;

                                item.nNumber = TryParseDataString.ToInt(obj[1], 0);

                                list.Add(item);
                            }
                        }
                    }

                    // An empty tier still adds an array, so tier indexes stay aligned with
                    // refining_color_level.
                    status.Add(list.ToArray());
                }

                // Split with None always returns at least one element, so this branch runs for any
                // string, and an empty string gives a single empty tier.
                if (status.Count > 0)
                {
                    _Obj = status.ToArray();
                }
            }
        }

        /// <summary>
        /// Resolves an id to an already-loaded EquipBaseData row, so the equipbase table must be
        /// loaded before any column using this converter.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                int equipid = 0;
                // A value that does not parse as an integer leaves the field null.
                if (TryParseDataString.To(_Val, out equipid) == false)
                {
                    return;
                }

                // An id that is not yet in the equipbase dictionary also yields null.
                if (AData<EquipBaseData>.Dict.ContainsKey(equipid) == false)
                {
                    return;
                }

                _Obj = AData<EquipBaseData>.Dict[equipid];
            }
        }

        public class ConvertEnumTypeEquipType : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // int.Parse throws on a value whose text is not an integer, which stops the
                // conversion of this cell.
                int itemType = int.Parse(_Val.ToString());
                _Obj = (E_EquipType)itemType;
            }
        }
        /// <summary>
        /// Counts the basic property boxes with a non-zero id.
        /// </summary>
        public static int GetUnEquipBasePropNumber(EquipBaseData equip)
        {
            // A null row counts as 0 boxes.
            if (equip != null)
            {
                int num = 0;
                if (equip.basic_prop_rndbox1 != 0)//is it default has propbox data
                {
                    num += 1;
                }
                if (equip.basic_prop_rndbox2 != 0)//is it default has propbox data
                {
                    num += 1;
                }
                if (equip.basic_prop_rndbox3 != 0)//is it default has propbox data
                {
                    num += 1;
                }
                return num;
            }
            return 0;
        }
        /// <summary>
        /// Counts the random property boxes whose id exists in the PropertyBoxData table, so
        /// unknown ids are not counted.
        /// </summary>
        public static int GetUnEquipPropNumber(EquipBaseData equip)
        {
            // Each check below goes through a property, so this makes seven dictionary lookups per
            // call.
            if (equip != null)
            {
                int num = 0;
                if (equip.prop_rndbox1 != null)
                {
                    num += 1;
                }
                if (equip.prop_rndbox2 != null)
                {
                    num += 1;
                }
                if (equip.prop_rndbox3 != null)
                {
                    num += 1;
                }
                if (equip.prop_rndbox4 != null)
                {
                    num += 1;
                }
                if (equip.prop_rndbox5 != null)
                {
                    num += 1;
                }
                if (equip.prop_rndbox6 != null)
                {
                    num += 1;
                }
                if (equip.prop_rndbox7 != null)
                {
                    num += 1;
                }
                return num;
            }
            return 0;
        }
        /// <summary>
        /// Returns 0 unless the item was built from this row. Throws if break_material is null.
        /// </summary>
        public int GetEquipBreakThroughMaxLevel(CEquipItemInfo data)
        {
            // Compares the item's nModelId with this row's iId, so a row cannot report a
            // breakthrough level for another model's item.
            if (data.nModelId == this.iId)
            {
                return this.break_material.Count;
            }
            return 0;
        }
        /// <summary>
        /// Experience for the given breakthrough level, or 0 when the level is outside the array.
        /// </summary>
        public float GetEquipCurrEquipBreakThroughLevelExp(int level)
        {
            float exp = 0.0f;
            // Walks up to the matching index, so a negative level or one past the end leaves exp
            // at 0; float.Parse throws if that entry's text is not a number.
            for (int i = 0; i < this.breakthrough.Length; ++i)
            {
                if (i == level)
                {
                    exp = float.Parse(this.breakthrough[i], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                }
            }

            return exp;
        }

        /// <summary>
        /// Matches the main set id or any of the extra set ids.
        /// </summary>
        public bool IsSuitIdCompatible(int _nSuidId)
        {
            // The main set id is checked first, and the extra list is searched only when it is
            // present and non-empty.
            if (_nSuidId == this.suits_id)
                return true;

            if (this.suits_id2 != null && this.suits_id2.Length > 0)
            {
                for(int nIndex = 0; nIndex < this.suits_id2.Length; ++nIndex)
                {
                    if (_nSuidId == this.suits_id2[nIndex])
                        return true;
                }
            }
            return false;
        }
    }
}
