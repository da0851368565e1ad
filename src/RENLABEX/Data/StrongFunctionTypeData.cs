/*
 * Row of the strong_function_type table for one subcategory. The raw ints and id arrays come from
 * the CSV columns, and the read-only properties turn them into display text, an enum and a parent
 * flag.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /* 强化功能子类型 */
    [CSVData("strong_function_type", true)]
    public class StrongFunctionTypeData : AData<StrongFunctionTypeData>
    {
		///<summary>
		///子分类ID
		///</summary>
        [ParamProperty("subcategory_name")]
        public int subcategory_nameId;
		
		///<summary>
		///子分类等级
		///</summary>
        [ParamProperty("subcategory_level")]
        public int subcategory_level;

		///<summary>
		///子分类类型
		///</summary>
        [ParamProperty("subcategory_type")]
        public int subcategory_type;
		
		///<summary>
		///子分类单位ID
		///</summary>
        [ParamProperty("subcategory_id")]
        [ConvertIntArry]
        public int[] arrSubcategory_id;
		
		///<summary>
		///分类功能ID
		///</summary>
        [ParamProperty("strong_source_id")]
        [ConvertIntArry]
        public int[] arrStrongSourceId;
		
		///<summary>
		///分类等级
		///</summary>
        [ParamProperty("classification_level")]
        public int classification_level;

        public string SubcategoryName
        {
            get { return CTools.GetTextByStrID(subcategory_nameId); }
        }

        public E_SubcategoryType eSubCateoryType
        {
            // Plain cast, so a subcategory_type with no matching E_SubcategoryType member still
            // comes back as that number.
            get { return (E_SubcategoryType)subcategory_type; }
        }

        public bool IsParent
        {
            get
            {
                // Only classification_level 1 marks a parent; 0, 2 or any other value counts as a
                // child.
                if (classification_level == 1)
                    return true;
                return false;

            }
        }
    }
}
