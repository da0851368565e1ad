/*
 * Defines CSV table rows for colour tones, operation activities, the activity library, recharge
 * privilege parameters and medal extra properties, all built on AData. Nested AConvertProperty
 * subclasses turn raw cell strings into typed values during loading. Cells are split on "," and
 * each piece on ":". Some converters first localize the cell through Convert2CurLanguageStr and
 * then split the result. RechargeExtrenData keeps its parameters as a raw string and parses them
 * on demand into fund or daily-buy info, nulling the output when any part fails.
 */
using System;
using System.Collections.Generic;

using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
namespace RENLABEX.Data
{


    /// <summary>
    /// 色调 
    /// <para>行为说明</para><para><c>tone</c> 色调</para>
    /// <para><c>color</c>颜色表</para>
    /// <para><c>none</c>配置表</para>
    /// </summary>
    [CSVData("color", true)]
    public class TheColorData : LiteExtra.AData<TheColorData>
    {
        /// <summary>
        /// Both colours are parsed from hex text by ConvertTheColor.
        /// </summary>
        [ParamProperty("tone_model")]
        [ConvertTheColor]
        public Color tone_model;
        [ParamProperty("tone_icon")]
        [ConvertTheColor]
        public Color tone_icon;
        [ParamProperty("brightness")]
        public float brightness = 0f;
        [ParamProperty("tone_price")]
        [PropertyCostTagConverty]
        /// <summary>
        /// 附加道具消耗
        /// </summary>
        public PropertyCostTag[] tone_price;
        /// <summary>
        /// 字符串颜色 转出 Color
        /// </summary>
        public class ConvertTheColor : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Reads the first six characters as hex pairs for red, green and blue and scales each
            /// to 0..1. Example: "FF8000" gives (1, 0.5, 0). A string shorter than six characters
            /// gives black. A value that is not a string also gives Color.black. A non-hex pair
            /// throws from Convert.ToInt32.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string mOriginString = _Val as string;
                Color mResult = Color.black;
                if (null != mOriginString)
                {
                    float[] mRGBArry = new float[3];
                    int mRGBIndex = 0;
                    if (mOriginString.Length >= 6)
                    {
                        for (int iIndex = 0; iIndex < 6; iIndex += 2)
                        {
                            // Index 0 resets the channel slot and every later pair moves to the
                            // next slot, so pairs at offsets 0, 2 and 4 fill slots 0, 1 and 2.
                            if (0 == iIndex) mRGBIndex = 0; else mRGBIndex++;
                            mRGBArry[mRGBIndex] = Convert.ToInt32(mOriginString.Substring(iIndex, 2), 16);
                        }
                    }
                    mResult = new Color(mRGBArry[0] / 255f, mRGBArry[1] / 255f, mRGBArry[2] / 255f);
                }
                _Obj = mResult;
            }
        }


        public class PropertyCostTag
        {
            public ItemBaseData itemBase;
            public int count;
        }
        public class PropertyCostTagConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "itemId:count" pairs separated by commas. Example: "1001:2,1002:5" gives two
            /// tags. An entry without exactly two parts leaves a null slot in the array, and a
            /// non-numeric part throws from int.Parse.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string[] mNums = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                PropertyCostTag[] mList = new PropertyCostTag[mNums.Length];
                for (int i = 0; i < mNums.Length; i++)
                {
                    string[] mItemNums = mNums[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (2 == mItemNums.Length)
                    {
                        mList[i] = new PropertyCostTag();
                        int mId = int.Parse(mItemNums[0]);
                        // The tag is created first so its itemBase field can be filled directly;
                        // an unknown item id leaves itemBase null.
                        ItemBaseData.Dict.TryGetValue(mId, out mList[i].itemBase);
                        mList[i].count = int.Parse(mItemNums[1]);
                    }
                }
                _Obj = mList;
            }
        }
    }
    /// <summary>
    /// 运营活动表
    /// </summary>
    [CSVData("activity", true)]
    public class TheOperateAcivityData : LiteExtra.AData<TheOperateAcivityData>
    {
        public class TheContentAndItem
        {
            public string theContent;
            public int itemID;
        }
        public class GetTheContent : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Expects "content,itemId". Any other part count leaves the value null, and a
            /// non-numeric item id gives 0.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                TheContentAndItem data = new TheContentAndItem();
                string[] mArrID = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (mArrID.Length != 2)
                    return;
                data.theContent = mArrID[0];
                int.TryParse(mArrID[1], out data.itemID);
                _Obj = data;
            }
        }
        public class GetTheType : Convert2CurLanguageStr
        {
            /// <summary>
            /// The cell is localized by the base converter first. The localized text is then read
            /// as "itemId,content", the reverse order of GetTheContent.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                object  tempObj = null;
                base.To(_Val, out tempObj);
                _Obj = null;
                TheContentAndItem data = new TheContentAndItem();
                string[] mArrID = (tempObj as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (mArrID.Length != 2)
                    return;
                int.TryParse(mArrID[0], out data.itemID);
                data.theContent = mArrID[1];
                _Obj = data;
            }
        }
        [ParamProperty("channel_id")]
        public string channel_id;
        [ParamProperty("start_time")]
        public string start_time;
        [ParamProperty("end_time")]
        public string start_end_timetime;
        [ParamProperty("mark")]
        public int activity_mark;
        [ParamProperty("activity_form")]
        public int activity_form;
        [ParamProperty("figure")]
        public int figure;
        [ParamProperty("tab_URLpic")]
        public string tab_URLpic;
        [ParamProperty("tab_title")]
        [Convert2CurLanguageStr]
        public string tab_title;
        [ParamProperty("tab_URLpic2")]
        public string tab_URLpic2;
        [ParamProperty("title_pic")]
        public int title_pic;
        [ParamProperty("title_URLpic")]
        [Convert2CurLanguageStr]
        public string title_URLpic;
        [ParamProperty("detail_pic")]
        public int detail_pic;
        [ParamProperty("activity_txt")]
        public string detail_text;
        [ParamProperty("detail_URLpic")]
        public string detail_URLpic;
        [ParamProperty("exchange")]
        [GetTheContent]
        public TheContentAndItem exchange;
        [ParamProperty("button_function")]
        public string button_function;
        [ParamProperty("button_function_type")]
        public int button_function_type;
        [ParamProperty("daily_reward")]
        public string daily_reward;
        [ParamProperty("library_id")]
        [ConvertIntArry]
        public int[] library_id;
        [ParamProperty("tab_symbol")]
        [GetTheType]
        public TheContentAndItem optype;
        [ParamProperty("classification")]
        public int classification;

        public bool IsShowingToPlayer()
        {
            return true;
        }
    }
    /// <summary>
    /// 运营活动库
    /// </summary>
    [CSVData("activity_library", true)]
    public class TheOperateActivityLibData : LiteExtra.AData<TheOperateActivityLibData> 
    {
        public class FunctionRewardItemConvert : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "itemId:nums" pairs separated by commas. An entry without exactly two parts
            /// leaves a null slot. A non-numeric number stops the whole conversion with a null
            /// result, even after earlier entries were parsed.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] mGroups = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (mGroups.Length == 0)
                    return;
                FunctionRewardItem[] mArrItems = new FunctionRewardItem[mGroups.Length];
                for (int iIndex = 0; iIndex < mGroups.Length; ++iIndex)
                {
                    string[] mItems = mGroups[iIndex].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (2 == mItems.Length)
                    {
                        mArrItems[iIndex] = new FunctionRewardItem();
                        if (false == int.TryParse(mItems[0], out mArrItems[iIndex].itemID))
                            return;
                        if (false == int.TryParse(mItems[1], out mArrItems[iIndex].nums))
                            return;
                    }
                }
                _Obj = mArrItems;
            }
        }
        public class FunctionRewardItem
        {
            public int itemID;
            public int nums;
        }
        [ParamProperty("type")]
        public int activity_type;
        [ParamProperty("finish")]
        public string finish;
        [ParamProperty("detail_text")]
        [Convert2CurLanguageStr]
        public string detail_text;
        [ParamProperty("supplement_text")]
        [Convert2CurLanguageStr]
        public string supplement_text;
        [ParamProperty("award")]
        [FunctionRewardItemConvert]
        public TheOperateActivityLibData.FunctionRewardItem[] award;
        [ParamProperty("unfinished")]
        public string unfinished;
        [ParamProperty("url_jump")]
        public string url_jump;
        [ParamProperty("classification")]
        [CUITypeConvert]
        public CUIType cUIType;
        [ParamProperty("type_identifier")]
        public int type_identifier;
        [ParamProperty("button_text")]
        [Convert2CurLanguageStr]
        public string button_text;
        [ParamProperty("price")]
        [ConvertIntArry]
        public int[] arrBuydata;
        [ParamProperty("refresh_type")]
        public int refresh_type;
        
        public class CUIType
        {
            public int  nType;
            public string sName;
        }
        public class CUITypeConvert : Convert2CurLanguageStr
        {
            /// <summary>
            /// The cell is localized first and then read as "type,name". A part count other than
            /// two gives null, and a non-numeric type gives 0.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                object mOrigin = null;
                base.To(_Val, out mOrigin);
                _Obj = null;
                string[] mGroup = (mOrigin as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (mGroup.Length != 2)
                    return;
                TheOperateActivityLibData.CUIType mResult = new TheOperateActivityLibData.CUIType();
                int.TryParse(mGroup[0], out mResult.nType);
                mResult.sName = mGroup[1];
                _Obj = mResult;
            }
        }
    }

    /// <summary>
    /// 活动兑换
    /// </summary>
    [CSVData("recharge_privilege",false)]
    public class RechargeExtrenData : LiteExtra.AData<RechargeExtrenData>
    {
        public class CLevelFundInfo
        {
            public int fund_level;
            public List<IdAndIntValue> countdown;
        }

        public class CDailyBuyInfo
        {
            public int vip_level;
            public List<IdAndIntValue> countdown;
        }

        [ParamProperty("type")]
        public int paramType;
        /// <summary>
        /// Raw parameter text parsed on demand by GetFundInfo and GetDailyBuyInfo. They expect
        /// "number;id:value,id:value", for example "3;1001:5,1002:10".
        /// </summary>
        [ParamProperty("w_data")]
        public string strParams;

        public bool GetFloatParams(string _str,ref float _refValue)
        {
            if (string.IsNullOrEmpty(_str))
                return false;
            // Uses the invariant culture and allows thousands separators, so "1,234.5" parses as
            // 1234.5 on every device locale.
            if(float.TryParse(_str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture,out _refValue))
            {
                return true;
            }
            return false;
        }
        public bool GetINTParams(string _str, ref int _refValue)
        {
            if (string.IsNullOrEmpty(_str))
                return false;
            // On failure int.TryParse writes 0 to the target field before false is returned.
            if (int.TryParse(_str, out _refValue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends parsed pairs to _reflist, creating the list only when a first pair is added. An
        /// empty string or any malformed entry returns false and sets _reflist to null, dropping
        /// pairs already added. Text made only of commas yields no entries, returns true and leaves
        /// _reflist as passed in.
        /// </summary>
        public bool GetListIdValueParams(string _str, ref List<IdAndIntValue> _reflist)
        {
            bool bIsValid = true;
            if(string.IsNullOrEmpty(_str))
            {
                bIsValid = false;
            }
            else
            {
                string[] IDAndINT = _str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string oneEntry in IDAndINT)
                {
                    string Temp = oneEntry;
                    string[] mArry = Temp.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (null == mArry || mArry.Length < 2)
                    {
                        bIsValid = false;
                        break;
                    }
                    IdAndIntValue _value = new IdAndIntValue();
                    if (!int.TryParse(mArry[0], out _value.nID))
                    {
                        bIsValid = false;
                        break;
                    }
                    if (!int.TryParse(mArry[1], out _value.nValue))
                    {
                        bIsValid = false;
                        break;
                    }
                    if (null == _reflist)
                        _reflist = new List<IdAndIntValue>();
                    _reflist.Add(_value);
                }
            }
            if(false == bIsValid)
            {
                _reflist = null;
            }
            return bIsValid;
        }

        /// <summary>
        /// Fills fund_level from the part before ";" and countdown from the part after it. Example:
        /// "3;1001:5" gives level 3 and one pair (1001,5). Fewer than two parts, or a failure in
        /// either parse, sets the caller's _info to null and returns false. Parts after the second
        /// are ignored.
        /// </summary>
        public bool GetFundInfo(ref CLevelFundInfo _info)
        {
            if (null == _info)
				_info = new CLevelFundInfo();
            bool bIsValid = true;
            string[] params_arry = strParams.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if(params_arry.Length < 2)
            {
                bIsValid = false;
            }
            else
            {
                bIsValid = GetINTParams(params_arry[0], ref _info.fund_level);
                if(bIsValid)
                {
                    bIsValid= GetListIdValueParams(params_arry[1], ref _info.countdown);
                }
            }
            if(false == bIsValid)
            {
                _info = null;
            }
            return bIsValid;
        }

        /// <summary>
        /// Same parsing as GetFundInfo, but the first part goes into vip_level.
        /// </summary>
        public bool GetDailyBuyInfo(ref CDailyBuyInfo _info)
        {
            if (null == _info)
                _info = new CDailyBuyInfo();
            bool bIsValid = true;
            string[] params_arry = strParams.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (params_arry.Length < 2)
            {
                bIsValid = false;
            }
            else
            {
                bIsValid = GetINTParams(params_arry[0], ref _info.vip_level);
                if (bIsValid)
                {
                    bIsValid = GetListIdValueParams(params_arry[1], ref _info.countdown);
                }
            }
            if (false == bIsValid)
            {
                _info = null;
            }
            return bIsValid;
        }

    }
    [CSVData("medal_additional_property", true)]
    public class MedalExtraPropertyData : LiteExtra.AData<MedalExtraPropertyData>
    {
        /// <summary>
        /// Each attribute is filled by its converter during table loading rather than read as a
        /// plain cell value.
        /// </summary>
        [ParamProperty("property_activation_limit")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> active_limit;

        [ParamProperty("property_text")]
        [ConvertTxtData]
        public TxtData property_des;

        [ParamProperty("property_add_attribute")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_addProperty;
    }
}
