/*
 * Holds one union dungeon grade row and the AwardCltUnionDungeon converter used for its two
 * reward-display lists. The converter turns type:id text into UnionActivityReward entries. The
 * other fields are plain integers or item arrays filled by the converters named in their
 * attributes.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
namespace RENLABEX.Data
{
    [CSVData("worlddungeon_grade")]
    public class WorlddungeonGradeData : AData<WorlddungeonGradeData>
    {
        //名称
        [ADataAttribute.ParamProperty("name")]
        public int name;

        //图片ID
        [ADataAttribute.ParamProperty("pic_id")]
        public int pic_id;

        //房间数
        [ADataAttribute.ParamProperty("room_num")]
        public int room_num;

        //解锁条件
        [ADataAttribute.ParamProperty("unlock_cost")]
        public int unlock_cost;

        //推荐等级
        [ADataAttribute.ParamProperty("recommend_level")]
        public int recommend_level;

        //信息面板里面描述文字  desc_id
        [ADataAttribute.ParamProperty("desc_id")]
        public int desc_id;

        //奖励展示
        [ADataAttribute.ParamProperty("mainreward_show"), AwardCltUnionDungeon]
        public List<UnionActivityReward> mainreward_show;

        //奖励展示
        [ADataAttribute.ParamProperty("reward_show"), AwardCltUnionDungeon]
        public List<UnionActivityReward> reward_show;

        //联盟等级基础需求
        [ADataAttribute.ParamProperty("union_level")]
        public int union_level;

        //首通奖励
        [ADataAttribute.ParamProperty("first_reward"), ItemBaseData.ComvertyNeedRefineNumerPropperty()]
        public ItemNeed[] first_reward;

        //解锁需要解锁的副本_id
        [ADataAttribute.ParamProperty("unlock_id")]
        public int unlock_id;

        //排序
        [ADataAttribute.ParamProperty("sort")]
        public int sort;

    }

    /// <summary>
    /// For "1:2001,3:50" it yields two rewards, type 1 with id 2001 and type 3 with id 50.
    /// Non-string input, or text with no valid pair, leaves the field null rather than an empty
    /// list.
    /// </summary>
    public class AwardCltUnionDungeon : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            if (!(_Val is string))
            {
                return;
            }

            List<UnionActivityReward> arrInfoList = new List<UnionActivityReward>();
            string[] arrInfo = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            if (arrInfo == null)
            {
                return;
            }

            for (int i = 0; i < arrInfo.Length; i++)
            {
                // Pieces with one part or more than two, such as "7" or "1:2:3", are skipped.
                string[] arrInfoItem = arrInfo[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                //格式 I:N
                if (arrInfoItem.Length == 2)
                {

                    var item = new UnionActivityReward();
                    int tempType = 0;
                    // A failed parse leaves 0, so "x:5" gives type 0; the int-to-enum cast also
                    // accepts values that have no named member.
                    int.TryParse(arrInfoItem[0], out tempType);
                    item.theType = (UnionActivityRewardType)tempType;

                    int tempId = 0;
                    int.TryParse(arrInfoItem[1], out tempId);
                    item.ItemID = tempId;

                    arrInfoList.Add(item);
                }

            }

            if (arrInfoList.Count > 0)
            {
                _Obj = arrInfoList;
            }
        }
    }
}
