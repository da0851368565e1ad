/*
 * Holds one row of the amuletbase table, mapped column by column through the ParamProperty names.
 * The gradeup_cost text stays raw until GradeUpCostItemNeed is read, which converts it once and
 * keeps the resulting ItemNeed array.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("amuletbase")]
    public class AmuletBaseData : AData<AmuletBaseData>
    {
        [ParamProperty("AmuletName")]
        public int AmuletName;
        [ParamProperty("AmuletLevel")]
        public int AmuletLevel;
        [ParamProperty("AmuletIcon")]
        public int AmuletIcon;
        [ParamProperty("gradeup_cost")]
        public string gradeup_cost;
        private ItemNeed[] gradeup_costItemNeed;
        public ItemNeed[] GradeUpCostItemNeed
        {
            get
            {
                // A failed conversion leaves the cache null, so the next read tries again. A
                // filled cache is kept even if gradeup_cost is reassigned later.
                if(null == gradeup_costItemNeed)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(gradeup_cost, out obj);
                    gradeup_costItemNeed = obj as ItemNeed[];
                }
                return gradeup_costItemNeed;
            }
        }
        [ParamProperty("Amuletlevelmax")]
        public int Amuletlevelmax;
        [ParamProperty("Amuletradio")]
        public int Amuletradio;
    }
}
