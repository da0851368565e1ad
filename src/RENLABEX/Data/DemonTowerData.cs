/*
 * Row type for the demontower table. Each row gives a monster icon, two world ids, a world level
 * and a background image id, all held as plain ints.
 */
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Data
{
    [CSVData("demontower", true)]
    public class DemonTowerData : AData<DemonTowerData>
    {
        [ADataAttribute.ParamProperty("monster_icon")]
        public int monster_icon;

        [ADataAttribute.ParamProperty("world_id")]
        public int world_id;

        [ADataAttribute.ParamProperty("world_id_peace")]
        public int world_id_peace;

        [ADataAttribute.ParamProperty("world_level")]
        public int world_level;

        [ADataAttribute.ParamProperty("background_image")]
        public int background_image;              

    }
}
