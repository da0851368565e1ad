/*
 * Each row of the chapter table describes one chapter: its starting task and level, text IDs,
 * resource IDs for its pictures and effects, an antique item, collection IDs and four chapter
 * events. The text properties resolve their IDs through CTools.GetTextByStrID, and the path
 * properties through SourceData.GetSourcePath, on every read. Nothing is cached. Two nested
 * converter classes turn raw column strings into the effect ID pair and the event array.
 * ChapterEventConvert resolves event texts once, at load time, not when they are read.
 */
using System;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 章节数据
    /// </summary>
    [CSVData("chapter")]
    public class ChapterData : AData<ChapterData>
    {
        [ADataAttribute.ParamProperty("chapter_id")]
        public int chapter_id;
        [ADataAttribute.ParamProperty("begin_task")]
        public int begin_task;
        [ADataAttribute.ParamProperty("begin_level")]
        public int OpenLevel;
        [ADataAttribute.ParamProperty("template")]
        public int template;
        [ADataAttribute.ParamProperty("chapter_name")]
        public int chapter_name_id;    // 章节名称表
        /// <summary>
        /// The text is looked up again on each access, not stored, so it follows whatever text
        /// table is loaded at that moment.
        /// </summary>
        public string chapter_name_txt
        {
            get
            {
                return CTools.GetTextByStrID(chapter_name_id);
            }
        }

        [ADataAttribute.ParamProperty("chapter_level_2")]
        public int chapter_level_2;    // 章节名称表
        public string chapter_level_2_txt
        {
            get
            {
                return CTools.GetTextByStrID(chapter_level_2);
            }
        }

        [ADataAttribute.ParamProperty("chapter_level")]
        public int chapter_level;    // 章节名称表
        public string chapter_leveltxt
        {
            get
            {
                return CTools.GetTextByStrID(chapter_level);
            }
        }

        [ADataAttribute.ParamProperty("chapter_name_main_pic")]
        public int chapter_name_main_pic;    // 章节名称表
        [ADataAttribute.ParamProperty("unopen_txt")]
        public int unopen_id;    // 未解锁文本表
        public string unopen_txt
        {
            get
            {
                return CTools.GetTextByStrID(unopen_id);
            }
        }
        [ADataAttribute.ParamProperty("unopen_show")]
        public int unopen_show_id;    // 未解锁文本表
        public string unopen_show_txt
        {
            get
            {
                return CTools.GetTextByStrID(unopen_show_id);
            }
        }
        [ADataAttribute.ParamProperty("chapter_name_map")]
        public int chapter_name_map_id;    // 章节名称表id
        public string chapter_name_map_path
        {
            get
            {
                // Path properties like this one return whatever SourceData.GetSourcePath gives for
                // the stored ID, with no check on the ID here.
                return SourceData.GetSourcePath(chapter_name_map_id);
            }
        }
        [ADataAttribute.ParamProperty("chapter_name_pic")]
        public int chapter_name_pic_id;    // 章节名称表id
        public string chapter_name_pic_path
        {
            get
            {
                return SourceData.GetSourcePath(chapter_name_pic_id);
            }
        }
        [ADataAttribute.ParamProperty("chapter_name_book")]
        public int chapter_name_book_id;    // 章节名称表id
        public string chapter_name_book_path
        {
            get
            {
                return SourceData.GetSourcePath(chapter_name_book_id);
            }
        }
        [ADataAttribute.ParamProperty("treasure_pic")]
        public int treasure_pic_id;    // 文物册图片ID
        public string treasure_pic_path
        {
            get
            {
                return SourceData.GetSourcePath(treasure_pic_id);
            }
        }

        [ADataAttribute.ParamProperty("treasure_id")]
        public int antique_id;    // 文物ID
        /// <summary>
        /// Gives the ItemBaseData row whose key is antique_id, or null when that ID is not in the
        /// item table.
        /// </summary>
        public ItemBaseData antique_item_obj
        {
            get
            {
                ItemBaseData ret = null;
                AData<ItemBaseData>.Dict.TryGetValue(antique_id,out ret);
                return ret;
            }
        }

        [ADataAttribute.ParamProperty("treasure_show_id")]
        [ConvertIntKeyAndIntValue]
        public KeyValuePair<int, int> treasure_show_id;

        [ADataAttribute.ParamProperty("preform")]
        public int antique_panel_ids;    // 文物信息背景面板ID
        public string antique_panel_path
        {
            get
            {
                return SourceData.GetSourcePath(antique_panel_ids);
            }
        }
        [ADataAttribute.ParamProperty("treasure_ jigsaw")]
        [ChipEffectConvert]
        public int[] antique_effect_ids;    // 文物光照特效ID,图标transform（xOffset,yOffset）
        public string antique_effect_path
        {
            get
            {
                // Entry 0 holds the first effect ID. If the array has no entries, ID 0 is passed
                // instead.
                return SourceData.GetSourcePath(antique_effect_ids.Length > 0 ? antique_effect_ids[0] : 0);
            }
        }
        public string antique_effect_path2
        {
            get
            {
                // Entry 1 is treated as a second resource ID. If the array has fewer than two
                // entries, ID 0 is passed.
                return SourceData.GetSourcePath(antique_effect_ids.Length > 1 ? antique_effect_ids[1] : 0);
            }
        }
        [ADataAttribute.ParamProperty("chapter_mark")]
        public int chapter_mark_id;    // 文物光照特效ID
        public string chapter_mark_path
        {
            get
            {
                return SourceData.GetSourcePath(chapter_mark_id);
            }
        }

        [ADataAttribute.ParamProperty("collection")]
        [ConvertIntArry]
        public int[] collection;

        /// <summary>
        /// 章节事件信息
        /// </summary>
        public class ChapterEventInfo
        {
            public int iEventType;   // 事件类型
            public string param1;    // 事件参数
            public string param2;    // 物品参数 
            public string strEventContent;
            public string strRewardName;
        }

        [ADataAttribute.ParamProperty("event")]
        [ChapterEventConvert]
        public ChapterEventInfo[] events_info;   // 章节事件信息

        [ADataAttribute.ParamProperty("chapter_pic")]
        public int chapter_pic;

        public class ChipEffectConvert : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Splits the column on commas. Exactly two parts give their integers, so "5,7" gives
            /// {5,7}; any other count leaves {0,0}. A value that is not a string gives null.
            /// int.Parse throws if either part is not a number.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                int[] retVal = new[] { 0, 0 };
                string[] s = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (s.Length == 2)
                {
                    retVal[0] = int.Parse(s[0]);
                    retVal[1] = int.Parse(s[1]);
                }
                _Obj = retVal;
            }
        }

        public class ChapterEventConvert : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Expects exactly four comma-separated events, each written as
            /// "type:param1:param2:textId:rewardTextId". For example, "1:a:b:100:200" gives type 1,
            /// params "a" and "b", and the texts for IDs 100 and 200.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                // The array always has four slots. If the column does not split into exactly four
                // events, all four slots stay null.
                ChapterEventInfo[] _rewardDesArr = new ChapterEventInfo[4];
                string[] s = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (s.Length == 4)
                {
                    for (int i = 0; i < s.Length; i++)
                    {
                        string[] events = s[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        ChapterEventInfo evenInfo = new ChapterEventInfo();
                        // An event with fewer than five colon-separated fields still fills its
                        // slot, but with an empty ChapterEventInfo: type 0 and null strings.
                        if (events.Length >= 5)
                        {
                            evenInfo.iEventType = int.Parse(events[0]);
                            evenInfo.param1 = events[1];
                            evenInfo.param2 = events[2];
                            int tIndex = int.Parse(events[3]);
                            evenInfo.strEventContent = CTools.GetTextByStrID(tIndex);
                            tIndex = int.Parse(events[4]);
                            evenInfo.strRewardName = CTools.GetTextByStrID(tIndex);
                        }
                        _rewardDesArr[i] = evenInfo;
                    }
                }
                _Obj = _rewardDesArr;
            }
        }
    }
}
