/*
 * Holds one row of the geomantic upgrade table, which has the same columns as the amulet and
 * compass tables, and sums property bonuses over levels. Rows for levels 1 to n sit at consecutive
 * ids from the start constant. Each row's bonus list is merged by item id through
 * HonorAmuletData.AddPromotionProperty.
 */
using UnityEngine;
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    //形势升阶配表
    [CSVData("rank_geomantic")]
    public class HonorGeomanticData : AData<HonorGeomanticData>
    {
        public const int nHonorGeomanticDataStartId = 45040001;
        [ADataAttribute.ParamProperty("name")]
        public int nName; //称号数值名字   
        [ADataAttribute.ParamProperty("level")]
        public int nLevel; //形势等级
        [ADataAttribute.ParamProperty("icon")]
        public int nIcon; //icon名
        [ADataAttribute.ParamProperty("des")]
        public int nDepict; //描述
        [ADataAttribute.ParamProperty("other_need")]
        [HonorCompassData.HonorOpenCondition]
        public List<HonorOpenConditionInfoModel> arrCondition; //其他条件               
        [ADataAttribute.ParamProperty("cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrNeedItem; //突破所需材料
        [ADataAttribute.ParamProperty("prop")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] nPromotionProperty; //属性
        [ADataAttribute.ParamProperty("needrank")]
        public int nNeedHonorLevel; //强化需要的名衔等级

        /// <summary>
        /// nLevel 2 merges the rows at 45040001 and 45040002; nLevel 0 or below returns an empty
        /// array, and missing rows are skipped.
        /// </summary>
        public static ItemNeed[] GetArrPromotionProperty(int nLevel)
        {
            HonorGeomanticData aData = null;
            List<ItemNeed> arrPromotion = new List<ItemNeed>();
            for (int i = 0; i <= nLevel - 1; i++)
            {
                if (HonorGeomanticData.Dict.TryGetValue(HonorGeomanticData.nHonorGeomanticDataStartId + i, out aData) && null != aData)
                {
                    HonorAmuletData.AddPromotionProperty(arrPromotion, aData.nPromotionProperty);
                }
            }
            return arrPromotion.ToArray();
        }
    }       
}
