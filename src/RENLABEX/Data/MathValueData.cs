/*
 * Keeps a raw text value and an integer flag and turns them into an array of MathValue entries,
 * whose first entry answers ToInt, ToFloat, ToBool, ToStr, DoFormula and ToString. The constructor
 * schedules a one-shot callback that builds the array, and the arrMath getter builds it on demand
 * if it is still null. A colon-and-comma list with flag 0 becomes raw text entries, other comma
 * lists become integer entries, and a single value is tried as float, integer and bool in turn.
 * fRatio is copied into integer and single-value entries as they are built; later changes reach
 * only the first entry.
 */
using System;
using LiteExtra;
using LiteCommon;
using DataMaster;

namespace RENLABEX.Data
{
    public class MathValueData
    {
        [TemplatePropertyAttribute("flag")]
        public int flag;

        [TemplatePropertyAttribute("value")]
        public string value = "";

        /// <summary>
        /// Either null or holding at least one entry, because both list branches skip an empty
        /// split and the single-value branch allocates exactly one slot.
        /// </summary>
        MathValue[] m_arrMath;

        public MathValueData()
        {
            // Parsing runs on a later zero-delay callback rather than here, because in the
            // constructor body value and flag still hold their initial defaults.
            TimeCallBack.BeginForNormalCallBack(this, 0f, PreLoadMathValue, TimeCallBack.E_Style.E_Style_Once);
        }

        public bool IsFormula { get { return flag != 0; } }

        private float _fRatio = 1;

        public float fRatio
        {
            get { return _fRatio; }
            set
            {
                _fRatio = value;

                // If the array is not built yet, ToMathValue copies the stored ratio in when it
                // runs, except in the colon-list branch, which copies no ratio.
                if ((m_arrMath != null) && (m_arrMath.Length > 0))
                {
                    m_arrMath[0].FloatRatio = _fRatio;
                }
            }
        }

        void PreLoadMathValue(System.Object iTarget)
        {
            // Does nothing if something already read arrMath and built the array before the
            // callback fired.
            if (m_arrMath == null)
            {
                ToMathValue();
            }
        }

        public MathValue[] arrMath
        {
            get
            {
                // While parsing yields nothing, for example with value ",,", m_arrMath stays null
                // and every read parses again.
                if (m_arrMath == null)
                {
                    ToMathValue();
                }

                return m_arrMath;
            }
        }

        /// <summary>
        /// The conversion methods read only the first entry; later entries of a comma list are
        /// reachable only through arrMath.
        /// </summary>
        public int ToInt(int _Default = 0, ExpressionEnv aEnv = null)
        {
            if (arrMath != null)
            {
                return arrMath[0].ToInt(_Default, aEnv);
            }
            return _Default;
        }

        public float ToFloat(float _Default = 0f, ExpressionEnv aEnv = null)
        {
            if (arrMath != null)
            {
                return arrMath[0].ToFloat(_Default, aEnv);
            }
            return _Default;
        }

        public bool ToBool(bool _Default = false, ExpressionEnv aEnv = null)
        {
            if (arrMath != null)
            {
                return arrMath[0].ToBool(_Default, aEnv);
            }
            return _Default;
        }

        public string ToStr(string _Default = "", ExpressionEnv aEnv = null)
        {
            if (arrMath != null)
            {
                return arrMath[0].ToStr(_Default, aEnv);
            }
            return _Default;
        }

        public float DoFormula(float _Default, ExpressionEnv aEnv)
        {
            if (arrMath != null)
            {
                return (float)arrMath[0].DoFormula(_Default, aEnv);
            }
            return _Default;
        }

        public override string ToString()
        {
            if (arrMath != null)
            {
                return arrMath[0].ToString();
            }
            return "";
        }

        public void ToMathValue()
        {
            // Each piece is kept as raw text: "1:2,3:4" gives string_value "1:2" and "3:4". With a
            // nonzero flag, the same text falls into the integer branch instead.
            if ((value.Contains(":")) && (value.Contains(",")) && (flag == 0))
            {
                string[] arrValue = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrValue != null && arrValue.Length != 0)
                {
                    MathValue[] arrMath = new MathValue[arrValue.Length];

                    for (int i = 0; i < arrValue.Length; ++i)
                    {
                        arrMath[i].string_value = arrValue[i];
                    }

                    m_arrMath = arrMath;
                }
            }
            else if (value.Contains(","))
            {
                // "3,x,5" yields three entries with only the first and third filled; flag 1 stores
                // each number as id, and any other flag stores it as int_value.
                string[] arrValue = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrValue != null && arrValue.Length != 0)
                {
                    MathValue[] arrMath = new MathValue[arrValue.Length];

                    for (int i = 0; i < arrValue.Length; ++i)
                    {
                        int nTemp = 0;
                        // A piece that fails to parse keeps the array's default entry and gets no
                        // ratio.
                        if (int.TryParse(arrValue[i], out nTemp))
                        {
                            arrMath[i].FloatRatio = fRatio;
                            if (flag == 1)
                            {
                                arrMath[i].id = int.Parse(arrValue[i]);
                            }
                            else
                            {
                                arrMath[i].int_value = nTemp;
                            }
                        }
                    }

                    m_arrMath = arrMath;
                }
            }
            else
            {
                // Here any nonzero flag stores an integer as id, unlike the comma branch, which
                // needs exactly flag 1.
                bool isId = Convert.ToBoolean(flag);
                MathValue math = default(MathValue);
                if (value != null)
                {
                    m_arrMath = new MathValue[1];
                    float nTemp = 0;
                    int nTemp2 = 0;
                    bool bTemp = false;
                    // The order matters: a dotted number that TryParseDataString accepts becomes
                    // float_value, then whole numbers, then true or false, and anything else
                    // becomes int_value 0. For example, "7" gives int_value 7, or id 7 when the
                    // flag is set.
                    if (value.Contains(".") && TryParseDataString.To(value, out nTemp, true))
                    {
                        math.float_value = nTemp;
                    }
                    else if (int.TryParse(value, out nTemp2))
                    {
                        if (isId)
                        {
                            math.id = nTemp2;
                        }
                        else
                        {
                            math.int_value = nTemp2;
                        }
                    }
                    else if (bool.TryParse(value, out bTemp))
                    {
                        math.bool_value = bTemp;
                    }
                    else
                    {
                        math.int_value = 0;
                    }

                    math.FloatRatio = fRatio;
                    // arrMath here is the property, which returns the m_arrMath assigned above; if
                    // that assignment came after this line, the getter would call ToMathValue
                    // again recursively.
                    arrMath[0] = math;
                }
            }
        }
    }

}
