/*
 * Describes stages from the "mirror" table. The code treats stage ids as consecutive from
 * 44000001, grouped into layers of ten stages each. The layer count, the end id and the in-layer
 * ranking all come from the dictionary's size and that start id, so a missing or extra row shifts
 * them. Group lookups rebuild a layer's id range and log an error for each stage that is missing
 * or whose level field disagrees with the layer. The remaining members are flags read from raw
 * integer columns.
 */
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [ CSVData("mirror")]
    public class SamsaraLevelData : AData<SamsaraLevelData>
    {
        /// <summary>
        /// 轮回镜关卡的开始ID
        /// </summary>
        public static int nSamsaraLevelStartID = 44000001;

        /// <summary>
        /// 轮回镜层级最大关卡数
        /// </summary>
        public static int nSamsaraGroupLayerMaxLevel = 10;
       
        [ ParamProperty("name")]
        public int nName;
        [ ParamProperty("type")]
        public int nLevelType;
        [ ParamProperty("name_icon")]
        public int nIconName;
        [ ParamProperty("icon")]
        public int nIcon;
        [ ParamProperty("level")]
        public int nLevel;
        [ ParamProperty("level_need")]
        public int nNeedLevel;
        [ ParamProperty("fight")]
        public int nNeedFight;
        [ ParamProperty("cost")]
        public int nNeedCost;
        [ ParamProperty("time_limited")]
        public int nTime_Limited;
        [ ParamProperty("jump")]
        public int nJump;
        [ ParamProperty("help_ornot")]
        public int nHasHelp;
        [ ParamProperty("help_num")]
        public int nHelpNum;
        [ ParamProperty("help_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrHelpAward;
        [ ParamProperty("drop_show")]
        [ LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrShowAward;
        [ ParamProperty("daily")]
        public int nDaily;
        [ ParamProperty("daily_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrDailyAward;
        [ ParamProperty("first_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] arrFirstAward;
        [ ParamProperty("first_icon")]
        public int nFirstIcon;
        [ ParamProperty("boss_score")]
        public int nBossScore;
        [ ParamProperty("boss_time_limited")]
        public int nboss_time_limited;
        [ ParamProperty("world_id")]
        public int nWorldId;

        [ ParamProperty("organ_type")]
        public int nRefreshType;
        [ ParamProperty("organ_elite")]
        [ LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrEliteOrgan;
        [ ParamProperty("organ_boss")]
        [ LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrBossOrgan;

        /// <summary>
        /// -1 means the layer count has not been computed yet. It is cached on first read and never
        /// refreshed, so a read before any rows are loaded caches 0.
        /// </summary>
        private static int nSamsaraGroupLayerMaxNum = -1;

        /// <summary>
        ///  最大的层数
        /// </summary>
        public static int GetSamsaraGroupLayerMaxNum
        {
            get
            {
                if (nSamsaraGroupLayerMaxNum == -1)
                {
                    // Integer division drops a partial layer, so 95 rows give 9 layers.
                    nSamsaraGroupLayerMaxNum = SamsaraLevelData.Dict.Keys.Count / nSamsaraGroupLayerMaxLevel;
                }
                return nSamsaraGroupLayerMaxNum;
            }
        }

        /// <summary>
        /// 結束關卡ID
        /// </summary>
        public static int SamsaraLevelEndID
        {
            // Example: with 30 rows the end id is 44000001 - 1 + 30 = 44000030.
            get { return nSamsaraLevelStartID - 1 + Dict.Keys.Count; }
        }

        /// <summary>
        /// 是不是Boss的类型
        /// </summary>
        public bool IsLevelTypeIsBoss
        {
            get
            {
                return this.nLevelType == 2;
            }
        }

        /// <summary>
        /// 当前面板显示的关卡序号
        /// </summary>
        public int nRranking
        {
            // Example: id 44000012 gives ranking 12.
            get { return iId - nSamsaraLevelStartID + 1; }
        }

        /// <summary>
        /// 通过层级 获取 关卡Group 列表
        /// </summary>
        /// <returns></returns>
        public static List<SamsaraLevelData> GetGroupSamsaraLevelDataByGroupLayer(int nGroupLayer)
        {
            // Gives the first id of the layer. Layer 3 starts at 44000001 + 10 * 2 = 44000021, and
            // the loop runs through 44000030.
            int nSamsaraLevelId = (SamsaraLevelData.nSamsaraLevelStartID + SamsaraLevelData.nSamsaraGroupLayerMaxLevel * (nGroupLayer - 1));

            List<SamsaraLevelData> ltSamsaraLevelDatas = new List<SamsaraLevelData>();
            SamsaraLevelData tempLevelData = null;
            for (int i = nSamsaraLevelId, num = nSamsaraLevelId + nSamsaraGroupLayerMaxLevel; i < num; i++)
            {
                if (SamsaraLevelData.Dict.TryGetValue(i, out tempLevelData) && tempLevelData != null)
                {

                    if (tempLevelData.nLevel != nGroupLayer)
                    {
                        BLog.E("轮回镜关卡" + i + " 与层级" + nGroupLayer + "不匹配");
                    }
                }
                else
                {
                    BLog.E("轮回镜关卡" + i + "数据不存在 请查看");
                }          
                // Missing stages still add an entry, because TryGetValue leaves tempLevelData
                // null. The list therefore always has nSamsaraGroupLayerMaxLevel entries, and
                // callers must expect null elements.
                ltSamsaraLevelDatas.Add(tempLevelData);
            }
            return ltSamsaraLevelDatas;
        }


        /// <summary>
        /// 通过  游戏层面 Id 获取 关卡Group 列表
        /// </summary>
        /// <param name="nSamsaraLevelId"></param>
        /// <returns></returns>
        public static List<SamsaraLevelData> GetGroupSamsaraLevelDataByDataId(int nSamsaraLevelId)
        {
            SamsaraLevelData samsaraLevelData = null;
            SamsaraLevelData.Dict.TryGetValue(nSamsaraLevelId, out samsaraLevelData);

            if (samsaraLevelData != null)
            {
                // A stage's level field is its layer number, so this returns every stage in that
                // layer. An unknown id logs an error and returns null.
                return GetGroupSamsaraLevelDataByGroupLayer(samsaraLevelData.nLevel);
            }
            else
            {
                BLog.E("轮回镜关卡" + nSamsaraLevelId + "数据不存在 请查看");
            }    
            return null;
        }

        /// <summary>
        /// 通过当前关卡ID 获取下个每日奖励关卡
        /// </summary>
        /// <param name="nSamsaraLevelId"></param>
        /// <returns></returns>
        public static SamsaraLevelData GetNextReceiveSamsaraAward(int nSamsaraLevelId)
        {
            SamsaraLevelData nextSammsaraLevelData = null;
            // Walks ids upward from the given one, including it, until a daily-reward stage is
            // found. The first missing id ends the search with null.
            do
            {
                SamsaraLevelData.Dict.TryGetValue(nSamsaraLevelId,out nextSammsaraLevelData);
                if (nextSammsaraLevelData != null && nextSammsaraLevelData.bDaily)
                {
                    return nextSammsaraLevelData;
                }
                else
                {
                    nSamsaraLevelId++;
                }
            } while (nextSammsaraLevelData != null);
            return null;
        }

        public static int GetSamsaraGroupLayer(int nSamsaraLevelId)
        {
            SamsaraLevelData samsaraLevelData = null;
            if (SamsaraLevelData.Dict.TryGetValue(nSamsaraLevelId, out samsaraLevelData) && samsaraLevelData != null)
            {
                return samsaraLevelData.nLevel;
            }
            else
            {
                // Unknown ids fall back to layer 1 instead of failing.
                return 1;
            }
        }

        /// <summary>
        /// 是否可以跳关
        /// </summary>
        public bool BJumpLevel
        {
            // Only the value 1 allows skipping, while the help and daily flags treat any nonzero
            // value as set.
            get { return nJump == 1; }
        }

        /// <summary>
        /// 是否有助战
        /// </summary>
        public bool BHelpLevel
        {
            get { return nHasHelp != 0;}
        }

        /// <summary>
        /// 是否是每日奖励
        /// </summary>
        public bool bDaily
        {
            get { return nDaily != 0; }
        }

        /// <summary>
        /// 是否有首次通关奖励
        /// </summary>
        public bool bHasFirstAward
        {
            // A null or empty reward array both count as having no first-clear reward.
            get { return arrFirstAward != null && arrFirstAward.Length != 0; }
        }

    }
}
