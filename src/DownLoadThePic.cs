/*
 * Fetches pictures by URL as Texture2D and caches each downloaded file under the persistent data
 * path, so later requests load it from disk. DownloadPhoto first narrows a multi-part URL to the
 * current language's part. It then either decodes the cached file and calls back at once, or
 * queues the callback under the URL and asks DownloadManager for the bytes. DownloadFinish decodes
 * and saves those bytes and runs every callback queued for that URL. SaveTheSharePic writes bytes
 * to a separate folder and returns the path.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LitJson;

public class DownLoadThePic
{
    private static DownLoadThePic m_aInstance = null;
    public static DownLoadThePic Instance
    {
        get
        {
            if (m_aInstance == null) {
                m_aInstance = new DownLoadThePic();
            }

            return m_aInstance;
        }
    }

    private string TheSavePathBase = Application.persistentDataPath + "/OperateActivityPic/";
    private string TheSavePathInviteFriends = Application.persistentDataPath + "/ShareInvite/";
    /// <summary>
    /// Callbacks waiting on each URL; an entry lives from the first uncached request until
    /// DownloadFinish delivers that URL.
    /// </summary>
    private Dictionary<string, List<System.Action<Texture2D>>> m_DownloadPhotoFinishCallbackDic = new Dictionary<string, List<System.Action<Texture2D>>>();

    public System.Action<Texture2D> DownloadPicFinish;

    public void DownloadPhoto(string _Url, System.Action<Texture2D> _Callback)
    {
		if (string.IsNullOrEmpty(_Url))
		{
			return;
		}

		if (_Url.Contains("&"))
		{
			// A URL with at least four non-empty '&'-separated parts is replaced by the part at
			// CurLanguage minus one, so a language value of 2 picks sp[1]; fewer parts leave the
			// URL whole, '&' included.
			string[] sp = _Url.Split("&".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			if (sp.Length >= 4)
			{
				_Url = sp[(int)CGameMaster.Instance.CurLanguage - 1];
			}
		}
        
        // The cache file name is the text after the last '/', so "x/y/b.png" is stored as b.png,
        // and URLs ending in the same segment share one file.
        string PicName = GetFieldIdByUrl(_Url);
        string LocalPath = GetPhotoLocalPathByPicName(PicName);

        if (!File.Exists(LocalPath))
        {
            if (!m_DownloadPhotoFinishCallbackDic.ContainsKey(_Url)) {
                List<System.Action<Texture2D>> DownloadFinishCallbackList = new List<System.Action<Texture2D>>();
                DownloadFinishCallbackList.Add(_Callback);
                m_DownloadPhotoFinishCallbackDic.Add(_Url, DownloadFinishCallbackList);
            }
            else {
                m_DownloadPhotoFinishCallbackDic[_Url].Add(_Callback);
            }

            // Download is requested on every uncached call, even when callbacks are already
            // queued; the first completion runs all of them and removes the entry, so a later
            // completion for that URL does nothing.
            DownloadManager.GetInstance().Download(_Url, DownloadFinish);
        }
        else
        {
            // LoadImage resizes the texture to the decoded image, so 128 by 128 is only a starting
            // size; here the callback runs before DownloadPhoto returns.
            Texture2D NewTexture2D = new Texture2D(128, 128, Texture2D.blackTexture.format, false);
            byte[] mTextureBytes = File.ReadAllBytes(LocalPath);
            NewTexture2D.LoadImage(mTextureBytes);
            _Callback(NewTexture2D);
        }
    }

    string GetFieldIdByUrl(string _Url)
    {
        string LocalId = "";
        string[] mStringArray = _Url.Split('/');
        if (mStringArray.Length != 0)
        {
            LocalId = mStringArray[mStringArray.Length - 1];
        }

        return LocalId;
    }

    string GetPhotoLocalPathByPicName(string _PicName)
    {
        return TheSavePathBase + _PicName;
    }

    string GetShareInvitePhotoLocalPathByPicName(string _PicName)
    {
        return TheSavePathInviteFriends + _PicName;
    }

    private void DownloadFinish(DownloadInfo _Info)
    {
        if (m_DownloadPhotoFinishCallbackDic.ContainsKey(_Info.m_Url) && m_DownloadPhotoFinishCallbackDic[_Info.m_Url].Count > 0) {
            Texture2D NewTexture2D = new Texture2D(128, 128, Texture2D.blackTexture.format, false);
            byte[] mTextureBytes = _Info.m_Data;
            NewTexture2D.LoadImage(mTextureBytes);

            string PicName = GetFieldIdByUrl(_Info.m_Url);
            // The file is written before the callbacks run, so a request made from inside a
            // callback already finds it on disk.
            SaveThePic(PicName, _Info.m_Data);

            for (int i = 0; i < m_DownloadPhotoFinishCallbackDic[_Info.m_Url].Count; i++) {
                m_DownloadPhotoFinishCallbackDic[_Info.m_Url][i](NewTexture2D);
            }

            m_DownloadPhotoFinishCallbackDic.Remove(_Info.m_Url);
        }
    }

    void SaveThePic(string PicName, byte[] data)
    {
        string path = GetPhotoLocalPathByPicName(PicName);

        if (!Directory.Exists(TheSavePathBase)) 
            Directory.CreateDirectory(TheSavePathBase);
        FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        fs.Write(data, 0, data.Length);
        fs.Close();
    }

    public string SaveTheSharePic(string PicName, byte[] data)
    {
        string path = GetShareInvitePhotoLocalPathByPicName(PicName);

        if (!Directory.Exists(TheSavePathInviteFriends))
            Directory.CreateDirectory(TheSavePathInviteFriends);
        FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        fs.Write(data, 0, data.Length);
        fs.Close();

        return path;
    }
}
