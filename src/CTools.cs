using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

/// <summary>
/// Tools shared by the game and UI code: texts from the TxtData table, time formats and date
/// conversions, currency ids, avatar model paths and small helpers.
/// </summary>
public static class CTools
{
    #region 文字
    /// <summary>
    /// Text id of the peak level format ({0} = peak level).
    /// </summary>
    const int const_nPeakLevelTxtId = 90098169;

    /// <summary>
    /// The text of a TxtData row; with arguments it is used as a format string. An unknown id
    /// gives an empty string.
    /// </summary>
    public static string GetTextByStrID(this int nId, params object[] args)
    {
        TxtData aTxtData = null;
        if (!AData<TxtData>.Dict.TryGetValue(nId, out aTxtData) || aTxtData == null)
        {
            BLog.E("TxtData not found: " + nId);
            return "";
        }
        string strTxt = aTxtData.Txt;
        if (args == null || args.Length == 0 || string.IsNullOrEmpty(strTxt))
        {
            return strTxt;
        }
        try
        {
            return string.Format(strTxt, args);
        }
        catch (FormatException)
        {
            BLog.E("TxtData format error: " + nId);
            return strTxt;
        }
    }

    /// <summary>
    /// The text of a typed text id (StringId values are TxtData keys).
    /// </summary>
    public static string GetTextByStrID(this RENLABEX.Ui.StringId eId, params object[] args)
    {
        return GetTextByStrID((int)eId, args);
    }

    public static string GetTextByIdAndArrParam(int nId, int[] arrParam)
    {
        if (arrParam == null)
        {
            return GetTextByStrID(nId);
        }
        object[] args = new object[arrParam.Length];
        for (int i = 0; i < arrParam.Length; i++)
        {
            args[i] = arrParam[i];
        }
        return GetTextByStrID(nId, args);
    }

    /// <summary>
    /// A table cell that holds a text id gives that text; any other cell is shown as it is.
    /// </summary>
    public static string GetTextByText(string strText)
    {
        if (string.IsNullOrEmpty(strText))
        {
            return "";
        }
        int nId = 0;
        if (int.TryParse(strText, out nId) && AData<TxtData>.Dict.ContainsKey(nId))
        {
            return GetTextByStrID(nId);
        }
        return strText;
    }

    public static string GetTextByTxtData(string strText)
    {
        return GetTextByText(strText);
    }

    public static string GetTextByTxtData(TxtData aTxtData)
    {
        return aTxtData == null ? "" : aTxtData.Txt;
    }

    public static string GetTaskDataTxt(string strText)
    {
        return GetTextByText(strText);
    }

    public static string GetMailContentByLanguage(string strContent)
    {
        return StringByCurLanguage.GetCurLanguageStr(strContent);
    }

    /// <summary>
    /// A parameter of a server text: type 1 holds a text id, the others the text itself.
    /// </summary>
    public static string GetStringByTxtParamData(message.TxtParaDataMsg aMsg)
    {
        if (aMsg == null)
        {
            return "";
        }
        int nId = 0;
        if (aMsg.type == 1 && int.TryParse(aMsg.context, out nId))
        {
            return GetTextByStrID(nId);
        }
        return aMsg.context;
    }

    public static string GetStringByTxtDataMsg(message.TxtDataMsg aMsg)
    {
        if (aMsg == null)
        {
            return "";
        }
        object[] args = new object[aMsg.paraIds.Count];
        for (int i = 0; i < aMsg.paraIds.Count; i++)
        {
            args[i] = GetStringByTxtParamData(aMsg.paraIds[i]);
        }
        return GetTextByStrID(aMsg.txtId, args);
    }

    /// <summary>
    /// Texts written in tables carry "\n" as two characters; this turns them into line breaks. A text that names an item
    /// by the id its caller passes (a gift's, a good's) marks it "[item=id]", which this turns into the item's name.
    /// </summary>
    public static string GetFormtStringByMatch(string strText)
    {
        if (string.IsNullOrEmpty(strText))
        {
            return "";
        }
        strText = System.Text.RegularExpressions.Regex.Replace(strText, @"\[item=(\d+)\]", match =>
        {
            ItemBaseData aItem;
            return AData<ItemBaseData>.Dict.TryGetValue(int.Parse(match.Groups[1].Value), out aItem) && aItem != null ? aItem.name : match.Value;
        });
        return strText.Replace("\\n", "\n");
    }

    /// <summary>
    /// The language variant of a data table name: the Chinese table has no suffix, the others
    /// end in "_" and the language number.
    /// </summary>
    public static string GetMutiLangByName(string strName)
    {
        E_Language eLanguage = CGameMaster.Instance != null ? CGameMaster.Instance.CurLanguage : E_Language.E_Chinese;
        if (eLanguage == E_Language.E_Chinese || eLanguage == E_Language.None)
        {
            return strName;
        }
        return strName + "_" + (int)eLanguage;
    }

    public static string GetNameColorBySex(E_Sex eSex, string strName)
    {
        string strColor = eSex == E_Sex.E_Sex_Girl ? "[ff50fd]" : "[62bbff]";
        return strColor + strName + "[-]";
    }

    /// <summary>
    /// Replaces each "{$expression}" of the text with the value of the expression, computed with
    /// the environment and the variables given as name/value pairs.
    /// </summary>
    public static string GetTxtPerfomExpression(string strText, ExpressionEnv aEnv = null, params object[] arrVarible)
    {
        return PerfomExpression(strText, -1, aEnv, arrVarible);
    }

    public static string GetTxtPerfomExpressionWithRound(string strText, int nRound, ExpressionEnv aEnv = null, params object[] arrVarible)
    {
        return PerfomExpression(strText, nRound, aEnv, arrVarible);
    }

    static string PerfomExpression(string strText, int nRound, ExpressionEnv aEnv, object[] arrVarible)
    {
        if (string.IsNullOrEmpty(strText) || strText.IndexOf("{$") < 0)
        {
            return strText ?? "";
        }
        ExpressionEnv aUseEnv = aEnv ?? new ExpressionEnv();
        if (arrVarible != null)
        {
            for (int i = 0; i + 1 < arrVarible.Length; i += 2)
            {
                aUseEnv.SetupVarible(arrVarible[i].ToString(), arrVarible[i + 1]);
            }
        }
        StringBuilder sb = new StringBuilder();
        int nPos = 0;
        while (nPos < strText.Length)
        {
            int nBegin = strText.IndexOf("{$", nPos);
            int nEnd = nBegin < 0 ? -1 : strText.IndexOf('}', nBegin);
            if (nBegin < 0 || nEnd < 0)
            {
                sb.Append(strText.Substring(nPos));
                break;
            }
            sb.Append(strText.Substring(nPos, nBegin - nPos));
            string strExpression = strText.Substring(nBegin + 2, nEnd - nBegin - 2);
            object objValue = null;
            try
            {
                Expression aExpression = new Expression();
                aExpression.Performe(strExpression);
                aExpression.Env = aUseEnv;
                objValue = aExpression.Excute();
            }
            catch (Exception e)
            {
                BLog.E("Expression error: " + strExpression + " " + e.Message);
            }
            if (objValue is float && nRound >= 0)
            {
                objValue = Math.Round((float)objValue, nRound);
            }
            sb.Append(objValue);
            nPos = nEnd + 1;
        }
        return sb.ToString();
    }
    #endregion

    #region 时间
    static readonly DateTime sm_dtUnixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Milliseconds since the machine started.
    /// </summary>
    public static int TickCount()
    {
        return Environment.TickCount;
    }

    /// <summary>
    /// Unix seconds to local time.
    /// </summary>
    public static DateTime ConvertIntDateTime(int nSeconds)
    {
        return sm_dtUnixStart.AddSeconds(nSeconds).ToLocalTime();
    }

    /// <summary>
    /// Unix milliseconds to local time.
    /// </summary>
    public static DateTime ConvertIntMsDateTime(long lMilliseconds)
    {
        return sm_dtUnixStart.AddMilliseconds(lMilliseconds).ToLocalTime();
    }

    public static int ConvertDateTimeInt(DateTime dtTime)
    {
        return (int)(dtTime.ToUniversalTime() - sm_dtUnixStart).TotalSeconds;
    }

    /// <summary>
    /// A local time as unix milliseconds, the scale of CurServerTimeMS.
    /// </summary>
    public static long GetUTCTime(DateTime dtTime)
    {
        return (long)(dtTime.ToUniversalTime() - sm_dtUnixStart).TotalMilliseconds;
    }

    /// <summary>
    /// A date in Beijing time (UTC+8) from unix seconds, as "yyyy-MM-dd HH:mm".
    /// </summary>
    public static string GetBJNowRealTime(long lSeconds)
    {
        return sm_dtUnixStart.AddSeconds(lSeconds).AddHours(8).ToString("yyyy-MM-dd HH:mm", DateTimeFormatInfo.InvariantInfo);
    }

    public static string GetAllNowRealTime(int nSeconds)
    {
        return ConvertIntDateTime(nSeconds).ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// "yyyy-MM-dd HH:mm:ss" to unix milliseconds, plus nAddMilliseconds; 0 when it does not parse.
    /// </summary>
    public static long GetLongTime(string strTime, int nAddMilliseconds)
    {
        DateTime dtTime;
        if (!DateTime.TryParse(strTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dtTime))
        {
            return 0;
        }
        return (long)(dtTime.ToUniversalTime() - sm_dtUnixStart).TotalMilliseconds + nAddMilliseconds;
    }

    /// <summary>
    /// Milliseconds as "mm:ss" (minutes may pass 59).
    /// </summary>
    public static string Get00_00TimeFormat(this int nMilliseconds)
    {
        return Get00_00TimeFormatBySeconds(nMilliseconds / 1000);
    }

    public static string Get00_00TimeFormatBySeconds(int nSeconds)
    {
        if (nSeconds < 0)
        {
            nSeconds = 0;
        }
        return string.Format("{0:00}:{1:00}", nSeconds / 60, nSeconds % 60);
    }

    /// <summary>
    /// Milliseconds as "HH:mm:ss" (hours may pass 23).
    /// </summary>
    public static string Get00_00_00TimeFormat(long nMilliseconds)
    {
        long nSeconds = nMilliseconds / 1000;
        if (nSeconds < 0)
        {
            nSeconds = 0;
        }
        return string.Format("{0:00}:{1:00}:{2:00}", nSeconds / 3600, nSeconds / 60 % 60, nSeconds % 60);
    }

    /// <summary>
    /// Milliseconds as whole seconds, two digits at least.
    /// </summary>
    public static string Get00TimeFormat(int nMilliseconds)
    {
        int nSeconds = nMilliseconds / 1000;
        if (nSeconds < 0)
        {
            nSeconds = 0;
        }
        return nSeconds.ToString("00");
    }

    public static string GetMSTimeFormat(float fSeconds)
    {
        return Get00_00TimeFormatBySeconds((int)fSeconds);
    }

    /// <summary>
    /// Seconds as "HH:mm".
    /// </summary>
    public static string Get00_00HourAndMinFormatBySecond(int nSeconds)
    {
        if (nSeconds < 0)
        {
            nSeconds = 0;
        }
        return string.Format("{0:00}:{1:00}", nSeconds / 3600, nSeconds / 60 % 60);
    }

    public static string GetHourAndMinFormat(int nSeconds)
    {
        return Get00_00HourAndMinFormatBySecond(nSeconds);
    }

    /// <summary>
    /// A time left in milliseconds; with days it starts with the days: "d:HH:mm:ss".
    /// </summary>
    public static string GetTimeFormatForItemLimitedtime(long nMilliseconds)
    {
        long nSeconds = nMilliseconds / 1000;
        if (nSeconds < 0)
        {
            nSeconds = 0;
        }
        long nDays = nSeconds / 86400;
        string strTime = Get00_00_00TimeFormat((int)(nSeconds % 86400) * 1000);
        return nDays > 0 ? nDays + ":" + strTime : strTime;
    }

    public static string GetTimeFormatForItemLimitedtimeForTips(long nMilliseconds)
    {
        return GetTimeFormatForItemLimitedtime(nMilliseconds);
    }

    /// <summary>
    /// Time left from dtNow to dtEnd as "HH:mm:ss"; bLessZero tells the end has passed.
    /// </summary>
    public static string GetTheTimeLeftBetweenTwoPoint(DateTime dtNow, DateTime dtEnd, ref bool bLessZero)
    {
        TimeSpan span = dtEnd - dtNow;
        bLessZero = span.TotalSeconds <= 0;
        if (bLessZero)
        {
            return Get00_00_00TimeFormat(0);
        }
        return Get00_00_00TimeFormat((int)(span.TotalSeconds * 1000));
    }

    /// <summary>
    /// Time from now until dtTime as "HH:mm:ss".
    /// </summary>
    public static string GetDeltaTimeFormated(DateTime dtTime)
    {
        bool bLessZero = false;
        return GetTheTimeLeftBetweenTwoPoint(DateTime.Now, dtTime, ref bLessZero);
    }

    /// <summary>
    /// "20:00:00" or "20:00" as "20:00".
    /// </summary>
    public static string GetTime00_00byStr(string strTime)
    {
        if (string.IsNullOrEmpty(strTime))
        {
            return "";
        }
        string[] arr = strTime.Split(':');
        if (arr.Length < 2)
        {
            return strTime;
        }
        int nHour = 0;
        int nMin = 0;
        int.TryParse(arr[0], out nHour);
        int.TryParse(arr[1], out nMin);
        return string.Format("{0:00}:{1:00}", nHour, nMin);
    }

    public static string GetCurrentDayOfWeek(DateTime dtTime)
    {
        return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dtTime.DayOfWeek);
    }

    /// <summary>
    /// A day of the week numbered 1 (Monday) to 7 (Sunday).
    /// </summary>
    public static string GetCurrentDayOfWeek(int nDay)
    {
        return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)(nDay % 7));
    }

    public static string GetWeekStr(int[] arrDays)
    {
        if (arrDays == null)
        {
            return "";
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < arrDays.Length; i++)
        {
            if (i > 0)
            {
                sb.Append(",");
            }
            sb.Append(GetCurrentDayOfWeek(arrDays[i]));
        }
        return sb.ToString();
    }

    public static string GetPmOrAmStr(DateTime dtTime)
    {
        return dtTime.Hour < 12 ? CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator : CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator;
    }

    public static string GetCurrentMonthForChinese(DateTime dtTime)
    {
        return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtTime.Month);
    }

    /// <summary>
    /// The date in the Chinese lunisolar calendar, as "month-day".
    /// </summary>
    public static string GetChineseDateTime(DateTime dtTime)
    {
        ChineseLunisolarCalendar aCalendar = new ChineseLunisolarCalendar();
        if (dtTime < aCalendar.MinSupportedDateTime || dtTime > aCalendar.MaxSupportedDateTime)
        {
            return "";
        }
        int nYear = aCalendar.GetYear(dtTime);
        int nMonth = aCalendar.GetMonth(dtTime);
        int nLeapMonth = aCalendar.GetLeapMonth(nYear);
        if (nLeapMonth > 0 && nMonth >= nLeapMonth)
        {
            nMonth--;
        }
        return nMonth + "-" + aCalendar.GetDayOfMonth(dtTime);
    }
    #endregion

    #region 货币
    static Dictionary<int, int> sm_dicCoinTypeToItemId = null;

    /// <summary>
    /// Currencies are rows of the item table of type E_CurrencyNum; the subtype is the coin type.
    /// </summary>
    static Dictionary<int, int> CoinTypeToItemId
    {
        get
        {
            if (sm_dicCoinTypeToItemId == null)
            {
                sm_dicCoinTypeToItemId = new Dictionary<int, int>();
                // By the table's row ids: its enumeration holds only the rows read so far.
                foreach (int id in new List<int>(AData<ItemBaseData>.Dict.Keys))
                {
                    ItemBaseData item = AData<ItemBaseData>.Dict[id];
                    if (item != null && item.type == (int)EItemType.E_CurrencyNum && !sm_dicCoinTypeToItemId.ContainsKey(item.subtype))
                    {
                        sm_dicCoinTypeToItemId.Add(item.subtype, id);
                    }
                }
            }
            return sm_dicCoinTypeToItemId;
        }
    }

    public static int GetCurrencyId(E_CoinType eType)
    {
        int nItemId = 0;
        CoinTypeToItemId.TryGetValue((int)eType, out nItemId);
        return nItemId;
    }

    public static E_CoinType GetCurrencyType(int nItemId)
    {
        ItemBaseData aData = null;
        if (AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aData) && aData.type == (int)EItemType.E_CurrencyNum)
        {
            return (E_CoinType)aData.subtype;
        }
        return E_CoinType.None;
    }

    /// <summary>
    /// Big numbers in ten-thousands: 123456 shows as "12W".
    /// </summary>
    public static string ShowWPipecesOver(long lNum)
    {
        if (lNum >= 10000)
        {
            return (lNum / 10000) + "W";
        }
        return lNum.ToString();
    }
    #endregion

    #region 角色
    public static VipPrivilegeData GetVipPrivilege()
    {
        int nVipLevel = 0;
        if (CGameMaster.Instance != null && CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.RoleInfo != null)
        {
            nVipLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel;
        }
        return GetVipPrivilege(nVipLevel);
    }

    public static VipPrivilegeData GetVipPrivilege(int nVipLevel)
    {
        VipPrivilegeData aData = null;
        AData<VipPrivilegeData>.Dict.TryGetValue(nVipLevel, out aData);
        return aData;
    }

    static int sm_nMaxPlayerLevel = -1;

    /// <summary>
    /// Levels above the top of the player level table are peak levels: true, with the peak level
    /// in nLevel; otherwise false with the level itself.
    /// </summary>
    public static bool GetPlayerLevel(int nSrcLevel, ref int nLevel)
    {
        if (sm_nMaxPlayerLevel < 0)
        {
            sm_nMaxPlayerLevel = 0;
            foreach (int nKey in AData<PlayerLevelData>.Dict.Keys)
            {
                sm_nMaxPlayerLevel = Mathf.Max(sm_nMaxPlayerLevel, nKey);
            }
        }
        if (sm_nMaxPlayerLevel > 0 && nSrcLevel > sm_nMaxPlayerLevel)
        {
            nLevel = nSrcLevel - sm_nMaxPlayerLevel;
            return true;
        }
        nLevel = nSrcLevel;
        return false;
    }

    public static string GetPlayerLevelText(int nSrcLevel)
    {
        int nLevel = 0;
        if (GetPlayerLevel(nSrcLevel, ref nLevel))
        {
            return GetTextByStrID(const_nPeakLevelTxtId, nLevel);
        }
        return nLevel.ToString();
    }

    public static string GetPlayerLevelTextPlain(int nSrcLevel)
    {
        int nLevel = 0;
        GetPlayerLevel(nSrcLevel, ref nLevel);
        return nLevel.ToString();
    }

    public static bool IsSameCamp(int nCamp1, int nCamp2)
    {
        return nCamp1 == nCamp2;
    }

    public static string GetCarrerNameByType(MonsterData.EMonsterCareer eCareer)
    {
        // A monster of no career has no career before its name.
        return eCareer == MonsterData.EMonsterCareer.None ? "" : eCareer.ToString();
    }

    /// <summary>
    /// Fight value of properties: each value times the property's weight for the career.
    /// </summary>
    public static float GetGsValueByProperty(Dictionary<int, float> dicProperty, int nCareer)
    {
        float fGs = 0f;
        if (dicProperty == null)
        {
            return fGs;
        }
        foreach (KeyValuePair<int, float> pair in dicProperty)
        {
            PropertyData aData = null;
            if (AData<PropertyData>.Dict.TryGetValue(pair.Key, out aData))
            {
                fGs += pair.Value * aData.GetValueByCareer(nCareer);
            }
        }
        return fGs;
    }

    public static void AddPropListToDic(List<IdAndIntValue> ltProp, Dictionary<int, float> dicProperty)
    {
        if (ltProp == null || dicProperty == null)
        {
            return;
        }
        for (int i = 0; i < ltProp.Count; i++)
        {
            if (ltProp[i] == null)
            {
                continue;
            }
            float fOld = 0f;
            dicProperty.TryGetValue(ltProp[i].nID, out fOld);
            dicProperty[ltProp[i].nID] = fOld + ltProp[i].nValue;
        }
    }
    #endregion

    #region 物品
    /// <summary>
    /// The first item of the list the bag holds; false with 0 when it holds none.
    /// </summary>
    public static bool GetHasFastUseItem(int[] arrItemId, out int nItemId)
    {
        nItemId = 0;
        if (arrItemId == null || CGameMaster.Instance == null || CGameMaster.Instance.MoudlePlay == null)
        {
            return false;
        }
        for (int i = 0; i < arrItemId.Length; i++)
        {
            if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arrItemId[i], true) > 0)
            {
                nItemId = arrItemId[i];
                return true;
            }
        }
        return false;
    }

    public static int GetItemRealCount(CItemBaseInfo aItem)
    {
        return aItem == null ? 0 : aItem.nCount;
    }

    /// <summary>
    /// Extra bag grades come from gameconfig bag_unlock, "grade:cells:items,...".
    /// </summary>
    public static int GetExtraBagCellCount(int nGradeId)
    {
        IdAndIntValue aGrade = null;
        if (GameConfigData.Get().DicExtraTime.TryGetValue(nGradeId, out aGrade))
        {
            return aGrade.nID;
        }
        return 0;
    }

    public static int GetExtraBagCellPropCount(int nGradeId)
    {
        IdAndIntValue aGrade = null;
        if (GameConfigData.Get().DicExtraTime.TryGetValue(nGradeId, out aGrade))
        {
            return aGrade.nValue;
        }
        return 0;
    }

    /// <summary>
    /// Cells of the grades below nGradeId, already unlocked.
    /// </summary>
    public static int GetAlreadyExtraBagCellCount(int nGradeId)
    {
        int nCount = 0;
        foreach (KeyValuePair<int, IdAndIntValue> pair in GameConfigData.Get().DicExtraTime)
        {
            if (pair.Key < nGradeId)
            {
                nCount += pair.Value.nID;
            }
        }
        return nCount;
    }

    public static string GetMeunButtonPrompt(MeunButtonData aData)
    {
        if (aData == null)
        {
            return "";
        }
        return GetPlayerLevelText(aData.open_level);
    }

    public static bool IsOpenTeamTarget(CTeamListItemInfo aInfo)
    {
        return aInfo != null && aInfo.eTarget != E_TeamTargetSmall.None;
    }
    #endregion

    #region 形象
    public enum E_SpriteModelType
    {
        /// <summary>
        /// A player model with the game scene's models.
        /// </summary>
        Common,
        /// <summary>
        /// A player model shown in a panel, with the menu models.
        /// </summary>
        UI,
        /// <summary>
        /// A player model for role creation and selection.
        /// </summary>
        CreateRole,
    }

    public static string GetAvatarPart(CAvatarPart aPart, int nIndex, bool bUseHighModel)
    {
        if (aPart == null)
        {
            return "";
        }
        return GetPath(bUseHighModel ? aPart.aSourceDataHighModel : aPart.aSourceDataLowModel, nIndex);
    }

    public static string GetAvatarPartUI(CAvatarPart aPart, int nIndex)
    {
        return aPart == null ? "" : GetPath(aPart.aSourceDataGameMenuHighModel, nIndex);
    }

    public static string GetAvatarPartCreateRole(CAvatarPart aPart, int nIndex)
    {
        return aPart == null ? "" : GetPath(aPart.aSourceDataHeroMenuHighModel, nIndex);
    }

    static string GetPath(string[] arrPath, int nIndex)
    {
        if (arrPath == null || nIndex < 0 || nIndex >= arrPath.Length || arrPath[nIndex] == null)
        {
            return "";
        }
        return arrPath[nIndex];
    }

    /// <summary>
    /// A player model outside the world (for panels and role screens), dressed in the avatar.
    /// </summary>
    public static CSpriteModel LoadPlayerSpriteModel(E_SpriteModelType eType, CAvatar aAvatar, CSpriteModel.DelegateOnModelFinish onFinish = null, int nCareer = -1, E_Sex eSex = E_Sex.E_Sex_Boy, bool bLoveUIAniControl = false)
    {
        CSpriteModel aModel = new CSpriteModel(null);
        if (onFinish != null)
        {
            aModel.EventOnModelFinish += onFinish;
        }
        string strName = "PlayerModel_" + eType;
        if (nCareer >= 0)
        {
            aModel.CreateUISprie(strName, false, 0, nCareer, eSex, true, bLoveUIAniControl);
        }
        else
        {
            aModel.Create(strName, false, 0, true);
        }
        if (aAvatar != null)
        {
            CAvatar.E_AvatarApplyType eApply = CAvatar.E_AvatarApplyType.GameScene;
            if (eType == E_SpriteModelType.UI)
            {
                eApply = CAvatar.E_AvatarApplyType.UI;
            }
            else if (eType == E_SpriteModelType.CreateRole)
            {
                eApply = CAvatar.E_AvatarApplyType.CreateRole;
            }
            CAvatar.ChangeAvatar(aModel, aAvatar, eApply);
        }
        return aModel;
    }

    public static CSpriteModel LoadPlayerSpriteHighestModel(E_SpriteModelType eType, CAvatar aAvatar, CSpriteModel.DelegateOnModelFinish onFinish, int nCareer)
    {
        return LoadPlayerSpriteModel(eType, aAvatar, onFinish, nCareer);
    }

    /// <summary>
    /// The role screens' model of a class and sex, wearing no avatar.
    /// </summary>
    public static CSpriteModel LoadPlayerSpriteHighestModel(int nJobId, E_Sex eSex, CSpriteModel.DelegateOnModelFinish onFinish, E_SpriteModelType eType)
    {
        return LoadPlayerSpriteModel(eType, null, onFinish, nJobId, eSex);
    }

    public static void AddFootMarkEffect(CSpriteModel aModel, int nFootMarkId)
    {
        string strPath = GetFootMarkEffectPath(nFootMarkId);
        if (aModel != null && !string.IsNullOrEmpty(strPath))
        {
            aModel.AddArtEffect(strPath, 0);
        }
    }

    public static void RemoveFootMarkEffect(CSpriteModel aModel, int nFootMarkId)
    {
        string strPath = GetFootMarkEffectPath(nFootMarkId);
        if (aModel != null && !string.IsNullOrEmpty(strPath))
        {
            aModel.DelArtEffect(strPath);
        }
    }

    static string GetFootMarkEffectPath(int nFootMarkId)
    {
        FootMarkData aData = null;
        if (nFootMarkId <= 0 || !AData<FootMarkData>.Dict.TryGetValue(nFootMarkId, out aData))
        {
            return "";
        }
        return SourceData.GetSourcePath(aData.effects_id);
    }
    #endregion

    #region 其它
    static AStarLogic sm_aAStarLogic = null;

    public static AStarLogic AStarLogicInstance
    {
        get
        {
            if (sm_aAStarLogic == null)
            {
                sm_aAStarLogic = new AStarLogic();
            }
            return sm_aAStarLogic;
        }
    }

    public static void SetActive(GameObject go, bool bActive)
    {
        if (go != null && go.activeSelf != bActive)
        {
            go.SetActive(bActive);
        }
    }

    public static void SetActive(Component aComponent, bool bActive)
    {
        if (aComponent != null)
        {
            SetActive(aComponent.gameObject, bActive);
        }
    }

    public static void SetObjActive(GameObject go, bool bActive)
    {
        SetActive(go, bActive);
    }

    /// <summary>
    /// Logs the message when the condition fails; gives the condition back.
    /// </summary>
    public static bool Assert(bool bCondition, string strMessage = "")
    {
        if (!bCondition)
        {
            Debug.LogError("Assert failed: " + strMessage);
        }
        return bCondition;
    }

    public static bool GetEquals(float f1, float f2)
    {
        return Mathf.Abs(f1 - f2) < 0.000001f;
    }

    public static float GetRound(float fValue, int nDigits)
    {
        return (float)Math.Round(fValue, nDigits);
    }

    /// <summary>
    /// Whether two points are within fDistance; bIgnoreY compares them on the ground only.
    /// </summary>
    public static bool IsNearVector(Vector3 v1, Vector3 v2, float fDistance = 0.01f, bool bIgnoreY = false)
    {
        if (bIgnoreY)
        {
            v1.y = 0;
            v2.y = 0;
        }
        return (v1 - v2).sqrMagnitude <= fDistance * fDistance;
    }

    /// <summary>
    /// The offset turned by fAngle degrees around vCenter, placed at vPos.
    /// </summary>
    public static Vector2 GetTransVector(Vector2 vCenter, Vector2 vOffset, Vector2 vPos, float fAngle)
    {
        float fRad = fAngle * Mathf.Deg2Rad;
        Vector2 v = vOffset - vCenter;
        float fCos = Mathf.Cos(fRad);
        float fSin = Mathf.Sin(fRad);
        return new Vector2(v.x * fCos - v.y * fSin, v.x * fSin + v.y * fCos) + vCenter + vPos;
    }

    public static int RandomIndexInArray(int[] arr)
    {
        if (arr == null || arr.Length == 0)
        {
            return 0;
        }
        return arr[UnityEngine.Random.Range(0, arr.Length)];
    }

    /// <summary>
    /// The name of the explore area whose centre is nearest to the position.
    /// </summary>
    public static string GetNameByOrganPosAndWorldExploreData(Vector2 vPos, WorldExploreData aData)
    {
        if (aData == null || aData.explore_circle_center == null || aData.arrExplore_area_name == null)
        {
            return "";
        }
        int nBest = -1;
        float fBest = float.MaxValue;
        for (int i = 0; i < aData.explore_circle_center.Length && i < aData.arrExplore_area_name.Length; i++)
        {
            Vector3 vCenter = aData.explore_circle_center[i];
            float fDis = (new Vector2(vCenter.x, vCenter.z) - vPos).sqrMagnitude;
            if (fDis < fBest)
            {
                fBest = fDis;
                nBest = i;
            }
        }
        return nBest < 0 ? "" : GetTextByStrID(aData.arrExplore_area_name[nBest]);
    }

    public static string GetNameByOrganPosAndWorldExploreData(Vector3 vPos, WorldExploreData aData)
    {
        return GetNameByOrganPosAndWorldExploreData(new Vector2(vPos.x, vPos.z), aData);
    }

    public static Color HexStringToColor(string strHex)
    {
        if (string.IsNullOrEmpty(strHex))
        {
            return Color.white;
        }
        strHex = strHex.TrimStart('#');
        int nValue = 0;
        if (!int.TryParse(strHex.Length > 6 ? strHex.Substring(0, 6) : strHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out nValue))
        {
            return Color.white;
        }
        return new Color(((nValue >> 16) & 0xff) / 255f, ((nValue >> 8) & 0xff) / 255f, (nValue & 0xff) / 255f, 1f);
    }
    #endregion
}
