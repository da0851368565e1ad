/*
 * Defines the dial configuration row read from "gad_dial", the "gad_dial_reward" row type, and a
 * converter for text that maps multipliers to resource ids. The attribute-driven loader fills most
 * fields. aUiGoTo and LtMultipleIdAndIconValue parse their raw string fields on first access and
 * cache the result. GetMultipleResourceIds scans that cached list for a multiplier and returns its
 * ids.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 道具转盘配置数据
    /// </summary>
    [CSVData("gad_dial" )]
    public class PropWheelData: AData<PropWheelData>
    {
        [ParamProperty("gotoui")]
        public string JumpParams = "";
        
        [ParamProperty("gad_dial_level")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> gad_dial_level;
        
        [ParamProperty("gad_dial_reward_num")]
        public int gad_dial_reward_num;
        
        [ParamProperty("multiple_resources")]
        public string multiple_resources;
        /// <summary>
        /// Cache for the parsed multiple_resources; it stays null until LtMultipleIdAndIconValue is
        /// read.
        /// </summary>
        private List<FloatIdAndIntArrayValue> m_ltMultipleIdAndIconValue;
        
        [ParamProperty("add_num")]
        [ConvertIntIntDic]
        public Dictionary<int, int> add_num;
        
        [ParamProperty("reward_num")]
        [ConvertDicIntAndIntArray]
        public Dictionary<int, int[]> reward_num;
        
        [ParamProperty("recharge_id")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> recharge_id;
        
        [ParamProperty("recharge_behavior")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> recharge_behavior_icon;
        
        [ParamProperty("explain")]
        public int explain;
        
        private GotoUI m_aUiGoto;
        public GotoUI aUiGoTo
        {
            get
            {
                // The null check doubles as the cache test, so a JumpParams that does not convert
                // to a GotoUI is parsed again on every read.
                if (m_aUiGoto == null)
                {
                    object outVo;
                    ConvertGotoUIProperty.Instance.To(JumpParams, out outVo);
                    m_aUiGoto = outVo as GotoUI;
                }

                return m_aUiGoto;
            }
        }

        public List<FloatIdAndIntArrayValue> LtMultipleIdAndIconValue
        {
            get
            {
                if (m_ltMultipleIdAndIconValue == null)
                {
                    object outVo;
                    // If the converter leaves its output null, for example because a group is
                    // malformed, each later read runs the parse again.
                    ConvertFloatIdAndIntArrayValue.Instance.To(multiple_resources, out outVo);
                    m_ltMultipleIdAndIconValue = outVo as List<FloatIdAndIntArrayValue>;
                }

                return m_ltMultipleIdAndIconValue;
            }
        }

        public int[] GetMultipleResourceIds(float fMultipleValue)
        {
            if (LtMultipleIdAndIconValue != null)
            {
                int length = LtMultipleIdAndIconValue.Count;
                for (int i = 0; i < length; i++)
                {
                    // Multipliers are matched through CTools.GetEquals rather than ==. The first
                    // matching entry wins, and no match returns null.
                    if (CTools.GetEquals(fMultipleValue, LtMultipleIdAndIconValue[i].fID))
                    {
                        return LtMultipleIdAndIconValue[i].arrValue;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// 转化道具倍数和id数组, 格式: 倍数:id;id;id,倍数:id;id
    /// </summary>
    internal class ConvertFloatIdAndIntArrayValue : ADataAttribute.AConvertProperty
    {
        /// <summary>
        /// Shared converter instance, created on first access to Instance.
        /// </summary>
        private static ConvertFloatIdAndIntArrayValue _instance;
        public static ConvertFloatIdAndIntArrayValue Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ConvertFloatIdAndIntArrayValue();
                }
                return _instance;
            }
        }
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            List<FloatIdAndIntArrayValue> arrValue = new List<FloatIdAndIntArrayValue>();
            // Only string input is parsed; any other type leaves _Obj null.
            if (_Val.GetType() != typeof(string))
            {
                return;
            }
            //单个倍数和道具的集合，多个加倍是可以配置多个的
            string[] arrGroup = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string sGroup in arrGroup)
            {
                string[] arrFloFirst = sGroup.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (arrFloFirst.Length < 2)
                {
                    // A group without a part after the colon ends the whole conversion with _Obj
                    // null, discarding any groups already parsed.
                    return;
                }
                //加倍的value
                FloatIdAndIntArrayValue outValue = new FloatIdAndIntArrayValue();
                // The invariant culture makes '.' the decimal separator whatever the device locale
                // is. A failed parse leaves fID at 0.
                float.TryParse(arrFloFirst[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out outValue.fID);
                string[] arrFloSecond = arrFloFirst[1].Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                outValue.arrValue = new int[arrFloSecond.Length];
                for (int i = 0; i < arrFloSecond.Length; i++)
                {
                    // A non-numeric id becomes 0 in place, so the array length always equals the
                    // number of ';' parts.
                    int.TryParse(arrFloSecond[i], out outValue.arrValue[i]);
                }
                arrValue.Add(outValue);
            }

            _Obj = arrValue;
            return;
        }
    }

    /// <summary>
    /// 每个加倍条件对应什么样的展示条件
    /// </summary>
    public class FloatIdAndIntArrayValue
    {
        //对应的加倍条件
        public float fID;
        //对应的多个id（目前展示用的，资源相关）
        public int[] arrValue;
    }

    /// <summary>
    /// 转盘属性配置数据
    /// </summary>
    [CSVData("gad_dial_reward" , true)]
    public class PropWheelPropData: AData<PropWheelPropData>
    {
        [ParamProperty("text_id")]
        public int text;
        
        [ParamProperty("attribute_icon_color")]
        public string attribute_icon_color = "";
        
        [ParamProperty("title_type")]
        public int title_type;
        
        [ParamProperty("background_resources")]
        public int background_resources;
        
        [ParamProperty("attribute_icon")]
        public int attribute_icon;
        
        /// <summary>
        /// 属性开启等级
        /// </summary>
        [ParamProperty("open_level")]
        public int nOpenLevel;
    }
}
