/*
 * Holds one row of the moba_team_level table, with each field bound to the column named in its
 * ParamProperty; buff becomes an int array and both text columns stay integer ids.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
namespace RENLABEX.Data
{
    [CSVData("moba_team_level", true)]
    public class MobaTeamLevelData : AData<MobaTeamLevelData>
    {
        [ParamProperty("level")]
        public int level;
        [ParamProperty("experience")]
        public int experience;
        [ParamProperty("buff")]
        [ConvertIntArrayProperty]
        public int[] buff;

        [ParamProperty("activation_txt")]
        public int activation_txt;
        [ParamProperty("inactive_txt")]
        public int inactive_txt;
    }
}
