/*
 * Static helpers for NGUI screens: wiring click, long-press and input-change listeners, measuring
 * and cutting display text with bbcode tags and per-language allowances, building and recycling
 * lists of child panels through a BomberUiLogicBase or a MemoryPool, mapping channel, quality,
 * task and login enums to text IDs, icon IDs, config entries or colour tags, converting world
 * positions to UI positions, and capturing a blurred screenshot through the nested BlurTools. The
 * list helpers share one pattern: grow the list to nCount, pass each kept item and its index to
 * the callback, release the surplus and trim the list. The text helpers reuse the static
 * StringBuilders sbRealText and sb, so they are meant for one thread at a time. The long-press
 * helpers and AsyncLoadUi drive their timing through TimeCallBack timers keyed on an object, and
 * GetBlurBackground caches the UI cameras and the blur material in static fields on first use.
 */
using System;
using RENLABEX.Ui;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using System.Linq;
using LiteExtra;
using System.Text.RegularExpressions;
using Atlas = UnityEngine.Sprite;
using System.Text;
using RENLABEX;
/// <summary>
/// UI使用工具
/// </summary>
public static class ToolsForUI
{
    const string const_AtlasRootPath = "Assets/Source_UI/UISource/Source_Atlas/";

    /// <summary>
    /// Shared buffer that GetRealText empties and refills on every call; being static, it makes
    /// GetRealText unsuitable for concurrent or reentrant use.
    /// </summary>
    private static StringBuilder sbRealText = new StringBuilder();
    /// <summary>
    /// True only while the handler from RegistWordNumberLimitCallBack writes truncated text back
    /// into an input; while it is set, a new registration returns without doing anything.
    /// </summary>
    static private bool m_bValueIsSetting = false;
    
    /// <summary>
    /// UI cameras sorted by ascending depth, filled from UICamera.list on the first
    /// GetBlurBackground call and reused afterwards, so UI cameras created later are not rendered
    /// into the blurred image.
    /// </summary>
    static List<Camera> statiCameras;
    /// <summary>
    /// Created on the first GetBlurBackground call and kept, so the blur material is built once.
    /// </summary>
    static BlurTools aBlur;
    #region ***** foreach  ******

    #region  **** 添加 IUIEventListener ******

    /// <summary>
    /// 点击界面事件
    /// </summary>
    /// <param name="eObject"></param>
    /// <param name="ClickFunction"></param>
    /// <returns></returns>
    static public bool AddClickEvent(this GameObject eObject, UIEventListener.VoidDelegate ClickFunction)
    {
        // Assigns, rather than adds to, onClick, so an earlier click handler on the same object is
        // replaced; false means nothing was wired, either because the object is null or no
        // listener was obtained.
        if (eObject == null)
        {
            return false;
        }
        UIEventListener iEvent = AddEvent(eObject);
        if (iEvent == null)
        {
            return false;
        }
        iEvent.onClick = ClickFunction;
        return true;
    }
    /// <summary>
    /// 点击界面事件
    /// </summary>
    /// <param name="comp"></param>
    /// <param name="ClickFunction"></param>
    /// <returns></returns>
    static public bool AddClickEvent(this Component comp, UIEventListener.VoidDelegate ClickFunction)
    {
        // Same as the GameObject overload but reached through the component; Unity's overloaded ==
        // makes a destroyed component count as null here.
        if (comp == null)
        {
            return false;
        }
        if (comp.gameObject == null)
        {
            return false;
        }
        UIEventListener iEvent = AddEvent(comp.gameObject);

        if (iEvent == null)
        {
            return false;
        }

        iEvent.onClick = ClickFunction;
        return true;
    }
    /// <summary>
    /// 添加事件监听触发器，不存在则自动添加
    /// </summary>
    /// <param name="aObj"></param>
    /// <returns></returns>
    public static UIEventListener AddEvent(GameObject aObj)
    {
        // Thin wrapper over UIEventListener.Get, which attaches a listener when the object has
        // none; the guard keeps a null object from reaching it.
        if (aObj == null)
        {
            return null;
        }
        UIEventListener iEvent = UIEventListener.Get(aObj);
        return iEvent;
    }

    #endregion
    #region *** Sting ***
    /// <summary>
    /// 获取字符长度 1中文 返回2 ，1英文返回1，
    /// </summary>
    /// <param name="strContent"></param>
    /// <returns></returns>
    public static int GetByteCount(string strContent)
    {
        // Characters below 127 count as one unit and every other character, Chinese or not, as
        // two, so "ab中" gives 4; strContent must not be null. CutStringByWordNumber's loop weighs
        // only the 0x4E00 to 0x9FFE range as two, so the two measures can differ for other
        // non-ASCII text.
        int length = 0;
        for (int i = 0; i < strContent.Length; i++)
        {
            if (strContent[i] < 127)
            {
                length++;
            }
            else
            {
                length += 2;
            }
        }
        return length;
    }

    /// <summary>
    /// 按最大字符数截取字符串，超出时以替换字符结尾
    /// </summary>
    /// <param name="strWord"></param>
    /// <param name="nLength"></param>
    /// <param name="strReplace"></param>
    /// <param name="bAddReplace"></param>
    /// <returns></returns>
    public static string GetTxtByWordMaxNum(this string strWord, int nLength, string strReplace = "…", bool bAddReplace = true)
    {
        // The budget nLength is first widened by a fixed amount for traditional Chinese, English
        // and Russian; languages without a case keep it as given. CutStringByWordNumber, called
        // below, adds its own smaller allowance on top of this one.
        switch (CGameMaster.Instance.CurLanguage)
        {
            case E_Language.ChineseLanguage_Traditions:
                nLength += 10;
                break;
            case E_Language.English:
                nLength += 18;
                break;
            case E_Language.Russian:
                nLength += 8;
                break;
            default:
                break;
        }
        int nMaxLength = nLength;
        int nReplaceLength = GetByteCount(strReplace);
        if (string.IsNullOrEmpty(strWord))
        {
            return string.Empty;
        }
        // Each character in the CJK block raises the budget by one, so a Chinese character, which
        // GetByteCount weighs as two, effectively costs one unit against nLength.
        for (int i = 0; i < strWord.Length; i++)
        {
            if (strWord[i] >= 0x4E00//十进制：19968
                && strWord[i] < 0x9FFF)//十进制：40959
            {
                nMaxLength++;
            }
        }
        string strResult = null;
        // Cutting happens only when the weighted length exceeds the budget and the cut succeeds;
        // room for the replacement is reserved by subtracting its own weight first. Example with
        // no language allowance, nLength 10 and "abcdefghijkl": weight 12 exceeds 10, the cut gets
        // 10 - 2 = 8 because the ellipsis weighs 2, keeps "abcdefgh", and the result is
        // "abcdefgh…". When the cut reports false the whole original string is returned.
        if (GetByteCount(strWord) > nMaxLength && CutStringByWordNumber(strWord, nMaxLength - nReplaceLength, out strResult, false))
        {
            if (bAddReplace)
            {
                // With bAddReplace false the text is still shortened by the replacement's width,
                // but nothing is appended.
                strResult += strReplace;
            }
            return strResult;
        }
        return strWord;
    }

    /// <summary>
    /// 指定字符数截取字符串
    /// </summary>
    /// <param name="strWord"></param>
    /// <param name="nLength"></param>
    /// <param name="strResult"></param>
    /// <param name="bCountWordNum"></param>
    /// <returns></returns> 
    public static bool CutStringByWordNumber(string strWord, int nLength, out string strResult, bool bCountWordNum = false)
    {
        // bCountWordNum only chooses how the whole string is measured against the limit: plain
        // character count or GetByteCount weights. The loop below always uses its own CJK
        // weighting regardless of this flag.
        int nWordLength = bCountWordNum ? strWord.Length : GetByteCount(strWord);
        // The per-language allowance is added here too, with smaller values than
        // GetTxtByWordMaxNum and the same values as CharacterLimitByWordNumber.
        switch (CGameMaster.Instance.CurLanguage)
        {
            case E_Language.ChineseLanguage_Traditions:
                nLength += 4;
                break;
            case E_Language.English:
                nLength += 12;
                break;
            case E_Language.Russian:
                nLength += 2;
                break;
            default:
                break;
        }
        if (nWordLength > nLength)
        {
            // Accumulates weight 2 for CJK characters and 1 for all others and cuts right after
            // the character that brings the total to nLength or beyond, so a CJK character can
            // carry the kept part one unit past nLength. Example with nLength 3 and "a中bc": a
            // gives 1, 中 gives 3, so "a中" is returned.
            int nCurLength = 0;
            int nPlusLength = 1;
            for (int i = 0; i < strWord.Length; i++)
            {
                if (strWord[i] >= 0x4E00//十进制：19968
                    && strWord[i] < 0x9FFF)//十进制：40959
                {
                    nPlusLength = 2;
                }
                else
                {
                    nPlusLength = 1;
                }

                nCurLength += nPlusLength;
                if (nCurLength >= nLength)
                {
                    strResult = strWord.Substring(0, i + 1);
                    return true;
                }
            }
        }
        // Reached when the string already fits, or when the loop ends without reaching nLength
        // because its weights sum lower than the measure used above; strResult is null either way,
        // and callers keep the original text.
        strResult = null;
        return false;
    }
    /// <summary>
    /// 根据当前语言调整字符数上限
    /// </summary>
    /// <param name="nLength"></param>
    /// <returns></returns> 
    public static int CharacterLimitByWordNumber(int nLength)
    {
        // Returns nLength plus the same per-language allowance CutStringByWordNumber applies, so a
        // limit sized here matches that cut; unlisted languages get nLength unchanged.
        switch (CGameMaster.Instance.CurLanguage)
        {
            case E_Language.ChineseLanguage_Traditions:
                nLength += 4;
                break;
            case E_Language.English:
                nLength += 12;
                break;
            case E_Language.Russian:
                nLength += 2;
                break;
            default:
                break;
        }
        return nLength;
    }

    /// <summary>
    /// 根据输入的字符串截取字符串，参数忽略 bbcode 长度
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string GetRealText(string str, bool mCharLimit, int mCharLimitCount = 30, string mCharLimitPlacement = "…")
    {
        // The shared builder is emptied first; ToString copies the result out, so later calls do
        // not alter strings already returned.
        sbRealText.Length = 0;
        if (mCharLimit)
        {

            int mLastLength = 0;
            bool tempBool = false;
            int mLength = 0;
            bool isFull = false;
            for (int i = 0; i < str.Length; i++)
            {
                int start = i;
                // NGUIText.ParseSymbol returns true when a bbcode symbol starts at i and moves i
                // past it; the symbol text is copied as is and never counted, and i is stepped
                // back one because the for loop advances it again.
                if (NGUIText.ParseSymbol(str, ref i, null,
				false, ref mLastLength, ref tempBool, ref tempBool, ref tempBool, ref tempBool, ref tempBool))
                {
                    sbRealText.Append(str.Substring(start, i - start));
                    --i;
                }
                else if (!isFull)
                {
                    // Characters at or above 19968 count as two, others as one. Once the total
                    // passes mCharLimitCount the placement string is written once and later plain
                    // characters are dropped, while later bbcode symbols are still copied so
                    // closing tags survive. Example with limit 3 and "ab中c": a is 1, b is 2, 中
                    // makes 4 and exceeds 3, so the output is "ab…".
                    if ((int)str[i] >= 19968)
                        mLength += 2;
                    else
                        mLength += 1;
                    if (mLength > mCharLimitCount)
                    {
                        sbRealText.Append(mCharLimitPlacement);
                        isFull = true;
                    }
                    else
                    {
                        sbRealText.Append(str[i]);
                    }
                }
            }
            return sbRealText.ToString();
        }
        else
        {
            // Without the limit flag the input comes back unmeasured and unchanged.
            return str;
        }
    }
    /// <summary>
    /// 获取字符串的字符数 忽略 bbcode 长度
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int GetRealTextLengthIgnoreBBCode(string str)
    {
        // Uses the same symbol-skipping walk as GetRealText but only sums the GetByteCount weight
        // of visible characters, so "[ff0000]ab[-]" measures 2.
        int mLastLength = 0;
        bool tempBool = false;
        int mLength = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (NGUIText.ParseSymbol(str, ref i, null,
                false, ref mLastLength, ref tempBool, ref tempBool, ref tempBool, ref tempBool, ref tempBool))
            {
                --i;
            }
            else
            {
                mLength += GetByteCount(str[i].ToString());
            }
        }
        return mLength;
    }
    #endregion
    #region *** UIInput ***
    /// <summary>
    /// 在文本输入框上为文本输入框的输入句柄值改变事件注册并监听一个可以限制输入字符个数回调事件
    /// </summary>
    /// <param name="aInput"></param>
    /// <param name="nNumber"></param>
    /// <param name="ReachLimitCallBack"></param>
    /// <param name="bCountWordNum"></param>
    public static void RegistWordNumberLimitCallBack(UIInput aInput, int nNumber, Action ReachLimitCallBack = null, bool bCountWordNum = false)
    {
        // Returns early for a missing input, or while a handler registered earlier is writing its
        // truncated value back.
        if (!aInput || m_bValueIsSetting)
        {
            return;
        }

        // NGUI's own characterLimit is switched off so that only the weighted cut below limits the
        // text.
        aInput.characterLimit = 0;
        EventDelegate.Callback aDelegateCallBack = delegate()
        {
            string strResult = null;
            // On every change the current value is cut to nNumber weighted units; only when a cut
            // actually happens is the value replaced and ReachLimitCallBack fired, so text within
            // the limit never triggers it.
            if (CutStringByWordNumber(aInput.value, nNumber, out strResult, bCountWordNum))
            {
                m_bValueIsSetting = true;

                aInput.value = strResult;

                m_bValueIsSetting = false;

                if (ReachLimitCallBack != null)
                    ReachLimitCallBack();
            }
        };

        // EventDelegate.Set replaces the onChange list with this one handler, so a second
        // registration on the same input keeps only the latest limit and drops any other onChange
        // handlers.
        EventDelegate.Set(aInput.onChange, aDelegateCallBack);
    }
    #endregion

    #endregion

    /// <summary>
    /// 添加子Panel
    /// </summary>
    /// <param name="ltItemList"></param>
    /// <param name="iLogic"></param>
    /// <param name="nCount"></param>
    /// <param name="strPanelName"></param>
    /// <param name="eveCallBack"></param>
    public static void AddPanelList<T>(ref List<T> ltItemList, BomberUiLogicBase iLogic, int nCount, string strPanelName, Transform transRoot, NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> eveCallBack) where T : BomberUiPanel
    {
        // Brings ltItemList to exactly nCount panels: missing ones are created through iLogic,
        // each kept panel is passed with its index to eveCallBack, and the surplus is released and
        // removed. Example: five panels and nCount 3 means the callback sees indices 0 to 2, while
        // panels 3 and 4 are released, removed from the UI and cut from the list. A null iLogic
        // leaves the list untouched.
        if (iLogic == null)
        {
            return;
        }

        if (ltItemList == null)
        {
            // ltItemList is passed by ref so a list created here becomes the caller's list.
            ltItemList = new List<T>(nCount);
        }
        while (ltItemList.Count < nCount)
        {
            T cItem;
            // A created object lacking T gets the component added, so every panel that joins the
            // list has UiLogic set.
            GameObject item = iLogic.AddPanelWithPathAndLoacalData(strPanelName, transRoot);
            if (item != null)
            {
                cItem = item.GetComponent<T>();
                if (cItem != null)
                {
                    cItem.UiLogic = iLogic;
                    ltItemList.Add(cItem);
                }
                else
                {
                    cItem = item.AddComponent<T>();
                    cItem.UiLogic = iLogic;
                    ltItemList.Add(cItem);
                }
            }
            else
            {
                // A creation failure is logged and stops the growth loop, so the list can end
                // shorter than nCount and only existing panels reach the callback.
                BLog.E(strPanelName + "  is  Null");
                break;
            }
        }
        for (int i = 0; i < ltItemList.Count; i++)
        {
            // 显示有效的对象
            if (i < nCount)
            {
                if (eveCallBack != null)
                {
                    eveCallBack(ltItemList[i], i);
                }
            }
            // 关闭不用的对象
            else if (ltItemList[i] != null)
            {
                // Surplus panels are released, then their GameObjects removed through iLogic; the
                // list entries themselves are dropped afterwards by RemoveRange.
                ltItemList[i].Release();
                iLogic.RemovePanel(ltItemList[i].gameObject);
            }
        }
        if (ltItemList.Count > nCount)
        {
            ltItemList.RemoveRange(nCount, ltItemList.Count - nCount);
        }
        if (eveCallBack != null)
        {
            eveCallBack = null;
        }
    }
    /// <summary>
    /// Same grow, update and trim cycle as AddPanelList for bare GameObjects: no component is
    /// fetched, whatever the creation call returns, null included, is added and passed to the
    /// callback, and surplus objects are removed without a Release step.
    /// </summary>
    public static void AddObjList(ref List<GameObject> ltItemList, BomberUiLogicBase iLogic, int nCount, string strPanelName, Transform transRoot, NGUIDesignerBase.DelegateNGUIDesignerUpdateObj eveCallBack)
    {
        if (iLogic == null)
        {
            return;
        }

        if (ltItemList == null)
        {
            ltItemList = new List<GameObject>(nCount);
        }
        while (ltItemList.Count < nCount)
        {
            GameObject item = iLogic.AddPanelWithPathAndLoacalData(strPanelName, transRoot);
            ltItemList.Add(item);
        }
        for (int i = 0; i < ltItemList.Count; i++)
        {
            // 显示有效的对象
            if (i < nCount)
            {
                if (eveCallBack != null)
                {
                    eveCallBack(ltItemList[i], i);
                }
            }
            // 关闭不用的对象
            else if (ltItemList[i] != null)
            {
                iLogic.RemovePanel(ltItemList[i].gameObject);
            }
        }
        if (ltItemList.Count > nCount)
        {
            ltItemList.RemoveRange(nCount, ltItemList.Count - nCount);
        }
    }

    /// <summary>
    /// 判断是否属于该平台
    /// </summary>
    /// <returns></returns>
    public static bool JudgeBelongPlatform()
    {
        // True in the editor and in desktop players, and on any platform when CGameMaster's
        // DebugLogin is set.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.LinuxPlayer ||
            CGameMaster.Instance.DebugLogin)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断是否属于手机平台
    /// </summary>
    /// <returns></returns>
    public static bool JudgeBelongPhonePlatform()
    {
        // Only the iOS and Android players count; editor runs return false here even with
        // DebugLogin set.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 清除多余UI对象
    /// </summary>
    /// <param name="ltItemList"></param>
    /// <param name="iLogic"></param>
    public static void ClearObjList(ref List<GameObject> ltItemList, BomberUiLogicBase iLogic)
    {
        // Removes every non-null entry through iLogic and then sets the caller's reference to
        // null; the list object is not cleared, so any other reference to it still holds the
        // removed entries. iLogic must be non-null whenever the list has non-null entries.
        if (ltItemList != null)
        {
            for (int i = 0; i < ltItemList.Count; i++)
            {
                if (ltItemList[i] != null)
                {
                    iLogic.RemovePanel(ltItemList[i].gameObject);
                }
            }
            ltItemList = null;
        }
    }
    /// <summary>
    /// 移除字符串中的空格和换行（\n）
    /// </summary>
    /// <param name="strValue"></param>
    /// <returns></returns>
    public static string GetStringValueRemove(string strValue)
    {
        // Every "\n" and every space is removed; carriage returns, tabs and other whitespace stay.
        // When neither is present the same string instance comes back; strValue must not be null.
        string strChange = null;
        if (strValue.IndexOf("\n") != -1 && strValue.IndexOf(" ") != -1)
        {
            strChange = strValue.Replace("\n", string.Empty);
            strChange = strChange.Replace(" ", string.Empty);
        }
        else if (strValue.IndexOf("\n") != -1)
        {
            strChange = strValue.Replace("\n", string.Empty);
        }
        else if (strValue.IndexOf(" ") != -1)
        {
            strChange = strValue.Replace(" ", string.Empty);
        }
        if (strChange != null)
        {
            return strChange;
        }

        return strValue;
    }

    /// <summary>
    /// 移除字符串中的 换行（\n）
    /// </summary>
    /// <param name="strValue"></param>
    /// <returns></returns>
    public static string GetStringValueRemoveLineFeed(string strValue)
    {
        // Removes only "\n", so a "\r\n" pair leaves its "\r"; the input instance is returned when
        // there is no line feed.
        string strChange = null;
        if (strValue.IndexOf("\n") != -1)
        {
            strChange = strValue.Replace("\n", string.Empty);
        }

        if (strChange != null)
        {
            return strChange;
        }

        return strValue;
    }
    /// <summary>
    /// 清除多余UI对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ltItemList"></param>
    /// <param name="iLogic"></param>
    /// <param name="eveCallBack"></param>
    public static void ClearPanelList<T>(ref List<T> ltItemList, BomberUiLogicBase iLogic, NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> eveCallBack) where T : BomberUiPanel
    {
        // Tears down the whole list: each non-null panel is passed to eveCallBack with its index,
        // then released and removed through iLogic, and finally the list is cleared and the
        // caller's reference set to null. The callback here runs before Release, whereas
        // ClearPanellListPools calls it after Release.
        if (ltItemList != null)
        {
            for (int i = 0; i < ltItemList.Count; i++)
            {
                if (ltItemList[i] != null)
                {
                    if (eveCallBack != null)
                    {
                        eveCallBack(ltItemList[i], i);
                    }
                    ltItemList[i].Release();
                    iLogic.RemovePanel(ltItemList[i].gameObject);
                }
            }
            ltItemList.Clear();
            ltItemList = null;
        }
    }

    /// <summary>
    /// 清除多余UI对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ltItemList"></param>
    /// <param name="iLogic"></param>
    public static void ClearPanelList<T>(ref List<T> ltItemList, BomberUiLogicBase iLogic) where T : BomberUiPanel
    {
        // Same teardown without a callback; both the list contents and the caller's reference are
        // cleared.
        if (ltItemList != null)
        {
            for (int i = 0; i < ltItemList.Count; i++)
            {
                if (ltItemList[i] != null)
                {
                    ltItemList[i].Release();
                    iLogic.RemovePanel(ltItemList[i].gameObject);
                }
            }
            ltItemList.Clear();
            ltItemList = null;
        }
    }

    /// <summary>
    /// 清除多余UI对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="pools"></param>
    /// <param name="ltItemList"></param>
    public static void ClearPanelListPools<T>(MemoryPool<T> pools, List<T> ltItemList) where T : BomberUiPanel
    {
        // Returns panels to the pool instead of removing them from the UI. A null pool returns
        // before touching the list, and the list is emptied but kept, since it is not passed by
        // ref.
        if (pools == null) return;
        if (ltItemList != null)
        {
            for (int i = 0; i < ltItemList.Count; i++)
            {
                if (ltItemList[i] != null)
                {
                    ltItemList[i].Release();
                    pools.Despawn(ltItemList[i]);
                }
            }
            ltItemList.Clear();
        }
    }

    /// <summary>
    /// 清除多余UI对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="pools"></param>
    /// <param name="ltItemList"></param>
    /// <param name="eveCallBack"></param>
    public static void ClearPanellListPools<T>(MemoryPool<T> pools, List<T> ltItemList, NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> eveCallBack) where T : BomberUiPanel
    {
        // Like ClearPanelListPools, but each panel is handed to eveCallBack after Release and
        // before it goes back to the pool.
        if (pools == null) return;
        if (ltItemList != null)
        {
            for (int i = 0; i < ltItemList.Count; i++)
            {
                if (ltItemList[i] != null)
                {
                    ltItemList[i].Release();
                    if (eveCallBack != null)
                    {
                        eveCallBack(ltItemList[i], i);
                    }
                    pools.Despawn(ltItemList[i]);
                }
            }
            ltItemList.Clear();
        }
    }


    /// <summary>
    /// 添加子UI  通过池  提高创建效率
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="pools"></param>
    /// <param name="ltItemList"></param>
    /// <param name="iLogic"></param>
    /// <param name="nCount"></param>
    /// <param name="eveCallBack"></param>
    public static void AddPanelListPools<T>(MemoryPool<T> pools, List<T> ltItemList, BomberUiLogicBase iLogic, int nCount, NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<T> eveCallBack) where T : BomberUiPanel
    {
        // Spawns nCount new panels and appends them to whatever the list already holds, then
        // passes the first nCount entries to eveCallBack and despawns the rest. From an empty list
        // the result is exactly nCount spawned panels; with two panels already present and nCount
        // 3, five exist after spawning, indices 0 to 2 (two old, one new) are updated and the last
        // two new ones go straight back to the pool. A null from Spawn is skipped, so the list can
        // end shorter.
        if (pools == null || ltItemList == null) return;

        for (int i = 0, _len = nCount; i < _len; ++i)
        {
            T cItem = pools.Spawn();
            if (cItem != null)
            {
                cItem.UiLogic = iLogic;
                ltItemList.Add(cItem);
            }
        }
        for (int i = 0; i < ltItemList.Count; i++)
        {
            // 显示有效的对象
            if (i < nCount)
            {
                if (eveCallBack != null)
                {
                    eveCallBack(ltItemList[i], i);
                }
            }
            // 关闭不用的对象
            else if (ltItemList[i] != null)
            {

                pools.Despawn(ltItemList[i]);
            }
        }
        if (ltItemList.Count > nCount)
        {
            ltItemList.RemoveRange(nCount, ltItemList.Count - nCount);
        }
    }

    /// <summary>
    /// 根据频道 枚举 返回频道显示的文字
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public static string GetChannelNameByChannelType(E_ChannelType eType)
    {
        // Subtracting one turns the enum's integer value into a zero-based index into arrChannels,
        // so a value of 3 reads arrChannels[2]; an index outside the array or a null entry gives
        // an empty string.
        int nType = (int)eType - 1;
        string strChannel = string.Empty;
        TxtData[] arrTemp = GameConfigData.Get().arrChannels;
        int nIndex = 0;
        // The switch only picks the prefix text ID; channel types without a case keep 0 and are
        // passed to the text lookup with that value.
        switch (eType)
        {
            case E_ChannelType.World:
                nIndex = 90090664;
                break;
            case E_ChannelType.Territory:
                nIndex = 90090665;
                break;
            case E_ChannelType.System:
                nIndex = 90090666;
                break;
            case E_ChannelType.Community:
                nIndex = 90090667;
                break;
            case E_ChannelType.Team:
                nIndex = 90090668;
                break;
            case E_ChannelType.Personal:
                nIndex = 90090669;
                break;
        }

        if (arrTemp != null && nType >= 0 && nType < arrTemp.Length)
        {
            if (arrTemp[nType] != null)
            {
                // Result is the prefix text, then the channel text inside square brackets, then a
                // closing [-] tag.
                strChannel = CTools.GetTextByStrID(nIndex) + "[" + arrTemp[nType].Txt + "][-]";
            }
        }

        return strChannel;
    }

    /// <summary>
    /// 根据频道 枚举 返回设置频道显示的文字
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public static string GetSettingChannelNameByChannelType(E_ChannelType eType)
    {
        // Same lookup as GetChannelNameByChannelType but offset by two into arrSettingChannels, so
        // enum value 2 maps to index 0, and the channel text is appended without brackets.
        int nType = (int)eType - 2;
        string strChannel = string.Empty;
        TxtData[] arrTemp = GameConfigData.Get().arrSettingChannels;
        int nIndex = 0;
        switch (eType)
        {
            case E_ChannelType.World:
                nIndex = 90090664;
                break;
            case E_ChannelType.Territory:
                nIndex = 90090665;
                break;
            case E_ChannelType.System:
                nIndex = 90090666;
                break;
            case E_ChannelType.Community:
                nIndex = 90090667;
                break;
            case E_ChannelType.Team:
                nIndex = 90090668;
                break;
            case E_ChannelType.Personal:
                nIndex = 90090669;
                break;
        }

        if (arrTemp != null && nType >= 0 && nType < arrTemp.Length)
        {
            if (arrTemp[nType] != null)
            {
                strChannel = CTools.GetTextByStrID(nIndex) + arrTemp[nType].Txt + "[-]";
            }
        }
        return strChannel;
    }

    /// <summary>
    /// 添加 颜色编码
    /// </summary>
    /// <param name="aColor"></param>
    /// <param name="strTxt"></param>
    /// <returns></returns>
    public static string AddColorCode(UnityEngine.Color aColor, string strTxt)
    {
        // Encodes the colour with NGUIText.EncodeColor and leaves the wrapping of strTxt to
        // TTools.GetOnlyColorText.
        return TT.Engine.TTools.GetOnlyColorText(NGUIText.EncodeColor(aColor), strTxt);
    }

    /// <summary>
    /// 设置频道 Sprite
    /// </summary>
    /// <param name="m_uiSprChannel"></param>
    /// <param name="e_ChannelType"></param>
    /// <param name="iDesigner"></param>
    public static void SetChannelSpr(UISprite m_uiSprChannel, E_ChannelType e_ChannelType, NGUIPanelBase iDesigner)
    {
        // Nothing happens when the sprite is missing, and types without a case leave it as it was.
        // iDesigner is used unchecked, so it must be non-null whenever a sprite is passed.
        // Personal and End share one icon ID.
        if (m_uiSprChannel)
        {
            switch (e_ChannelType)
            {
                case E_ChannelType.World:
                    iDesigner.SetIcon(m_uiSprChannel, 91201204);
                    break;
                case E_ChannelType.System:
                    iDesigner.SetIcon(m_uiSprChannel, 91201906);
                    break;
                case E_ChannelType.Territory:
                    iDesigner.SetIcon(m_uiSprChannel, 91201202);
                    break;
                case E_ChannelType.Community:
                    iDesigner.SetIcon(m_uiSprChannel, 91201203);
                    break;
                case E_ChannelType.Team:
                    iDesigner.SetIcon(m_uiSprChannel, 91201205);
                    break;
                case E_ChannelType.Live:
                    iDesigner.SetIcon(m_uiSprChannel, 91204347);
                    break;
                case E_ChannelType.Personal:
                    iDesigner.SetIcon(m_uiSprChannel, 91201207);
                    break;
                case E_ChannelType.Activity:
                    iDesigner.SetIcon(m_uiSprChannel, 91202692);
                    break;
                case E_ChannelType.End:
                    iDesigner.SetIcon(m_uiSprChannel, 91201207);
                    break;

            }
        }
    }
    /// <summary>
    /// 设置频道迷你 Sprite
    /// </summary>
    /// <param name="m_uiSprChannel"></param>
    /// <param name="e_ChannelType"></param>
    /// <param name="iDesigner"></param>
    public static void SetChannelMiniSpr(UISprite m_uiSprChannel, E_ChannelType e_ChannelType, NGUIPanelBase iDesigner)
    {
        // Mini variant with its own icon IDs; it covers fewer channel types than SetChannelSpr, so
        // Live, Activity and End leave the mini sprite unchanged.
        if (m_uiSprChannel)
        {
            switch (e_ChannelType)
            {
                case E_ChannelType.World:
                    iDesigner.SetIcon(m_uiSprChannel, 91201211);
                    break;
                case E_ChannelType.System:
                    iDesigner.SetIcon(m_uiSprChannel, 91201907);
                    break;
                case E_ChannelType.Territory:
                    iDesigner.SetIcon(m_uiSprChannel, 91201209);
                    break;
                case E_ChannelType.Community:
                    iDesigner.SetIcon(m_uiSprChannel, 91201213);
                    break;
                case E_ChannelType.Team:
                    iDesigner.SetIcon(m_uiSprChannel, 91201208);
                    break;
                case E_ChannelType.Personal:
                    iDesigner.SetIcon(m_uiSprChannel, 91201212);
                    break;

            }
        }
    }

    /// <summary>
    /// Creates the prefab at strPath under trsRoot through iLogic and returns its T component. When
    /// the created object has no T it is handed back to iLogic.RemovePanel and null is returned;
    /// iLogic must be non-null.
    /// </summary>
    public static T CreateOnePanel<T>(string strPath, BomberUiLogicBase iLogic, Transform trsRoot) where T : BomberUiPanel
    {
        GameObject go = iLogic.AddPanelWithPathAndLoacalData(strPath, trsRoot);
        T cScript = null;
        if (go)
        {
            cScript = go.GetComponent<T>();
            if (!cScript)
            {
                iLogic.RemovePanel(go);
            }
            go.transform.localScale = Vector3.one;
        }
        return cScript;
    }

    /// <summary>
    /// 创建panel并确定深度
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="aDesigner"></param>
    /// <param name="nDepth"></param>
    /// <returns></returns>
    public static T CreateOnePanel<T>(string strPath, BomberUiLogicBase iLogic, Transform trsRoot, NGUIDesignerBase aDesigner, out int nDepth) where T : BomberUiPanel
    {
        // The new panel's UIPanel depth is copied from the designer's UIPanel and reported through
        // nDepth; nDepth stays 0 when the panel, the designer or either UIPanel is missing.
        T cScript = CreateOnePanel<T>(strPath, iLogic, trsRoot);
        nDepth = 0;
        if (cScript)
        {
            UIPanel cUiPanel = cScript.GetComponent<UIPanel>();
            if (aDesigner && cUiPanel)
            {
                UIPanel cDesignerPanel = aDesigner.GetComponent<UIPanel>();
                if (cDesignerPanel)
                {
                    cUiPanel.depth = cDesignerPanel.depth;
                    nDepth = cDesignerPanel.depth;
                }
            }
        }
        return cScript;
    }
    /// <summary>
    /// 下一帧调用方法
    /// </summary>
    /// <param name="callBack"></param>
    public static void NextFrameCall(object obj, Action callBack)
    {
        // The wrapper ignores the object TimeCallBack passes in and checks callBack only when the
        // frame has passed; obj is the key the one-frame delay is registered under.
        TimeCallBack.DelegateHowManyFramesAfterCallBack aCallBack = delegate(object foobar)
        {
            if (callBack != null)
                callBack();
        };
        TimeCallBack.BeginForHowManyFramesAfterCallBack(obj, 1, aCallBack);
    }
    #region 聊天
    /// <summary>
    /// Maps the message's channel to a text ID and returns that text; Personal and End share one
    /// ID, and a null message or a channel without a case gives an empty string.
    /// </summary>
    public static string GetMiniChatItemLabelColorByChatInfo(CLogicSocial.CChatMsgInfo aInfo)
    {

        string strColorName = string.Empty;

        if (aInfo != null)
        {
            switch (aInfo.m_eChannelType)
            {
                case E_ChannelType.Territory:
                    strColorName = CTools.GetTextByStrID(90160869);
                    break;
                case E_ChannelType.World:
                    strColorName = CTools.GetTextByStrID(90160870);
                    break;
                case E_ChannelType.Community:
                    strColorName = CTools.GetTextByStrID(90160871);
                    break;
                case E_ChannelType.System:
                    strColorName = CTools.GetTextByStrID(90160872);
                    break;
                case E_ChannelType.Personal:
                    strColorName = CTools.GetTextByStrID(90160873);
                    break;
                case E_ChannelType.End:
                    strColorName = CTools.GetTextByStrID(90160873);
                    break;
                case E_ChannelType.Team:
                    strColorName = CTools.GetTextByStrID(90160874);
                    break;
            }
        }
        return strColorName;
    }
    /// <summary>
    /// Chooses a colour text in this order: a message without a positive role ID uses one text when
    /// it has no sender name and another when it has one; otherwise a chat pop, when nChatPopId is
    /// set and found, formats its pop_title_color into text 90201134, and then Personal and
    /// Activity channels have their own texts. Any branch whose text is empty, and a null message,
    /// falls through to text 90090676; an empty string comes back only when that is empty too.
    /// </summary>
    public static string GetChatItemLabelColorByChatInfo(CLogicSocial.CChatMsgInfo aInfo)
    {
        string strColorName = null;
        if (aInfo != null)
        {
            if (aInfo.m_nRoleId <= 0)
            {
                if (string.IsNullOrEmpty(aInfo.m_strFromName))
                {
                    if (GetColorByTxtId(90090675, ref strColorName))
                    {
                        return strColorName;
                    }
                }
                else
                {
                    if (GetColorByTxtId(90090677, ref strColorName))
                    {
                        return strColorName;
                    }
                }
            }
            else
            {
                if (aInfo.nChatPopId != 0)
                {
                    ChatPopData tempData = null;
                    // A missing or null chat pop entry is not an error; the channel rules below
                    // still apply.
                    if (AData<ChatPopData>.Dict.TryGetValue(aInfo.nChatPopId, out tempData) && tempData != null)
                    {
                        return CTools.GetTextByStrID(90201134, tempData.pop_title_color);
                    }
                }

                if (aInfo.m_eChannelType == E_ChannelType.Personal)
                {
                    if (GetColorByTxtId(90091059, ref strColorName))
                    {
                        return strColorName;
                    }
                }
                else if (aInfo.m_eChannelType == E_ChannelType.Activity)
                {
                    if (GetColorByTxtId(90161063, ref strColorName))
                    {
                        return strColorName;
                    }
                }
            }
        }

        if (GetColorByTxtId(90090676, ref strColorName))
        {
            return strColorName;
        }

        return string.Empty;
    }

    /// <summary>
    /// Writes aColor only when the text is non-empty, so on false the caller's variable keeps
    /// whatever it held before.
    /// </summary>
    private static bool GetColorByTxtId(int nId, ref string aColor)
    {
        string strResult = CTools.GetTextByStrID(nId);
        if (!string.IsNullOrEmpty(strResult))
        {
            aColor = strResult;
            return true;
        }

        return false;
    }

    /// <summary>
    /// cn 颜色规则转 为颜色规则
    /// </summary>
    /// <param name="text">[00ff00]>>先锋技模块[-]有三部分</param>
    /// <returns>[c][00ff00]>>先锋技模块[-][/c]有三部分</returns>
    internal static string AddColorShellCode(string text)
    {
        // The lookbehind skips colour heads already preceded by [c] and the lookahead skips [-]
        // already followed by [/c], so running the method twice does not nest wrappers. Example:
        // "[c][ff0000]a[-][/c][00ff00]b[-]" becomes "[c][ff0000]a[-][/c][c][00ff00]b[-][/c]".
        text = Regex.Replace(text, "(?<!\\[c\\])\\[[0-9,a-f,A-F]{6}\\]", RePlaceColorHead);
        text = Regex.Replace(text, "\\[-\\](?!\\[\\/c\\])", RePlaceColorEnd);
        return text;
    }

    /// <summary>
    /// 正则 替换 增加起始标签
    /// </summary>
    /// <param name="match"></param>
    /// <returns></returns>
    static string RePlaceColorHead(Match match)
    {
        // MatchEvaluator for AddColorShellCode that keeps the matched colour head and puts [c]
        // before it.
        return "[c]" + match.Value;
    }

    /// <summary>
    /// 正则 替换 增加结尾标签
    /// </summary>
    /// <param name="match"></param>
    /// <returns></returns>
    static string RePlaceColorEnd(Match match)
    {
        // MatchEvaluator for AddColorShellCode that keeps the matched [-] and puts [/c] after it.
        return match.Value + "[/c]";
    }

    #endregion


    /// <summary>
    /// 添加持续按压触发
    /// </summary>
    /// <param name="callBack"></param>
    public static void AddLongPressEventListener(GameObject objTarget, Action<bool> callBack, float fTime = 0.2f)
    {
        // Adapts a bool-only callback to the general overload with object-typed data set to null,
        // so it receives true once the hold time passes and false on release or drag.
        Action<bool, object> aCallBack = (bool bState, System.Object aData) =>
        {
            if (callBack != null)
            {
                callBack(bState);
            }
        };
        ToolsForUI.AddLongPressEventListener(objTarget, aCallBack, null, fTime);
    }

    /// <summary>
    /// 添加持续按压触发
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="callBack"></param>
    public static void AddLongPressEventListener<T>(GameObject objTarget, Action<T> callBack, T data, float fTime = 0.2f)
    {
        // Forwards only the true state, so callBack fires when the hold time has passed and
        // releases or drags are ignored; data is captured here and handed back unchanged.
        Action<bool, T> aCallBack = (bool bState, T aData) =>
        {
            if (bState && callBack != null)
            {
                callBack(data);
            }
        };
        ToolsForUI.AddLongPressEventListener(objTarget, aCallBack, data, fTime);
    }

    /// <summary>
    /// 添加持续短压并触发
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="objTarget"></param>
    /// <param name="callBack"></param>
    /// <param name="fTime"></param>
    public static void AddLongPressEventListener<T>(GameObject objTarget, Action<bool, T> callBack, T data, float fTime = 0.2f)
    {
        // A press starts a timer of fTime seconds keyed on objTarget; when it runs out the timer
        // is stopped and callBack gets true. Release and any drag stop the timer and send false,
        // and release sends false even after true was sent, so a completed hold produces true
        // followed by false. The onPress and onDrag handlers assigned here replace any already on
        // the object.
        if (objTarget == null)
        {
            return;
        }

        UIEventListener.BoolDelegate aPressCallBack = delegate(GameObject go, bool bPress)
        {
            if (bPress)
            {
                // Stopping first keeps a repeated press from leaving an earlier timer running
                // beside the new one.
                TimeCallBack.StopAllSelf(objTarget);

                TimeCallBack.DelegateNormalCallBack beginCallBack = delegate(object foobar)
                {
                    // The timer stops itself when it fires, so callBack(true) is sent at most once
                    // per press.
                    TimeCallBack.StopAllSelf(objTarget);
                    if (callBack != null)
                    {
                        callBack(true, data);
                    }
                };
                TimeCallBack.BeginForNormalCallBack(objTarget, fTime, beginCallBack);
            }
            else
            {
                TimeCallBack.StopAllSelf(objTarget);
                if (callBack != null)
                {
                    callBack(false, data);
                }
            }
        };

        UIEventListener.VectorDelegate aDragCallBack = delegate(GameObject go, Vector2 vDelta)
        {
            TimeCallBack.StopAllSelf(objTarget);
            if (callBack != null)
            {
                callBack(false, data);
            }
        };
        UIEventListener.Get(objTarget).onPress = aPressCallBack;
        UIEventListener.Get(objTarget).onDrag = aDragCallBack;
    }
    /// <summary>
    /// 设置拖拽到的坐标
    /// </summary>
    /// <param name="mDrag"></param>
    /// <param name="target"></param>
    public static void SetScrollViewPosition(UIScrollView mDrag, Vector3 target)
    {
        // Moves the panel transform to target and shifts clipOffset by the opposite amount, so the
        // clip region stays in place while the content moves under it. Example: moving from (0,0)
        // to (0,100) lowers the clip offset's y by 100. Scrollbars are then refreshed for the new
        // position.
        if (mDrag == null || mDrag.panel == null)
        {
            return;
        }
        Transform trs = mDrag.panel.transform;
        Vector3 vTemp = trs.localPosition;
        trs.localPosition = target;

        // Now apply drag in the opposite direction to actually move this item into the target position

        Vector3 vStillChange = target - vTemp;
        Vector2 vClipOffset = mDrag.panel.clipOffset;
        vClipOffset.x -= vStillChange.x;
        vClipOffset.y -= vStillChange.y;
        mDrag.panel.clipOffset = vClipOffset;
        mDrag.UpdateScrollbars(true);
    }
    /// <summary>
    /// 停止当前的持续按压
    /// </summary>
    /// <param name="objTarget"></param>
    public static void StopCurrLongPress(GameObject objTarget)
    {
        // Stops the timing a pending hold started without touching the press and drag handlers, so
        // the next press starts a new hold.
        if (objTarget == null)
        {
            return;
        }
        TimeCallBack.StopAllSelf(objTarget);
    }
    /// <summary>
    /// 停止当前的持续按压并清楚事件
    /// </summary>
    public static void StopCurrLongPressAndClear(GameObject objTarget)
    {
        // UIEventListener.Get attaches a listener when none exists, so clearing an object that
        // never had one still adds an empty listener.
        if (objTarget == null)
        {
            return;
        }
        TimeCallBack.StopAllSelf(objTarget);
        UIEventListener.Get(objTarget).onPress = null;
        UIEventListener.Get(objTarget).onDrag = null;
    }

    private static StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Wraps the text in a [c] colour block whose colour depends on bPlus; null stays null. It
    /// reuses the shared static builder sb, so it is for one thread at a time.
    /// </summary>
    public static string GetTextByPlus(string strText, bool bPlus)
    {
        if (strText == null)
        {
            return null;
        }
        sb.Length = 0;
        if (bPlus)
        {
            sb.Append("[c][42fd7a]");
        }
        else
        {
            sb.Append("[c][fe4366]");
        }
        sb.Append(strText);
        sb.Append("[-]");
        sb.Append("[/c]");

        return sb.ToString();
    }
    /// <summary>
    /// True only for a non-null, unbound item whose model data has auction_type 1 and which is not
    /// an equipped equipment item; aModelData must be non-null for any unbound item passed in.
    /// </summary>
    public static bool CanSellInBlackMarket(CItemBaseInfo aItem)
    {
        return aItem != null && !aItem.bIsBind && aItem.aModelData.auction_type == 1 && !(aItem is CEquipItemInfo && (aItem as CEquipItemInfo).bIsEquiped);
    }

    /// <summary>
    /// 获得GO上的组件,如果不存在Add一个组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public static T GetComponentOrAdd<T>(this GameObject go) where T : Component
    {
        // Unity's bool conversion treats a destroyed GameObject as missing and returns null; an
        // existing component is returned instead of adding a second one.
        if (!go)
        {
            return null;
        }
        T aCp = go.GetComponent<T>();
        if (aCp)
        {
            return aCp;
        }
        return go.AddComponent<T>();
    }
    /// <summary>
    /// 根据世界坐标获得UI本地坐标
    /// </summary>
    /// <param name="vTargetPos">世界坐标点</param>
    /// <param name="trsTarget">UI对象</param>
    /// <returns></returns>
    public static Vector3 GetUiLocalPosByWorldPos(Vector3 vTargetPos, Transform trsTarget)
    {
        // Gets the point in UI world space and, when the target has a parent, converts it into
        // that parent's local space, the space the target's localPosition uses. A null target
        // returns the same (0,0,5000) value GetUiPosByWorldPos gives on failure.
        if (trsTarget != null)
        {
            if (trsTarget.parent)
            {
                return trsTarget.parent.InverseTransformPoint(GetUiPosByWorldPos(vTargetPos));
            }
            else
            {
                return GetUiPosByWorldPos(vTargetPos);
            }
        }
        else
        {
            return new Vector3(0, 0, 5000);
        }

    }

    public static Vector3 GetUiPosByWorldPos(Vector3 vTargetPos)
    {
        // Projects through the main camera to screen space and back out through the UI's 2D
        // camera. (0,0,5000) is returned when either camera is missing or the point is behind the
        // main camera, which WorldToScreenPoint reports as a negative z.
        if (Camera.main == null || BomberUiManager.Instance.Camera2D == null)
        {
            return new Vector3(0, 0, 5000);
        }

        Vector3 _vPlayerSceenPos = Camera.main.WorldToScreenPoint(vTargetPos);

        if (_vPlayerSceenPos.z < 0)
        {
            return new Vector3(0, 0, 5000);
        }

        _vPlayerSceenPos = BomberUiManager.Instance.Camera2D.ScreenToWorldPoint(_vPlayerSceenPos);

        // z is set to 0 so the result carries no depth from the 2D camera's unprojection.
        _vPlayerSceenPos.z = 0;
        return _vPlayerSceenPos;
    }

    /// <summary>
    /// Logs strError with a stack trace that includes file and line information and returns false
    /// for null. Because the parameter is typed object, the check is a plain reference comparison,
    /// so a destroyed UnityEngine.Object still passes.
    /// </summary>
    public static bool IsNotNull(object obj, string strError)
    {
        if (obj == null)
        {
            UnityEngine.Debug.LogError(strError + "\n--------------------------------\n" + new System.Diagnostics.StackTrace(true) + "\n--------------------------------");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取未完成的强制颜色标签 用于多行显示后缓存替换丢失的数据
    /// </summary>
    /// <param name="text">[00ff00]>>先锋技模块[-]有三部分</param>
    /// <returns>[c][00ff00]>>先锋技模块[-][/c]有三部分</returns>
    public static string GetNotFinishedColorHead(string text)
    {
        // 替换匹配的所有结尾标签
        string tempStr = ReplaceNestingStrByRecursion(text, new Regex("\\[[0-9,a-f,A-F]{6}\\]((?!\\[[0-9,a-f,A-F]{6}\\]).)*?\\[-\\]"), string.Empty);

        // 匹配获取未匹配的组
        MatchCollection _mc = Regex.Matches(tempStr, "\\[[0-9,a-f,A-F]{6}\\]");
        // Innermost complete colour pairs were removed repeatedly, since the pattern forbids
        // another colour head inside a pair, until none remained; any heads left are unclosed and
        // are returned joined in order. Example: "[ff0000]a[00ff00]b[-]c" loses "[00ff00]b[-]",
        // leaving "[ff0000]ac", so "[ff0000]" is returned. Because . does not match a line feed, a
        // pair split across lines is not removed. Null means every head was closed.
        if (_mc.Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < _mc.Count; ++i)
            {
                sb.Append(_mc[i].Value);
            }
            return sb.ToString();
        }

        return null;
    }

    /// <summary>
    /// Replaces all matches and recurses until the pattern no longer matches, one call per nesting
    /// level; it ends only when each replacement removes matches for good, as the empty replacement
    /// passed by GetNotFinishedColorHead does.
    /// </summary>
    private static string ReplaceNestingStrByRecursion(string strContent, Regex aRegex, string strReplace)
    {
        if (!aRegex.IsMatch(strContent))
        {
            return strContent;
        }

        strContent = aRegex.Replace(strContent, strReplace);
        return ReplaceNestingStrByRecursion(strContent, aRegex, strReplace);
    }

    /// <summary>
    /// Makes destTexture the active render target and clears its colour to black and its depth; the
    /// texture is left active afterwards.
    /// </summary>
    public static void ClearTexture(RenderTexture destTexture)
    {
        Graphics.SetRenderTarget(destTexture);
        GL.PushMatrix();
        GL.Clear(true, true, Color.black);
        GL.PopMatrix();
    }

    /// <summary>
    /// From 100000 up the count is shown as a whole number of ten-thousands through text 90097433,
    /// so 123456 passes 12 to that text; smaller and negative values print as they are.
    /// </summary>
    public static string GetOverCount(this int nCount)
    {
        if (nCount >= 10 * 10000)
        {
            int num = nCount / (10000);
            string strContent = CTools.GetTextByStrID(90097433, num);

            return strContent;
        }
        else
        {
            return nCount.ToString();
        }
    }
    /// <summary>
    /// Long version with the same threshold and integer division.
    /// </summary>
    public static string GetOverCount(this long nCount)
    {
        if (nCount >= 10 * 10000)
        {
            long num = nCount / (10000);
            string strContent = CTools.GetTextByStrID(90097433, num);
            return strContent;
        }
        else
        {
            return nCount.ToString();
        }
    }
    /// <summary>
    /// 根据数值 返回对应颜色的格式
    /// </summary>
    /// <param name="nNum"></param>
    /// <returns></returns>
    public static string GetColorByNum(int nNum)
    {
        // Returns a format string with a {0} slot, not finished text, so the caller must
        // string.Format it. The ranges 0–20, 21–40, 41–60, 61–80 and 81–100 each get their own
        // colour head, so 45 yields "[e1b24b]{0}[-]"; anything outside 0–100 gives null.
        string iColorAndTxt = "{0}[-]";
        if (nNum >= 0 && nNum <= 20)
        {
            return "[e41835]" + iColorAndTxt;
        }
        else if (nNum >= 21 && nNum <= 40)
        {
            return "[fa6a0a]" + iColorAndTxt;
        }
        else if (nNum >= 41 && nNum <= 60)
        {
            return "[e1b24b]" + iColorAndTxt;
        }
        else if (nNum >= 61 && nNum <= 80)
        {
            return "[5fc970]" + iColorAndTxt;
        }
        else if (nNum >= 81 && nNum <= 100)
        {
            return "[53a4e9]" + iColorAndTxt;
        }

        return null;
    }
    /// <summary>
    /// 根据品质获取颜色字符串
    /// </summary>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public static string GetColorByQuality(int nQuality)
    {
        // Returns only the opening colour tag for the quality, without a closing [-]; values not
        // in the switch give null.
        string strFormat = null;
        switch ((E_Quality)nQuality)
        {
            case E_Quality.E_Quality_White:
                strFormat = "[ededed]";
                break;
            case E_Quality.E_Quality_Green:
                strFormat = "[53dd78]";
                break;
            case E_Quality.E_Quality_Blue:
                strFormat = "[54a3ed]";
                break;
            case E_Quality.E_Quality_Purple:
                strFormat = "[e184ff]";
                break;
            case E_Quality.E_Quality_Gold:
                strFormat = "[f5d693]";
                break;
            case E_Quality.Chromatic:
                strFormat = "[ff8827]";
                break;
            case E_Quality.E_Quality_Red:
                strFormat = "[ff000e]";
                break;
            case E_Quality.E_Quality_Orange:
                strFormat = "[ffae22]";
                break;
            case E_Quality.Pink:
                strFormat = "[ff54ff]";
                break;
            default:
                break;
        }

        return (strFormat);
    }
    /// <summary>
    /// 根据品质获取颜色字符串
    /// </summary>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public static string GetColorByQuality(int nQuality, string strDetails)
    {
        // Hands both quality and text to TxtData.GetItemNameFormatedByQuality, unlike the
        // single-argument overload, which builds a bare tag itself.
        return TxtData.GetItemNameFormatedByQuality(nQuality, strDetails);
    }

    /// <summary>
    /// 根据品质获取颜色字符串
    /// </summary>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public static string GetTitleFormatedByQuality(int nQuality, string strName)
    {
        // Qualities 0 and 1 and any unlisted value return strName untouched; 2 to 7 wrap it as
        // [c], colour, name, [-], [/c].
        string strFormat = null;
        switch (nQuality)
        {
            case 0:
            case 1:
                {
                    strFormat = string.Empty;
                }
                break;
            case 2:
                {
                    strFormat = "[18a64a]";
                }
                break;
            case 3:
                {
                    strFormat = "[4a98d5]";
                }
                break;
            case 4:
                {
                    strFormat = "[b645b5]";
                }
                break;
            case 5:
                {
                    strFormat = "[d9632a]";
                }
                break;
            case 6:
                {
                    strFormat = "[bd2c2c]";
                }
                break;
            case 7:
                {
                    strFormat = "[cb8000]";
                }
                break;
            default:
                break;
        }

        if (!string.IsNullOrEmpty(strFormat))
        {
            return string.Format("[c]{0}{1}[-][/c]", strFormat, strName);
        }

        return strName;
    }

    public static RENLABEX.Data.SourceData GetSourceIdByTaskType(RENLABEX.Data.E_TaskType nType)
    {
        // Maps the task type to a source-data ID and looks it up; types without a case, and IDs
        // missing from the table, return null.
        RENLABEX.Data.SourceData data = null;
        int nId = 0;
        switch (nType)
        {
            case RENLABEX.Data.E_TaskType.MainTask:
                nId = 91202378;
                break;
            case RENLABEX.Data.E_TaskType.DailyTask:
                nId = 91202377;
                break;
            case RENLABEX.Data.E_TaskType.Achievement:
                nId = 91202375;
                break;
            case RENLABEX.Data.E_TaskType.MemberGift:
                nId = 91202944;      // 会员礼包
                break;
            default:
                break;
        }

        if (nId == 0)
        {
            return null;
        }

        LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(nId, out data);

        return data;
    }

    /// <summary>
    /// 获取登录状态
    /// </summary>
    /// <param name="loginType"></param>
    /// <returns></returns>
    public static RENLABEX.Data.SourceData GetLoginStateType(RENLABEX.Ui.E_LoginStateType loginType)
    {
        // The starting ID equals the WaitForLogin one, so any state without a case resolves like
        // WaitForLogin; null comes back when the ID is not in the table.
        RENLABEX.Data.SourceData data = null;
        int nId = 91203759;
        switch (loginType)
        {
            case RENLABEX.Ui.E_LoginStateType.LoginSuccess:
                nId = 91203761;      // 登录成功
                break;
            case RENLABEX.Ui.E_LoginStateType.NoConnection:
                nId = 91203762;      // 无网
                break;
            case RENLABEX.Ui.E_LoginStateType.WaitForLogin:
                nId = 91203759;      // 正在登录
                break;
            default:
                break;
        }

        LiteExtra.AData<RENLABEX.Data.SourceData>.Dict.TryGetValue(nId, out data);

        return data;
    }

    public static string GetItemCount(int nNeedNum, int nBagNum)
    {
        // Formats owned/needed with both numbers shortened by GetOverCount; only the owned count
        // is coloured, one colour when it is below nNeedNum and another otherwise. Example: 3
        // owned of 5 needed gives "[c][fe4366]3[-][/c]/5".
        string num = null;
        if (nBagNum < nNeedNum)
        {
            num = string.Format("[c][fe4366]{0}[-][/c]/{1}", GetOverCount(nBagNum), GetOverCount(nNeedNum));
        }
        else
        {
            num = string.Format("[c][42fd7a]{0}[-][/c]/{1}", GetOverCount(nBagNum), GetOverCount(nNeedNum));
        }

        return num;
    }
    /// <summary>
    /// 通过CMoudlePlay获取装备上的重量
    /// </summary>
    /// <param name="iMoudlePlay"></param>
    /// <returns></returns>
    public static int GetSelfWeight(CMoudlePlay iMoudlePlay)
    {
        // Sums the equip weight of every equipped slot, skipping empty slots and items without
        // equip data; a null module or a missing equipped array gives 0, while ItemLogic itself
        // must be non-null.
        if (iMoudlePlay != null && iMoudlePlay.ItemLogic.Equipeds != null)
        {
            int nResult = 0;
            for (int i = 0; i < iMoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                CItemBaseCell item = iMoudlePlay.ItemLogic.Equipeds[i];
                if (item == null || item.Meta == null || item.Meta.aModelData == null || item.Meta.aModelData.equip == null)
                {
                    continue;
                }
                nResult += item.Meta.aModelData.equip.weight;
            }

            return nResult;
        }
        return 0;
    }

    /// <summary>
    /// 获取背景图片
    /// </summary>
    /// <param name="iterations"></param>
    /// <param name="blurSpread"></param>
    /// <param name="down"></param>
    /// <returns></returns>
    public static Texture GetBlurBackground(int iterations, float blurSpread, int down)
    {
        // Renders the main camera, or the world camera when there is no main camera, then every
        // cached UI camera into one new screen-sized texture, and blurs it in place. A fresh
        // RenderTexture is allocated on every call and not released here, so the caller owns it.
        // Null comes back only when no scene camera is found.
        if (aBlur == null)
        {
            aBlur = new BlurTools();
        }

        Camera aCamera = Camera.main;
        if (aCamera == null)
        {
            aCamera = CGameMaster.Instance.MoudlePlay.World.WorldCamera;
        }

        if (aCamera == null)
        {
            return null;
        }

        RenderTexture aTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
        ClearTexture(aTexture);

        aCamera.targetTexture = aTexture;
        aCamera.Render();
        aCamera.targetTexture = null;

        // The cache is built by insertion: each UI camera goes before the first one of equal or
        // greater depth, giving ascending depth, so rendering in list order draws higher-depth
        // cameras over lower ones.
        if (statiCameras == null)
        {
            statiCameras = new List<Camera>();
            for (int i = 0; i < UICamera.list.size; ++i)
            {
                Camera aUiCamera = UICamera.list[i].cachedCamera;
                float fdepth = aUiCamera.depth;
                bool bAdd = false;
                for (int j = 0; j < statiCameras.Count; ++j)
                {
                    if (fdepth <= statiCameras[j].depth)
                    {
                        statiCameras.Insert(j, aUiCamera);
                        bAdd = true;
                        break;
                    }
                }
                if (!bAdd)
                {
                    statiCameras.Add(aUiCamera);
                }
            }
        }

        //UICamera
        for (int i = 0; i < statiCameras.Count; ++i)
        {
            aCamera = statiCameras[i];
            aCamera.targetTexture = aTexture;
            aCamera.Render();
            aCamera.targetTexture = null;
        }
        // Source and destination are the same texture; Blur first copies it into a smaller
        // temporary buffer, so reading and writing never touch the same target in one blit.
        aBlur.Blur(aTexture, aTexture, iterations, blurSpread, down);
        return aTexture;
    }

    public static int GetSourceidByQuality(int nQuality)
    {
        // Qualities 1 to 6 map to source IDs; anything else returns 0.
        int nIndex = 0;
        switch (nQuality)
        {
            case 1:
                nIndex = 91202762;
                break;
            case 2:
                nIndex = 91202763;
                break;
            case 3:
                nIndex = 91202764;
                break;
            case 4:
                nIndex = 91202765;
                break;
            case 5:
                nIndex = 91202766;
                break;
            case 6:
                nIndex = 91202767;
                break;
            default:
                break;
        }
        return nIndex;
    }

    public static int SetNomalItemNum(E_WeightOrLevel eType, ItemBaseData aItemData, int nNum, int nWeightOrLevel)
    {
        // A null item gives 0, and items whose type is not 100 keep nNum. Otherwise para2 is read
        // as an E_StandardType, with int.Parse throwing if it is not an integer, and nNum is
        // multiplied by what the play module reports for that type at nWeightOrLevel; without a
        // play module the result is 0.
        if (aItemData == null)
        {
            return 0;
        }

        if (aItemData.type != 100)
        {
            return nNum;
        }

        CMoudlePlay aMoudlePlay = CGameMaster.Instance.MoudlePlay;
        if (aMoudlePlay == null)
            return 0;
        int nStandardType = int.Parse(aItemData.para2);

        return aMoudlePlay.GetStandardTypeInfo(eType, nWeightOrLevel, (E_StandardType)nStandardType) * nNum;
    }

    /// <summary>
    /// Shows or hides through alpha instead of the GameObject's active state; showing returns early
    /// when alpha is already non-zero, so a partial alpha is kept rather than forced to 1.
    /// </summary>
    public static void FastSetActive(this UISlider _UISlider, bool _Active)
    {
        if (_UISlider != null)
        {
            if (_Active && _UISlider.alpha != 0f)
            {
                return;
            }
            if (_Active)
            {
                _UISlider.alpha = 1.0f;
            }
            else
            {
                _UISlider.alpha = 0.0f;
            }
        }
    }
    /// <summary>
    /// Same alpha-based toggle as the UISlider overload.
    /// </summary>
    public static void FastSetActive(this UISprite _UISprite, bool _Active)
    {
        if (_UISprite != null)
        {
            if (_Active && _UISprite.alpha != 0f)
            {
                return;
            }
            if (_Active)
            {
                _UISprite.alpha = 1.0f;
            }
            else
            {
                _UISprite.alpha = 0.0f;
            }
        }
    }
    /// <summary>
    /// Unlike the slider and sprite overloads, this one changes the GameObject's active state.
    /// </summary>
    public static void FastSetActive(this UIWidget _UIWidget, bool _Active)
    {
        if (_UIWidget != null)
        {
            _UIWidget.gameObject.SetActive(_Active);
        }
    }
    public static void FastSetActive(this UIButton _UIButton, bool _Active)
    {
        if (_UIButton != null)
        {
            _UIButton.gameObject.SetActive(_Active);
        }
    }
    public static void FastSetActive(this UITexture _UITexture, bool _Active)
    {
        if (_UITexture != null)
        {
            _UITexture.gameObject.SetActive(_Active);
        }
    }
    public static void FastSetActive(this UIToggle _UIToggle, bool _Active)
    {
        if (_UIToggle != null)
        {
            _UIToggle.gameObject.SetActive(_Active);
        }
    }
    /// <summary>
    /// Hiding a label only empties its text and showing does nothing, so the text must be set again
    /// for it to reappear; the GameObject stays active.
    /// </summary>
    public static void FastSetActive(this UILabel _UILabel, bool _Active)
    {
        if (_UILabel != null)
        {
            if (!_Active)
            {
                _UILabel.text = string.Empty;
            }
        }
    }
    public static void FastSetActive(this GameObject _GO, bool _Active)
    {
        if (_GO != null)
        {
            _GO.SetActive(_Active);
        }
    }
    public static void FastSetActive(this UITable _UITable, bool _Active)
    {
        if (_UITable != null)
        {
            _UITable.gameObject.SetActive(_Active);
        }
    }
    /// <summary>
    /// General fallback; overload resolution picks the more specific overloads for their own types,
    /// so a UISlider, UISprite or UILabel held in a Component variable gets SetActive here instead
    /// of the alpha or text behaviour.
    /// </summary>
    public static void FastSetActive(this Component _Component, bool _Active)
    {
        if (_Component != null)
        {
            _Component.gameObject.SetActive(_Active);
        }
    }
    public static void FastSetActive(this Transform _trans, bool _Active)
    {
        if (_trans != null)
        {
            _trans.gameObject.SetActive(_Active);
        }
    }
    /// <summary>
    /// 增加一个化面板 并且返回 脚本
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_UiLogic"></param>
    /// <param name="_strpath"></param>
    /// <param name="_rootTs"></param>
    /// <returns></returns>
    public static T LoadPanel<T>(BomberUiLogicBase _UiLogic, string _strpath, Transform _rootTs) where T : BomberUiPanel
    {
        // Uses AddPanelWithPath, not the local-data variant the other helpers call, then resets
        // position and scale. A created object without T stays in place and null is returned; a
        // null logic logs an error and returns null.
        T temp = null;
        if (_UiLogic != null)
        {
            GameObject go = _UiLogic.AddPanelWithPath(_strpath, _rootTs);
            if (go != null)
            {
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                temp = go.GetComponent<T>();
                if (temp != null)
                {
                    temp.UiLogic = _UiLogic;
                }
            }
        }
        else
        {
            BLog.E("uilogic 为空");
        }
        return temp;
    }
    /// <summary>
    /// 分段加载UI
    /// 优先处理第一次回调 信息不全的UI
    /// </summary>
    /// <param name="nLoadMax">最大加载数量</param>
    /// <param name="eventCallBack">返回 引索值</param>
    /// <returns></returns>
    public static System.Object AsyncLoadUi(int nLoadMax, DelectAsyncLoadUi eventCallBack, float fTime = 0f)
    {
        // Loads one index per tick: the callback runs once right away and then every fTime seconds
        // on a looping timer keyed on the returned object. The index advances only when the
        // callback returns true, so false retries the same index on the next tick, and the loop
        // stops once nLoadMax indices have succeeded. Example with nLoadMax 3: index 0 runs at
        // once, indices 1 and 2 run on later ticks, then the timer stops.
        if (eventCallBack == null)
        {
            return null;
        }
        System.Object aObject = new System.Object();
        int nIndex = 0;
        Action aAction = delegate()
        {
            if (eventCallBack != null)
            {
                if (eventCallBack(nIndex))
                {
                    ++nIndex;
                };
                if (nIndex >= nLoadMax)
                {
                    TimeCallBack.StopAllSelf(aObject);
                }
            }
        };

        aAction();
        // When the first call already finishes the work, the key object is returned without
        // starting a timer.
        if (nIndex >= nLoadMax)
        {
            return aObject;
        }

        TimeCallBack.DelegateNormalCallBack aDelegateCallBack = delegate(System.Object obj1)
        {
            aAction();
        };

        TimeCallBack.BeginForNormalCallBack(aObject, fTime, aDelegateCallBack, TimeCallBack.E_Style.Loop);
        return aObject;
    }

    public static void SetMoneyNum(UILabel aLabel, int nItemID, int nNeedMoneyNum)
    {
        // Counts the item ignoring binding and shows count/need, colouring the count only when it
        // falls short; the needed amount is not passed through ShowWPipecesOver. aLabel must be
        // non-null.
        int nTemp = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemID, true);
        aLabel.text = ((nTemp >= nNeedMoneyNum) ? CTools.ShowWPipecesOver(nTemp) : "[ff0000]" + CTools.ShowWPipecesOver(nTemp) + "[-]") + "/" + nNeedMoneyNum;
    }

    #region **** UIButton ****

    /// <summary>
    /// 设置 UIButton 置灰  兼容暂时的按钮结构
    /// </summary>
    /// <param name="uiBtn"></param>
    /// <param name="IsGray"></param>
    /// <param name="uiSpriteBg">如果按钮没有写 默认子节点</param>
    public static void SetBtnGray(this GameObject uiBtn, bool IsGray, RenlabexUISprite uiSpriteBg = null)
    {
        if (uiBtn != null)
        {
            Collider collider = uiBtn.GetComponent<Collider>();
            if (collider != null)
            {
                // Only the button's own collider is toggled, while grey is applied to one sprite,
                // the given one or else the first RenlabexUISprite found under the button.
                collider.enabled = !IsGray;
            }
        }

        if (uiSpriteBg == null && uiBtn != null)
            uiSpriteBg = uiBtn.transform.GetComponentInChildren<RenlabexUISprite>();
        // A given sprite is greyed even when uiBtn is null.
        if (uiSpriteBg != null)
        {
            uiSpriteBg.gray = IsGray;
        }
    }

    /// <summary>
    /// Component overload that forwards to the GameObject version.
    /// </summary>
    public static void SetBtnGray2(Component uiBtn, bool bIsGray)
    {
        if (uiBtn != null)
        {
            ToolsForUI.SetBtnGray2(uiBtn.gameObject, bIsGray);
        }
    }

    /// <summary>
    /// Unlike SetBtnGray, this covers the whole hierarchy: every collider is toggled and every
    /// UISprite tinted, and ungreying sets the tint to white, replacing any colour the sprites had.
    /// GetComponentsInChildren without includeInactive skips inactive children, so they keep their
    /// state.
    /// </summary>
    public static void SetBtnGray2(GameObject uiBtn, bool bIsGray)
    {
        if (uiBtn != null)
        {
            // 1. 屏蔽 事件
            Collider[] aCollider = uiBtn.GetComponentsInChildren<Collider>();
            if (aCollider != null)
            {
                for (int i = 0; i < aCollider.Length; ++i)
                {
                    aCollider[i].enabled = !bIsGray;
                }
            }

            // 2. 图片 变灰
            UISprite[] uiSprite = uiBtn.GetComponentsInChildren<UISprite>();
            if (uiSprite != null)
            {
                for (int i = 0; i < uiSprite.Length; ++i)
                {
                    uiSprite[i].color = bIsGray ? Color.black : Color.white;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Returns true when the item at nIndex finished loading, letting AsyncLoadUi move to the next
    /// index.
    /// </summary>
    public delegate bool DelectAsyncLoadUi(int nIndex);

    #region 新手模糊背景
    /// <summary>
    /// Downsamples a texture and blurs it with repeated four-tap blits through a material built
    /// from the Shaders/BlurEffectConeTaps shader in Resources.
    /// </summary>
    class BlurTools
    {
        private Material m_Material;
        public BlurTools()
        {
            // When the shader cannot be loaded, m_Material stays null.
            Shader shader = Resources.Load("Shaders/BlurEffectConeTaps") as Shader;
            if (shader != null)
            {
                m_Material = new Material(shader);
            }
        }
        public void FourTapCone(UnityEngine.Texture source, RenderTexture dest, int iteration, float blurSpread)
        {
            // The tap offset grows with the pass number, so later passes spread wider: with
            // blurSpread 0.6, passes 0, 1 and 2 use 0.5, 1.1 and 1.7.
            float off = 0.5f + iteration * blurSpread;
            Graphics.BlitMultiTap(source, dest, m_Material,
                                  new Vector2(-off, -off),
                                  new Vector2(-off, off),
                                  new Vector2(off, off),
                                  new Vector2(off, -off)
                                 );
        }

        private void DownSample4x(UnityEngine.Texture source, RenderTexture dest)
        {
            // Fixed offset of 1 for the first copy into the smaller buffer.
            float off = 1.0f;
            Graphics.BlitMultiTap(source, dest, m_Material,
                                  new Vector2(-off, -off),
                                  new Vector2(-off, off),
                                  new Vector2(off, off),
                                  new Vector2(off, -off)
                                 );
        }
        public void Blur(UnityEngine.Texture source, RenderTexture destination, int iterations, float blurSpread, int down)
        {
            // down is clamped to 0–2 and halves the buffer size per step, so a 1920 by 1080 screen
            // with down 2 blurs at 480 by 270; the buffer size follows the screen, not the source
            // texture.
            if (down < 0)
            {
                down = 0;
            }
            if (down > 2)
            {
                down = 2;
            }
            int rtW = Screen.width >> down;
            int rtH = Screen.height >> down;
            RenderTexture buffer = RenderTexture.GetTemporary(rtW, rtH, 0);

            // Copy source to the smaller render texture
            DownSample4x(source, buffer);

            // Blur the small render texture

            for (int i = 0; i < iterations; i++)
            {
                // Each pass writes into a fresh temporary and releases the previous one, so only
                // one temporary is held between passes, and the last is released after the final
                // blit.
                RenderTexture buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0);
                FourTapCone(buffer, buffer2, i, blurSpread);
                RenderTexture.ReleaseTemporary(buffer);
                buffer = buffer2;
            }
            Graphics.Blit(buffer, destination);

            RenderTexture.ReleaseTemporary(buffer);
        }
    }
    #endregion
}
