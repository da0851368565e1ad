/*
 * Holds rows of the "playerlevel" table, which the AData base keeps in Dict under int keys.
 * GetExpByLevel builds its key by adding 26000000 to the level, and GetExpCountByLevelRange sums
 * those values over a range of levels. GetTipsId picks a random loading tip ID from a
 * comma-separated list and caches the parsed IDs on the instance it is called on. The nested
 * converter turns the loading_weight text into an array of picture ID and weight pairs.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("playerlevel")]
    public class PlayerLevelData : AData<PlayerLevelData>
    {
        [ADataAttribute.ParamProperty("level")]
        public int level;

        [ADataAttribute.ParamProperty("exp")]
        public int exp;

        [ADataAttribute.ParamProperty("loading_tips")]
        public string loading_tips;

        [ADataAttribute.ParamProperty("loading_weight")]
        [ConvertTheLoadingPicInfo]
        public thePicAndWeight[] loading_weight;
        /// <summary>
        /// Parsed tip IDs. The field stays null until a GetTipsId call finds a non-empty tip list.
        /// After that, every call on this instance picks from this array without reading
        /// loading_tips again.
        /// </summary>
        private int[] m_Tips = null;

        //---------------------------------------------

        public static int GetExpByLevel(int nLevel)
        {
            PlayerLevelData pData = null;
            // The key is 26000000 plus the level, so level 5 reads key 26000005.
            if (Dict.TryGetValue(26000000 + nLevel, out pData) && pData != null)
            {
                return pData.exp;
            }

            // A level with no row returns 1, not 0.
            return 1;
        }

        public static int GetExpCountByLevelRange(int nLevelStart, int nLevelEnd)
        {
            // The range is half-open: (3, 6) sums levels 3, 4 and 5, while equal bounds give 0.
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
            PlayerLevelData pData = null;
            // The level is used as the key directly, with no 26000000 offset.
            if (Dict.TryGetValue(nLevel, out pData) && pData != null)
            {
                System.Random rd = new System.Random();
                if (m_Tips == null)
                {
                    if (pData.loading_tips == null)
                    {
                        return -1;
                    }

                    // RemoveEmptyEntries drops empty pieces, so "4,,7" yields two IDs. A piece
                    // that fails to parse stays 0 in m_Tips.
                    string[] ary = pData.loading_tips.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // When the text holds nothing but commas, nothing is cached and the method
                    // falls through to -1.
                    if (ary != null && ary.Length > 0)
                    {
                        m_Tips = new int[ary.Length];
                        for (int idx = 0; idx < ary.Length; idx++)
                        {
                            int.TryParse(ary[idx], out m_Tips[idx]);
                        }

                        // The upper bound of Random.Next is exclusive, so any index from 0 to
                        // Length-1 can be picked.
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
    }
}
