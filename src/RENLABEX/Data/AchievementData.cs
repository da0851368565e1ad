/*
 * Defines the achievement table rows and their two catalog levels: AchievementData for each
 * achievement, AchievementFirstCatalogData for first-level categories and
 * AchievementSecondCatalogData for second-level names. ParamProperty attributes bind column values
 * to fields, and converter attributes turn the list, menu and reward columns into objects. Display
 * members resolve stored text and icon ids through CTools.GetTextByStrID and
 * SourceData.GetSourcePath on every read, nothing cached. The reward check combines the parsed
 * reward array with is_topic.
 */
using System;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("achievement")]
  public  class AchievementData : AData<AchievementData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int nId = 0;//成就ID
        [ADataAttribute.ParamProperty("ach_type")]
        public int firstType = 0;//一级分类 成就类型字段
        /// <summary>
        /// Filled by MenuOpenWndSerialConvertProperty from the achievement_way column rather than
        /// read as a plain value.
        /// </summary>
        [ADataAttribute.ParamProperty("achievement_way")]
        [MeunButtonData.MenuOpenWndSerialConvertProperty]
        public MenuOpenWndSerialInfo achievementUIForType;
        [ADataAttribute.ParamProperty("ach_second_type")]
        public int secondType = 0;//二级分类 成就子类型字段

        [ADataAttribute.ParamProperty("is_topic")]
        public int is_topic = 0;//是否是主成就
        /// <summary>
        /// Parsed from the column into an int array by ConvertIntArrayProperty.
        /// </summary>
        [ADataAttribute.ParamProperty("ach_child")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] ltChild = null;//子成就ID列表

        [ADataAttribute.ParamProperty("ach_icon")]
        public int ach_icon = 0;//成就图标
        [ADataAttribute.ParamProperty("ach_name")]
        public int ach_name = 0;//成就标题
        [ADataAttribute.ParamProperty("ach_importance")]
        public int importance = 0;//成就类型
        [ADataAttribute.ParamProperty("ach_order")]
        public int order = 0;//成就显示顺序
        [ADataAttribute.ParamProperty("ach_front")]
        public int show = 0;//成就展示窗口情况
        [ADataAttribute.ParamProperty("ach_job")]
        public int job = 0;//职业类型
        [ADataAttribute.ParamProperty("ach_condition")]
        public int condition = 0;//条件类型
        [ADataAttribute.ParamProperty("ach_father")]
        public int ach_father = 0;//父成就ID
        [ADataAttribute.ParamProperty("ach_condition_para")]
        public string condition_param;//条件类型参数
        [ADataAttribute.ParamProperty("ach_des_id")]
        public int ach_des_id = 0;//成就详情描述id
        /// <summary>
        /// Built by ConvertAchievementRewardProperty below: null when the column is exactly "0",
        /// and a slot is left null for each malformed entry.
        /// </summary>
        [ADataAttribute.ParamProperty("ach_reward")]
        [ConvertAchievementRewardProperty]
        public AchievementReward[] reward = null;//成就奖励
        [ADataAttribute.ParamProperty("ach_point")]
        public int rewardPoint = 0;//奖励称号值
        [ADataAttribute.ParamProperty("ach_star")]
        public int star = 0;//奖励星星数
        [ADataAttribute.ParamProperty("ach_tell")]
        public int nIsShowFinsh = 0;//是否通知玩家成就完成
        [ADataAttribute.ParamProperty("ach_show")]
        public int nIsShow;//是否显示成就
        [ADataAttribute.ParamProperty("show_type")]
        public int nShowType = 0;//成就展示类型

        /// <summary>
        /// icon, name and detailsID each run their lookup again on every read.
        /// </summary>
        public string icon
        {
            get
            {
                return SourceData.GetSourcePath(ach_icon);
            }
        }

        public string name
        {
            get
            {
                return CTools.GetTextByStrID(ach_name);
            }
        }

        public string detailsID
        {
            get
            {
                return CTools.GetTextByStrID(ach_des_id);
            }
        }

        /// <summary>
        /// True only when the reward array exists, is non-empty, its first slot parsed and the row
        /// is a main achievement; a reward column of "1001:5" on a row with is_topic 0 still gives
        /// false.
        /// </summary>
        public bool BHasReward
        {
            get
            {
                return (null != reward) && (reward.Length != 0) && reward[0] != null &&is_topic !=0;
            }
        }

        /// <summary>
        /// Returns false for an id missing from Dict or mapped to null, and otherwise that row's
        /// BHasReward.
        /// </summary>
        public static bool GetAchievementHasReward(int nAchievementId)
        {
            AchievementData Data = null;
            if (AchievementData.Dict.TryGetValue(nAchievementId, out Data) && Data != null && Data.BHasReward)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the exact value 1 counts as true here and in bShowAchievement; 2 or -1 give false,
        /// the same as 0.
        /// </summary>
        public bool bShowFinsh
        {
            get
            {
                return nIsShowFinsh == 1;
            }
        }

        public bool bShowAchievement
        {
            get
            {
                return nIsShow == 1;
            }
        }

        public class AchievementReward
        {
            public int ID = 0;//不同奖励类型的ID
            public int num = 0;//该奖励类型的数量
        }

        /// <summary>
        /// Turns "1001:5,2002:1" into two entries, ID 1001 num 5 and ID 2002 num 1. A non-string
        /// input or exactly "0" gives null. Empty pieces between commas are dropped, so
        /// "1001:5,,2002:1" still gives two entries. A piece without a colon is logged and leaves
        /// its slot null. Text after a second colon is ignored, and a non-numeric ID or num makes
        /// int.Parse throw.
        /// </summary>
        public class ConvertAchievementRewardProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }

                string val = _Val as string;
                if (val.Equals("0"))
                {
                    return;
                }
                string[] config = val.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                AchievementReward[] _reward;
                _reward = new AchievementReward[config.Length];

                for (int i = 0; i < _reward.Length; i++)
                {
                    string[] param = config[i].Split(':');
                    if (param.Length < 2)
                    {
                        BLog.E(string.Format("数据解析失败 {0}{1}", _Val, this));
                        continue;
                    }

                    _reward[i] = new AchievementReward();
                    _reward[i].ID = int.Parse(param[0]);
                    _reward[i].num = int.Parse(param[1]);
                }

                _Obj = _reward;
            }
        }
    }

    [CSVData("ach_firsttype")]
    public class AchievementFirstCatalogData : AData<AchievementFirstCatalogData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int nId = 0; //序号
        [ADataAttribute.ParamProperty("ach_type_name")]
        public int ach_type_name = 0;   //成就一级分类
        [ADataAttribute.ParamProperty("ach_type_icon")]
        public int ach_type_icon = 0;   //分类图标 
        [ADataAttribute.ParamProperty("include_second")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] ltSecondCatalog = null;   //包含二级成就子类

        /// <summary>
        /// strName and strIcon resolve the stored ids again on each read.
        /// </summary>
        public string strName
        {
            get
            {
                return CTools.GetTextByStrID(ach_type_name);
            }
        }
        public string strIcon
        {
            get
            {
                return SourceData.GetSourcePath(ach_type_icon);
            }
        }

    }

    [CSVData("ach_secondtype")]
    public class AchievementSecondCatalogData : AData<AchievementSecondCatalogData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int nId = 0; //序号
        [ADataAttribute.ParamProperty("ach_sectype_name")]
        public int ach_sectype_name = 0;   //成就二级分类

        /// <summary>
        /// Returns the text resolved from ach_sectype_name on each read.
        /// </summary>
        public string nName
        {
            get
            {
                return CTools.GetTextByStrID(ach_sectype_name);
            }
        }
    }

}
