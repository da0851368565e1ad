/*
 * Describes one row of the proveconfig table for a timed trial. It holds text, icon and background
 * ids, the red-dot entry, drop and opening descriptions, the level requirement, challenge timing,
 * team and camp settings, the reward and per-grade thresholds. Each public field is bound to a
 * column by ParamProperty. drop_list and pass_grade carry converter attributes that turn their
 * cells into an int array and an array of int key and int value pairs, while key_position and
 * reward stay raw strings. The class holds no logic of its own; callers read the fields directly.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 限时试炼表
    /// </summary>
    [CSVData("proveconfig", true)]
    public class TrialData : AData<TrialData>
    {
        /// <summary>
        /// 玩法名称
        /// </summary>
        [ParamProperty("name_id")]
        public int name_id;
        /// <summary>
        /// 玩法图标
        /// </summary>
        [ParamProperty("name_icon")]
        public int name_icon;
        /// <summary>
        /// 窗口背景图
        /// </summary>
        [ParamProperty("window_background")]
        public int window_background;
        /// <summary>
        /// 红点提示【共习表ID】
        /// </summary>
        [ParamProperty("redpoint")]
        public int redpoint;
        /// <summary>
        /// 掉落描述
        /// </summary>
        [ParamProperty("drop_txt")]
        public int drop_txt;        
        /// <summary>
        /// 开启时间
        /// </summary>
        [ParamProperty("open_txt")]
        public int open_txt;
        /// <summary>
        /// 开放等级
        /// </summary>
        [ParamProperty("level_need")]
        public int level_need;
        /// <summary>
        /// 挑战时间
        /// </summary>
        [ParamProperty("challenge_time")]
        public int challenge_time;
        /// <summary>
        /// 单次挑战组数
        /// </summary>
        [ParamProperty("group_num")]
        public int group_num;
        /// <summary>
        /// 掉落物品【arrID<int>】
        /// </summary>
        [ParamProperty("drop_list")]
        [ConvertIntArry]
        public int[] drop_list;
        /// <summary>
        /// 玩法说明【proveconfig.txt】
        /// </summary>
        [ParamProperty("play_explain")]
        public int play_explain;
        /// <summary>
        /// 关键怪物（buff点id数组）
        /// </summary>
        [ParamProperty("key_monster")]
        public int key_monster;
        /// <summary>
        /// 关键坐标【arrStr<int>:arrStr<int,int>】
        /// </summary>
        [ParamProperty("key_position")]
        public string key_position;
        /// <summary>
        /// 足量挑战时间设置 单位秒
        /// </summary>
        [ParamProperty("time_limited")]
        public int time_limited;
        /// <summary>
        /// 当实当前副本类型是敌对阵营时，当前副本玩家会属于的阵营id
        /// </summary>
        [ParamProperty("world_id")]
        public int world_id;
        /// <summary>
        /// 默认进入的队伍组成方式
        /// </summary>
        [ParamProperty("teamdata")]
        public int teamdata;
        /// <summary>
        /// 副本标识符
        /// </summary>
        [ParamProperty("type")]
        public int type;
        /// <summary>
        /// 成功时的奖励结算奖励
        /// </summary>
        [ParamProperty("reward")]
        public string reward;

        /// <summary>
        /// eg:strArrKey=1,2,3,4,5;intArrValue=100,150,200,250,300;
        /// </summary>
        [ParamProperty("pass_grade")]
        [ConvertIntKeyAndIntValueArray]
        public KeyValuePair<int, int>[] pass_grade;

        #region 扩展参数，不同副本代表不同含义
        /// <summary>
        /// The extension parameters have no fixed meaning here; each trial type reads them its own
        /// way.
        /// </summary>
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
        /// <summary>
        /// From para7 on the fields are int, so these cells hold a single number, while para1 to
        /// para6 stay raw strings for callers to parse.
        /// </summary>
        [ParamProperty("para7")]
        public int para7;                               // 参数7
        [ParamProperty("para8")]
        public int para8;                               // 参数8
        [ParamProperty("para9")]
        public int para9;                               // 参数9
        [ParamProperty("para10")]
        public int para10;                              // 参数10
        [ParamProperty("para11")]
        public int para11;                              // 参数11
        #endregion


    }
}
