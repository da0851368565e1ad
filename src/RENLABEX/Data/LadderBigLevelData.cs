/*
 * Binds one row of the ladder table, keyed by big-level ID, with name and icon IDs, its
 * small-level IDs, effect strings and a 5v5 daily reward string. The reward string is parsed into
 * ItemNeed entries on first access and cached. A static helper collects the names of consecutive
 * big levels starting at ID 1.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("ladder")]
    public class LadderBigLevelData : AData<LadderBigLevelData>
    {
        #region 成员
        [ADataAttribute.ParamProperty("txt_name")]
        public int nName = 0;

        [ADataAttribute.ParamProperty("name_pic")]
        public int nNameIcon = 0;

        [ADataAttribute.ParamProperty("rank_heng")]
        public int nLvBgIcon = 0;

        [ADataAttribute.ParamProperty("rank_picb")]
        public int nBigIcon = 0;
        [ADataAttribute.ParamProperty("rank_pics")]
        public int nSmallIcon=0;
        [ADataAttribute.ParamProperty("small_num")]
        public int nSmallLevelNum = 0;
        [ADataAttribute.ParamProperty("small_ids"), ADataAttribute.ConvertIntArrayProperty]
        public int[] ltSmallLevel = null;
        [ADataAttribute.ParamProperty("small_effect")]
        public string nStrSmallEffect=null;
        [ADataAttribute.ParamProperty("rank_effect")]
        public string nStrBigEffect=null;
        [ADataAttribute.ParamProperty("five_everyday_award")]//每日领取的物品（只针对5v5）
        public string n5v5_everyday_award;

        private ItemNeed[] rewardItemNeed = null; //每日领取的物品
        #endregion

        #region 附加属性
        public ItemNeed[] RewardItemNeed
        {
            get
            {
                // A reward string that parses to null leaves the cache null, so the parse repeats
                // on every access.
                if (rewardItemNeed == null)
                {
                    object obj;
                    ConvertItemNeedListPropperty.Instance.To(n5v5_everyday_award, out obj);
                    rewardItemNeed = obj as ItemNeed[];
                }
                return rewardItemNeed;
            }
        }
        #endregion

        static List<string> m_bigLevelName = null;
        public static List<string> GetBigLevelsName()
        {
            // Built once and cached; later changes to Dict or to the text lookups are not
            // reflected.
            if (m_bigLevelName == null)
            {
                m_bigLevelName = new List<string>();
                int nBigLvId = 1;
                LadderBigLevelData data = null;
                // Post-increment looks up the current ID and then advances, so IDs 1, 2, 3 and on
                // are read until the first gap: rows 1, 2 and 4 give two names.
                while (LadderBigLevelData.Dict.TryGetValue(nBigLvId++, out data))
                {
                    m_bigLevelName.Add(CTools.GetTextByStrID(data.nName));
                }
            }
            return m_bigLevelName;
        }
    }
}
