/*
 * Holds one formula row from the exprdata JSON data: the expression text and a return type code.
 * Formula compiles the text through FormulaConvertProperty into an Expression on first use and
 * keeps it. Calculate attaches an ExpressionEnv to that one Expression and runs it.
 * AParamGenerator collects AParam objects keyed by their Key, with + adding or replacing and -
 * removing, and hands them out as a copied array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
    [JSONData("exprdata")]
    public class FormulaData : AData<FormulaData>
    {
        /// <summary>
        /// Non-string input gives null; otherwise a new Expression is built and Performe is run on
        /// the text before it is returned.
        /// </summary>
        public class FormulaConvertProperty
        {
            public static void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                string Exp = _Val as string;

                Expression aExp = new Expression();

                aExp.Performe(Exp);

                _Obj = aExp;
            }
        }

        public class ReturnTypeConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Accepts int or long and passes the value to LiteMath.Clamp with bounds 0 and 3,
                // the range of EReturnType; any other input type gives null.
                if (!(_Val is long) && !(_Val is int))
                {
                    return;
                }

                _Obj = LiteMath.Clamp(Convert.ToInt32(_Val), 0, 3);
            }
        }

        public enum EReturnType
        {
            Int = 0,
            Float = 1,
            Bool = 2,
            None = 3,
        }

        public interface IParamGenerator
        {
            AParam[] Params { get; }
        }

        public abstract class AParam
        {
            public abstract string Key { get; }

            public abstract void Env(Formula _Formula);
        }

        public abstract class AParamGenerator : IParamGenerator
        {
            /// <summary>
            /// Changes the generator in place and returns that same object, so 'gen += p' keeps one
            /// generator; a second param with the same Key replaces the first.
            /// </summary>
            public static AParamGenerator operator +(AParamGenerator _Generator, AParam _Param)
            {
                if (_Generator.m_Params.ContainsKey(_Param.Key))
                {
                    _Generator.m_Params[_Param.Key] = _Param;
                }
                else
                {
                    _Generator.m_Params.Add(_Param.Key, _Param);
                }

                return _Generator;
            }

            /// <summary>
            /// Removing a key that is not present does nothing.
            /// </summary>
            public static AParamGenerator operator -(AParamGenerator _Generator, string _Key)
            {
                if (_Generator.m_Params.ContainsKey(_Key))
                {
                    _Generator.m_Params.Remove(_Key);
                }

                return _Generator;
            }

            private Dictionary<string, AParam> m_Params = new Dictionary<string, AParam>();
            public virtual AParam[] Params
            {
                get
                {
                    // Returns a fresh copy on each read, so changing the array does not change the
                    // generator; Dictionary values come in no guaranteed order.
                    var aVals = m_Params.Values;
                    AParam[] aParam = new AParam[aVals.Count];
                    aVals.CopyTo(aParam, 0);
                    return aParam;
                }
            }

            public static AParam[] GetParams(AParamGenerator _Gen)
            {
                if (_Gen == null)
                {
                    return null;
                }

                return _Gen.Params;
            }
        }

        public class ParamGenerator : AParamGenerator
        {
        }

        [DataMaster.TemplateProperty("editorExpression")]
        public string editorExpression;

        Expression m_aExp;

        public Expression Formula
        {
            get
            {
                // A null editorExpression makes the converter return null, so nothing is cached
                // and the check repeats on each read.
                if (m_aExp == null)
                {
                    object _V;
                    FormulaConvertProperty.To(editorExpression, out _V);
                    m_aExp = _V as Expression;
                }

                return m_aExp;
            }
        }

        [DataMaster.TemplateProperty("retType")]
        public int retType;

        public EReturnType ReturnType
        {
            // A plain cast with no range check, so a stored value outside 0 to 3 gives an unnamed
            // enum value.
            get { return (EReturnType)retType; }
        }

        public bool Calculate(out object _Ret, ExpressionEnv aEnv)
        {
            _Ret = null;
            if (Formula == null)
            {
                return false;
            }

            // The environment is set on the cached Expression shared by all callers of this row,
            // and it stays attached after the call.
            Formula.Env = aEnv;

            _Ret = Formula.Excute();

            // True only means an expression existed and ran; the value itself is in _Ret.
            return true;
        }

        private T ConvertTo<T>(object _V)
        {
            object _Ret = default(T);
            if (typeof(T) == typeof(float) || typeof(T) == typeof(double))
            {
                _Ret = Convert.ToSingle(_V);
            }
            else if (typeof(T) == typeof(int))
            {
                // Int and bool go through Convert, and a type not listed returns default(T).
                _Ret = Convert.ToInt32(_V);
            }
            else if (typeof(T) == typeof(bool))
            {
                _Ret = Convert.ToBoolean(_V);
            }

            return (T)_Ret;
        }
    }
}
