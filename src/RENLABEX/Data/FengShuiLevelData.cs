/*
 * Describes one level row of the Fengshui_level table, holding three text lists read from the txt,
 * txt_win and txt_lose columns through the TxtData id-array converter.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 东方玩法等级
    /// </summary>
    [System.Serializable]
    [CSVData("Fengshui_level")]
    public class FengShuiLevelData : AData<FengShuiLevelData>
    {
        [ADataAttribute.ParamProperty("txt"), TxtData.ConvertIdArrayProperty]
        public TxtData[] passive_succeed_txt;

        [ADataAttribute.ParamProperty("txt_win"), TxtData.ConvertIdArrayProperty]
        public TxtData[] active_succeed_txt;

        [ADataAttribute.ParamProperty("txt_lose"), TxtData.ConvertIdArrayProperty]
        public TxtData[] active_fail_txt;
    }
}
