/*
 * Holds one row of the "personalmirror" table, which describes a level with entry requirements for
 * level, fight value and cost, plus time limits and a boss score. It also stores a world id and a
 * refresh type. First-clear rewards become an ItemNeed array, and the elite and boss organ columns
 * become int arrays. Two computed properties classify the row and turn its id into a position.
 */
namespace RENLABEX.Data
{
    using LiteExtra;

    [CSVData("personalmirror", true)]
    public class TransmigrationLevelData : AData<TransmigrationLevelData>
    {
        [ADataAttribute.ParamProperty("name")]
        public int nName;
        [ADataAttribute.ParamProperty("type")]
        public int nLevelType;
        [ADataAttribute.ParamProperty("name_icon")]
        public int nIconName;
        [ADataAttribute.ParamProperty("level_need")]
        public int nNeedLevel;
        [ADataAttribute.ParamProperty("fight")]
        public int nNeedFight;
        [ADataAttribute.ParamProperty("cost")]
        public int nNeedCost;
        [ADataAttribute.ParamProperty("time_limited")]
        public int nTime_Limited;
        [ADataAttribute.ParamProperty("first_reward"), ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrFirstAward;
        [ADataAttribute.ParamProperty("boss_score")]
        public int nBossScore;
        [ADataAttribute.ParamProperty("boss_time_limited")]
        public int nboss_time_limited;
        [ADataAttribute.ParamProperty("world_id")]
        public int nWorldId;
        [ADataAttribute.ParamProperty("organ_type")]
        public int nRefreshType;
        [ADataAttribute.ParamProperty("organ_elite"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrEliteOrgan;
        [ADataAttribute.ParamProperty("organ_boss"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrBossOrgan;
        /// <summary>
        /// This id counts as index 1 in nLevelIndex. It is a mutable static field, so changing it
        /// shifts the index of every row.
        /// </summary>
        public static int nTransmigrationLevelStartID = 43000001;

        /// <summary>
        /// Only type 2 counts as a boss level.
        /// </summary>
        public bool IsLevelTypeIsBoss =>
            (this.nLevelType == 2);

        /// <summary>
        /// The index is based on 1 and counted from the start id. For example, iId 43000005 gives
        /// 43000005 - 43000001 + 1 = 5, and an id below the start gives 0 or less.
        /// </summary>
        public int nLevelIndex =>
            ((this.iId - nTransmigrationLevelStartID) + 1);
    }
}
