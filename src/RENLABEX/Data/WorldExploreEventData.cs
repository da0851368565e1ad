/*
 * Holds one world explore event row. It has a text id that is resolved to a string on each read,
 * picture ids, sharing and lifetime numbers, a quality flag, and drops converted into ItemBaseData
 * entries.
 */
using LiteCommon;

using LiteExtra;

namespace RENLABEX.Data
{

    [System.Serializable]
    [CSVData("worldexplore_event")]
    public  class WorldExploreEventData : AData<WorldExploreEventData>
    {
        [ADataAttribute.ParamProperty("event_txt")]
        public int event_txt_id;
        /// <summary>
        /// Recomputed on every read through CTools.GetTextByStrID with event_txt_id; no value is
        /// kept between reads.
        /// </summary>
        public string event_txt
        {
            get
            {
                return CTools.GetTextByStrID(event_txt_id);
            }
        }
        [ADataAttribute.ParamProperty("BOSS_pic")]
        public int boss_pic;                    //boss 头像
        [ADataAttribute.ParamProperty("event_pic")]
        public int event_pic;                   //事件图片
        [ADataAttribute.ParamProperty("share")]
        public int share;                       //是否能分享(功能关闭)
        [ADataAttribute.ParamProperty("share_times")]
        public int share_count;                 //被分享次数，自动分享后的点击次数
        [ADataAttribute.ParamProperty("exsit_time")]
        public int exsit_time;                  //事件存在时间
        [ADataAttribute.ParamProperty("event_quality")]
        public int event_quality;               //是否是特殊事件


        //非战斗事件掉落
        [ADataAttribute.ParamProperty("show_drop"), ItemBaseData.ConvertIdArrayProperty]
        public ItemBaseData[] show_drop;

    }
}
