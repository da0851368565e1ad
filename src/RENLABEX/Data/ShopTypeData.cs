/*
 * Maps "shoptype" rows to a shop's big and small categories, ordering weight, text and icon ids,
 * and recommendation filters by gender and class type. BRecommend turns the introduce column into
 * a flag. It is true only for the value 1, so other nonzero values do not mark a row for default
 * display.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("shoptype")]
    public class ShopTypeData : AData<ShopTypeData>
    {
        [ParamProperty("big_type")]
        public int nBigType;
        [ParamProperty("weight")]
        public int nWeight;
        [ ParamProperty("big_txt")] 
        public int nTypeName;
        [ParamProperty("small_type")]
        public int nSmallType;
        [ParamProperty("small_icon")]
        public int nSmallIcon;
        [ParamProperty("small_icon_active")]
        public int nSelectSmallIcon;
        [ ParamProperty("introduce")] 
        public int nIsRecommend;
        [ ParamProperty("gender")] 
        public int nRecommendSex;
        [ ParamProperty("class_type")]
        public int nRecommendJobID;
        [ ParamProperty("small_txt")]
        public int nSmallName;

        /// <summary>
        /// 是否 默认界面显示
        /// </summary>
        public bool BRecommend
        {
            get
            {
                return nIsRecommend == 1;
            }
        }
    }
}
