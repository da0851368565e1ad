/*
 * Holds rows of the "playerpeaklevel" table, which sit in Dict under 28000000 plus the peak level.
 * Six per-career attribute columns are parsed into arrays of property ID and add value pairs.
 * GetPropAddByCareer walks every peak level below the requested one and totals the bonuses per
 * property ID for a single career column. The experience helpers follow the same pattern as the
 * normal level table but return 0 for missing levels and for level -1. Loading tips and loading
 * pictures are parsed the same way as in the player level table.
 */
using System;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("playerpeaklevel")]
    public class PlayerPeakLevelData : AData<PlayerPeakLevelData>
    {
        /// <summary>
        /// One property bonus. The same type is also used as the running total for each property ID
        /// in GetPropAddByCareer.
        /// </summary>
        public class PropAddHelper
        {
            public int nPropertyID;
            public float fAddValue;
        }

        [ADataAttribute.ParamProperty("peaklevel")]
        public int level;

        [ADataAttribute.ParamProperty("peakexp")]
        public int exp;

        [ADataAttribute.ParamProperty("peakattribute1")]
        [ConvertIdAndValueArrayProperty]
        public PropAddHelper[] peakattribute1;

        [ADataAttribute.ParamProperty("peakattribute2")]
        [ConvertIdAndValueArrayProperty]
        public PropAddHelper[] peakattribute2;

        [ADataAttribute.ParamProperty("peakattribute3")]
        [ConvertIdAndValueArrayProperty]
        public PropAddHelper[] peakattribute3;

        [ADataAttribute.ParamProperty("peakattribute4")]
        [ConvertIdAndValueArrayProperty]
        public PropAddHelper[] peakattribute4;

        [ADataAttribute.ParamProperty("peakattribute5")]
        [ConvertIdAndValueArrayProperty]
        public PropAddHelper[] peakattribute5;

        [ADataAttribute.ParamProperty("peakattribute6")]
        [ConvertIdAndValueArrayProperty]
        public PropAddHelper[] peakattribute6;

        [ADataAttribute.ParamProperty("loading_weight")]
        [ConvertTheLoadingPicInfo]
        public thePicAndWeight[] loading_weight;

        [ADataAttribute.ParamProperty("loading_tips")]
        public string loading_tips;
        private int[] m_Tips = null;

        //---------------------------------------------

        public static PropAddHelper[] GetPropAddByCareer(int nLevel, int nCareer)
        {
            Dictionary<int, PropAddHelper> helperMap = new Dictionary<int, PropAddHelper>();
            PlayerPeakLevelData pPeakLevelData = null;
            // The loop covers keys 28000001 up to 28000000+nLevel-1, which are peak levels 1 to
            // nLevel-1. For example, nLevel 4 sums levels 1, 2 and 3, and an nLevel of 1 or less
            // returns an empty array.
            for (int i = 28000001; i < 28000000 + nLevel; i++)
            {
                if (Dict.TryGetValue(i, out pPeakLevelData))
                {
                    PropAddHelper[] listCurCarrerProp = null;
                    // nCareer values 0 to 5 select peakattribute1 to peakattribute6. Any other
                    // value leaves the list null, so that level adds nothing.
                    if (nCareer == 0)
                    {
                        listCurCarrerProp = pPeakLevelData.peakattribute1;
                    }

                    if (nCareer == 1)
                    {
                        listCurCarrerProp = pPeakLevelData.peakattribute2;
                    }

                    if (nCareer == 2)
                    {
                        listCurCarrerProp = pPeakLevelData.peakattribute3;
                    }

                    if (nCareer == 3)
                    {
                        listCurCarrerProp = pPeakLevelData.peakattribute4;
                    }

                    if (nCareer == 4)
                    {
                        listCurCarrerProp = pPeakLevelData.peakattribute5;
                    }

                    if (nCareer == 5)
                    {
                        listCurCarrerProp = pPeakLevelData.peakattribute6;
                    }

                    if (listCurCarrerProp != null)
                    {
                        PropAddHelper propElement = null;
                        for (int k = 0; k < listCurCarrerProp.Length; k++)
                        {
                            propElement = listCurCarrerProp[k];
                            // Null entries are slots where the converter found no "id:value" pair.
                            if (propElement != null)
                            {
                                // Bonuses with the same property ID are summed across levels and
                                // within one list. For example, 3:1.5 at level 1 and 3:2 at level
                                // 2 give a single entry for ID 3 with value 3.5.
                                if (helperMap.ContainsKey(propElement.nPropertyID))
                                {
                                    helperMap[propElement.nPropertyID].fAddValue += propElement.fAddValue;
                                }
                                else
                                {
                                    // A new helper is stored instead of the table's own object, so
                                    // the later += never changes the loaded row data.
                                    helperMap[propElement.nPropertyID] = new PropAddHelper();
                                    helperMap[propElement.nPropertyID].nPropertyID = propElement.nPropertyID;
                                    helperMap[propElement.nPropertyID].fAddValue = propElement.fAddValue;
                                }
                            }
                        }
                    }
                }
            }

            // The returned order follows Dictionary key enumeration, which the Dictionary type
            // does not specify.
            List<PropAddHelper> ret = new List<PropAddHelper>();
            Dictionary<int, PropAddHelper>.KeyCollection keyColl = helperMap.Keys;
            foreach (int key in keyColl)
            {
                ret.Add(helperMap[key]);
            }

            return ret.ToArray();
        }

        public static PlayerPeakLevelData GetDataByLevel(int nLevel)
        {
            PlayerPeakLevelData pPeakLevelData = null;
            // Returns null when no row exists for the level.
            if (Dict.TryGetValue(28000000 + nLevel, out pPeakLevelData))
            {
                return pPeakLevelData;
            }

            return null;
        }

        public static int GetExpByLevel(int nLevel)
        {
            // Level -1 returns 0 without a lookup.
            if (nLevel == -1)
            {
                return 0;
            }

            PlayerPeakLevelData pData = null;
            if (Dict.TryGetValue(28000000 + nLevel, out pData) && pData != null)
            {
                return pData.exp;
            }

            // A missing row counts as 0 here, whereas the player level table counts it as 1.
            return 0;
        }

        public static int GetExpCountByLevelRange(int nLevelStart, int nLevelEnd)
        {
            // The range is half-open: (0, 3) sums levels 0, 1 and 2, and equal bounds give 0.
            if (nLevelStart > nLevelEnd) return 0;

            int nExp = 0;

            for (int idx = nLevelStart; idx < nLevelEnd; idx++)
            {
                nExp += GetExpByLevel(idx);
            }

            return nExp;
        }

        public int GetTipsId(int nLevel)
        {
            PlayerPeakLevelData pData = null;
            // The level is used as the key directly, with no 28000000 offset.
            if (Dict.TryGetValue(nLevel, out pData) && pData != null)
            {
                System.Random rd = new System.Random();
                // The parsed IDs are cached on this instance, and once the cache is set later
                // calls pick from it whatever nLevel is.
                if (m_Tips == null)
                {
                    if (pData.loading_tips == null)
                    {
                        return -1;
                    }

                    // Empty pieces are dropped, and IDs that fail to parse stay 0.
                    string[] ary = pData.loading_tips.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (ary != null && ary.Length > 0)
                    {
                        m_Tips = new int[ary.Length];
                        for (int idx = 0; idx < ary.Length; idx++)
                        {
                            int.TryParse(ary[idx], out m_Tips[idx]);
                        }

                        // The random index runs from 0 to Length-1, because the upper bound of
                        // Random.Next is exclusive.
                        return m_Tips[rd.Next(0, m_Tips.Length)];
                    }
                }
                else
                {
                    return m_Tips[rd.Next(0, m_Tips.Length)];
                }
            }
            return -1;
        }

        //---------------------------------------------
        public class ConvertTheLoadingPicInfo : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                // Input that is not a string leaves _Obj null.
                if (_Val is string)
                {
                    //item1:10;item2:20;item3:30;item4:40             
                    string[] ary = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (ary != null && ary.Length > 0)
                    {
                        thePicAndWeight[] picInfo = new thePicAndWeight[ary.Length];
                        for (int i = 0; i < picInfo.Length; i++)
                        {
                            picInfo[i] = new thePicAndWeight();
                            // An entry such as "5:20" gives picture ID 5 and weight 20. A part
                            // that fails to parse stays 0.
                            string[] picAndWeight = ary[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            int.TryParse(picAndWeight[0], out picInfo[i].thePicID);
                            int.TryParse(picAndWeight[1], out picInfo[i].theWeight);
                        }

                        _Obj = picInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Parses text such as "3:1.5,7:20" into one PropAddHelper per comma-separated entry.
        /// </summary>
        public class ConvertIdAndValueArrayProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string)) return;

                string[] ary = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // An empty string or one holding only commas leaves _Obj null.
                if (ary.Length <= 0) return;

                PropAddHelper[] aryProp = new PropAddHelper[ary.Length];
                for (int i = 0; i < ary.Length; i++)
                {
                    string[] aryIdValue = ary[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // An entry that does not split into exactly two parts leaves a null slot, so
                    // the array length still equals the entry count.
                    if (aryIdValue.Length == 2)
                    {
                        aryProp[i] = new PropAddHelper();
                        // int.Parse and float.Parse throw FormatException on text that is not
                        // numeric, rather than defaulting to 0 as the TryParse calls elsewhere do.
                        // Parsing the value with the invariant culture reads "1.5" the same under
                        // any locale.
                        aryProp[i].nPropertyID = int.Parse(aryIdValue[0]);
                        aryProp[i].fAddValue = float.Parse(aryIdValue[1], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                _Obj = aryProp;
            }
        }
    }
}
