/*
 * Holds one row of personaldungeon_target: a type, two parameters and a score, with desc resolving
 * desc_id to text through CTools on each read.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("personaldungeon_target")]
    public class PersonalDungeonTargetData : AData<PersonalDungeonTargetData>
    {
        [ParamProperty("type")]
        public int type;
        [ParamProperty("desc_id")]
        public int desc_id;
        public string desc { get { return CTools.GetTextByStrID(desc_id); } }
        [ParamProperty("para1")]
        public int para1;
        [ParamProperty("para2")]
        public int para2;
        [ParamProperty("score")]
        public int score;
    }
}
