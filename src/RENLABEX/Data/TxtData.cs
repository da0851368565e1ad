/*
 * Holds one row of the multi-language txtdata table, an id with its text and a type, and offers
 * helpers for using that text. Two nested converters turn a cell holding a text id, or a comma
 * list of ids, into TxtData rows looked up in Dict, so Dict must already be loaded when they run.
 * ToStringList splits the text into plain runs and {$...} tokens. The static methods wrap names in
 * quality color tags or pick formatted text for pets and camps.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using RENLABEX.Game;

namespace RENLABEX.Data
{
    [Serializable]
    [MutiLanguageCSVDataAttribute("txtdata")]
    public class TxtData : AData<TxtData>
    {
        #region static function
        /// <summary>
        /// Yields the row for a parsed id, or null when the value doesn't parse or no row has that
        /// id.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nId = 0;

                if (!TryParseDataString.To(_Val, out nId))
                {
                    return;
                }
                if (!AData<TxtData>.Dict.ContainsKey(nId))
                {
                    return;
                }
                _Obj = AData<TxtData>.Dict[nId];
            }
        }
        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Only string input is handled; anything else gives null, as do an empty list and
                // a lone "0".
                if (!(_Val is string)) { return; }

                string[] strIds = ((string)_Val).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strIds.Length == 0)
                {
                    return;
                }
                else if (strIds.Length == 1)
                {
                    if ("0" == strIds[0])
                    {
                        return;
                    }
                }
                // Each id fills its own slot, and ids with no row leave null there, so "12,99"
                // with no row 99 gives {row 12, null}.
                TxtData[] txtArray = new TxtData[strIds.Length];
                for (int i = 0; i < strIds.Length; i++)
                {
                    object obj;
                    m_Convert.To(strIds[i], out obj);
                    txtArray[i] = obj as TxtData;
                }
                _Obj = txtArray;
            }
            /// <summary>
            /// One converter instance is shared by every call of this converter.
            /// </summary>
            ConvertProperty m_Convert = new ConvertProperty();
        }
        #endregion
        [ParamProperty("txt")]
        public readonly string Txt = "";

        [ParamProperty("txt_type")]
        public readonly int TxtType = 0;
        /// <summary>
        /// Produces id|text, so row 5 with text Hello gives "5|Hello".
        /// </summary>
        public override string ToString()
        {
            return this.iId + "|" + Txt;
        }

        /// <summary>
        /// 转换为字符串list:处理了{$}的格式;
        /// </summary>
        /// <returns></returns>
        public IList<string> ToStringList()
        {
            // LeftStr is cut from the front after each piece, so every search starts at 0. "Hi
            // {$1} there" gives "Hi ", "{$1}" and " there", and an empty text gives an empty list.
            IList<string> Ret = new List<string>();
            string LeftStr = Txt;
            // 初始化临时变量
            int iStart = 0;
            string iLastMatchStr = "";
            // 读取入口
            while (iStart < LeftStr.Length)
            {
                // 如果 { 匹配 开始下一个处理
                int posBegin = LeftStr.IndexOf("{$", iStart);
                int posEnd = 0;
                // A token starts right at the front; otherwise the branch below takes plain text
                // up to the next {$ or the end.
                if (posBegin == 0)
                {
                    // This searches for the first '}' anywhere in the text. If no '}' exists,
                    // the rest of the text is taken as one token.
                    int posClose = LeftStr.IndexOf("}");
                    posEnd = posClose < 0 ? LeftStr.Length : posClose + "}".Length;
                    iLastMatchStr = LeftStr.Substring(posBegin, posEnd - posBegin);
                }
                else
                {
                    if (posBegin == -1)
                    {
                        posEnd = LeftStr.Length;
                    }
                    else
                    {
                        posEnd = posBegin;
                    }
                    posBegin = 0;
                    iLastMatchStr = LeftStr.Substring(posBegin, posEnd - posBegin);
                }
                Ret.Add(iLastMatchStr);
                // 裁剪 引用处理后的内容
                LeftStr = LeftStr.Remove(posBegin, posEnd - posBegin);// 因为posBegin肯定从0开始，所以这里posBegin没用

            }
            return Ret;
        }

        // 传入参数 匹配
        [Obsolete]
        public string ConverParamString(params string[] _params)
        {
            // Each pass finds the first '$', reads the single digit after it and replaces every
            // copy of that two-character marker with the matching argument. "A $0 B $1" with
            // ("x","y") gives "A x B y". It stops early once no '$' is left, and at most one
            // marker is handled per argument.
            string Ret = Txt;
            for (int i = 0; i < _params.Length; i++)
            {
                    int pos = Ret.IndexOf('$');
                    if ( pos < 0 )
                    {
                        return Ret;
                    }

                    int iTarget = 0;
                    if (int.TryParse(Ret.Substring(pos + 1, 1), out iTarget))
                    {
                        Ret = Ret.Replace(Ret.Substring(pos, 2), _params[iTarget]);
                    }
            }
            return Ret;
        }
        #region 将使用的字符串格式化

        /// <summary>
        /// Text ids listed in quality order; only GetCampColor reads it, at positions 2 and 4.
        /// </summary>
        static int[] m_aryNStrIdNameFormatByQuality = 
        { 
            90090657,   // 白 
            90090658,       // 绿
            90090659,      // 蓝
            90090660,     // 紫
            90090661,     // 橙
            90090662,     // 金
            90090663 };   // 红
        /// <summary>
        /// 物品名称转颜色字符串格式化
        /// </summary>
        /// <param name="nQuality"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static string GetItemNameFormatedByQuality(int nQuality, string strName)
        {
            //获取物品品质对应的颜色并格式化
            string strColor = null;
            // The int is cast to E_Quality, and None and White share a color. A value with no case
            // leaves strColor null, so the name is returned unchanged. For a tagged quality the
            // result has the form [c][color]name[-][/c].
            switch ((E_Quality)nQuality)
            {
                case E_Quality.E_Quality_None:
                case E_Quality.E_Quality_White:
                    strColor = "[ededed]";
                    break;
                case E_Quality.E_Quality_Green:
                    strColor = "[24ff71]";
                    break;
                case E_Quality.E_Quality_Blue:
                    strColor = "[62bbff]";
                    break;
                case E_Quality.E_Quality_Purple:
                    strColor = "[ff50fd]";
                    break;
                case E_Quality.E_Quality_Orange:
                    strColor = "[ff7418]";
                    break;
                case E_Quality.E_Quality_Gold:
                    strColor = "[ff000e]";
                    break;
                case E_Quality.E_Quality_Red:
                    strColor = "[ff000e]";
                    break;
                case E_Quality.E_Quality_BlackGold:
                    strColor = "[ffae22]";
                    break;
                case E_Quality.E_Quality_Platinum:
                    strColor = "[FFD800]";
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(strColor))
            {
                return string.Format("[c]{0}{1}[-][/c]", strColor, strName);
            }
            return strName;
        }
        /// <summary>
        /// 聊天中，物品名称转颜色字符串格式化
        /// </summary>
        /// <param name="nQuality"></param>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static string GetItemNameFormatedByChatItemQuality(int nQuality, string strName)
        {
            //获取物品品质对应的颜色并格式化
            string strColor = null;
            // Same shape as GetItemNameFormatedByQuality, with its own set of colors for chat.
            switch ((E_Quality)nQuality)
            {
                case E_Quality.E_Quality_None:
                case E_Quality.E_Quality_White:
                    strColor = "[ededed]";
                    break;
                case E_Quality.E_Quality_Green:
                    strColor = "[029810]";
                    break;
                case E_Quality.E_Quality_Blue:
                    strColor = "[0085ea]";
                    break;
                case E_Quality.E_Quality_Purple:
                    strColor = "[c102dd]";
                    break;
                case E_Quality.E_Quality_Orange:
                    strColor = "[ff5a00]";
                    break;
                case E_Quality.E_Quality_Gold:
                    strColor = "[ff000e]";
                    break;
                case E_Quality.E_Quality_Red:
                    strColor = "[f80101]";
                    break;
                case E_Quality.E_Quality_BlackGold:
                    strColor = "[ffae22]";
                    break;
                case E_Quality.E_Quality_Platinum:
                    strColor = "[FFD800]";
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(strColor))
            {
                return string.Format("[c]{0}{1}[-][/c]", strColor, strName);
            }
            return strName;
        }

        /// <summary>
        /// 宠物名称带颜色的字符 必须[/c]来结束自定义的颜色规则，否则可能破坏整体样式
        /// </summary>
        /// <param name="nQuality"></param>
        /// <returns></returns>
        public static string GetPetColorNameByQuality(int nQuality)
        {
            int _txtId = 0;
            // White, Green and any quality without a case leave the id at 0 and return an empty
            // string; other cases return the text of a fixed row.
            switch ((E_Quality)nQuality)
            {
                case E_Quality.E_Quality_White:
                        _txtId = 0;
                        break;
                case E_Quality.E_Quality_Green:
                        _txtId = 0;
                        break;
                case E_Quality.E_Quality_Blue:
                        _txtId = 90172095;
                        break;
                case E_Quality.E_Quality_Purple:
                        _txtId = 90172096;
                        break;
                case E_Quality.E_Quality_Orange:
                        _txtId = 90172097;
                        break;
                case E_Quality.E_Quality_Red:
                        _txtId = 90172098;
                        break;
                case E_Quality.E_Quality_BlackGold:
                        _txtId = 90172099;
                        break;
                case E_Quality.E_Quality_Platinum:
                        _txtId = 90172100;
                        break;
            }
            if (0 != _txtId)
            {
                return TxtData.Dict[_txtId].Txt;
            }
            return string.Empty;
        }

        // 获取阵营对应的颜色
        public static string GetCampColor(int Camp, string strName)
        {
            // The chosen text is used as a format string with the name as {0}. Camps 1 and -1 take
            // entries from the quality list, any other camp keeps the default, and an empty format
            // gives an empty string.
            string format = CTools.GetTextByStrID(90090169);// 默认白色
            switch (Camp)
            {
                case 1://守序
                    format = CTools.GetTextByStrID(m_aryNStrIdNameFormatByQuality[2]);
                    break;
                case -1://邪祟
                    format = CTools.GetTextByStrID(m_aryNStrIdNameFormatByQuality[4]);
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(format))
            {
                return string.Format(format, strName);
            }
            return "";
        }
        #endregion
    }

}
