/*
 * Holds one row of the amulet upgrade table, read from the rank_amulet CSV, with each field filled
 * from its named column and the list columns built by the attached converters. The static sum
 * treats the ids from the start constant upward as levels 1, 2, 3 and so on. It merges each row's
 * property list with AddPromotionProperty, which the compass and geomantic tables reuse for the
 * same merge.
 */
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Data
{//神器配表
    [CSVData("rank_amulet")]
    public class HonorAmuletData : AData<HonorAmuletData>
    {
        /// <summary>
        /// Id of the level 1 row; level n is looked up at this id plus n minus 1.
        /// </summary>
        public const int nHonorAmuletDataStartId = 45030001;

        [ADataAttribute.ParamProperty("name")]
        public int nName; //称号数值名字   
        [ADataAttribute.ParamProperty("level")]
        public int nLevel; //神器等级
        [ADataAttribute.ParamProperty("icon")]
        public int nIcon; //icon名
        [ADataAttribute.ParamProperty("des")]
        public int nDepict; //描述
        [ADataAttribute.ParamProperty("other_need")]
        [HonorCompassData.HonorOpenCondition]
        public List<HonorOpenConditionInfoModel> arrCondition;//其他条件           
        [ADataAttribute.ParamProperty("cost")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrNeedItem; //突破所需材料
        [ADataAttribute.ParamProperty("prop")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] nPromotionProperty; //属性
        [ADataAttribute.ParamProperty("needrank")]
        public int nNeedHonorLevel; //强化需要的名衔等级

        /// <summary>
        /// 获取之前的神器累积属性
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public static ItemNeed[] GetArrPromotionProperty(int nLevel)
        {
            HonorAmuletData aData = null;
            List<ItemNeed> arrPromotion = new List<ItemNeed>();
            // Sums the rows for levels 1 to nLevel: nLevel 3 reads ids 45030001, 45030002 and
            // 45030003. nLevel 0 or below gives an empty array, and ids with no row are skipped.
            for (int i = 0; i <= nLevel - 1; i++)
            {
                if (HonorAmuletData.Dict.TryGetValue(HonorAmuletData.nHonorAmuletDataStartId + i, out aData) && null != aData)
                {
                    AddPromotionProperty(arrPromotion, aData.nPromotionProperty);
                }
            }
            return arrPromotion.ToArray();
        }

        /// <summary>
        /// Merges into arrPromotion by item id, with a linear search for each entry, so the list
        /// keeps one entry per id. If arrPromotion holds (7, 10) and the input is (7, 5), (8, 2),
        /// the list ends as (7, 15), (8, 2).
        /// </summary>
        public static void AddPromotionProperty(List<ItemNeed> arrPromotion, ItemNeed[] arrNeedAddPromotion)
        {
            if (null == arrNeedAddPromotion)
            {
                return;
            }

            bool bTemp = false;
            for (int i = 0; i < arrNeedAddPromotion.Length; i++)
            {
                bTemp = false;
                for (int j = 0; j < arrPromotion.Count; j++)
                {
                    if (arrNeedAddPromotion[i].nItemDataID == arrPromotion[j].nItemDataID)
                    {
                        arrPromotion[j].nNumber += arrNeedAddPromotion[i].nNumber;
                        bTemp = true;
                        break;
                    }
                }

                if (false == bTemp)
                {
                    // A new ItemNeed is stored instead of the table's own object, so later
                    // additions to this entry leave the loaded row unchanged.
                    arrPromotion.Add(new ItemNeed(arrNeedAddPromotion[i].nItemDataID, arrNeedAddPromotion[i].nNumber));
                }
            }
        }


    }
}
