/*
 * Describes one row of the treasure table: a chapter id, a type and twelve raw string parameters
 * whose meaning depends on the type. GetFindAcupointMapId reads para1 as map ids for one type
 * only. The two static lookups scan the whole Dict on the first request for a chapter or a type.
 * They cache the result in static dictionaries that are never cleared, so later table changes are
 * not seen, and callers receive the cached collection itself.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("treasure", true)]
    public class TreasureData : AData<TreasureData>
    {
        [ParamProperty("chapter_id")]
        public int chapter_id;                          // 章节ID

        [ParamProperty("type")]
        public int type;                                // 宝箱类型（1-关卡通过章节）

        [ParamProperty("para1")]
        public string para1;                            // 参数1
        [ParamProperty("para2")]
        public string para2;                            // 参数2
        [ParamProperty("para3")]
        public string para3;                            // 参数3
        [ParamProperty("para4")]
        public string para4;                            // 参数4
        [ParamProperty("para5")]
        public string para5;                            // 参数5
        [ParamProperty("para6")]
        public string para6;                            // 参数6
        [ParamProperty("para7")]
        public string para7;                            // 参数7
        [ParamProperty("para8")]
        public string para8;                            // 参数8
        [ParamProperty("para9")]
        public string para9;                            // 参数9
        [ParamProperty("para10")]
        public string para10;                           // 参数10
        [ParamProperty("para11")]
        public string para11;                           // 参数11
        [ParamProperty("para12")]
        public string para12;                           // 参数12


        // 获取寻龙点穴地图
        public List<int> GetFindAcupointMapId()
        {
            // Any other type gets null.
            if (type != (int)TreasureDataType.FindAcupoint)
                return null;

            // para1 must not be null. An empty para1 gives null. Entries that are not positive
            // integers are skipped, so "12,0,x,15" gives {12,15} and "0" gives an empty list.
            string[] splits = para1.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if(splits != null && splits.Length > 0)
            {
                List<int> mapIDs = new List<int>();
                int temp = 0;
                for (int i = 0; i < splits.Length; i++)
                {
                    if (int.TryParse(splits[i], out temp))
                    {
                        if(temp > 0)
                        {
                            mapIDs.Add(temp);
                        }
                    }
                }
                return mapIDs;
            }
            return null;
        }

        #region 静态函数
        /// <summary>
        /// 获取指定章节的3个宝箱信息
        /// </summary>
        /// <param name="chapterId"></param>
        /// <returns></returns>
        static Dictionary<int, Dictionary<TreasureDataType, TreasureData>> cacheChapterDic;
        /// <summary>
        /// Chapters with no rows are cached too, as empty dictionaries, so the table is scanned at
        /// most once per chapter id.
        /// </summary>
        public static Dictionary<TreasureDataType, TreasureData> GetChapterDatas(int chapterId)
        {
            Dictionary<TreasureDataType, TreasureData> chapterData;
            // 读取章节的缓存数据
            if (cacheChapterDic != null && cacheChapterDic.TryGetValue(chapterId, out chapterData))
            {
                return chapterData;
            }

            if (cacheChapterDic == null)
                cacheChapterDic = new Dictionary<int, Dictionary<TreasureDataType, TreasureData>>();

            // 没有缓存数据，遍历表格生成
            chapterData = new Dictionary<TreasureDataType, TreasureData>();
            foreach (var item in TreasureData.Dict)
            {
                if (item.Value.chapter_id == chapterId)
                {
                    // A chapter holds at most one row per type. For a repeated type, the first row
                    // reached while iterating Dict is kept and the rest are logged.
                    if (!chapterData.ContainsKey((TreasureDataType)item.Value.type))
                    {
                        chapterData.Add((TreasureDataType)item.Value.type, item.Value);
                    }
                    else
                    {
                        LiteCommon.BLog.E(null, "Error: 读取Treasure表错误，重复的type=" + item.Value.type + " 在章节" + item.Value.chapter_id);
                    }
                }
            }

            // 缓存数据
            cacheChapterDic.Add(chapterId, chapterData);

            return chapterData;
        }

        // 根据章节类型Type获取配置列表
        static Dictionary<TreasureDataType, List<TreasureData>> dicTreasureByType;
        /// <summary>
        /// Same cache-on-first-request pattern as GetChapterDatas, keyed by type and keeping every
        /// matching row across all chapters.
        /// </summary>
        public static List<TreasureData> GetTreasureDataByType(TreasureDataType eType)
        {
            List<TreasureData> listdata;
            // 读取章节的缓存数据
            if (dicTreasureByType != null && dicTreasureByType.TryGetValue(eType, out listdata))
            {
                return listdata;
            }

            if (dicTreasureByType == null)
                dicTreasureByType = new Dictionary<TreasureDataType, List<TreasureData>>();

            // 没有缓存数据，遍历表格生成
            listdata = new List<TreasureData>();
            var nType = (int)eType;
            foreach (var item in TreasureData.Dict)
            {
                if (item.Value.type == nType)
                {
                    // This check only finds the same row object twice; separate rows sharing a
                    // type are all added.
                    if (listdata.IndexOf(item.Value) == -1)
                    {
                        listdata.Add(item.Value);
                    }
                    else
                    {
                        LiteCommon.BLog.E(null, "Error: 读取Treasure表错误，重复的type=" + item.Value.type + " 在章节" + item.Value.chapter_id);
                    }
                }
            }
            // 缓存数据
            dicTreasureByType.Add(eType, listdata);
            return listdata;
        }
        #endregion
    }
}
