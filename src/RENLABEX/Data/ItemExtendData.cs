/*
 * Maps rows of the itemextend table and picks the appearance id to display for an item. It chooses
 * first by array length and then by the static sex or career values on ItemBaseData.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("itemextend")]
    public class ItemExtendData : AData<ItemExtendData>
    {
        [ADataAttribute.ParamProperty("number_of_bags")]
        public int nUseLimit;

        [ADataAttribute.ParamProperty("consume_of_bags")]
        [UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public System.Collections.Generic.List<UnionWardSeasonRewardModle> ltUseCost;

        [ADataAttribute.ParamProperty("preview")]
        public int nPreviewType;

        [ADataAttribute.ParamProperty("explicit_display")]
        [ConvertIntArry]
        public int[] arrAppearanceId;

        /// <summary>
        /// Parsed into a Vector3 by Vector3Convert as the row loads.
        /// </summary>
        [ADataAttribute.ParamProperty("position_display")]
        [Vector3Convert]
        public Vector3 position_display;

        [ADataAttribute.ParamProperty("zoom_display")]
        [Vector3Convert]
        public Vector3 zoom_display;

        /// <summary>
        /// A use limit of -1 means unlimited use.
        /// </summary>
        public bool IsUnLimitUse { get { return nUseLimit == -1; } }

        /// <summary>
        /// 传入外观
        /// </summary>
        /// <returns></returns>
        public int GetAppearanceId()
        {
            // Stays 0 when the array is missing or empty.
            int nAppearanceId = 0;
            if (null != arrAppearanceId)
            {
                if (arrAppearanceId.Length == 1)
                {
                    nAppearanceId = arrAppearanceId[0];
                }
                else if(arrAppearanceId.Length == 2)
                {
                    // With two ids, stc_sex 0 picks the first and any other value picks the
                    // second.
                    nAppearanceId = (ItemBaseData.stc_sex == 0 ? arrAppearanceId[0] : arrAppearanceId[1]);
                }
                else if(arrAppearanceId.Length >= 3)
                {
                    // Three or more ids are indexed by career: MoJin 0, XieLing 1, BanShan 2, and
                    // FaQiu 3 only when a fourth id exists. With [101, 102, 103], a FaQiu career
                    // yields 0, as does any career not listed.
                    E_Career eCareer = (E_Career)(ItemBaseData.stc_carrerId);
                    switch(eCareer)
                    {
                        case E_Career.MoJin:
                        {
                            nAppearanceId = arrAppearanceId[0];
                            break;
                        }
                        case E_Career.XieLing:
                        {
                            nAppearanceId = arrAppearanceId[1];
                            break;
                        }
                        case E_Career.BanShan:
                        {
                            nAppearanceId = arrAppearanceId[2];
                            break;
                        }
                        case E_Career.FaQiu:
                        {
                            if(arrAppearanceId.Length > 3)
                            {
                                nAppearanceId = arrAppearanceId[3];
                            }
                            break;
                        }
                        default: break;
                    }
                }
            }
            return nAppearanceId;
        }
    }
}
