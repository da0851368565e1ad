/*
 * Maps each row of the "hexagrams" table to a hexagram position, a base id, a vein id and a name
 * id string, each taken from the column of the same name.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("hexagrams")]
    public class HexagramsData : AData<HexagramsData>
    {
        [ParamProperty("hexagrams_pos")]
        public int nHexagramsPos;
        [ParamProperty("base_id")]
        public int baseid;
        [ParamProperty("vein_id")]
        public int veinid;
        [ParamProperty("name_id")]
        public string name = "";
    }
}
