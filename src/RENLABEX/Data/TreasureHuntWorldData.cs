/*
 * Holds one world of the "treasure_hunt_world" table: name id, world id, battle, time, layer and
 * unlock layer. It also has a required level, a picture and rewards, which
 * ConvertItemNeedListPropperty converts into an ItemNeed array. BossOrgan reads its value from the
 * raw pos string, and Name gets text through CTools on each access.
 */
namespace RENLABEX.Data
{
    using LiteExtra;
    using System;

    [CSVData("treasure_hunt_world")]
    public class TreasureHuntWorldData : AData<TreasureHuntWorldData>
    {
        [ADataAttribute.ParamProperty("name")]
        public int name_id;
        [ADataAttribute.ParamProperty("world")]
        public int world_id;
        [ADataAttribute.ParamProperty("battle")]
        public int battle;
        [ADataAttribute.ParamProperty("time")]
        public int time;
        [ADataAttribute.ParamProperty("reward"), ConvertItemNeedListPropperty]
        public ItemNeed[] arrItemReward;
        [ADataAttribute.ParamProperty("layer")]
        public int layer;
        [ADataAttribute.ParamProperty("unlock_layer")]
        public int unlock_layer;
        [ADataAttribute.ParamProperty("pos")]
        public string pos;
        [ADataAttribute.ParamProperty("need_level")]
        public int need_level;
        [ADataAttribute.ParamProperty("pic")]
        public int pic;

        /// <summary>
        /// Parses the first comma-separated entry of pos as an integer. For example, "12,5" gives
        /// 12, and a null or empty pos gives -1. int.Parse throws if that first entry is not a
        /// number.
        /// </summary>
        public int BossOrgan
        {
            get
            {
                if (!string.IsNullOrEmpty(this.pos))
                {
                    return int.Parse(this.pos.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                }
                return -1;
            }
        }

        public string Name =>
            CTools.GetTextByStrID(this.name_id);
    }
}
