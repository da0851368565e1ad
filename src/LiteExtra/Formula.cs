/*
 * Parses an expression string into a tree of nodes and evaluates it to a float each time Value is
 * read. New fills the shared static operator table once, registers math.abs and math.rnd on the
 * new instance, then compiles; a parse error is logged and New returns null. Compiling strips
 * spaces and replaces each bracketed group by a "_bkts" placeholder bound to its own parsed
 * subtree. It then splits the remaining text at operators in the order of the Operators list, so
 * earlier entries bind loosest. A leaf becomes a number or a function call; the function is looked
 * up by name only when evaluated, so an unknown name fails at Value, not at New.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using UnityEngine;   //公式

namespace LiteExtra
{
    public class Formula
    {
        /// <summary>
        /// A call written as name[x] passes one input; a bare name passes null.
        /// </summary>
        public delegate float Func(params float[] _Inputs);
        /// <summary>
        /// _Parent is the node set through INode.Parent; only ':' reads it.
        /// </summary>
        public delegate float Operate(INode _Parent, params INode[] _Params);
        public class ErrorException : Exception
        {
            public ErrorException(string _Msg) : base(_Msg) { }
            /// <summary>
            /// The formula's text is appended to the message through ToString.
            /// </summary>
            public ErrorException(Formula _Formula, string _Msg) : base(_Msg + " in:" + _Formula) { }
        }
        public class Operator
        {
            public string formula_name;
            public Operate opt;
            public Operator(string _Name, Operate _Opt)
            {
                formula_name = _Name;
                opt = _Opt;
            }
        }

        public interface INode
        {
            string Opt { get; }
            /// <summary>
            /// Set only by the '?' operator, which points the ':' node at its condition.
            /// </summary>
            INode Parent { set; }
            float Value { get; }
        }
        /// <summary>
        /// Base for evaluated nodes; m_Formula links a node back to its instance so function nodes
        /// can reach the registered functions.
        /// </summary>
        private abstract class ANode : INode
        {
            private string m_Opt;
            protected INode m_Parent;
            protected Formula m_Formula;
            public INode Parent { set { m_Parent = value; } }
            public string Opt { get { return m_Opt; } }
            public abstract float Value { get; }
            public ANode(Formula _Formula, string _Opt) { m_Formula = _Formula; m_Opt = _Opt; }
        }
        /// <summary>
        /// Intermediate tree built by the splitter: an operator node has both children, and a leaf
        /// keeps its text in val.
        /// </summary>
        private class ParsedNode
        {
            public string val;
            public ParsedNode left;
            public ParsedNode right;
            public ParsedNode() { }
            public ParsedNode(string _Val)
            {
                val = _Val;
            }
        }

        string m_FormulaStr;
        
        /// <summary>
        /// Functions named in the expression, per instance; New puts math.abs and math.rnd here,
        /// and callers can add more through the indexer.
        /// </summary>
        private IDictionary<string, Func> m_Funcs = new Dictionary<string, Func>();

        private Formula(string _FormulaStr)
        {
            m_FormulaStr = _FormulaStr;
        }

        public override string ToString()
        {
            return m_FormulaStr == null ? "" : m_FormulaStr;
        }

        #region Parser
        public static Formula New(string _Formula)
        {
            try
            {
                // Operators is static and shared, so only the first New builds it.
                Ready();

                Formula formula = new Formula(_Formula);

                formula["math.abs"] = _Inputs =>
                {
                    if (_Inputs == null || _Inputs.Length != 1)
                    {
                        throw new ErrorException("{math.abs} 参数错误");
                    }
                    return Math.Abs(_Inputs[0]);
                };
                formula["math.rnd"] = _Inputs =>
                {
                    if (_Inputs != null && _Inputs.Length > 0)
                    {
                        throw new ErrorException("{math.rnd} 无需参数");
                    }
                    // Random.Range with floats can return the upper bound, so 1 is mapped to 0 to
                    // keep results in [0, 1); each read of Value draws a new number.
                    float result = UnityEngine.Random.Range(0f, 1f);
                    if (result == 1f)
                    {
                        result = 0f;
                    }
                    return result;
                };

                formula.Compile(_Formula);
                return formula;
            }
            catch (Exception e)
            {
                BLog.E("[Formula:New] 解析公式错误" + e.Message);
            }
            return null;
        }

        /// <summary>
        /// Public and mutable: list order sets precedence, and entries may be null, which the
        /// lookups skip.
        /// </summary>
        public static IList<Operator> Operators;

        private static void Ready()
        {
            if (Operators != null)
            {
                return;
            }
            Operators = new List<Operator>();
            Operators.Add(new Operator("?", (_Parent, _Params) =>
            {
                // "c?a:b" splits at '?' first into c and a:b; the right side must be the ':' node,
                // which gets c as its parent and picks a when c is nonzero, so "1>0?2:3" gives 2.
                if (_Params.Length != 2)
                {
                    throw new ErrorException("?参数数量有误");
                }
                if (_Params[1].Opt != ":")
                {
                    throw new ErrorException("?参数有误");
                }
                _Params[1].Parent = _Params[0];
                return _Params[1].Value;
            }));
            Operators.Add(new Operator(":", (_Parent, _Params) =>
            {
                // ':' only works beneath '?', which sets its parent; a bare "a:b" throws when
                // evaluated.
                if (_Parent == null)
                {
                    throw new ErrorException(":运算错误");
                }
                return _Parent.Value != 0 ? _Params[0].Value : _Params[1].Value;
            }));
            // ">=" and "<=" come before ">" and "<" in the list, so "a>=b" is cut at ">=" and not at
            // '>'.
            Operators.Add(new Operator(">=", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                return _Params[0].Value >= _Params[1].Value ? 1f : 0f;
            }));
            Operators.Add(new Operator(">", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException(">参数数量有误");
                }
                return _Params[0].Value > _Params[1].Value ? 1f : 0f;
            }));
            Operators.Add(new Operator("<=", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                return _Params[0].Value <= _Params[1].Value ? 1f : 0f;
            }));
            Operators.Add(new Operator("<", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                return _Params[0].Value < _Params[1].Value ? 1f : 0f;
            }));
            Operators.Add(new Operator("==", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                // Floats are compared exactly, with no tolerance.
                return _Params[0].Value == _Params[1].Value ? 1f : 0f;
            }));
            Operators.Add(new Operator("+", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                return _Params[0].Value + _Params[1].Value;
            }));
            // Since '-' comes before '*' and '/', "a-b*c" correctly splits as a-(b*c). "a-b-c"
            // splits at the last '-' and becomes (a-b)-c, as "a/b/c" does at the last '/'.
            Operators.Add(new Operator("-", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                return _Params[0].Value - _Params[1].Value;
            }));
            Operators.Add(new Operator("%", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                // A zero divisor throws here; Value catches it, logs it and returns 0.
                if (_Params[1].Value == 0)
                {
                    throw new ErrorException("模为0");
                }
                return _Params[0].Value % _Params[1].Value;
            }));
            Operators.Add(new Operator("*", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                return _Params[0].Value * _Params[1].Value;
            }));
            Operators.Add(new Operator("/", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                if (_Params[1].Value == 0)
                {
                    throw new ErrorException("分母为0");
                }
                return _Params[0].Value / _Params[1].Value;
            }));
            Operators.Add(new Operator("^", (_Parent, _Params) =>
            {
                if (_Params.Length != 2)
                {
                    throw new ErrorException("参数数量有误");
                }
                // '^' is cut at its first occurrence, so "2^3^2" is 2^(3^2) = 512.
                return (float)Math.Pow(_Params[0].Value, _Params[1].Value);
            }));
        }

        private void Compile(string _Formula)
        {
            // Compile runs once per instance; the first call sets m_Root.
            if (m_Root != null)
            {
                throw new ErrorException("公式已存在");
            }
            // All spaces are removed first, so spaces inside names or numbers are ignored as well.
            _Formula = _Formula.Replace(" ", "");
            if (string.IsNullOrEmpty(_Formula))
            {
                throw new ErrorException("公式错误");
            }
            ParseBracket(_Formula, out m_Root);
        }

        private void ParseBracket(string _Formula, out INode _Root)
        {
            _Root = null;
            ParsedNode root = new ParsedNode();
            IDictionary<string, ParsedNode> dicBrackets = new Dictionary<string, ParsedNode>();

            // dicBrackets lives for one compile and maps each placeholder name to its subtree.
            SplitFormulaWithBrackets(_Formula, ref root, ref dicBrackets);

            Convert(root, out _Root);
        }

        private void Convert(ParsedNode _ParsedNode, out INode _Node)
        {
            _Node = null;
            if (_ParsedNode == null)
            {
                return;
            }
            // The operator is matched by its symbol text; if nothing matches, opt stays null and
            // the node throws only when evaluated.
            if (_ParsedNode.left != null && _ParsedNode.right != null)
            {
                INode left;
                Convert(_ParsedNode.left, out left);
                INode right;
                Convert(_ParsedNode.right, out right);
                INode[] @params = new INode[] { left, right };
                Operate opt = null;
                for (int i = 0; i < Operators.Count; ++i)
                {
                    Operator op = Operators[i];
                    if( op == null ){ continue; }
                    if (op.formula_name == _ParsedNode.val)
                    {
                        opt = op.opt;
                        break;
                    }
                }
                // The two children become the operator's params, left first, then right.
                _Node = new NodeParams(this, _ParsedNode.val, opt, @params);
            }
            else if (_ParsedNode.left == null && _ParsedNode.right == null)
            {
                float _Value;
                // A leaf that does not parse as a number is taken as a function call.
                if( TryParseDataString.To(_ParsedNode.val, out _Value, false) )
                {
                    _Node = new NodeFloat(this, _ParsedNode.val, _Value);
                }
                else
                { 
                    NodeFunc nodeFunc;
                    Convert(_ParsedNode.val, out nodeFunc);
                    _Node = nodeFunc;
                }
            }
            else
            {
                // A node with only one child is rejected.
                throw new ErrorException("解析错误");
            }
        }
        private void Convert(string _Func, out NodeFunc _Node)
        {
            if (string.IsNullOrEmpty(_Func))
            {
                throw new ErrorException("函数无内容");
            }
            float[] inputs = null;
            // Only the first '[' and the first ']' are read: the text between them is one number
            // and anything after ']' is dropped, so "f[2]" calls f with the input 2.
            int idxL = _Func.IndexOf('[');
            if (idxL >= 0)
            {
                int idxR = _Func.IndexOf(']');
                if (idxR < 0)
                {
                    throw new ErrorException("函数错误");
                }
                float input; 
                string inputStr = _Func.Substring( idxL + 1, idxR - idxL - 1 );
                if (!TryParseDataString.To(inputStr, out input, true) )
                {
                    throw new ErrorException("无法解析输入值: " + _Func);
                }
                _Func = _Func.Substring(0, idxL);
                inputs = new float[] { input };
            }
            _Node = new NodeFunc(this, "function", _Func, inputs);
        }

        //检查符号是否孤立运算
        bool IsIsolate(string _Formula, int _Idx)
        {
            if (string.IsNullOrEmpty(_Formula))
            {
                throw new ErrorException("空方程式");
            }
            // An operator at position 0 has no left operand, so a leading sign such as "-3" or
            // "(-3)" throws here; "0-3", or a sign inside a function input such as math.abs[-3],
            // works.
            if (_Idx <= 0)
            {
                throw new ErrorException("符号位置错误:" + _Formula);
            }

            char leftChar = _Formula[_Idx - 1];
            // Only '[' or '(' right before the symbol makes it a sign rather than an operator.
            if (leftChar == '[' || leftChar == '(')
            {
                return false;
            }
            return true;
        }

        private void SplitFormulaWithoutBrackets(string _Formula, ref ParsedNode _Node, ref IDictionary<string, ParsedNode> _Brackets)
        {
            Operator opt = null; 
            int i = -1; 
            for (int iOpt = 0; iOpt < Operators.Count; iOpt++)
            {
                Operator op = Operators[iOpt];
                if( op == null ){ continue; }
                // The first isolated occurrence of each operator is taken, and the last one of '-'
                // and '/', so "a-b-c" is (a-b)-c; one right after '[' or '(', such as the sign in
                // "math.abs[-3]", is passed over.
                bool bLast = op.formula_name == "-" || op.formula_name == "/";
                i = bLast ? _Formula.LastIndexOf(op.formula_name) : _Formula.IndexOf(op.formula_name);
                while (i > 0 && !IsIsolate(_Formula, i))
                {
                    i = bLast ? _Formula.LastIndexOf(op.formula_name, i - 1) : _Formula.IndexOf(op.formula_name, i + 1);
                }
                if (i >= 0 && IsIsolate(_Formula, i))
                {
                    opt = op;
                    break;
                }
            }

            // With no operator found, the whole text becomes a leaf.
            if (opt == null)
            {
                _Node.val = _Formula;
                return;
            }
            // Example "1+2*3": '+' comes before '*' in the list, so the root is '+', with left "1"
            // and right "2*3".
            _Node.val = _Formula.Substring(i, opt.formula_name.Length);
            _Node.left = new ParsedNode();
            SplitFormulaWithBrackets(_Formula.Substring(0, i), ref _Node.left, ref _Brackets);
            _Node.right = new ParsedNode();
            SplitFormulaWithBrackets(_Formula.Substring(i + opt.formula_name.Length, _Formula.Length - i - opt.formula_name.Length), ref _Node.right, ref _Brackets);
            return;
        }

        private void SplitFormulaWithBrackets(string _Formula, ref ParsedNode _Root, ref IDictionary<string, ParsedNode> _Brackets)
        {
            // A string that is exactly a placeholder resolves to the subtree stored for it.
            if (_Brackets.ContainsKey(_Formula))
            {
                _Root = _Brackets[_Formula];
                return;
            }
            // The first '(' is paired with the ')' that closes it, and the rest is split again, so
            // "(a)+(b)" takes "a", then "b", as its bracketed parts.
            int i1 = _Formula.IndexOf('(');
            if (i1 >= 0)
            {
                int i2 = -1;
                for (int n = i1, nDepth = 0; n < _Formula.Length && i2 < 0; n++)
                {
                    nDepth += _Formula[n] == '(' ? 1 : (_Formula[n] == ')' ? -1 : 0);
                    if (nDepth == 0) { i2 = n; }
                }
                if (i2 < 0) { throw new ErrorException("缺少右括号"); }
                string head = _Formula.Substring(0, i1);
                string middle = _Formula.Substring(i1 + 1, i2 - i1 - 1);
                string tail = _Formula.Substring(i2 + 1, _Formula.Length - i2 - 1);
                ParsedNode @bracket = new ParsedNode();
                SplitFormulaWithBrackets(middle, ref @bracket, ref _Brackets);
                // Example "(1+2)*3": "1+2" is parsed and stored as _bkts0, then "_bkts0*3" is
                // split at '*' and its left side resolves to that stored subtree, giving 9.
                string var_str = "_bkts" + _Brackets.Count;
                _Brackets.Add(var_str, @bracket);
                SplitFormulaWithBrackets(head + var_str + tail, ref _Root, ref _Brackets);
                return;
            }
            SplitFormulaWithoutBrackets(_Formula, ref _Root, ref _Brackets);
        }
        #endregion Parser

        #region Del
        /// <summary>
        /// Clears every function of this instance, math.abs and math.rnd included, so expressions
        /// calling them fail on the next Value.
        /// </summary>
        public void Reset()
        {
            m_Funcs.Clear();
        }
        #endregion Del

        #region Get & Set
        /// <summary>
        /// The getter returns null for an unknown key; the setter adds or replaces.
        /// </summary>
        public Func this[string _Key]
        {
            get
            {
                return m_Funcs.ContainsKey(_Key) ? m_Funcs[_Key] : null;
            }
            set
            {
                if (m_Funcs.ContainsKey(_Key))
                {
                    m_Funcs[_Key] = value;
                }
                else
                {
                    m_Funcs.Add(_Key, value);
                }
            }
        }
        #endregion Get & Set
       
        #region Value Formual
        class NodeParams : ANode
        {
            Operate m_Operate;
            INode[] m_Params;
            public NodeParams(Formula _Formula, string _Opt, Operate _Operate, params INode[] _Params) : base(_Formula, _Opt)
            {
                m_Operate = _Operate;
                m_Params = _Params;
            }
            public override float Value
            {
                get
                {
                    // A null operation means the symbol matched no Operators entry at compile
                    // time.
                    if (m_Operate == null)
                    {
                        throw new ErrorException("无运算法则");
                    }
                    // Every read recomputes the whole subtree; nothing is cached.
                    return m_Operate(m_Parent, m_Params);
                }
            }
        }
        class NodeFloat : ANode
        {
            private float m_Value;
            public NodeFloat(Formula _Formula, string _Opt, float _Value) : base(_Formula, _Opt)
            {
                m_Value = _Value;
            }
            public override float Value
            {
                get
                {
                    return m_Value;
                }
            }
        }
        class NodeFunc : ANode
        {
            string m_FuncKey;
            float[] m_Inputs;
            public NodeFunc(Formula _Formula, string _Opt, string _Key, params float[] _Inputs) 
                :base(_Formula, _Opt)
            {
                m_FuncKey = _Key;
                m_Inputs = _Inputs;
            }
            public override float Value
            {
                get
                {
                    if (m_Formula == null)
                    {
                        throw new ErrorException("无方程式");
                    }
                    // The function is looked up at each evaluation, so functions set or replaced
                    // after New take effect.
                    Func func = m_Formula[m_FuncKey];
                    if (func == null)
                    { 
                        throw new ErrorException("无函数: " + m_FuncKey);
                    }
                    return func(m_Inputs);
                }
            }
        }

        INode m_Root;
        public float Value
        {
            get
            {
                if (m_Root == null)
                {
                    BLog.E(this, "[Value] 构建未成功！");
                    return 0;
                }
                try
                {
                    // Errors thrown while evaluating, such as division by zero or an unknown
                    // function, are logged and turned into 0, so a result of 0 can also mean
                    // failure.
                    return m_Root.Value;
                }
                catch (Exception e)
                {
                    BLog.E(this, "[Value] 计算错误: " + e.Message);
                }
                return 0;
            }
        }
        #endregion Value Formual
    }
}
