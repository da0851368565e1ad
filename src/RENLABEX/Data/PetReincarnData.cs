/*
 * Maps one row of the "suicide" table, which holds, for each quality, the items needed for every
 * reincarnation, in columns color2 to color8. Each column is converted to an ItemNeed array by the
 * ItemBaseData converter attribute named on its field. GetReincarnNeedItem is the lookup point
 * that turns an E_Quality value into the matching column, so callers do not pick a field by hand.
 */
using RENLABEX.Game;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{
    [CSVData("suicide")]
    public class PetReincarnData : AData<PetReincarnData>
    {
        /// <summary>
        /// 魔灵转生表名字
        /// </summary>
        [ParamProperty("suicide_name")] public int nName;

        /// <summary>
        /// 蛮妖品质为绿色时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color2_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrReincarnNeedItemByGreen;

        
        /// <summary>
        /// 蛮妖品质为蓝色时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color3_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty]  public ItemNeed[] arrReincarnNeedItemByBlue;

        
        /// <summary>
        /// 蛮妖品质为紫色时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color4_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrReincarnNeedItemByPurple;

        
        /// <summary>
        /// 蛮妖品质为橙色时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color5_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrReincarnNeedItemByOrange;

        
        /// <summary>
        /// 蛮妖品质为红色时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color6_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrReincarnNeedItemByRed;
        
        /// <summary>
        /// 蛮妖品质为SR时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color7_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrReincarnNeedItemBySR;
        
        /// <summary>
        /// 蛮妖品质为SSR时每次转生需要和吞噬的道具
        /// </summary>
        [ParamProperty("color8_need")][ItemBaseData.ComvertyNeedRefineNumerPropperty] public ItemNeed[] arrReincarnNeedItemBySSR;
        
        /// <summary>
        /// 获取魔灵转生 所需道具
        /// </summary>
        /// <param name="eType">魔灵品质</param>
        /// <returns></returns>
        public ItemNeed[] GetReincarnNeedItem(E_Quality eType)
        {
            // The mapping is fixed: BlackGold reads the SR column (color7) and Platinum reads the
            // SSR column (color8), so for the top two tiers the enum names and field names differ.
            switch (eType)
            {
                case E_Quality.E_Quality_Green:
                    return arrReincarnNeedItemByGreen;
                case E_Quality.E_Quality_Blue:
                    return arrReincarnNeedItemByBlue;
                case E_Quality.E_Quality_Purple:
                    return arrReincarnNeedItemByPurple;
                case E_Quality.E_Quality_Orange:
                    return arrReincarnNeedItemByOrange;
                case E_Quality.E_Quality_Red:
                    return arrReincarnNeedItemByRed;
                case E_Quality.E_Quality_BlackGold:
                    return arrReincarnNeedItemBySR;
                case E_Quality.E_Quality_Platinum:
                    return arrReincarnNeedItemBySSR;
            }
            // Any quality not listed in the switch logs an error and returns null, so callers must
            // check for null before iterating the result.
            LiteCommon.BLog.E("没有相关品质的转生消耗 " + eType.ToString());
            return null;
        }
    }
}
