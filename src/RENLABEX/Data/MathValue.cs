/*
 * Defines MathValue, a struct that holds one kind of value (integer, float, bool, string or
 * formula ID) tagged by EType. Each setter only takes effect while the type is still None, so the
 * first assignment fixes the kind. ToInt, ToFloat, ToBool and ToStr scale numbers by FloatRatio,
 * return the supplied default for kinds they do not handle, and evaluate formula IDs through
 * FormulaData.Calculate. The two converters build MathValues from dictionary cells, where a
 * "value" key holds the data and an optional "flag" key marks numbers as formula IDs.
 */
using System;
using System.Collections.Generic;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    public struct MathValue
    {
        public enum EType
        {
            None = 0,
            Integer = 1,
            Float = 2,
            Bool = 3,
            Id = 4,
            String=5,
        }

        private EType m_Type;
        private int m_IntValue;
        private float m_FloatValue;
        private bool m_BoolValue;
        private FormulaData m_FormulaData;
        /// <summary>
        /// FloatRatio is 0 in a default struct, which makes ToFloat return 0 for every kind and
        /// ToInt return 0 for floats. For that reason the converters set FloatRatio before
        /// assigning a value.
        /// </summary>
        public float FloatRatio;
        private string m_StringValue;
        public EType GetType
        {
            get { return m_Type; }
        }

        /// <summary>
        /// Stores the formula ID and resolves its FormulaData immediately. An ID with no row leaves
        /// m_FormulaData null, so later reads return their defaults, and the FormulaData table must
        /// be loaded before this setter runs.
        /// </summary>
        public int id
        {
            set
            {
                if (m_Type != EType.None)
                    return;
                m_IntValue = value;
                m_Type     = EType.Id;
                m_FormulaData = null;
                LiteExtra.AData<FormulaData>.Dict.TryGetValue(m_IntValue, out m_FormulaData);
            }
        }

        public int int_value
        {
            set
            {
                if (m_Type != EType.None)
                    return;
                m_IntValue = value;
                m_Type     = EType.Integer;
                 
            }
        }

        public float float_value
        {
            set
            {
                if (m_Type != EType.None)
                    return;
                m_FloatValue = value;
                m_Type = EType.Float;
            }
        }

        public bool bool_value
        {
            set
            {
                if (m_Type != EType.None)
                    return;
                m_BoolValue = value;
                m_Type = EType.Bool;
            }
        }

        public string string_value
        {
            set
            {
                if (m_Type != EType.None)
                    return;
                m_StringValue = value;
                m_Type = EType.String;
            }
        }
        public int ToInt(int _Default = 0, ExpressionEnv aEnv = null)
        {
            switch(m_Type)
            {
            case EType.Id:
                return (int)Convert.ToDouble(DoFormula(_Default, aEnv));
            case EType.Integer:
                return m_IntValue;
            case EType.Float:
                // Floats are scaled and rounded by adding 0.5 before truncation. With ratio 1, 2.6
                // gives 3 and 2.3 gives 2, but -2.6 gives -2 because the cast truncates toward
                // zero.
                return (int)(m_FloatValue * FloatRatio + .5f);
            default:
                return _Default;
            }
        }

        public float ToFloat(float _Default = 0, ExpressionEnv aEnv = null)
        {
            switch (m_Type)
            {
            case EType.Id:
                // Unlike ToInt, every numeric kind here is multiplied by FloatRatio, so an integer
                // 5 with ratio 0.01 returns 0.05. A bool value is not handled and returns the
                // default.
                return (float)DoFormula(_Default, aEnv) * FloatRatio;
            case EType.Integer:
                return m_IntValue * FloatRatio;
            case EType.Float:
                return m_FloatValue * FloatRatio;
            default:
                return _Default;
            }
        }

        public bool ToBool(bool _Default = false, ExpressionEnv aEnv = null)
        {
            switch (m_Type)
            {
            case EType.Id:
                // The formula result or the bool default is converted to a number; nonzero is true.
                return Convert.ToSingle(DoFormula(_Default, aEnv)) != 0;
            case EType.Bool:
                return m_BoolValue;
            case EType.Integer:
                return m_IntValue != 0;
            default:
                return _Default;
            }
        }

        public string ToStr(string _Default = "", ExpressionEnv aEnv = null)
        {
            switch (m_Type)
            {
                case EType.Id:
                    // Only the Id, Integer and String kinds produce text, so a float or bool value
                    // returns the default.
                    return (string)DoFormula(_Default, aEnv);
                case EType.Integer:
                    return m_IntValue.ToString();
                case EType.String:
                    return m_StringValue;
                default:
                    return _Default;
            }
        }

        /// <summary>
        /// Returns the default when no formula row was found or when Calculate reports failure.
        /// Otherwise the result comes back as an untyped object for the To methods to convert.
        /// </summary>
        public object DoFormula(object _Default,ExpressionEnv aEnv)
        {
            if (m_FormulaData == null)
                return _Default;
            object aValue;
            if (m_FormulaData.Calculate( out aValue, aEnv))
                return aValue;
            return _Default;
        }
        public override string ToString()
        {
            return (m_Type == EType.Id ? "formula:" : "value:") + m_IntValue + "/" +m_FloatValue +"f/"+ m_BoolValue.ToString();
        }

    }
    /// <summary>
    /// Converts a dictionary cell into an array of MathValues, one per comma-separated entry, each
    /// with FloatRatio 1. A true "flag" makes every entry a formula ID, and otherwise each entry
    /// becomes an integer. "5,x,7" gives integers 5 and 7, with the middle element left as kind
    /// None, which reads back as the default.
    /// </summary>
    public class MathValueArrayProperty : AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            var aOutList = _Val as Dictionary<string,object>;
            var bFlag = false;
            if(aOutList.ContainsKey("flag"))
            {
                bFlag = System.Convert.ToBoolean(aOutList["flag"]);
            }
            if(aOutList.ContainsKey("value"))
            {
                var strVal = System.Convert.ToString(aOutList["value"]).Split(new[] {','},StringSplitOptions.RemoveEmptyEntries);
                // A "value" with no entries returns null, as does a dictionary without a "value"
                // key.
                if (strVal.Length == 0)
                {
                    return;
                }
                var aMathValues = new MathValue[strVal.Length];
                for(var i =0;i<strVal.Length;i++)
                {
                    aMathValues[i].FloatRatio = 1.0f;
                    int nValue = 0;
                    if(!int.TryParse(strVal[i],out nValue))
                    {
                        continue;
                    }

                    if(bFlag)
                    {
                        aMathValues[i].id = int.Parse(strVal[i]);
                    }
                    else
                    {
                        aMathValues[i].int_value = nValue;
                    }
                    
                }
                _Obj = aMathValues;
            }
        }
        MathValueConvertProperty m_Convert = new MathValueConvertProperty(MathValue.EType.None, 1);
    }

    /// <summary>
    /// Converts a single cell into one MathValue, using the ratio given to the constructor. A
    /// dictionary cell is parsed from its "value" string and a bare Int64 cell becomes an integer.
    /// Other inputs, such as a plain string, still produce a MathValue, but of kind None.
    /// </summary>
    public class MathValueConvertProperty : AConvertProperty
    {
        private MathValue.EType m_Type;
        private float m_Ratio = 1.0f;
        public MathValueConvertProperty(MathValue.EType _Type = MathValue.EType.None, float _Ratio = 1.0f)
        {
            m_Type = _Type;
            m_Ratio = _Ratio;
        }

        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            MathValue _MathValue = new MathValue();

            _MathValue.FloatRatio = m_Ratio;


            var aOutList = _Val as Dictionary<string, object>;
            if (aOutList != null)
            {
                var bFlag = false;
                if(aOutList.ContainsKey("flag"))
                {
                    bFlag = Convert.ToBoolean(aOutList["flag"]);
                }

                if(aOutList.ContainsKey("value"))
                {
                    var strValue = aOutList["value"] as string;
                    float nValue = 0f;
                    int id = 0;
                    bool bValue = false;
                    if(strValue != null)
                    {
                        // A string containing a dot is tried as a float first. So "1.5" becomes a
                        // float, "12" becomes an integer (or a formula ID when the flag is true),
                        // "true" becomes a bool, and anything else becomes integer 0. A dotted
                        // string that the float parse rejects is also rejected by int.TryParse and
                        // bool.TryParse, so it ends up as integer 0.
                        if (strValue.Contains(".") && LiteCommon.TryParseDataString.To(strValue, out nValue, true))
                        {
                            _MathValue.float_value = nValue;
                        }
                        else if (int.TryParse(strValue,out id))
                        {
                            if (bFlag)
                            {
                                _MathValue.id = id;
                            }
                            else
                            {
                                _MathValue.int_value = id;
                            }
                                
                        }
                        else if(bool.TryParse(strValue,out bValue))
                        {
                            _MathValue.bool_value = bValue;
                        }
                        else
                        {
                            _MathValue.int_value = 0;
                        }
                    }
                }
            }

            else if (_Val.GetType() == typeof(Int64))
            {
                _MathValue.int_value = Convert.ToInt32(_Val);
            }


            _Obj = _MathValue;
        }

        /// <summary>
        /// A shared instance with ratio 1, for callers that need no scaling.
        /// </summary>
        public static MathValueConvertProperty Instance = new MathValueConvertProperty(MathValue.EType.None,1.0f);
    }
}
