/*
 * Binds one laddercommend row: name, icon and description IDs and a weight, each an int starting
 * at 0.
 */
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("laddercommend", true)]
    public class LadderMedalData : AData<LadderMedalData>
    {
        #region 成员
        [ADataAttribute.ParamProperty("name_id")]
        public int nName = 0;
        [ADataAttribute.ParamProperty("icon_id")]
        public int nIcon = 0;
        [ADataAttribute.ParamProperty("des_id")]
        public int nDetails = 0;
        [ADataAttribute.ParamProperty("weight")]
        public int nWeight = 0;
        #endregion
    }
}
