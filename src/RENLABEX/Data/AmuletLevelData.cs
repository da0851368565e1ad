/*
 * Holds one row of the amuletlevel table: grade, star, the Next link, text ids, expMax and the
 * disappear flag as ints, and the skill lists as int arrays. The Cost string is turned into
 * ItemNeed entries on demand.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("amuletlevel")]
    public class AmuletLevelData : AData<AmuletLevelData>
    {
        [ParamProperty("Grade")]
        public int Grade;
        [ParamProperty("star")]
        public int star;
        [ParamProperty("Next")]
        public int Next;
        [ParamProperty("Cost")]
        public string Cost;
        private ItemNeed[] costItemNeed;
        public ItemNeed[] CostItemNeed
        {
            get
            {
                // Conversion runs only while the cache is null. A result that isn't an ItemNeed
                // array is retried on every read, and a later change to Cost is not picked up.
                if (null == costItemNeed)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(Cost, out obj);
                    costItemNeed = obj as ItemNeed[];
                }
                return costItemNeed;
            }
        }
        [ParamProperty("AmuletSkill")]
        [ConvertIntArry]
        public int[] AmuletSkill;
        [ParamProperty("AmuletSkilltext")]
        [ConvertIntArry]
        public int[] AmuletSkilltext;
        [ParamProperty("Propertypercenttext")]
        public int Propertypercenttext;
        [ParamProperty("ADtext")]
        public int ADtext;
        [ParamProperty("ADtext2")]
        public int ADtext2;
        [ParamProperty("expMax")]
        public int expMax;
        [ParamProperty("Addisappear")]
        public int Addisappear;//1为消失    
    }
}
