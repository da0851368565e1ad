/*
 * Turns chat links in the input box into short numbered placeholders and back again. AddOneAttach
 * and InitInputData store each [url=...]...[/url] span once in m_ltAttachList and replace it with
 * a {#index name} token. GetFinalString later uses MatchIt to swap those tokens back for the
 * stored spans. Tokens stay valid only until ClearAttach or the next InitInputData empties the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Text.RegularExpressions;
using RENLABEX.Game;

public class CChatInputData {

    /// <summary>
    /// This lookbehind pattern matches only the digits after "{#" when a closing brace follows,
    /// e.g. 12 in {#12Sword}.
    /// </summary>
    private const string m_strId = @"(?<=\{#)[0-9]+(?=.*?\})";
    private bool m_bIsAt = false;
    /// <summary>
    /// A span's position in this list is the number written into its token, so entries must not be
    /// reordered while tokens are in the text.
    /// </summary>
    private List<string> m_ltAttachList = new List<string>();

    public CChatInputData() {

    }

    /// <summary>
    /// Text that is not a link comes back unchanged. A link already stored keeps its old index, so
    /// pasting it twice gives the same token both times.
    /// </summary>
    public string AddOneAttach(string strAttach) {
        if (!Regex.IsMatch(strAttach, @"\[url=[^\]]*\].*?\[/url\]")) {
            return strAttach;
        }

        //字典中是否已经存在
        int nIndex = m_ltAttachList.IndexOf(strAttach);
        if (nIndex < 0) {
            m_ltAttachList.Add(strAttach);
            nIndex = m_ltAttachList.Count - 1;
        }
        //拼接
        return GetStrName(strAttach, nIndex);

    }

    /// <summary>
    /// The name is the text between [url=...][u], an optional [c] and one or more six-hex-digit
    /// tags, and the closing [-]...[/u][/url]. For example, [url=x][u][ff0000]Sword[-][/u][/url] at
    /// index 0 gives {#0Sword]. MatchIt rebuilds tokens through this method, so changing it changes
    /// which tokens are restored.
    /// </summary>
    private string GetStrName(string strAttach, int nIndex) {
        string strName = Regex.Match(strAttach, @"(?<=\[url=[^\]]*\]\[u\](\[c\])*(\[[0-9,a-f,A-F]{6}\])+).*?(?=(\[-\])+(\[\/c\])*\[/u\]\[/url\])").Value;
        string strFinalName = string.Empty;
        // For names that hold this marker, the marker is removed and the first character and
        // everything from the last ")" onward are cut. For example, (12,34|56) becomes 12,34|56,
        // and its parts are then resolved and the result is put back in parentheses.
        if (strName.Contains("$Aq%0bO$")) {
            strName = strName.Replace("$Aq%0bO$", string.Empty);
            if (strName.Length > 1) {
                strName = strName.Substring(1, (strName.LastIndexOf(")") - 1));
            }
            string[] aSplit = strName.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Each comma-separated integer in the first part is looked up and the results are
            // joined. If any piece is not an integer, the first part is used as written. The
            // second part is looked up or appended as written, and any later parts are ignored.
            if (aSplit.Length >= 2) {
                if (!string.IsNullOrEmpty(aSplit[0])) {
                    string[] strSub = aSplit[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strSub.Length; i ++ ) {
                        int nTemp = 0;
                        if(int.TryParse(strSub[i], out nTemp)) {
                            strFinalName += CTools.GetTextByStrID(nTemp);
                        }
                        else {
                            strFinalName = aSplit[0];
                            break;
                        }
                    }
                    int nTemp1 = 0;
                    if(int.TryParse(aSplit[1], out nTemp1)) {
                        strFinalName += CTools.GetTextByStrID(nTemp1);
                    }
                    else {
                        strFinalName += aSplit[1];
                    }
                }
            }
            else if (aSplit.Length == 1) {
                int nTemp = 0;
                if (int.TryParse(aSplit[0], out nTemp)) {
                    strFinalName = CTools.GetTextByStrID(nTemp);
                }
                else {
                    strFinalName = aSplit[0];
                }
            }
            strFinalName = "(" + strFinalName + ")";
        }
        else {
            strFinalName = strName;
        }
        return "{#" + nIndex + strFinalName + "}";
    }

    public string AddOneAtAttach(string strAttach) {
        m_bIsAt = true;
        return GetStrName(strAttach);
    }

    /// <summary>
    /// Drops every [ff8e01] and [-] tag and joins what is left, e.g. [ff8e01]Bob[-] gives Bob.
    /// Input made only of these tags gives an empty string.
    /// </summary>
    private string GetStrName(string strAttach) {
        string[] aStrName = strAttach.Split(new string[] { "[ff8e01]", "[-]" }, StringSplitOptions.RemoveEmptyEntries);
        if (aStrName != null && aStrName.Length > 0) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < aStrName.Length; i ++ ) {
                sb.Append(aStrName[i]);
            }
            return sb.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearAttach() {
        m_ltAttachList.Clear();
    }

    public void SetBoolIsAt(bool bIsAt) {
        m_bIsAt = bIsAt;
    }

    /// <summary>
    /// The output is gathered in StringBuilderEx.Instance, and the local sb only joins the pieces
    /// after the first occurrence of atName.
    /// </summary>
    public string GetFinalString(string strInput, string atName = "") {
        string sPattern = @"\{#[0-9]+.*?\}";
        StringBuilder sb = new StringBuilder();
        if (!atName.Equals(string.Empty)) {
            if (strInput.Contains(atName)) {
                // The number of pieces sets the layout. No pieces means the input was only the
                // name. One piece after a leading name gives the name and then the restored text.
                // Otherwise the output is the first piece, the name, then the rest joined, e.g.
                // "hi @Bob" gives "hi " plus the tagged name.
                string[] aSplit = strInput.Split(new string[]{atName}, StringSplitOptions.RemoveEmptyEntries);
                if (aSplit.Length == 0) {
                    StringBuilderEx.Instance.Append(GetFinalAtString(atName));
                }
                else if (aSplit.Length == 1 && strInput.StartsWith(atName, StringComparison.Ordinal)) {
                    StringBuilderEx.Instance.Append(GetFinalAtString(atName));
                    StringBuilderEx.Instance.Append(Regex.Replace(aSplit[0], sPattern, new MatchEvaluator(MatchIt)));
                }
                else {
                    StringBuilderEx.Instance.Append(aSplit[0]);
                    StringBuilderEx.Instance.Append(GetFinalAtString(atName));
                    for (int i = 1; i < aSplit.Length; i ++ ) {
                        sb.Append(aSplit[i]);
                    }
                    string strSub = Regex.Replace(sb.ToString(), sPattern, new MatchEvaluator(MatchIt));
                    StringBuilderEx.Instance.Append(strSub);
                }
            }
            else {
                StringBuilderEx.Instance.Append(Regex.Replace(strInput, sPattern, new MatchEvaluator(MatchIt)));
            }
        }
        else {
            StringBuilderEx.Instance.Append(Regex.Replace(strInput, sPattern, new MatchEvaluator(MatchIt)));
        }
        return StringBuilderEx.Instance.Get();
    }

    /// <summary>
    /// Every non-empty run between braces is re-wrapped in braces inside [ff8e01]...[-], e.g.
    /// {a}{b} gives [ff8e01]{a}{b}[-] and Bob gives [ff8e01]{Bob}[-].
    /// </summary>
    public string GetFinalAtString(string atNameStr) {
        string[] aSplit = atNameStr.Split(new string[] { "{", "}" }, StringSplitOptions.RemoveEmptyEntries);
        if (aSplit != null) {
            StringBuilderEx.Instance.Append("[ff8e01]");
            for (int i = 0; i < aSplit.Length; i++) {
                StringBuilderEx.Instance.Append("{" + aSplit[i] + "}");
            }
            StringBuilderEx.Instance.Append("[-]");
            return StringBuilderEx.Instance.Get();
        }
        else {
            return string.Empty;
        }
    }

    public string GetFinalAtString(string strInput, string atName) {
        string sPattern = @"\{#[0-9]+.*?\}";
        if (!strInput.Contains(atName)) {
            return Regex.Replace(strInput, sPattern, new MatchEvaluator(MatchIt));    
        }
        else {
            return GetFinalString(strInput, atName);
        }
    }

    /// <summary>
    /// A token is restored only when its index is in range and rebuilding it from the stored link
    /// gives exactly the same text. Otherwise it is left as typed.
    /// </summary>
    private string MatchIt(Match match) {
        Match data = Regex.Match(match.Value, m_strId);
        if (!string.IsNullOrEmpty(data.Value)) {
            int nIndex;
            if (int.TryParse(data.Value, out nIndex) && m_ltAttachList!=null&&nIndex >= 0 && nIndex < m_ltAttachList.Count) {
                //必须写校验，因为使用移步录入文本的时候{#*}会因为输入了【】而被克隆，导致nIndex取不到，或者获得的值不对应，导致转换错误
                string strTemp = GetStrName(m_ltAttachList[nIndex], nIndex);
                if (strTemp == match.Value) {
                    return m_ltAttachList[nIndex];
                }
            }
        }
        return match.Value;
    }

    /// <summary>
    /// Indices restart at 0, so two different links in the history become {#0...} and {#1...}.
    /// </summary>
    public string InitInputData(string strInitString) {
        ClearAttach();
        return Regex.Replace(strInitString, @"\[url=[^\]]*\].*?\[/url\]", new MatchEvaluator(MatchHistory));
    }

    private string MatchHistory(Match match) {
        return AddOneAttach(match.Value);
    }
}
