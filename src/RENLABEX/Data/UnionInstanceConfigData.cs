/*
 * Holds the configuration row of the "unioncopy_config" table: the maximum number of fights, a
 * buff coefficient and the buff cost list in ConvertUnionCopyAwardData format. GetData returns the
 * one row stored under a fixed id.
 */
namespace RENLABEX.Data
{
    using LiteExtra;
    using System.Collections.Generic;

    [CSVData("unioncopy_config")]
    public class UnionInstanceConfigData : AData<UnionInstanceConfigData>
    {
        /// <summary>
        /// The only row id that GetData reads.
        /// </summary>
        public const int COPYCONFIG_DATA_ID = 85000999;
        private static UnionInstanceConfigData _configData = null;
        [ADataAttribute.ParamProperty("Fight_num")]
        public int m_nFightMaxNum;
        [ADataAttribute.ParamProperty("play_buff_coefficient")]
        public int m_nEmboldenCoefficient;
        [ADataAttribute.ParamProperty("play_buff_cost"), ConvertUnionCopyAwardData]
        public List<UnionCopyKillMasterAward> m_ltEmboldenCost;

        public static UnionInstanceConfigData GetData()
        {
            // The first row found is cached for good, so a later reload of Dict does not replace
            // it. While the id is missing, the method returns null and looks again on the next
            // call.
            if (_configData == null)
            {
                AData<UnionInstanceConfigData>.Dict.TryGetValue(COPYCONFIG_DATA_ID, out _configData);
            }
            return _configData;
        }
    }
}
