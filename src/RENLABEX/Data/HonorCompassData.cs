/*
 * Holds one row of the compass upgrade table and sums the property bonuses of all levels up to a
 * given one, with ids laid out as in the amulet table and the merge shared from HonorAmuletData.
 * It also defines the converter that turns an other_need cell into a list of open conditions. The
 * amulet and geomantic tables use that converter too, and HonorEnumData.GetDepict turns each
 * parsed condition into display text.
 */
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Data
{//罗盘升阶配表实体
    [CSVData("rank_compass")]
    public class HonorCompassData : AData<HonorCompassData>
    {
        public const int nHonorCompassDataStartId = 45020001;
        [ADataAttribute.ParamProperty("name")]
        public int nName; //称号数值名字   
        [ADataAttribute.ParamProperty("level")]
        public int nLevel; //罗盘等级
        [ADataAttribute.ParamProperty("icon")]
        public int nIcon; //icon名
        [ADataAttribute.ParamProperty("des")]
        public int nDepict; //描述
        [ADataAttribute.ParamProperty("other_need")]
        [HonorOpenCondition]
        public List<HonorOpenConditionInfoModel> arrCondition;//其他条件        
        [ADataAttribute.ParamProperty("cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrNeedItem; //突破所需材料
        [ADataAttribute.ParamProperty("prop")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] nPromotionProperty; //属性
        [ADataAttribute.ParamProperty("needrank")]
        public int nNeedHonorLevel; //强化需要的名衔等级


        public static ItemNeed[] GetArrPromotionProperty(int nLevel)
        {
            HonorCompassData aData = null;
            List<ItemNeed> arrPromotion = new List<ItemNeed>();
            // nLevel 2 adds the rows at 45020001 and 45020002; levels with no row add nothing, and
            // nLevel 0 or below gives an empty array.
            for (int i = 0; i <= nLevel - 1; i++)
            {
                if (HonorCompassData.Dict.TryGetValue(HonorCompassData.nHonorCompassDataStartId + i, out aData) && null != aData)
                {
                    HonorAmuletData.AddPromotionProperty(arrPromotion, aData.nPromotionProperty);
                }
            }
            return arrPromotion.ToArray();
        }

        /// <summary>
        /// Parses a cell of comma-separated parts, each holding three colon-separated numbers, into
        /// HonorOpenConditionInfoModel records. The position of the type and of both parameters
        /// within a part comes from EHonorArticleParaType.
        /// </summary>
        public class HonorOpenCondition : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strTemp = _Val as string;
                // With no non-empty part, _Obj stays null and the field is left null. If parts
                // exist but none has three fields, an empty list is stored instead.
                string[] arrStr = strTemp.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (null != arrStr && arrStr.Length > 0)
                {
                    List<HonorOpenConditionInfoModel> arrOpenConditionInfo = new List<HonorOpenConditionInfoModel>();
                    string[] arrSubStr = null;
                    for (int i = 0; i < arrStr.Length; i++)
                    {
                        arrSubStr = arrStr[i].Split(':');
                        // Parts with fewer than three fields are dropped and extra fields are
                        // ignored; int.Parse throws on a field that is not a whole number.
                        if (arrSubStr.Length >= 3)
                        {
                            HonorOpenConditionInfoModel _openConditionInfo = new HonorOpenConditionInfoModel();
                            _openConditionInfo.eToUiType = (EHonorArticleConditionType)int.Parse(arrSubStr[(int)EHonorArticleParaType.Type]);
                            _openConditionInfo.nPara1 = int.Parse(arrSubStr[(int)EHonorArticleParaType.Param1]);
                            _openConditionInfo.nPara2 = int.Parse(arrSubStr[(int)EHonorArticleParaType.Param2]);
                            arrOpenConditionInfo.Add(_openConditionInfo);
                        }
                    }
                    _Obj = arrOpenConditionInfo;
                }
            }
        }
    }
}
