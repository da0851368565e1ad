/*
 * Maps a row of the expedition level table onto fields. The invite reward cell is parsed by the
 * nested converter into item and count pairs, and the reward and honor reward cells go through the
 * item base converter attached to them. Points is read as a plain integer.
 */
using System;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
	[System.Serializable]
	[CSVData("expedtion_level")]
	public class ExpeditionLevelData : AData<ExpeditionLevelData>
	{
        public ExpeditionLevelData()
        {
        }
        [ADataAttribute.ParamProperty("invite_reward")]
        [ConvertInviteRewardProperty]
        public ItemNember[] invite_reward;
        /// <summary>
        /// One invite reward entry: an item id and how many of it.
        /// </summary>
        public class ItemNember
        {
            public int nItemID;
            public int nCount;
        }
        public class ConvertInviteRewardProperty : ADataAttribute.AConvertProperty
        {

            /// <summary>
            /// Parses "id:count,id:count", e.g. "100:2,200:5" gives two entries; an entry without a
            /// count throws IndexOutOfRange.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                // Entries are split on ',' and fields on ':', the reverse of the expedition config
                // converters.
                string[] array = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Every slot is filled because each entry is parsed without a length check, so the
                // array never holds nulls. It either comes back full or the whole cell throws.
                ExpeditionLevelData.ItemNember[] list = new ExpeditionLevelData.ItemNember[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    string[] array2 = array[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    ExpeditionLevelData.ItemNember itemNember = new ExpeditionLevelData.ItemNember();
                    // int.Parse throws on a non-numeric id or count, aborting the cell. Any fields
                    // after the second ':' part are ignored, so "100:2:9" reads as item 100, count
                    // 2.
                    itemNember.nItemID = int.Parse(array2[0]);
                    itemNember.nCount = int.Parse(array2[1]);
                    list[i] = itemNember;
                }
                _Obj = list;
            }
        }     
        [ADataAttribute.ParamProperty("reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] reward;

        [ADataAttribute.ParamProperty("honor_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] honor_reward;



        [ADataAttribute.ParamProperty("points")]
        public int points;



      
    }
}
