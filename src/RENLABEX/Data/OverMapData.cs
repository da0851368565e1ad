/*
 * One row of the "overmap" CSV table, with each tagged field named after its column: the map
 * reached, an int array of follow-up entries it triggers, and a debug name.
 */
using LiteExtra;
using System;
using RENLABEX.Map;

namespace RENLABEX.Data
{
    /// <summary>
    /// 大地图动态
    /// </summary>
    [Serializable]
    [CSVData("overmap")]
    public class OverMapData : AData<OverMapData>
    {
        /// <summary>
        /// Unlike the other fields, this one has no ParamProperty tag, so it is not tied to a
        /// column.
        /// </summary>
        public MapData.Info.SpriteInfo aOrganInfoTmp;

        /// <summary>
        /// 到达的地图
        /// </summary>
        [ADataAttribute.ParamProperty("map_can_arrive")]
        public int map_can_arrive = new int();

        /// <summary>
        /// 到达的地图所触发的系列动态管理
        /// </summary>
        [ADataAttribute.ParamProperty("map_can_arrives_next")]
        [ADataAttribute.ConvertIntArrayProperty()]
        public int[] arrMapCanArrivesNext;

        // 机关名称
        [ADataAttribute.ParamProperty("name_debug")]
        public string name_debug = "";
    }
}
