/*
 * Maps rows of the eightdiagram table. Name and description text ids are resolved on demand, and
 * the attribute bonus is picked by an activation-count index.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVDataAttribute("eightdiagram")]
    public class BaGuaPanData : AData<BaGuaPanData>
    {
        [ADataAttribute.ParamProperty("eight_diagram_name")]
        public int nNameId;

        [ADataAttribute.ParamProperty("eight_diagram_smallicon")]
        public int nIconId;

        [ADataAttribute.ParamProperty("eight_diagram_desc")]
        public int nDescId;

        [ADataAttribute.ParamProperty("eight_diagram_quality")]
        public int nSort;

        [ADataAttribute.ParamProperty("eight_diagram_activation_level")]
        public int nOpenLevel;

        [ADataAttribute.ParamProperty("eight_diagram_brand")]
        [ConvertIntArry]
        public int[] nEightDiagramBrand;

        [ADataAttribute.ParamProperty("eight_diagram_effect")]
        public int nEffectId;

        [ADataAttribute.ParamProperty("suit_activation")]
        [ConvertIntArry]
        public int[] nActiveNum;

        /// <summary>
        /// GetActiveProp indexes this list with the position of an activation count, so its entries
        /// line up one for one with that position.
        /// </summary>
        [ADataAttribute.ParamProperty("eight_diagram_attribute")]
        [ConvertPropIdAndIntValue]
        public List<IdAndIntValue> aActiveProp;

        [ADataAttribute.ParamProperty("eight_diagram_skill")]
        public int nSkillId;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get { return CTools.GetTextByStrID(nNameId); } }

        /// <summary>
        /// 图鉴
        /// </summary>
        public string DropDesc { get { return CTools.GetTextByStrID(nDescId); } }


        /// <param name="activeNumIndex">激活数量对应的下标</param>
        public IdAndIntValue GetActiveProp(int activeNumIndex)
        {
            // A missing list, or an index at or past the list length, yields null; the index must
            // not be negative.
            if (aActiveProp != null && aActiveProp.Count > activeNumIndex)
            {
                return aActiveProp[activeNumIndex];
            }
            return null;
        }
    }
}
