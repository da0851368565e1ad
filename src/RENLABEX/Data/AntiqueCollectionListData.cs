/*
 * Row of the collectionlist table describing one antique set: its name text id, default display
 * flag, required collector level and rank, and text ids for the set name and descriptions. The
 * discription column is parsed by the nested converter into reward entries, and achievement_id
 * becomes an int array through ConvertIntArry. The name property turns name_id into display text
 * on each read.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 古董套装列表
    /// </summary>
    [CSVData("collectionlist")]
    public class AntiqueCollectionListData : AData<AntiqueCollectionListData>
    {
        // 该套装的名字
        [ParamProperty("name_id")]
        public int name_id;
        public string name 
        {
            // No caching happens, so each access repeats the text lookup.
            get { return CTools.GetTextByStrID(name_id); }
        }
        
        // 是否默认显示
        [ParamProperty("show_default")]
        public int show;

        /// 收藏需求
        // 需要达到的阶位
        [ParamProperty("antique_class_requirement_collectorlv")]
        public int nOpenLevel;

        // 古董阶位
        [ParamProperty("antique_rank")]
        public int nAntiqueStage;

        // 显示的套装名称
		[ParamProperty("antique_class_text")]
        public int nAntiqueSuitName;

        // 简要描述
        [ParamProperty("collection_description")]
        public int nAntiqueSuitDescrip;

        // 详细描述
        [ParamProperty("collection_description_detailed")]
        public int nAntiqueSuitAllDescrip;

        // 完成需求后奖励的奖励装备和能力加强
        [ParamProperty("discription"), ConvertAntiqueCollectListRewardProperty]
        public AntiqueCollectListReward[] ArrListRewards;

        // 该套装对应成就的ID
        [ParamProperty("achievement_id"),ConvertIntArry]
        public int[] arrAchievementIds;


        /// <summary>
        /// Parses "index:propertyId:value" triples, e.g. "1:20:300" gives reward index 1, property
        /// 20, value 300.
        /// </summary>
        public class ConvertAntiqueCollectListRewardProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                // Non-string input, including null, yields null rather than an empty array.
                if (!(_Val is string))
                    return;
                
                // Empty pieces are dropped, so "1:20:300,,2:5:10" gives two entries; an empty
                // string gives a zero-length array, not null.
                string[] arr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                AntiqueCollectListReward[] listAntiqueRewards = new AntiqueCollectListReward[arr.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    // Empty parts are removed here, so "1::300" has only two parts and is skipped.
                    // Parts after the third are ignored, so "1:20:300:9" reads as 1, 20, 300.
                    string[] arrInfo = arr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                    // Entries with fewer than three parts leave null slots; non-numeric parts
                    // become 0 because TryParse writes 0 on failure.
                    if (arrInfo != null && arrInfo.Length >= 3) {

                        AntiqueCollectListReward collectReward = new AntiqueCollectListReward();

                        int.TryParse(arrInfo[0], out collectReward.nRewardIndex);
                        int.TryParse(arrInfo[1], out collectReward.nRewardPropertyID);
                        int.TryParse(arrInfo[2], out collectReward.nRewardPropertyValue);

                        listAntiqueRewards[i] = collectReward;
                    }
                }

                // The array is returned even when every slot is null.
                _Obj = listAntiqueRewards;
            }

        }
    }
}
