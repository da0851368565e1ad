/*
 * Sends one or more strings to the translation service in a single form POST and hands back the
 * translated texts. GetInstance creates a persistent component. Translate accepts one request at a
 * time: it stores the callback and starts the RunTranslate coroutine. The coroutine builds the
 * form, waits for the reply, parses it into a TranslateInfo and invokes the callback before
 * marking itself free again. The target language comes from the game's current language setting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LitJson;
using RENLABEX.Game;

/// <summary>
/// Result of one request: raw reply text, error text, and after ParseData the translated strings in
/// m_Text.
/// </summary>
public class TranslateInfo
{
    public string m_Result = null;
    public string m_Error = null;
    public string m_Path = null;
    public string m_Url = null;
    public string[] m_Text;
    public string m_Count = null;

    public void ParseData()
    {
        try
        {
            // Expects the reply as data.translations, each entry holding translatedText; m_Text
            // gets one string per entry, in reply order.
            JsonData mObject = JsonMapper.ToObject(this.m_Result)["data"]["translations"];
            m_Text = new string[mObject.Count];
            for(int i = 0; i < mObject.Count; ++i)
            {
                m_Text[i] = mObject[i]["translatedText"].ToString();
            }
        }
        catch(System.Exception e)
        {
            // On a malformed reply only the message is logged, and m_Text may stay null or be
            // partly filled.
            BLog.E(this, e.Message);
        }
    }
    
}

public class GoogleTranslateManager : MonoBehaviour
{
	private const string GOOGLE_TRANSLATE_URL = "https://translation.googleapis.com/language/translate/v2";
	public const string GOOGLE_TRANSLATE_KEY = "YOUR_GOOGLE_TRANSLATE_API_KEY";

	/// <summary>
	/// False while a request is in flight; Translate clears it and it is set back only when the
	/// reply arrives.
	/// </summary>
	bool m_bFree = true;
    private static GoogleTranslateManager _Instance = null;

	public delegate void TranslateFinish(TranslateInfo _Info);
	private TranslateFinish OnLoadFinish = null;

	public static GoogleTranslateManager GetInstance()
	{
        if (null == _Instance)
        {
            GameObject tmpObject = new GameObject("GoogleTranslateManager");
            DontDestroyOnLoad(tmpObject);
            _Instance = tmpObject.AddComponent<GoogleTranslateManager>();
        }
		return _Instance;
	}
	
	public bool Free
	{
		get
		{
			return m_bFree;
		}
	}

	public bool Translate(string content, TranslateFinish _Callback)
	{
		List<string> mContentList = new List<string>();
		mContentList.Add(content);
		return this.Translate(mContentList, _Callback);
	}
	
	public bool Translate(List<string> content, TranslateFinish _Callback)
	{
		// One request at a time: a call made while busy returns false, and its callback is never
		// invoked.
		if (!m_bFree)
		{
			return false;
		}

		m_bFree = false;
		OnLoadFinish = _Callback;
		StartCoroutine(RunTranslate(content));
		return true;
	}
	
	private IEnumerator RunTranslate(List<string> cotent)
	{
		WWWForm mFrom = new WWWForm();
        for(int i = 0; i < cotent.Count; ++i)
        {
            // Each string becomes a separate q field, so a list of three strings asks for three
            // translations in one request.
            mFrom.AddField("q", cotent[i]);
        }
		mFrom.AddField("target", this.GetTargetLanguage());
		mFrom.AddField("format", "text");
		mFrom.AddField("key", GOOGLE_TRANSLATE_KEY);

        {
            WWW mWWW = new WWW(GOOGLE_TRANSLATE_URL, mFrom);
            yield return mWWW;

            if (mWWW.isDone)
            {
                TranslateInfo mInfo = new TranslateInfo();
                mInfo.m_Result = mWWW.text;
                mInfo.m_Error = mWWW.error;
                // Parsing is skipped on an error, so m_Text stays null and the callback must check
                // m_Error.
                if (string.IsNullOrEmpty(mWWW.error))
                {
                    mInfo.ParseData();
                }
                try
                {
                    if (this.OnLoadFinish != null)
                    {
                        this.OnLoadFinish(mInfo);
                    }
                }
                catch (System.Exception e)
                {
                    BLog.E(this, e.Message);
                }
                // State is reset only after the callback returns, so a Translate call made from
                // inside the callback returns false.
                mWWW.Dispose();
                this.m_bFree = true;
                this.OnLoadFinish = null;
            }
        }
	}
	
	private string GetTargetLanguage()
	{
		// Languages other than these four fall through with no code set.
		string mLanguage = "";
		switch(CGameMaster.Instance.CurLanguage)
		{
		case E_Language.E_Chinese:
			mLanguage = "zh-CN";
			break;
		case E_Language.E_English:
			mLanguage = "en";
			break;
		case E_Language.E_ThaiLanguage:
			mLanguage = "th";
			break;
		case E_Language.E_Vietnamese:
			mLanguage = "vi";
			break;
		}
		return mLanguage;
	}
}
