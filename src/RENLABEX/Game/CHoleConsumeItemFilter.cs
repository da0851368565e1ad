/*
 * Accepts an item cell only when the cell, its Meta and its usable flag are all present and its
 * Meta type appears in NationalTreasureConfigData's hole-consume type array. Callers share the
 * single static Instance through the CItemFilter override.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;

namespace RENLABEX.Game
{
    class CHoleConsumeItemFilter : CItemFilter
    {
        public static CHoleConsumeItemFilter Instance = new CHoleConsumeItemFilter();

        public override bool Filter(CItemBaseCell aItemBaseCell)
        {
            if(null == aItemBaseCell
                || null == aItemBaseCell.Meta
                || false == aItemBaseCell.Meta.IsCanUse)
            {
                return false;
            }

            int[] arrHoleConsumeItemTypes = NationalTreasureConfigData.Get().arrHoleConsumeItemType;

            if(null == arrHoleConsumeItemTypes)
            {
                return false;
            }

            // Linear scan of the configured types; an empty array falls through to false, as a
            // null one does above.
            for(int i = 0 ; i< arrHoleConsumeItemTypes.Length ; i++)
            {
                if(aItemBaseCell.Meta.nType == arrHoleConsumeItemTypes[i])
                {
                    return true;
                }
            }

            return false;
        }
    }

}
