/*
 * Holds one pet_mission row: mission name and classification as text ids, star, time, pet count
 * limits, hard and soft conditions, recommended elements and two reward lists, each list column
 * going through its own converter.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("pet_mission")]
    public class PetDispatchData : AData<PetDispatchData>
    {
        [ParamProperty("id")]
        public int id;

        [ParamProperty("mission_classification")]
        public int nClassification;

        /// <summary>
        /// Resolved through TxtData's Dict on every read with the indexer directly, so
        /// nClassification must be a key there.
        /// </summary>
        public string classification
        {
            get
            {
                return AData<TxtData>.Dict[nClassification].Txt;
            }
        }

        [ParamProperty("mission_name")]
        public int nName;

        /// <summary>
        /// Same direct lookup as classification, using nName.
        /// </summary>
        public string name
        {
            get
            {
                return AData<TxtData>.Dict[nName].Txt;
            }
        }

        [ParamProperty("mission_star")]
        public int star;

        [ParamProperty("mission_bg")]
        public int mission_bg;

        /// <summary>
        ///  所持时间(MIN,HOUR,DAY)组合字段
        /// </summary>
        [ParamProperty("mission_time")]
        public int time;

        /// <summary>
        /// 所持宠物数量上限
        /// </summary>
        [ParamProperty("mission_number")]
        public int requireMaximum;

        /// <summary>
        /// 所持宠物数量下限
        /// </summary>
        [ParamProperty("mission_minimum")]
        public int requireMinimum;

        /// <summary>
        /// 派遣的硬性条件
        /// </summary>
        [ParamProperty("mission_hard_condition")]
        [ConvertToPetDispatchConditionVO]
        public PetDispatchConditionVOGroup[] arrHardCondition;

        /// <summary>
        ///  推荐要素(职业)
        /// </summary>
        [ParamProperty("mission_recommend")]
        [ConvertIntArry]
        public int[] arrRecommend;

        /// <summary>
        ///  附加条件
        /// </summary>
        [ParamProperty("mission_condition")]
        [ConvertToPetDispatchConditionVO]
        public PetDispatchConditionVOGroup[] arrSoftCondition;

        /// <summary>
        /// 任务奖励
        /// </summary>
        [ParamProperty("mission_reward")]
        [ConvertRewards_ItemIDNum]
        public ItemIDNumVO[] arrRewards;

        /// <summary>
        /// 额外奖励
        /// </summary> 
        [ParamProperty("mission_additional_reward")]
        [ConvertRewards_ItemIDNum]
        public ItemIDNumVO[] arrExtraRewards;

    }
}
