/*
 * Parses an infix formula string once into a tree of Element nodes and evaluates that tree on
 * demand. Performe tokenizes with GetOprater and builds the tree in shunting-yard style: operand
 * nodes go onto aEleList and pending operators onto aStack. An operator is reduced into a node by
 * SetupPara, which takes its operands off the end of aEleList, and the static priorities table
 * decides when. The '?' and ':' markers are handled apart from that table and fill a
 * TertiaryOprator node's parts in turn. Excute asks the root for its value, and variable nodes
 * read the Expression's Env at that moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// 一个表达式分析器
/// 数值只支持float型，比较运算的返回值为bool型
/// 运算按照四则运算的规则，支持()，三目运算符
/// 变量的识别，目前仅支持一个数组[]
/// </summary>
public class Expression
{
    /// <summary>
    /// None means the character starts an operand and End means the input is used up. Tertiary tags
    /// the conditional node, while TertiaryStart and TertiaryEnd are stack markers for a
    /// conditional awaiting its second or third part.
    /// </summary>
    private enum E_Oprator
    {
        None=0,
        Start,
        AssocStart,
        Plus,
        Minus,
        Ride,
        Divide,
        Modulo,         //取余 eg 9%4=1
        Power,
        Greater,
        Less,
        Equal,
        Tertiary,       //三目
        TertiaryStart,  //三目开始
        TertiaryEnd,    //三目结束
        AssocEnd,
        LeftBracket,
        RightBracket,
        Error=999,
        End=1000,
    }

    /// <summary>
    /// Performe checks for Bool to tell when the condition before '?' has been fully built.
    /// </summary>
    private enum E_ReturnType
    {
        None,
        Number,
        Bool,
        String,
    }

    private enum E_VaribleType
    {
        Simple,
        Array,
    }

    /// <summary>
    /// Each node keeps its owning Expression so that variable nodes can reach its Env when
    /// evaluated.
    /// </summary>
    private abstract class Element
    {
        private Expression m_aExpression;

        public abstract E_ReturnType GetRtType();
        public Expression Expression
        {
            get { return m_aExpression; }
        }

        public Element(Expression aExpression)
        {
            m_aExpression = aExpression;
        }

        public abstract object GetValue();
    }

    private class NumberElement : Element
    {
        public float fNumber;

        public NumberElement(Expression aExpression)
            : base(aExpression)
        {

        }

        public override E_ReturnType GetRtType()
        {
            return E_ReturnType.Number;
        }

        public override object GetValue()
        {
            return fNumber;
        }
    }

    private class VariableElement : Element
    {
        private Element m_aArrayIndex;//可以支持变量作为下标
        private string m_strVariableName;
        
        public VariableElement(Expression aExpression, string strVariableName)
            : base(aExpression)
        {
            // sb and sb2 are static and shared by every instance, so both are reset before parsing
            // a name.
            sb.Length = 0;
            sb2.Length = 0;
            // Characters before '[' collect in sb2 as the name; "caster.skilllevel[3]" gives the
            // name "caster.skilllevel" and a numeric index of 3.
            for (int i = 0; i < strVariableName.Length; i++)
            {
                if (strVariableName[i] == '[')
                {
                    if (strVariableName[strVariableName.Length - 1] == ']')
                    {//array
                        // The index text is everything between '[' and the final ']'; any
                        // non-digit in it makes it a variable, as in "a[b]".
                        bool bVariableIndex = false;
                        for (int j = i + 1; j < strVariableName.Length - 1; j++)
                        {
                            char c = strVariableName[j];
                            sb.Append(c);
                            if (c < '0' || c > '9')
                            {
                                bVariableIndex = true;
                            }
                        }

                        if (bVariableIndex)
                        {
                            // The nested constructor clears the shared sb2, so the name is saved
                            // first and written back afterwards.
                            string strName = sb2.ToString();
                            m_aArrayIndex = new VariableElement(aExpression, sb.ToString());
                            sb2.Length = 0;
                            sb2.Append(strName);
                        }
                        else
                        {
                            NumberElement aNum = new NumberElement(aExpression);
                            // Only digits reach here; an empty index such as "a[]" makes int.Parse
                            // throw, and Performe catches it.
                            aNum.fNumber = int.Parse(sb.ToString());
                            m_aArrayIndex = aNum;
                        }

                        break;
                    }
                    else
                    {
                        // A '[' without a closing ']' at the very end keeps the whole text,
                        // bracket included, as the name.
                        m_strVariableName = strVariableName;
                        return;
                    }
                }

                sb2.Append(strVariableName[i]);
            }

            m_strVariableName = sb2.ToString();
        }

        public override E_ReturnType GetRtType()
        {
            return E_ReturnType.Number;
        }

        public override object GetValue()
        {
            ExpressionEnv aEnvironment = this.Expression.Env;
            if (aEnvironment == null)
            {
                LiteCommon.BLog.E("Expression's environment is not setup!");
                return 0.0f;
            }
            if (m_strVariableName == null)
            {
                LiteCommon.BLog.E("Expression variable name is not setup!");
                return 0.0f;
            }

            int nArrayIndex = -1;
            if (m_aArrayIndex != null)
            {
                // The index is evaluated on every GetValue, so a variable index follows its
                // current value; the float is truncated, so 2.7 selects 2.
                nArrayIndex = (int)((float)m_aArrayIndex.GetValue());
            }

            // An index of -1 tells the env that no index was written.
            object value = aEnvironment.GetValue(m_strVariableName, nArrayIndex);
            // Only int and float values can be used. Other types, such as a bool, are logged and
            // read as 0.
            if (value is int)
            {
                return (float)((int)value);
            }

            else if (value is float)
            {
                return (float)value;
            }
            else
            {
                LiteCommon.BLog.E("A unsupported variable type:" + m_strVariableName);
                return 0.0f;
            }
        }
    }

    private class StringElement : Element
    {
        private string m_str;

        public override E_ReturnType GetRtType()
        {
            return E_ReturnType.String;
        }

        public StringElement(Expression aExpression,string str)
            : base(aExpression)
        {
            m_str = str;
        }

        public override object GetValue()
        {
            return m_str; 
        }
    }

    private abstract class Oprator : Element
    {
        public E_Oprator eOprator;

        public Oprator(Expression aExpression)
            : base(aExpression)
        {

        }

        /// <summary>
        /// Implementations take their operands from the end of the element list and remove them
        /// there.
        /// </summary>
        public abstract void SetupPara(List<Element> aList);
    }

    private abstract class BinaryOprator : Oprator
    {
        public Element aLeftOperands;
        public Element aRightOperands;

        public BinaryOprator(Expression aExpression)
            : base(aExpression)
        {

        }
    }

    //two operands opration return number
    private class BinaryNumberOprator : BinaryOprator
    {
        public BinaryNumberOprator(Expression aExpression)
            : base(aExpression)
        {

        }

        public override E_ReturnType GetRtType()
        {
            return E_ReturnType.Number;
        }

        /// <summary>
        /// Each (float) is an unboxing cast, so it succeeds only when the operand's value is a
        /// boxed float. Float arithmetic means 5/0 gives positive infinity rather than throwing,
        /// and -7%3 gives -1, keeping the dividend's sign.
        /// </summary>
        public override object GetValue()
        {
            switch(eOprator)
            {
                case E_Oprator.Plus:
                    return (float)aLeftOperands.GetValue() + (float)aRightOperands.GetValue(); 
                case E_Oprator.Minus:
                    return (float)aLeftOperands.GetValue() - (float)aRightOperands.GetValue();
                case E_Oprator.Ride:
                    return (float)aLeftOperands.GetValue() * (float)aRightOperands.GetValue(); 
                case E_Oprator.Divide:
                    return (float)aLeftOperands.GetValue() / (float)aRightOperands.GetValue();
                case E_Oprator.Modulo:
                    return (float)aLeftOperands.GetValue() % (float)aRightOperands.GetValue(); 
                case E_Oprator.Power:
                    return (float)Math.Pow((double)((float)aLeftOperands.GetValue()), (double)((float)aRightOperands.GetValue())); 

                default:
                    return 0;
            }
        }

        public override void SetupPara(List<Element> aList)
        {
            // The left operand was pushed before the right, so for "8-3" the list ends [8, 3] and
            // the result is 8 minus 3.
            aLeftOperands = aList[aList.Count - 2];
            aRightOperands = aList[aList.Count - 1];
            aList.RemoveRange(aList.Count - 2, 2);
        }
    };

    private class BinaryCompareOprator : BinaryOprator
    {
        public BinaryCompareOprator(Expression aExpression)
            : base(aExpression)
        {

        }

        public override E_ReturnType GetRtType()
        {
            return E_ReturnType.Bool;
        }

        public override object GetValue()
        {
            switch (eOprator)
            {
                case E_Oprator.Greater:
                    return (float)aLeftOperands.GetValue() > (float)aRightOperands.GetValue();
                case E_Oprator.Less:
                    return (float)aLeftOperands.GetValue() < (float)aRightOperands.GetValue();
                case E_Oprator.Equal:
                    // Equal compares the two floats exactly, with no tolerance.
                    return (float)aLeftOperands.GetValue() == (float)aRightOperands.GetValue(); 
                default:
                    return false;
            }
        }

        public override void SetupPara(List<Element> aList)
        {
            aLeftOperands = aList[aList.Count - 2];
            aRightOperands = aList[aList.Count - 1];
            aList.RemoveRange(aList.Count - 2, 2);
        }
    };

    private class TertiaryOprator : Oprator
    {
        public Element aPar1;
        public Element aPar2;
        public Element aPar3;

        public TertiaryOprator(Expression aExpression)
            : base(aExpression)
        {

        }

        public bool FullSet()
        {
            // True once the third part, the value after ':', has been attached.
            return aPar3 != null;
        }

        public override E_ReturnType GetRtType()
        {
            return E_ReturnType.Number;
        }

        public override object GetValue()
        {
            // Returns a boxed int 0 if any part is missing; the condition must return a bool and
            // only the chosen branch is evaluated.
            if (aPar1!=null && aPar2!=null && aPar3!=null)
            {
                if ((bool)aPar1.GetValue())
                {
                    return aPar2.GetValue();
                }
                else
                {
                    return aPar3.GetValue();
                }
            }
            return 0;
        }

        public override void SetupPara(List<Element> aList)
        {
            // Attaches only the third part; Performe sets aPar1 and aPar2 directly on the node.
            aPar3 = aList[aList.Count - 1];
            aList.RemoveAt(aList.Count - 1);
        }
    };

    /// <summary>
    /// Built once by the first constructor and shared by all instances; a higher number binds
    /// tighter, and operators absent from it (brackets, '?', ':') are never reduced by the priority
    /// loop, so they act as barriers.
    /// </summary>
    private static MELRATRADictionary<E_Oprator, int> priorities = null;

    private ExpressionEnv m_aEnv = null;
    public ExpressionEnv Env
    {
        get { return m_aEnv; }
        set { m_aEnv = value; }
    }

    /// <summary>
    /// Performe does not clear this first, so after a failed or empty parse Excute keeps using the
    /// previous successful result.
    /// </summary>
    private Element m_aRootElement = null;

    public Expression()
    {
        if (priorities == null)
        {
            priorities = new MELRATRADictionary<E_Oprator, int>();
            // Start sits at the bottom of every stack; no operator's priority is at or below -100,
            // so it is never reduced.
            priorities.Add(E_Oprator.Start, -100);
            priorities.Add(E_Oprator.Greater, -1);
            priorities.Add(E_Oprator.Less, -1);
            priorities.Add(E_Oprator.Equal, -1);
            priorities.Add(E_Oprator.Plus, 0);
            priorities.Add(E_Oprator.Minus, 0);
            priorities.Add(E_Oprator.Ride, 1);
            priorities.Add(E_Oprator.Divide, 1);
            priorities.Add(E_Oprator.Modulo, 1);
            priorities.Add(E_Oprator.Power, 2);
        }
    }

    /// <summary>
    /// Reads one token at nPos and reports its length in nOutLength; End, None and Error leave it
    /// at -1, and Performe measures None tokens itself.
    /// </summary>
    private static E_Oprator GetOprater(string strExpression, int nPos,out int nOutLength)
    {
        nOutLength = -1;

        int nPosEx = nPos;
        if (nPosEx >= strExpression.Length)
        {
            return E_Oprator.End;
        }

        char c1 = strExpression[nPosEx];
        switch (c1)
        {
            case '+':
                {
                    nOutLength = 1;
                    return E_Oprator.Plus;
                }

            case '-':
                {
                    // A '-' here is always subtraction; only a '-' in the first position is
                    // treated as a sign, by Performe.
                    nOutLength = 1;
                    return E_Oprator.Minus;
                }

            case '*':
                {
                    nOutLength = 1;
                    return E_Oprator.Ride;
                }

            case '/':
                {
                    nOutLength = 1;
                    return E_Oprator.Divide;
                }

            case '%':
                {
                    nOutLength = 1;
                    return E_Oprator.Modulo;
                }

            case '^':
                {
                    nOutLength = 1;
                    return E_Oprator.Power;
                }

            case '>':
                {
                    nOutLength = 1;
                    return E_Oprator.Greater;
                }

            case '<':
                {
                    nOutLength = 1;
                    return E_Oprator.Less;
                }

            case '=':
                {
                    // "==" is the only two-character operator; a lone '=' returns Error.
                    if (strExpression.Length > nPosEx + 1 && strExpression[nPosEx + 1] == '=')
                    {
                        nOutLength = 2;
                        return E_Oprator.Equal;
                    }
                    else
                    {
                        return E_Oprator.Error; //"one =" is error; should be "=="
                    }
                }

            case '(':
                {
                    nOutLength = 1;
                    return E_Oprator.LeftBracket;
                }

            case ')':
                {
                    nOutLength = 1;
                    return E_Oprator.RightBracket;
                }
            case '?':
                {
                    nOutLength = 1;
                    return E_Oprator.TertiaryStart;
                }
            case ':':
                {
                    nOutLength = 1;
                    return E_Oprator.TertiaryEnd;
                }

            default:
                return E_Oprator.None;
        }
    }

    /// <summary>
    /// Returns null for brackets, Start and TertiaryEnd, so callers may only reduce operator kinds
    /// that build nodes.
    /// </summary>
    private static Oprator GetOpratorEleByOprator(Expression aExpression, E_Oprator eOprator)
    {
        switch (eOprator)
        {
            case E_Oprator.Plus:
            case E_Oprator.Minus:
            case E_Oprator.Ride:
            case E_Oprator.Divide:
            case E_Oprator.Modulo:
            case E_Oprator.Power:
                {
                    return new BinaryNumberOprator(aExpression) { eOprator = eOprator };
                }


            case E_Oprator.Greater:
            case E_Oprator.Less:
            case E_Oprator.Equal:
                {
                    return new BinaryCompareOprator(aExpression) { eOprator = eOprator };
                }

            case E_Oprator.TertiaryStart:
                {
                    // The node is tagged Tertiary, the value the ':', ')' and end-of-input loops
                    // look for at the second-to-last list slot.
                    return new TertiaryOprator(aExpression) { eOprator = E_Oprator.Tertiary };
                }


            default:
                {
                    return null;
                }

        }
    }

    public void Performe(string strExpression)
    {
        //remove '\n' ' '
        strExpression = strExpression.Replace("\n", "");
        // Because spaces are removed, "a + 1" and "a+1" parse the same; other whitespace such as
        // tabs is kept.
        strExpression = strExpression.Replace(" ", "");

        List<Element> aEleList = new List<Element>();
        // aEleList holds built subtrees and works as the operand stack; aStack holds pending
        // operators above the Start sentinel.
        Stack<E_Oprator> aStack = new Stack<E_Oprator>();

        aStack.Push(E_Oprator.Start);
        // An empty string makes strExpression[0] throw, which the catch below logs.
        try
        {
            //first character is '-',
            if (strExpression[0] == '-')
            {
                //"-obj*2+3" =  "0-obj*2+3"
                strExpression = "0" + strExpression;
            }
            
            // Each pass reads one token at nStrPos, handles it against the top of aStack, and
            // advances by the token's length.
            E_Oprator oprator;

            StringBuilder stringBulder = new StringBuilder();
            int nStrPos = 0;
            int oprateLength = 0;
            while (true)
            {
                oprator = aStack.Peek();

                E_Oprator temp = GetOprater(strExpression, nStrPos, out oprateLength);
                if (temp == E_Oprator.End)
                {
                    if(oprator == E_Oprator.Start)
                    {
                        break;
                    }

                    else if (oprator == E_Oprator.TertiaryEnd)
                    {
                        //close the last tertiary
                        while (!(aEleList[aEleList.Count - 2] is Oprator) ||
                            ((aEleList[aEleList.Count - 2] as Oprator).eOprator != E_Oprator.Tertiary))
                        {
                            // Operators pushed after ':' are reduced until the conditional node is
                            // second-to-last, so the last element is its complete third part.
                            oprator = aStack.Pop();
                            Oprator aEle = GetOpratorEleByOprator(this, oprator);
                            aEle.SetupPara(aEleList);
                            aEleList.Add(aEle);
                        }

                        (aEleList[aEleList.Count - 2] as TertiaryOprator).aPar3 = aEleList[aEleList.Count - 1];
                        aEleList.RemoveAt(aEleList.Count - 1);
                        // The TertiaryEnd marker is popped and the loop reruns on End with the
                        // next stack top, which closes enclosing conditionals the same way.
                        aStack.Pop();
                        continue;
                    }

                    // All remaining operators are reduced from the top down to Start, leaving one
                    // tree in aEleList.
                    while (aStack.Count > 0)
                    {
                        oprator = aStack.Peek();
                        if (oprator != E_Oprator.Start)
                        {
                            Oprator aEle = GetOpratorEleByOprator(this, oprator);
                            aEle.SetupPara(aEleList);
                            aEleList.Add(aEle);

                            aStack.Pop();                            
                        }
                        else
                        {
                            break;
                        }
                    }
                    break;
                }

                else if (temp == E_Oprator.LeftBracket)
                {
                    // '(' is absent from priorities, so the priority loop stops at it and
                    // operators inside the brackets are not reduced past it.
                    aStack.Push(temp);
                }

                else if (temp == E_Oprator.RightBracket)
                {
                    // Operators are reduced until the matching '(' is popped; the bracket itself
                    // leaves no node.
                    while (aStack.Count > 0 )
                    {
                        oprator = aStack.Pop();
                        if (oprator != E_Oprator.LeftBracket)
                        {
                            // A conditional still open at ')' gets its third part here before the
                            // bracket closes.
                            if (oprator == E_Oprator.TertiaryEnd)
                            {
                                while (!(aEleList[aEleList.Count - 2] is Oprator) ||
                                    ((aEleList[aEleList.Count - 2] as Oprator).eOprator != E_Oprator.Tertiary))
                                {
                                    oprator = aStack.Pop();
                                    Oprator aEle = GetOpratorEleByOprator(this, oprator);
                                    aEle.SetupPara(aEleList);
                                    aEleList.Add(aEle);
                                }

                                (aEleList[aEleList.Count - 2] as TertiaryOprator).aPar3 = aEleList[aEleList.Count - 1];
                                aEleList.RemoveAt(aEleList.Count - 1);
                            }
                            else
                            {
                                Oprator aEle = GetOpratorEleByOprator(this, oprator);
                                aEle.SetupPara(aEleList);
                                aEleList.Add(aEle);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                else if (temp == E_Oprator.TertiaryStart)
                {
                    while (aStack.Count > 0 )
                    {
                        // Pending operators are reduced only until the last element is Bool-typed,
                        // i.e. the condition is complete; for "a+1>2?" the '>' is reduced and the
                        // condition becomes aPar1.
                        if (aEleList[aEleList.Count - 1].GetRtType() == E_ReturnType.Bool)
                        {
                            break;
                        }

                        oprator = aStack.Pop();
                        Oprator aEle = GetOpratorEleByOprator(this, oprator);
                        aEle.SetupPara(aEleList);
                        aEleList.Add(aEle);
                    }

                    TertiaryOprator tempOprator1 = GetOpratorEleByOprator(this, temp) as TertiaryOprator;
                    
                    if (aEleList[aEleList.Count - 1].GetRtType() == E_ReturnType.Bool)
                    {
                        tempOprator1.aPar1 = aEleList[aEleList.Count - 1];
                    }
                    // The last element is removed whether or not it became aPar1, and the
                    // conditional node takes its place.
                    aEleList.RemoveAt(aEleList.Count - 1);

                    aEleList.Add(tempOprator1);
                    // TertiaryStart on the stack marks a conditional awaiting the value before
                    // ':'.
                    aStack.Push(temp);
                }

                else if (temp == E_Oprator.TertiaryEnd)
                {
                    // A conditional already past its own ':' is closed by taking the last element
                    // as its third part, before this ':' is handled.
                    while (aStack.Peek() == E_Oprator.TertiaryEnd)
                    {
                        oprator = aStack.Pop();
                        (aEleList[aEleList.Count - 2] as TertiaryOprator).SetupPara(aEleList);
                    }


                    while (!(aEleList[aEleList.Count - 2] is Oprator) ||
                        ((aEleList[aEleList.Count - 2] as Oprator).eOprator != E_Oprator.Tertiary))
                    {
                        // Operators since '?' are reduced until the conditional node is
                        // second-to-last, so the last element is its complete second part.
                        oprator = aStack.Pop();
                        Oprator aEle = GetOpratorEleByOprator(this, oprator);
                        aEle.SetupPara(aEleList);
                        aEleList.Add(aEle);
                    }

                    (aEleList[aEleList.Count - 2] as TertiaryOprator).aPar2 = aEleList[aEleList.Count - 1];
                    aEleList.RemoveAt(aEleList.Count - 1);

                    // The TertiaryStart marker is swapped for TertiaryEnd, marking that the third
                    // part comes next.
                    aStack.Pop();
                    aStack.Push(temp);
                }

                //not a oprator,it must be number or variable
                else if (temp == E_Oprator.None)
                {
                    stringBulder.Length = 0;

                    //process the a=="aa"
                    if (strExpression[nStrPos] == '"')
                    {
                        for (int i = nStrPos + 1; i < strExpression.Length; i++)
                        {
                            if (strExpression[i] == '"')
                            {
                                break;
                            }

                            stringBulder.Append(strExpression[i]);
                        }
                        // The two quote characters are counted in the length; a string with no
                        // closing quote runs to the end of the input.
                        oprateLength = stringBulder.Length + 2;

                        StringElement iNewStrEle = new StringElement(this, stringBulder.ToString());

                        aEleList.Add(iNewStrEle);
                    }

                    else
                    {
                        bool bHaveLetter = false;
                        // The operand runs while characters are digits, '.', letters or brackets,
                        // so "caster.level" and "x2" each stay one token.
                        for (int i = nStrPos; i < strExpression.Length; i++)
                        {
                            if (strExpression[i] >= '0' && strExpression[i] <= '9' || strExpression[i] == '.')
                            {
                                stringBulder.Append(strExpression[i]);
                            }
                            else if ((strExpression[i] >= 'a' && strExpression[i] <= 'z') ||
                                (strExpression[i] >= 'A' && strExpression[i] <= 'Z') ||
                                strExpression[i] == '[' || strExpression[i] == ']')
                            {
                                bHaveLetter = true;
                                stringBulder.Append(strExpression[i]);
                            }
                            else
                            {
                                break;
                            }
                        }
                        // A character outside these sets gives an empty token, and parsing it as a
                        // number throws and is caught below.
                        oprateLength = stringBulder.Length;

                        if (!bHaveLetter)
                        {
                            NumberElement aNumEle = new NumberElement(this);
                            // InvariantCulture reads "1.5" as one and a half under any device
                            // locale.
                            float fNumber = float.Parse(stringBulder.ToString(), CultureInfo.InvariantCulture);
                            aNumEle.fNumber = fNumber;
                            aEleList.Add(aNumEle);
                        }
                        else
                        {
                            VariableElement aVarEle = new VariableElement(this, stringBulder.ToString());
                            aEleList.Add(aVarEle);
                        }
                    }
                }

                else
                {
                    // The top operator is reduced while the incoming one binds no tighter; in
                    // "2+3*4" the '*' waits, while in "8-3-2" the first '-' is reduced when the
                    // second arrives, giving 3.
                    while (aStack.Contains(oprator))
                    {
                        //the priority that is lower may havn't assemble yet
                        if (priorities.ContainsKey(oprator) && priorities[temp] <= priorities[oprator])
                        {
                            Oprator aEle = GetOpratorEleByOprator(this, oprator);
                            aEle.SetupPara(aEleList);
                            aEleList.Add(aEle);

                            aStack.Pop();
                            oprator = aStack.Peek();
                        }
                        else
                        {
                            break;
                        }
                    }
                    aStack.Push(temp);
                }

                nStrPos += oprateLength;
            }

            //assemble the last element
            if (aEleList != null)
            {
                if (aEleList.Count < 1)
                {
                    return;
                }

                else
                {
                    // After complete reduction the list holds a single tree, which becomes the
                    // root.
                    m_aRootElement = aEleList[0];
                }
            }
        }

        catch (Exception)
        {
            // Every failure is logged with the whitespace-stripped input.
            LiteCommon.BLog.E("format expression erro:" + strExpression);
        }
    }

    /// <summary>
    /// Returns a boxed float for arithmetic, a bool for comparisons, or false when no parse has
    /// succeeded.
    /// </summary>
    public object Excute()
    {
        if (m_aRootElement != null)
        {
            return m_aRootElement.GetValue();
        }

        return false;
    }

    /// <summary>
    /// Shared by every VariableElement constructor, so names are parsed one at a time.
    /// </summary>
    private static StringBuilder sb = new StringBuilder();
    private static StringBuilder sb2 = new StringBuilder();
}
