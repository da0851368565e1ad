/*
 * Defines the row type for the "construction" CSV table that configures main menu buttons: unlock
 * conditions by level, peak level, interest level and task, art and text ids, a window to open,
 * linked currency ids and rewards. The derived string properties resolve ids through
 * SourceData.GetSourcePath or CTools.GetTextByStrID on every read, with nothing cached. Nested
 * converters parse cells into helper objects: reward pairs, an interest/level pair, and a UI type
 * with two parameters. ConvertProperty lets other cells refer to a button row by id through Dict.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using System;


namespace RENLABEX.Data
{
    /// <summary>
    /// 主菜单按钮开放所需下对应兴趣的等级
    /// </summary>
    public class MenuOpenInterestLevelInfo
    {
        public int interest_id;                 // 兴趣ID
        public int open_level;                  // 开放等级
    }

    /// <summary>
    /// Target of go_serial: a UI type plus two integer parameters filled by
    /// MenuOpenWndSerialConvertProperty.
    /// </summary>
    public class MenuOpenWndSerialInfo
    {
        public E_UIForType eToUiType;           // 打开功能界面的类型
        public int nPara1;                      // 参数1
        public int nPara2;                      // 参数2
    }

    //构造表数据
    [CSVData("construction")]
    public class MeunButtonData : AData<MeunButtonData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int id;//索引

        [ADataAttribute.ParamProperty("c_type")]
        public int c_type;//建筑类型   0无开启  1建筑   2功能  3背包居然只有背包 10000兴趣

        [ADataAttribute.ParamProperty("c_turn")]
        public int c_turn;//取数值   科技观点抽象值取0  科技研究  2  等是填TID

        [ADataAttribute.ParamProperty("open_level")]
        public int open_level;//开放等级  0默认都开放

        [ADataAttribute.ParamProperty("open_peaklevel")]
        public int open_peaklevel;//多少级以上开

        [ADataAttribute.ParamProperty("fly_to")]
        public int fly_to;//跳转场景id

        /// <summary>
        /// Stays null when the cell has no entries or its first entry lacks a second colon part.
        /// </summary>
        [ADataAttribute.ParamProperty("open_interest_level")]
        [MenuOpenInterestLevelConvertProperty]
        public MenuOpenInterestLevelInfo open_interest_level;

        [ADataAttribute.ParamProperty("open_taskid")]
        public int open_taskid = 0;

        [ADataAttribute.ParamProperty("c_icon")]
        public int n_icon;
        /// <summary>
        /// Image and background ids go through SourceData.GetSourcePath, while the text ids further
        /// down go through CTools.GetTextByStrID.
        /// </summary>
        public string c_icon_id => SourceData.GetSourcePath(n_icon);

        [ADataAttribute.ParamProperty("c_bg")]
        public int n_bg;
        public string c_bg_id => SourceData.GetSourcePath(n_bg);

        [ADataAttribute.ParamProperty("unopen_txt")]
        public int unopen_txt;//没开放时提示文字

        [ADataAttribute.ParamProperty("c_name")]
        public int n_name;
        public string c_name_id => SourceData.GetSourcePath(n_name);

        [ADataAttribute.ParamProperty("left_name")]
        public int n_left_name;
        public string left_nameId => SourceData.GetSourcePath((n_left_name));

        [ADataAttribute.ParamProperty("left_name_on")]
        public int left_name_on;
        public string left_name_onId => SourceData.GetSourcePath((left_name_on));

        /// <summary>
        /// Null unless the first comma entry of the cell has at least three colon-separated parts.
        /// </summary>
        [ADataAttribute.ParamProperty("go_serial")]
        [MenuOpenWndSerialConvertProperty]
        public MenuOpenWndSerialInfo go_serial;

        [ADataAttribute.ParamProperty("c_name_text")]
        public int n_name_text;    //按钮上功能名字
        public string c_name_text_id => CTools.GetTextByStrID(n_name_text);

        [ADataAttribute.ParamProperty("currency_ids")]              //关联的个性ID
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] ltCurrency;

        [ADataAttribute.ParamProperty("open_name")]                     //开放文字显示
        public int open_name;//功能名称显示
        public string function_Name_id => CTools.GetTextByStrID(open_name);

        [ADataAttribute.ParamProperty("is_control")]                    //是否开启红点检测
        [ConvertBoolData]
        public bool is_control;
        [ADataAttribute.ParamProperty("open_background")]
        public int open_background;//功能背景图
        public string function_background_id => SourceData.GetSourcePath(open_background);

        [ADataAttribute.ParamProperty("open_txt")]
        public int open_txt;//功能描述
        public string function_Des_id => CTools.GetTextByStrID(open_txt);

        [ADataAttribute.ParamProperty("open_art_title")]
        public int open_art_title;
        public string function_Title_Name => CTools.GetTextByStrID(open_art_title);

        [ADataAttribute.ParamProperty("temp_red_point")]
        public int temp_redPoint = 0;                   //测试红点

        /// <summary>
        /// Null when the cell is empty or any entry has a non-numeric part.
        /// </summary>
        [ADataAttribute.ParamProperty("open_reward")]
        [FunctionRewardItemConvert]
        public FunctionRewardItem[] function_RewardItems;               //功能开启获取到的 道具/货币

        //道具表结构
        public class FunctionRewardItem
        {
            public int itemID;     //道具id
            public int nums;       //获取到道具/货币的数量
        }
        public class FunctionRewardItemConvert : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses comma-separated "itemId:count" pairs: "101:5,202:1" gives items (101, 5) and
            /// (202, 1). An entry without exactly two parts leaves a null slot at its position in
            /// the array.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] arrIds = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrIds.Length == 0)
                {
                    return;
                }
                FunctionRewardItem[] arafunction_RewardItem = new FunctionRewardItem[arrIds.Length];
                for (int i = 0; i < arrIds.Length; i++)
                {
                    string[] id_rewardItem = arrIds[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (id_rewardItem.Length == 2)
                    {
                        arafunction_RewardItem[i] = new FunctionRewardItem();
                        // Returning here drops the items already parsed as well, since _Obj is set
                        // only after the loop completes.
                        if (!int.TryParse(id_rewardItem[0], out arafunction_RewardItem[i].itemID))
                            return;
                        if (!int.TryParse(id_rewardItem[1], out arafunction_RewardItem[i].nums))
                            return;
                    }
                }
                _Obj = arafunction_RewardItem;
            }
        }


        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Turns a numeric cell into the MeunButtonData row with that key. An unparseable or
            /// unknown id gives null, so only rows already in Dict when the conversion runs can be
            /// resolved.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                int nValue = 0;
                if (!TryParseDataString.To(_Val, out nValue))
                {
                    return;
                }

                MeunButtonData pData_Bonus = null;
                if (!MeunButtonData.Dict.TryGetValue(nValue, out pData_Bonus))
                {
                    return;
                }

                _Obj = pData_Bonus;
            }
        }

        /// <summary>
        /// 主菜单按钮配置开启所需下对应兴趣的等级转换属性
        /// </summary>
        public class MenuOpenInterestLevelConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Only the first comma entry is read: "3:10,4:20" gives interest 3 at level 10 and
            /// ignores the rest. Parts after the second are ignored.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                var sStr = _Val as string;
                string[] arrIds = sStr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrIds.Length == 0)
                {
                    return;
                }

                // This split keeps empty parts, so "3:" has two parts and reaches int.Parse with
                // an empty string, which throws instead of leaving _Obj null.
                var sInfo = arrIds[0].Split(new char[]{ ':' });
                if (sInfo.Length >= 2)
                {
                    var info = new MenuOpenInterestLevelInfo();
                    info.interest_id = int.Parse(sInfo[0]);
                    info.open_level = int.Parse(sInfo[1]);

                    _Obj = info;
                }
            }
        }

        /// <summary>
        /// 主菜单按钮随机进入功能界面转换属性
        /// </summary>
        public class MenuOpenWndSerialConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Reads the first comma entry as "uiType:para1:para2": "5:1:0" gives UI type 5, nPara1
            /// 1 and nPara2 0. The enum cast accepts any integer, and a non-numeric part throws
            /// from int.Parse.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                var sStr = _Val as string;
                string[] arrIds = sStr.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrIds.Length == 0)
                {
                    return;
                }

                var sInfo = arrIds[0].Split(new char[] { ':' });
                if (sInfo.Length >= 3)
                {
                    var info = new MenuOpenWndSerialInfo();
                    info.eToUiType = (E_UIForType)int.Parse(sInfo[0]);
                    info.nPara1 = int.Parse(sInfo[1]);
                    info.nPara2 = int.Parse(sInfo[2]);
                    
                    _Obj = info;
                }
            }
        }
    }


}
