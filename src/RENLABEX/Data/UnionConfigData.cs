/*
 * Holds the union configuration row read from the table named "unionconfig" and turns its packed
 * text cells into typed values. Each field is bound to a column through its ParamProperty name,
 * and the converter attribute on a field names a nested AConvertProperty subclass. That subclass
 * splits the raw cell on ',', ':', ';' or '|' and returns an array, list or small object through
 * its out parameter, or null when it cannot build one. GetData looks up one row by a fixed key and
 * keeps it in a static field. Several members parse raw string fields only on first access and
 * cache the result privately: the salary tables, grade lists, teaching word ids and boss position.
 * Those string fields must therefore already be filled when the members are first read.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Data
{
    /// <summary>
    /// Every converter below first sets its out value to null, so a conversion that returns early
    /// leaves the bound field null rather than half-built.
    /// </summary>
    [Serializable]
    [CSVData("unionconfig")]
    public class UnionConfigData : AData<UnionConfigData>
    {
        /// <summary>
        /// id
        /// </summary>
        [ParamProperty("id")]
        public int id;

        /// <summary>
        /// 创建联盟金币消耗
        /// </summary>
        [ParamProperty("createunion_gold")]
        [IntAndValueConvert()]
        public IdAndIntValue createunion_gold;

        /// <summary>
        /// 创建联盟等级要求
        /// </summary>
        [ParamProperty("createunion_level")]
        public int createunion_level;

        /// <summary>
        /// 申请加入联盟等级要求
        /// </summary>
        [ParamProperty("unionadd_limit")]
        public int unionadd_limit;

        /// <summary>
        /// 帮派副本攻打冷却（小时）
        /// </summary>
        [ParamProperty("worlddungeon_set_time")]
        public int worlddungeon_set_time;

        /// <summary>
        /// 盟主踢人5分钟限制（次数）
        /// </summary>
        [ParamProperty("unionkick_limit")]
        public int unionkick_limit;

        /// <summary>
        /// 新人保护期（-1为永久）
        /// </summary>
        [ParamProperty("newmenber_protecttime")]
        public int newmenber_protecttime;

        /// <summary>
        /// 联盟审核申请人数上限
        /// </summary>
        [ParamProperty("applyunion_limit")]
        public int applyunion_limit;

        /// <summary>
        /// 玩家申请保持时间
        /// </summary>
        [ParamProperty("applyunion_savetime")]
        public int applyunion_savetime;

        /// <summary>
        /// 等级大于此限制直接删除
        /// </summary>
        [ParamProperty("newunion_dismember")]
        public int newunion_dismember;

        /// <summary>
        /// 公告字数限制（纯数字替代文字表，编辑字数限制）
        /// </summary>
        [ParamProperty("notice_limit")]
        public int notice_limit;

        /// <summary>
        /// 修改排徽花费
        /// </summary>
        [ParamProperty("reviseicon_spend")]
        public int reviseicon_spend;

        /// <summary>
        /// 解散联盟倒计时时间（分钟）
        /// </summary>
        [ParamProperty("uniondissolve_time")]
        public int uniondissolve_time;

        /// <summary>
        /// 头像－文字－颜色配置
        /// </summary>
        [ParamProperty("iconword_color")]
        [UnionColorConvertProperty]
        public UnionHeadIconColor[] aryUnionColor;

        /// <summary>
        /// 邀请界面数据保留时间（小时）
        /// </summary>
        [ParamProperty("unioninvite_savetime")]
        public int unioninvite_savetime;

        /// <summary>
        /// 帮派副本奖励前十显示
        /// </summary>
        [ParamProperty("worlddungeon_reward_show")]
        [AwardCltUnionDungeon()]
        public List<UnionActivityReward> worlddungeon_reward_show;

        /// <summary>
        /// 联盟头像底图配置
        /// </summary>
        [ParamProperty("unionicon_base")]
        [UnionHeadIconBgConvertPorperty]
        public UnionHeadIconBg[] unionicon_base;
       
        /// <summary>
        /// 联盟排序优先顺序
        /// </summary>
        [ParamProperty("position_choose")]
        [ConvertIntArrayProperty]
        public int[] position_choose;
        /// <summary>
        /// 玩家帮派信息
        /// </summary>
        [ParamProperty("unioninfo_own")]
        [UnionInfoDisplayConvertProperty]
        public UnionDisplayDetail[] unioninfo_own;

        /// <summary>
        /// 他帮信息
        /// </summary>
        [ParamProperty("unioninfo_other")]
        [UnionInfoDisplayConvertProperty]
        public UnionDisplayDetail[] unioninfo_other;

        /// <summary>
        /// 没有帮派信息
        /// </summary>
        [ParamProperty("unioninfo_new")]
        [UnionInfoDisplayConvertProperty]
        public UnionDisplayDetail[] unioninfo_new;

        /// <summary>
        /// 改名
        /// </summary>
        [ParamProperty("transfer_cost")]
        [UnionTransferCostConvertProperty]
        public UnionTransferInfo transfer_cost;

        /// <summary>
        /// 充值人民币=》铜钱 和充值表ratio相同
        /// </summary>
        [ParamProperty("stof_ratio")]
        public float stof_ratio;

        /// <summary>
        /// 钱币一份的大小（10000）
        /// </summary>
        [ParamProperty("coin_unit")]
        public int coin_unit;

        /// <summary>
        /// 帮派宣传CD
        /// </summary>
        [ParamProperty("Propaganda_cd")]
        public int Propaganda_cd;

        /// <summary>
        /// 帮派宣传持续时间
        /// </summary>
        [ParamProperty("Propaganda_time")]
        public int Propaganda_time;

        /// <summary>
        /// 帮派宣传内容字数上限
        /// </summary>
        [ParamProperty("propaganda_max_text")]
        public int Propaganda_max_text;

        /// <summary>
        /// 迎宾界面活动开放ID
        /// </summary>
        [ParamProperty("greet_interface_activity_id")]
        [ConvertIntArrayProperty]
        public int[] greet_interface_activity_id;

        /// <summary>
        /// 宴会座位高亮坐标
        /// </summary>
        [ParamProperty("party_fire_pos")]
        [Vector3Convert()]
        public Vector3 v3PartyPos;

        /// <summary>
        /// 宴会座席标记判定半径
        /// </summary>
        [ParamProperty("party_fire_radis")]
        public int sPartyAreaRange;

        /// <summary>
        /// 宴会参加花费铜钱
        /// </summary>
        [ParamProperty("party_fire_price")]
        public int nFirePrice;

        /// <summary>
        /// 宴会时问
        /// </summary>
        [ParamProperty("party_time")]
        public int party_time;

        /// <summary>
        /// 题目显示的长度 和游戏配置文件相比的长度
        /// </summary>
        [ParamProperty("party_question_length")]
        public int party_question_length;

        /// <summary>
        /// 第一个题目显示位置判断
        /// </summary>
        [ParamProperty("party_question_first")]
        public int party_question_first;

        /// <summary>
        /// 题目显示切割判断条件
        /// </summary>
        [ParamProperty("party_question_interval")]
        public int party_question_interval;

        /// <summary>
        /// 神秘命令一天允许帮助的次数
        /// </summary>
        [ParamProperty("order_help_times")]
        public int order_help_times;

        /// <summary>
        /// 神秘命令触发NPCID
        /// </summary>
        [ParamProperty("order_npc_id")]
        public int order_npc_id;

        /// <summary>
        /// 开启联盟任务的任务ID
        /// </summary>
        [ParamProperty("union_task_id")]
        public int union_task_id;

        /// <summary>
        /// 教学NPC的动作ID
        /// </summary>
        [ParamProperty("teach_action_id")]
        public int teach_action_id;

        [ParamProperty("union_relationship_number")]
        public int union_relationship_number;

        /// <summary>
        /// 联盟代言人广告位显示位置，用于确认玩家可能存在的位置是否显示区域范围
        /// </summary>
        [ParamProperty("entrance_position")]
        [Vector3Convert()]
        public Vector3 entrance_position;

        /// <summary>
        /// 联盟代言人广告位显示最大个数
        /// </summary>
        [ParamProperty("union_oriflamme_number_max")]
        public int union_oriflamme_number_max;

        /// <summary>
        /// 个人新秀模式口号（纯ID随机）
        /// </summary>
        [ParamProperty("player_new_txt")]
        [ConvertIntArrayProperty]
        public int[] player_new_txts;

        /// <summary>
        /// 联盟新秀模式口号（纯ID随机）
        /// </summary>
        [ParamProperty("union_new_txt")]
        [ConvertIntArrayProperty]
        public int[] union_new_txts;

        /// <summary>
        /// 举办时间（周几:（时分）－（时分）；周几：（时分）－（时分））举办时间，字符之间用“；”隔开例如周一到周五每天个一个时间段路可以是（1:0200-1330;2:0200-1330;3:0200-1330;4:0200-1330;5:0200-1330）
        /// </summary>
        [ParamProperty("start_impeachment_time")]
        [ConvertIntArrayArray(';', ':')]
        public int[][] arrStart_impeachment;

        /// <summary>
        /// The row is fetched from the static Dict by a fixed key and kept in _configData. If the
        /// key is missing, TryGetValue leaves _configData null, so the next call tries the lookup
        /// again instead of caching a failure.
        /// </summary>
        public static UnionConfigData GetData()
        {
            if (_configData == null)
            {
                UnionConfigData.Dict.TryGetValue(75000123, out _configData);
                return _configData;
            }
            else
            {
                return _configData;
            }
        }

        /// <summary>
        /// Shared by every caller of GetData. Once set, it is never refreshed, even if Dict is
        /// later reloaded.
        /// </summary>
        private static UnionConfigData _configData;


        /// <summary>
        /// Parses a single "id:value" or "id,value" pair into an IdAndIntValue, for
        /// createunion_gold.
        /// </summary>
        public class IntAndValueConvert : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // A non-string input yields a null result.
                if (_Val is String == false)
                    return;
                IdAndIntValue Obj = new IdAndIntValue();
                // Splitting on both separators means "3:500" and "3,500" each give nID 3 and
                // nValue 500. Any extra parts after the second are ignored.
                string[] arrValue = (_Val as string).Split(new string[] {",", ":"}, System.StringSplitOptions.RemoveEmptyEntries);
                // With fewer than two parts the object is still returned, with nID and nValue left
                // at their defaults, so callers get a non-null value with zero fields.
                if (arrValue.Length >= 2)
                {
                    Obj.nID = int.Parse(arrValue[0]);
                    Obj.nValue = int.Parse(arrValue[1]);
                }
                _Obj = Obj;
            }
        }

        /// <summary>
        /// Builds aryUnionColor from comma-separated entries of the form "colorId:nameId:color".
        /// For example, "1:100:abc,2:101:def" gives two entries, the first being nColorId 1,
        /// nColorNameId 100 and strColor "abc".
        /// </summary>
        public class UnionColorConvertProperty : ADataAttribute.AConvertProperty
        { 
            public override void To(object _Val, out object _Obj)
	        {
                _Obj = null;
                // The array length equals the number of non-empty comma cells. An entry needs at
                // least three colon parts, and anything after the third is ignored.
                var aryIntValue = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                var tmpAry_UnionHeadIconColor = new UnionHeadIconColor[aryIntValue.Length];
                for (int i = 0; i < aryIntValue.Length; ++i)
                {
                    var aryColorInfo = aryIntValue[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    var UnionHeadIconColor = new UnionHeadIconColor();
                    UnionHeadIconColor.nColorId = int.Parse(aryColorInfo[0]);
                    UnionHeadIconColor.nColorNameId = int.Parse(aryColorInfo[1]);
                    UnionHeadIconColor.strColor = aryColorInfo[2];
                    tmpAry_UnionHeadIconColor[i] = UnionHeadIconColor;
                }
                _Obj = tmpAry_UnionHeadIconColor;
	        }
        }

        /// <summary>
        /// Builds unionicon_base from comma-separated "big:small" pairs. For example, "10:11,20:21"
        /// gives two entries whose nIconBig are 10 and 20.
        /// </summary>
        public class UnionHeadIconBgConvertPorperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _val, out object _Obj)
            {
                _Obj = null;
                var intValue = (_val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                var ary_UnionHeadIconBg = new UnionHeadIconBg[intValue.Length];
                for (int i = 0; i < intValue.Length; ++i)
                {
                    var aryInfo = intValue[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    var UnionHeadIconBg = new UnionHeadIconBg();
                    UnionHeadIconBg.nIconBig = int.Parse(aryInfo[0]);
                    UnionHeadIconBg.nIconSmall = int.Parse(aryInfo[1]);
                    ary_UnionHeadIconBg[i] = UnionHeadIconBg;
                }
                _Obj = ary_UnionHeadIconBg;
            }
        }

        /// <summary>
        /// Unlike the converters above, the separators are swapped here: entries are split on ';'
        /// and their fields on ','. So "1,500,900;2,501,901" gives two UnionDisplayDetail values,
        /// the first with nId 1, nIconId 500 and nTxtId 900.
        /// </summary>
        public class UnionInfoDisplayConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _val, out object _Obj)
            {
                _Obj = null;
                var intValue = (_val as string).Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                var aryDetail = new UnionDisplayDetail[intValue.Length];
                for (int i = 0; i < intValue.Length; ++i)
                {
                    var aryInfo = intValue[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    var detail = new UnionDisplayDetail();
                    detail.nId = int.Parse(aryInfo[0]);
                    detail.nIconId = int.Parse(aryInfo[1]);
                    detail.nTxtId = int.Parse(aryInfo[2]);
                    aryDetail[i] = detail;
                }
                _Obj = aryDetail;
            }
        }

        /// <summary>
        /// Reads a single "itemId:count" cell into one UnionTransferInfo. For example, "2001:3"
        /// gives ItemId 2001 and ItemNum 3.
        /// </summary>
        public class UnionTransferCostConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _val, out object _Obj)
            {
                _Obj = null;
                var intValue = (_val as string).Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                var Transfer = new UnionTransferInfo();
                Transfer.ItemId = int.Parse(intValue[0]);
                Transfer.ItemNum = int.Parse(intValue[1]);
                _Obj = Transfer;
            }
        }

        /// <summary>
        /// 宴会界面座席的坐标 是在场景上的坐标值
        /// </summary>
        private Vector3 m_boss_pos = Vector3.zero;

        /// <summary>
        /// 宴会触发限制等级
        /// </summary>
        [ParamProperty("limit_level")]
        public int Limit_level;

        /// <summary>
        /// These limit_* columns carry no converter attribute, so the raw cell text is stored as-is
        /// for callers to interpret.
        /// </summary>
        [ParamProperty("limit_war_go")]
        public string Limit_war_go;

        [ParamProperty("limit_auction_divided")]
        public string limit_auction_divided;

        [ParamProperty("limit_auction_warehouse")]
        public string limit_auction_warehouse;

        [ParamProperty("limit_team_add")]
        public string limit_team_add;

        [ParamProperty("limit_grave_reward")]
        public string limit_grave_reward;

        [ParamProperty("limit_badge_buy")]
        public string limit_badge_buy;

        [ParamProperty("limit_war_reward")]
        public string limit_war_reward;

        [ParamProperty("limit_auction_contribution")]
        public string limit_auction_contribution;

        /// <summary>
        /// 教学NPC的说话内容
        /// </summary>
        [ParamProperty("teach_words")]
        public string teach_words = "";

        /// <summary>
        /// 教学开始动作表现ID
        /// </summary>
        [ParamProperty("teach_action_begin")]
        public string teach_action_begin = "";

        /// <summary>
        /// 教学结束动作表现ID
        /// </summary>
        [ParamProperty("teach_action_end")]
        public string teach_action_end = "";

        /// <summary>
        /// 老师一天内可以帮助学生学习的次数
        /// </summary>
        [ParamProperty("teach_times_teacher")]
        public int teach_times_teacher;

        /// <summary>
        /// 师徒间可以学习的等级差
        /// </summary>
        [ParamProperty("teach_leveldis")]
        public int teach_leveldis;

        /// <summary>
        /// 教学时长(秒）
        /// </summary>
        [ParamProperty("teach_length")]
        public int teach_length;

        [ParamProperty("teach_gfx")]
        public int teach_gfx;

        /// <summary>
        /// Cache for teachingWordIds. It is built once and not rebuilt if teach_words changes
        /// afterwards.
        /// </summary>
        private int[] m_iTehachingWordIds;

        /// <summary>
        /// 教学的时候，对话的idlist
        /// </summary>
        public int[] teachingWordIds
        {
            get
            {
                if (m_iTehachingWordIds == null)
                {
                    // Only leading and trailing commas are trimmed, and the split keeps empty
                    // entries. So "12,,34," becomes ["12","","34"], and the empty middle entry
                    // fails TryParse and is stored as 0, giving [12,0,34]. The default "" also
                    // yields a single 0.
                    string[] strTehachingWordIds = teach_words.Trim(',').Split(',');
                    m_iTehachingWordIds = new int[strTehachingWordIds.Length];
                    for (int i = 0; i < strTehachingWordIds.Length; i++)
                    {
                        // A failed parse writes 0 into the slot rather than skipping it, so the
                        // array length always matches the number of comma-separated pieces.
                        int.TryParse(strTehachingWordIds[i], out m_iTehachingWordIds[i]);
                    }
                }
                return m_iTehachingWordIds;
            }
        }
        /// <summary>
        /// 定义宴会场景场景BOSS的位置 这个值是在客户端宴会场景里面对BOSS位置的表示
        /// </summary>
        [ParamProperty("union_boss_pos")]
        public string union_boss_pos;

        /// <summary>
        /// 宴会触发范围
        /// </summary>
        [ParamProperty("union_boss_redis")]
        public int union_boss_redis;

        /// <summary>
        /// 宴会持续时间
        /// </summary>
        [ParamProperty("union_boss_maxtime")]
        public int union_boss_maxtime;

        /// <summary>
        /// 问题切换时间
        /// </summary>
        [ParamProperty("boss_time")]
        public int boss_time;

        /// <summary>
        /// 奖品显示 只显示，最后结算为背景服务器决定。
        /// </summary>
        [ParamProperty("union_boss_reward_des")]
        [AwardCltShowrConvert()]
        public List<UnionActivityReward> union_boss_reward_des;

        /// <summary>
        /// 设置宴会BOSS说话的位置信息
        /// </summary>
        public Vector3 the_boss_pos
        {
            get
            {
                // Because zero means "not parsed", a configured position of 0,0,0, or one that did
                // not parse into three numbers, is re-parsed on every read.
                if (m_boss_pos == Vector3.zero)
                {
                    // union_boss_pos is expected as "x,y,z", for example "12.5,0,-3" giving (12.5,
                    // 0, -3).
                    string[] strPoss = union_boss_pos.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    float[] arrPos = new float[strPoss.Length];
                    for (int i = 0; i < strPoss.Length; ++i)
                    {
                        // Parsing uses the invariant culture, so the decimal separator is a point
                        // whatever the device locale. AllowThousands also lets comma-grouped
                        // digits through, but the cell has already been split on commas before
                        // this step.
                        float.TryParse(strPoss[i], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out arrPos[i]);
                    }
                    // Only exactly three numbers update the cached vector. Two or four parts leave
                    // it at zero, and the getter returns zero.
                    if(arrPos.Length ==3)
                    {
                        m_boss_pos.x = arrPos[0];
                        m_boss_pos.y = arrPos[1];
                        m_boss_pos.z = arrPos[2];
                    }
                }
                return m_boss_pos;
            }
        }

        /// <summary>
        /// 帮派建设 建设数据
        /// </summary>
        public class TheTecCostInfo
        {
            /// <summary>
            /// The six fields are filled in cell order by ConvertToGetCostItemInfo: item id, cost,
            /// contribution gain, exp gain, description text id, icon id.
            /// </summary>
            public int costItemID;
            public int costNum;
            public int contribution_addvalue;
            public int exp_addvalue;
            public int dexTxtId;
            public int iconId;
        }

        [ParamProperty("architecture_max_lv")]
        public int Old_architecture_max_lv;

        [ParamProperty("technology_max_lv")]
        public int technology_max_lv;

        /// <summary>
        /// Builds technical_study from ';'-separated entries of six comma-separated integers. For
        /// example, "1001,5,10,20,300,400;1002,8,15,30,301,401" gives two TheTecCostInfo entries,
        /// the first costing 5 of item 1001.
        /// </summary>
        public class ConvertToGetCostItemInfo : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string inStr = (_Val as string);
                string[] strArr = inStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (strArr == null)
                {
                    return;
                }
                // An empty cell makes the result null, not an empty array.
                if (strArr.Length == 0)
                {
                    return;
                }
                TheTecCostInfo[] arrTec = new TheTecCostInfo[strArr.Length];
                for (int i = 0; i < strArr.Length; i++)
                {
                    TheTecCostInfo theITec = new TheTecCostInfo();
                    var dataArr = strArr[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // The TryParse chain stops at the first failure, and the entry is skipped
                    // unless it has exactly six integers. An entry like "1001,5,10" therefore
                    // fails the length test.
                    if (dataArr.Length == 6
                        && int.TryParse(dataArr[0], out theITec.costItemID)
                        && int.TryParse(dataArr[1], out theITec.costNum)
                        && int.TryParse(dataArr[2], out theITec.contribution_addvalue)
                        && int.TryParse(dataArr[3], out theITec.exp_addvalue)
                        && int.TryParse(dataArr[4], out theITec.dexTxtId)
                        && int.TryParse(dataArr[5], out theITec.iconId)
                        )
                    {
                    }
                    else
                    {
                        // A skipped entry leaves its array slot null while the array keeps one
                        // slot per entry. Readers of technical_study must allow null elements.
                        continue;
                    }
                    arrTec[i] = theITec;
                }
                _Obj = arrTec;
            }
        }

        [ParamProperty("technical_study")]
        [ConvertToGetCostItemInfo()]
        public TheTecCostInfo[] technical_study;


        /// <summary>
        /// 帮派建设 奖励箱子
        /// </summary>
        public class TheRewardBoxInfo
        {
            /// <summary>
            /// Filled in cell order as "count,itemId", with the count first.
            /// </summary>
            public int nums;
            public int costItemID;
        }

        /// <summary>
        /// 帮派建设 奖励箱子转换
        /// </summary>
        public class ConvertToGetCostBoxInfo : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Same pattern as ConvertToGetCostItemInfo, with exactly two integers per
            /// ';'-separated entry. So "3,5001;5,5002" gives nums 3 with costItemID 5001, then nums
            /// 5 with costItemID 5002. Bad entries leave null slots in alltheRewardBoxInfo.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string inStr = (_Val as string);
                string[] strArr = inStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (strArr == null)
                {
                    return;
                }
                if (strArr.Length == 0)
                {
                    return;
                }
                TheRewardBoxInfo[] arrTec = new TheRewardBoxInfo[strArr.Length];
                for (int i = 0; i < strArr.Length; i++)
                {
                    TheRewardBoxInfo theITec = new TheRewardBoxInfo();
                    var dataArr = strArr[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (dataArr.Length == 2
                        && int.TryParse(dataArr[0], out theITec.nums)
                        && int.TryParse(dataArr[1], out theITec.costItemID)
                        )
                    {
                    }
                    else
                    {
                        continue;
                    }
                    arrTec[i] = theITec;
                }
                _Obj = arrTec;
            }
        }

        [ParamProperty("sign_reward")]
        [ConvertToGetCostBoxInfo()]
        public TheRewardBoxInfo[] alltheRewardBoxInfo;

        [ParamProperty("technical_times")]
        public int uniontechnical_times_Max;

        /// <summary>
        /// Builds union_boss_reward_des from comma-separated "type:itemId:nameTxtId:descId"
        /// entries. For example, "1:2001:300:301" gives one reward of type 1 and item 2001, with
        /// name text 300 and description 301.
        /// </summary>
        public class AwardCltShowrConvert : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (_Val is String == false)
                    return;
                List<UnionActivityReward> rewardInfo = new List<UnionActivityReward>();
                string[] arrayInfo = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (arrayInfo == null)
                      return;
                for (int i = 0; i < arrayInfo.Length; ++i)
                {
                    string[] arrayInfoAttr = arrayInfo[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // Entries without exactly four parts are dropped instead of leaving a gap. The
                    // list can therefore be shorter than the number of entries.
                    if (arrayInfoAttr.Length == 4)
                    {
                        UnionActivityReward theRewardInfo = new UnionActivityReward();
                        int nValue = 0;
                        // Each part that fails TryParse becomes 0 instead of rejecting the entry.
                        int.TryParse(arrayInfoAttr[0], out nValue);
                        // The integer is cast to the enum as-is, so a number with no named member
                        // is kept as an unnamed enum value.
                        theRewardInfo.theType = (UnionActivityRewardType)nValue;

                        int nItemID = 0;
                        int.TryParse(arrayInfoAttr[1], out nItemID);
                        theRewardInfo.ItemID = nItemID;

                        int nNameTxtID = 0;
                        int.TryParse(arrayInfoAttr[2], out nNameTxtID);
                        theRewardInfo.theNameTxtID = nNameTxtID;

                        int nDesID = 0;
                        int.TryParse(arrayInfoAttr[3], out nDesID);
                        theRewardInfo.theDesID = nDesID;

                        rewardInfo.Add(theRewardInfo);
                    }
                }
                // A cell with no valid entries yields null, not an empty list.
                if (rewardInfo.Count > 0)
                {
                    _Obj = rewardInfo;
                }
            }
        }

        /// <summary>
        /// Same as AwardCltShowrConvert but with exactly two parts, "type:itemId", for
        /// worlddungeon_reward_show. The name and description ids keep their defaults.
        /// </summary>
        public class AwardCltUnionDungeon : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (_Val is String == false)
                    return;
                List<UnionActivityReward> rewardInfo = new List<UnionActivityReward>();
                string[] arrayInfo = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (arrayInfo == null)
                    return;
                for (int i = 0; i < arrayInfo.Length; ++i)
                {
                    string[] arrayInfoAttr = arrayInfo[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (arrayInfoAttr.Length == 2)
                    {
                        UnionActivityReward theRewardInfo = new UnionActivityReward();
                        int nValue = 0;
                        int.TryParse(arrayInfoAttr[0], out nValue);
                        theRewardInfo.theType = (UnionActivityRewardType)nValue;

                        int nItemID = 0;
                        int.TryParse(arrayInfoAttr[1], out nItemID);
                        theRewardInfo.ItemID = nItemID;

                        rewardInfo.Add(theRewardInfo);
                    }
                }
                if (rewardInfo.Count > 0)
                {
                    _Obj = rewardInfo;
                }
            }
        }

        /// <summary>
        /// The wage strings are parsed by _getUnionSalary, chosen per position type in
        /// GetUnionSalaryByJob.
        /// </summary>
        [ParamProperty("chairman_wages")]
        public string chairman_wages = "";

        [ParamProperty("vice_chairman_wages")]
        public string vice_chairman_wages = "";

        [ParamProperty("officer_wages")]
        public string officer_wages = "";

        [ParamProperty("woman_wages")]
        public string woman_wages = "";

        [ParamProperty("man_wages")]
        public string man_wages = "";

        [ParamProperty("member_wages")]
        public string member_wages = "";

        [ParamProperty("warehouse_wages_plus")]
        public string warehouse_wages_plus = "";

        [ParamProperty("rating_points")]
        public string rating_points = "";

        [ParamProperty("rating_icon")]
        public string rating_icon = "";

        /// <summary>
        /// Per-position cache for GetUnionSalaryByJob. It can hold null values for positions whose
        /// wage string is empty.
        /// </summary>
        private Dictionary<E_UnionPositionType, Dictionary<int, UnionSalary>> SalaryDictionary;

        /// <summary>
        /// Returns a table of salary entries keyed by level for one union position, parsing the
        /// matching wage string on the first request for that position.
        /// </summary>
        public Dictionary<int, UnionSalary> GetUnionSalaryByJob(E_UnionPositionType _type)
        {
            if (SalaryDictionary == null)
            {
                SalaryDictionary = new Dictionary<E_UnionPositionType, Dictionary<int, UnionSalary>>();
            }
            // Any stored entry, including null, is returned directly, so each position's string is
            // parsed at most once.
            if (SalaryDictionary.ContainsKey(_type))
            {
                return SalaryDictionary[_type];
            }
            //解析数据
            Dictionary<int, UnionSalary> _Result = new Dictionary<int, UnionSalary>();
            switch (_type)
            {
                case E_UnionPositionType.President:
                    _Result = _getUnionSalary(chairman_wages);
                    break;
                case E_UnionPositionType.Sub_President:
                    _Result = _getUnionSalary(vice_chairman_wages);
                    break;
                case E_UnionPositionType.Officer:
                    _Result = _getUnionSalary(officer_wages);
                    break;
                case E_UnionPositionType.UnionFirstLady:
                    _Result = _getUnionSalary(woman_wages);
                    break;
                case E_UnionPositionType.UnionFirstMan:
                    _Result = _getUnionSalary(man_wages);
                    break;
                case E_UnionPositionType.Normal:
                    _Result = _getUnionSalary(member_wages);
                    break;
                // A position type not listed keeps the empty dictionary created above, and that
                // empty result is cached.
                default:
                    break;
            }
            // When the wage string is empty, _getUnionSalary returns null and null is cached.
            // Callers must handle a null table as well as an empty one.
            SalaryDictionary.Add(_type, _Result);
            return _Result;
        }

        private Dictionary<int, UnionSalary> _salaryPlus;
        /// <summary>
        /// Parsed from warehouse_wages_plus on first read. If that string is empty, the parser
        /// returns null, so the null test re-runs the parse on each read and keeps returning null.
        /// </summary>
        public Dictionary<int, UnionSalary> SalaryPlus
        {
            get
            {
                if (_salaryPlus == null)
                {
                    _salaryPlus = _getUnionSalary(warehouse_wages_plus);
                }
                return _salaryPlus;
            }
        }
        private List<UnionGrade> _gradeIntegral;
        /// <summary>
        /// Lazily parsed from rating_points by _getUnionGrade. An empty column gives null each
        /// time, as with SalaryPlus.
        /// </summary>
        public List<UnionGrade> GetGradeIntergral
        {
            get
            {
                if (_gradeIntegral == null)
                {
                    _gradeIntegral = _getUnionGrade(rating_points);
                }
                return _gradeIntegral;
            }
        }
        private List<UnionGradeIcon> _gradeIcon;

        /// <summary>
        /// Lazily parsed from rating_icon by _getUnionGradeIcon, with the same null behaviour for
        /// an empty column.
        /// </summary>
        public List<UnionGradeIcon> GetGradeIcon
        {
            get
            {
                if (_gradeIcon == null)
                {
                    _gradeIcon = _getUnionGradeIcon(rating_icon);
                }
                return _gradeIcon;
            }
        }

        /// <summary>
        /// Format is "level|item:num,item:num;level|...". For example, "10|1001:5,1002:3;20|1001:8"
        /// maps level 10 to awards [1001x5, 1002x3] and level 20 to [1001x8].
        /// </summary>
        private Dictionary<int, UnionSalary> _getUnionSalary(string salaryStr)
        {
            if (string.IsNullOrEmpty(salaryStr))
            {
                // Empty or null input gives null, not an empty dictionary.
                return null;
            }
            Dictionary<int, UnionSalary> _Result = new Dictionary<int, UnionSalary>();
            string[] arrCells = salaryStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrCells.Length; ++i)
            {
                UnionSalary salary = new UnionSalary();
                string[] arrWage = arrCells[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A cell without exactly one '|' split into two parts is skipped.
                if (arrWage.Length == 2)
                {
                    // int.Parse throws on non-numeric text, so one bad level aborts the whole
                    // parse.
                    salary.Level = int.Parse(arrWage[0]);
                    string[] arrItem = arrWage[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    salary.Awards = new SalaryItemDetail[arrItem.Length];
                    for (int j = 0; j < arrItem.Length; j++)
                    {
                        SalaryItemDetail sit = new SalaryItemDetail();
                        string[] arAyItem = arrItem[j].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A malformed item pair still occupies its slot, as a SalaryItemDetail
                        // with ItemId and Num of 0, keeping Awards the same length as the comma
                        // list.
                        if (arAyItem.Length == 2)
                        {
                            sit.ItemId = int.Parse(arAyItem[0]);
                            sit.Num = int.Parse(arAyItem[1]);
                        }
                        salary.Awards[j] = sit;
                    }
                    // Dictionary.Add throws on a repeated level, so each level may appear only
                    // once in a wage string.
                    _Result.Add(salary.Level, salary);
                }
            }
            return _Result;
        }

        /// <summary>
        /// get联盟等级评价积分
        /// </summary>
        /// <param name="gradeStr"></param>
        /// <returns></returns>
        private List<UnionGrade> _getUnionGrade(string gradeStr)
        {
            // Null for empty input, which the GetGradeIntergral cache treats as not yet parsed.
            if (string.IsNullOrEmpty(gradeStr))
            {
                return null;
            }
            List<UnionGrade> lisUnionGrades = new List<UnionGrade>();

            // Format is "level|percent,...", for example "3|0.25". Cells that do not split into
            // two parts are dropped. float.Parse uses the invariant culture, so the decimal
            // separator is a point.
            foreach (string gradeCell in gradeStr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                string[] gradeArray = gradeCell.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                UnionGrade grade = new UnionGrade();
                if (gradeArray.Length == 2)
                {
                    grade.Level = int.Parse(gradeArray[0]);
                    grade.Percent = float.Parse(gradeArray[1], System.Globalization.CultureInfo.InvariantCulture);
                    lisUnionGrades.Add(grade);
                }
            }

            return lisUnionGrades;
        }

        /// <summary>
        /// get联盟等级评级图标
        /// </summary>
        /// <param name="gradeStr"></param>
        /// <returns></returns>
        private List<UnionGradeIcon> _getUnionGradeIcon(string gradeStr)
        {
            // Format is "level|iconId,...". For example, "1|501,5|502" gives two entries, level 1
            // with icon 501 and level 5 with icon 502. Cells that do not split into two parts are
            // dropped, and int.Parse throws on non-numeric text.
            if (string.IsNullOrEmpty(gradeStr))
            {
                return null;
            }
            List<UnionGradeIcon> lisUnionGradeIcons = new List<UnionGradeIcon>();

            foreach (string gradeCell in gradeStr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                string[] gradeArray = gradeCell.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                UnionGradeIcon gradeIcon = new UnionGradeIcon();
                if (gradeArray.Length == 2)
                {
                    gradeIcon.Level = int.Parse(gradeArray[0]);
                    gradeIcon.IconId = int.Parse(gradeArray[1]);
                    lisUnionGradeIcons.Add(gradeIcon);
                }
            }

            return lisUnionGradeIcons;
        }

        /// <summary>
        /// 按刷新次数取刷新消耗，超出配置时取最后一项
        /// </summary>
        public ItemNeed GetRefreshConsumeByTimes(int times)
        {
            // The index is clamped to the last configured cost. With three entries, times 0, 1 and
            // 2 pick their own entries, while times 5 picks index 2.
            if (times >= escort_refresh_spend.Length)
            {
                return escort_refresh_spend[escort_refresh_spend.Length - 1];
            }
            return escort_refresh_spend[times];
        }

        [ParamProperty("lower_contract_color_value")]
        [ConvertIntArry()]
        public int[] m_arrLowerContractValue;

        [ParamProperty("intermediate_contract_color_value")]
        [ConvertIntArry()]
        public int[] m_arrIntermediateContractValue;

        [ParamProperty("senior_contract_color_value")]
        [ConvertIntArry()]
        public int[] m_arrSeniorContractValue;

        [ParamProperty("nonsuch_contract_color_value")]
        [ConvertIntArry()]
        public int[] m_arrNonsuchContractValue;

        [ParamProperty("escort_member_speed_increase")]
        public float escort_member_speed_increase;

        [ParamProperty("escort_member_reward_increase")]
        public float escort_member_reward_increase;

        [ParamProperty("escort_basic_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty()]
        public ItemNeed[] escort_basic_reward;

        [ParamProperty("escort_basic_reward_display")]
        public float escort_basic_reward_display;

        [ParamProperty("war_donation_price")]
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> war_donation_price;

        [ParamProperty("escort_start_npc_id")]
        public int escort_start_npc_id;

        [ParamProperty("escort_end_npc_id")]
        public int escort_end_npc_id;

        [ParamProperty("escort_day_time")]
        public int escort_day_time;

        [ParamProperty("escort_orange_consuming")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty()]
        public ItemNeed[] escort_orange_consuming;

        /// <summary>
        /// Indexed by refresh count in GetRefreshConsumeByTimes, so its order must be the cost of
        /// the first, second, and later refreshes.
        /// </summary>
        [ParamProperty("escort_refresh_spend")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty()]
        public ItemNeed[] escort_refresh_spend;

        [ParamProperty("escort_invincible_min_lv")]
        public int escort_invincible_min_lv;

        [ParamProperty("escort_mysterious_icon")]
        public int escort_mysterious_icon;

        [ParamProperty("escort_mysterious_text")]
        public int escort_mysterious_text;

        [ParamProperty("escort_delivery_of_goods_locating")]
        [Vector3Convert()]
        public Vector3 escort_delivery_of_goods_locating;

        [ParamProperty("escort_delivery_of_goods_world_id")]
        public int escort_delivery_of_goods_world_id;


        [ParamProperty("escort_over_distance")]
        public int escort_over_distance;

        [ParamProperty("escort_activebase_id")]
        public int escort_activebase_id;

        [ParamProperty("max_boss_levelid")]
        public int max_boss_levelid;

        [ParamProperty("refresh_button_cold")]
        public int refresh_button_cold;

        [ConvertIntArry()]
        [ParamProperty("exchange_weight_level")]
        public int[] exchange_weight_level;

        [ConvertIntArry()]
        [ParamProperty("exchange_weight_level2")]
        public int[] exchange_weight_level2;

        [ConvertIntArry()]
        [ParamProperty("exchange_weight_level3")]
        public int[] exchange_weight_level3;

        [ConvertIntArry()]
        [ParamProperty("exchange_member_level")]
        public int[] exchange_member_level;

        [ParamProperty("warehouse_grid")]
        public int warehouse_grid;

        [ParamProperty("bag_grid")]
        public int bag_grid;

    }

    /// <summary>
    /// One level's salary, as built by _getUnionSalary. Level is also the key the entry is stored
    /// under.
    /// </summary>
    public class UnionSalary
    {
        public int Level;

        /// <summary>
        /// One element per comma-separated item pair in the level's cell, in cell order.
        /// </summary>
        public SalaryItemDetail[] Awards;
    }

    /// <summary>
    /// One "itemId:num" pair. Both fields stay 0 when the pair in the cell did not split into two
    /// parts.
    /// </summary>
    public class SalaryItemDetail
    {
        public int ItemId;

        public int Num;
    }

    /// <summary>
    /// 联盟等级对应积分
    /// </summary>
    public class UnionGrade
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int Level;

        /// <summary>
        /// 百分比
        /// </summary>
        public float Percent;
    }

    /// <summary>
    /// 联盟等级对应图标
    /// </summary>
    public class UnionGradeIcon
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int Level;

        /// <summary>
        /// 图标
        /// </summary>
        public int IconId;
    }

    public class UnionUpgradeCost
    {
        public int Level;

        public int Cost;
    }

    public class UnionIcon
    {
        public int Level;

        public int IconId;
    }

    public class UnionModel
    {
        public int Level;

        public int ModelId;
    }
}
