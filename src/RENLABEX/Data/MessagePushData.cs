/*
 * Holds one row of the message_push table describing a push message: its function id, processing
 * and push types, the offline_days and offline_time values, weekday and weekend time ranges, a
 * condition string, and title and content text. The string columns start as empty strings rather
 * than null.
 */
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("message_push", true)]
    public class MessagePushData : AData<MessagePushData>
    {
        //功能ID
        [ADataAttribute.ParamProperty("function_id")]
        public int iFunctionID;
        //类型
        [ADataAttribute.ParamProperty("processing_type")]
        public int iProcessType;
        [ADataAttribute.ParamProperty("push_type")]
        public int iPushType;
        //周几
        [ADataAttribute.ParamProperty("offline_days")]
        public int iOffline_days;
        //时间
        [ADataAttribute.ParamProperty("offline_time")]
        public int iOffline_time;
        //工作日时间段
        [ADataAttribute.ParamProperty("working_days")]
        public string strWeekDayTime = "";
        //周末时间段
        [ADataAttribute.ParamProperty("weekend")]
        public string strWeekEndTime = "";
        //条件
        [ADataAttribute.ParamProperty("conditions")]
        public string strCondition = "";
        //标题
        [ADataAttribute.ParamProperty("title")]
        public string strTitle = "";
        //内容
        [ADataAttribute.ParamProperty("content")]
        public string strContent = "";
    }    
}
