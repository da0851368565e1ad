/*
 * Row type for the equip_strengthen table, with one row per strengthen level keyed by that level,
 * plus static helpers that split levels into sections. The first read of m_StrengthenLevels counts
 * the rows in each section, turns the counts into cumulative level bounds and sets
 * strengthenMaxLevel. GetStrengthData, GetStrengthenStars and GetStrengthenStage all read this
 * cache. The cache is built only once, so the table must be loaded before any of them is first
 * called.
 */
using LiteExtra;
using System;

namespace RENLABEX.Data
{
    [Serializable]
    [LiteExtra.CSVDataAttribute("equip_strengthen", true)]
    public class EquipStrengthData : AData<EquipStrengthData>
    {
        [LiteExtra.ADataAttribute.ParamProperty("icon_id")]
        [SourceData.ConvertIdArrayProperty]
        public SourceData[] starPics;

        [LiteExtra.ADataAttribute.ParamProperty("cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] costs;

        [LiteExtra.ADataAttribute.ParamProperty("upgrade_lim")]
        public int upgrade_lim;

        [LiteExtra.ADataAttribute.ParamProperty("money")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] silverCost;

        [LiteExtra.ADataAttribute.ParamProperty("section")]
        public int section;

        /// <summary>
        /// Cumulative row counts per section. It starts with five slots and grows to the largest
        /// section number seen.
        /// </summary>
        private static int[] cacheStrengthLevels = null;
        private static int[] m_StrengthenLevels
        {
            get
            {
                if(cacheStrengthLevels == null)
                {
                    cacheStrengthLevels = new int[5];
                    var enumerator = AData<EquipStrengthData>.Dict.Keys.GetEnumerator();
                    if(enumerator != null)
                    {
                        while(enumerator.MoveNext())
                        {
                            EquipStrengthData pData = null;
                            if(AData<EquipStrengthData>.Dict.TryGetValue(enumerator.Current, out pData))
                            {
                                int nSection = pData.section;
                                // Sections are 1-based: section n counts into slot n - 1, and a
                                // section past the end of the array resizes it to n slots.
                                if(nSection > cacheStrengthLevels.Length)
                                {
                                    Array.Resize(ref cacheStrengthLevels, nSection);
                                }
                                cacheStrengthLevels[nSection - 1]++;
                            }
                        }
                    }
                    // Prefix sums turn the counts into upper bounds. For example, five sections of
                    // 10 rows each give [10, 20, 30, 40, 50] and a maximum level of 50.
                    for(int i = 1; i < cacheStrengthLevels.Length; i++)
                    {
                        cacheStrengthLevels[i] = cacheStrengthLevels[i] + cacheStrengthLevels[i - 1];
                    }
                    strengthenMaxLevel = cacheStrengthLevels[(cacheStrengthLevels.Length -1)];
                }                
                return cacheStrengthLevels;
            }
        }
        /// <summary>
        /// Stays 1000 until the cache is built, so it holds the real maximum only after
        /// m_StrengthenLevels has been read.
        /// </summary>
        private static int strengthenMaxLevel = 1000;
        public static EquipStrengthData GetStrengthData(int strengthLevel)
        {
            EquipStrengthData pEquipStrePath = null;
            // The null check reads m_StrengthenLevels before strengthenMaxLevel is compared, so
            // the cache and the real maximum are in place first. Level 0, or a level above the
            // maximum, returns null.
            if (strengthLevel != 0 && m_StrengthenLevels != null && strengthLevel <= strengthenMaxLevel)
            {
                AData<EquipStrengthData>.Dict.TryGetValue(strengthLevel, out pEquipStrePath);
            }
            return pEquipStrePath;
        }
        /// <summary>
        /// 获得当前武器强化阶级下的星数
        /// </summary>
        /// <param name="nStrengthenLevel"></param>
        /// <returns></returns>
        public static int GetStrengthenStars(int nStrengthenLevel)
        {
            // With bounds [10, 20, 30, 40, 50], level 25 is at least 20 and below 30, so it gives
            // 25 - 20 = 5 stars. Level 50 falls through the loop and gives 50 - 50 = 0.
            int level = nStrengthenLevel;
            if (level < m_StrengthenLevels[0])
            {
                return level;
            }
            for (int i = 0; i < (m_StrengthenLevels.Length - 1); ++i)
            {
                if (level < m_StrengthenLevels[i + 1])
                {
                    return level - m_StrengthenLevels[i];
                }
            }
            return (level - strengthenMaxLevel);
        }
        /// <summary>
        /// 获得当前武器处于的阶段
        /// </summary>
        /// <param name="nStrengthenLevel"></param>
        /// <returns>当前武器处于的阶段</returns>
        public static int GetStrengthenStage(int nStrengthenLevel)
        {
            // With the same bounds, level 9 returns stage 0, level 25 returns stage 2, and level
            // 50 or more returns the array length, 5.
            int level = nStrengthenLevel;
            for (int i = 0; i < m_StrengthenLevels.Length; ++i)
            {
                if (level < m_StrengthenLevels[i])
                {
                    return i;
                }
            }
            return m_StrengthenLevels.Length;
        }


    }
}
