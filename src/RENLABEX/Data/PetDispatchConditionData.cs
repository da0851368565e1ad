/*
 * Holds mission_condition rows, whose description ids resolve to text through CTools;
 * GetDescByType maps a condition type number to one of these rows by id.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("mission_condition")]
    public class PetDispatchConditionData : AData<PetDispatchConditionData>
    {

        /// <summary>
        /// 进行宠物派遣的条件描述
        /// </summary>
        public  const int PetDispatchConditionID = 69100001;

        [ParamProperty("id")]
        public int id;

        [ParamProperty("type")]
        public int type;

        [ParamProperty("description")]
        public int description;

        public string Description
        {
            get
            {
                return CTools.GetTextByStrID(this.description);
            }
        }


        public static string GetDescByType(PetDispatchConditionType type)
        {
            // Only types 1 to 16 are looked up, at consecutive ids starting from
            // PetDispatchConditionID, so type 3 reads row 69100003. Any other type returns an
            // empty string.
            if ((int)type > 0 && (int)type < 17)
            {
               return AData<PetDispatchConditionData>.Dict[PetDispatchConditionID+((int)type-1)].Description;
            }
            return String.Empty;
        }
    }
}
