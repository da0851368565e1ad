/*
 * Pools up to 20 WWWDownloader components on one persistent GameObject and shares a single
 * transfer among all callers asking for the same URL. Download and DownloadwithContinue register
 * the callback under the URL. Only the first registration starts a downloader; later ones just
 * wait. When the downloader reports back through WWWDownloadCallback, each waiting callback for
 * that URL is called once and the list is emptied, so the next request starts a fresh transfer.
 */
using System.Collections.Generic;
using UnityEngine;

public class DownloadManager : MonoBehaviour
{
    private const int DOWNLOADER_MAX_COUNT = 20;
	private static DownloadManager _Instance = null;
	
	private List<WWWDownloader> m_lDownloaderList = new List<WWWDownloader>();
	/// <summary>
	/// URL to the callbacks waiting on its transfer; a non-empty list means a download for that URL
	/// has been started.
	/// </summary>
	private Dictionary<string, List<DownloadCallbackDelegate>> m_DownloadCallbackMap = new Dictionary<string, List<DownloadCallbackDelegate>>();
	
	public delegate void DownloadCallbackDelegate(DownloadInfo _Info);
	public delegate void DownloadChangeProcessDelegate(float _Process);
	
	public static DownloadManager GetInstance()
	{
        // Created lazily on first use; the GameObject survives scene loads, so downloads keep
        // running across them.
        if(null == _Instance)
        {
            var object_on_scene = new GameObject("DownloadManager");
            DontDestroyOnLoad(object_on_scene);
            _Instance = object_on_scene.AddComponent<DownloadManager>();
        }
		return _Instance;
	}
	
	private WWWDownloader GetFreeDownloader()
	{
		// 是否有空闲的
		for(int i = 0; i < m_lDownloaderList.Count; i++)
		{
			// A downloader that reports itself free is reused before the pool grows.
			if (m_lDownloaderList[i].Free)
			{
				return m_lDownloaderList[i];
			}
		}
		
		// 有空位的
		if (m_lDownloaderList.Count < DOWNLOADER_MAX_COUNT)
		{
			return CreateDownloader();
		}

		// All 20 downloaders are busy; the caller sees this as a failed start.
		return null;
	}
	
	private WWWDownloader CreateDownloader()
	{
		// 创建新的下载者
		WWWDownloader _Load = gameObject.AddComponent<WWWDownloader>();
		m_lDownloaderList.Add(_Load);
		return _Load;
	}
	
	public bool Download(string _Url, DownloadCallbackDelegate _Callback, WWWDownloader.DelegateChangeProcess _Process = null)
	{
		if (!m_DownloadCallbackMap.ContainsKey(_Url))
		{
			m_DownloadCallbackMap.Add(_Url, new List<DownloadCallbackDelegate>());
		}
		m_DownloadCallbackMap[_Url].Add(_Callback);

		// Only the first waiter starts a transfer. A second call for the same URL while it runs
		// adds its callback and returns true, and its _Process argument is not used.
		if (m_DownloadCallbackMap[_Url].Count == 1)
		{
			// 如果是第一次加载
			WWWDownloader _Load = GetFreeDownloader();
			if (_Load != null)
			{
				_Load.Download(_Url, WWWDownloadCallback, _Process);
				return true;
			}
			else
			{
				// Undoes the registration so the next call for this URL is again treated as the
				// first.
				m_DownloadCallbackMap[_Url].Remove(_Callback);
				return false;
			}
		}
		return true;
	}

	public bool DownloadwithContinue(string _Url, string strFileName, string strMD5, long nFileSize, DownloadCallbackDelegate _Callback, 
										WWWDownloader.DelegateChangeProcess _Process = null)
	{
		if (!m_DownloadCallbackMap.ContainsKey(_Url))
		{
			m_DownloadCallbackMap.Add(_Url, new List<DownloadCallbackDelegate>());
		}
		m_DownloadCallbackMap[_Url].Add(_Callback);

		if (m_DownloadCallbackMap[_Url].Count == 1)
		{
			// 如果是第一次加载
			WWWDownloader _Load = GetFreeDownloader();
			if (_Load != null)
			{
				// The file name, MD5 and size are passed straight through to the downloader;
				// sharing works the same as in Download.
				_Load.DownloadWithContinue(_Url, _Url, strFileName, strMD5, nFileSize, WWWDownloadCallback, _Process);
				return true;
			}
			else
			{
				m_DownloadCallbackMap[_Url].Remove(_Callback);
				return false;
			}
		}
		return true;
	}
	
	private void WWWDownloadCallback(DownloadInfo _Info)
	{
		if (m_DownloadCallbackMap.ContainsKey(_Info.m_Url))
		{
			// Takes a snapshot and clears the list before calling out, so a callback that requests
			// the same URL again registers as first and starts a new transfer.
			DownloadCallbackDelegate[] _Temp = new DownloadCallbackDelegate[m_DownloadCallbackMap[_Info.m_Url].Count];
			m_DownloadCallbackMap[_Info.m_Url].CopyTo(_Temp);
			m_DownloadCallbackMap[_Info.m_Url].Clear();

			for (int i = 0; i < _Temp.Length; ++i)
			{
				// Each callback's exception is logged on its own, so one failing callback does not
				// stop the rest.
				try
				{
					_Temp[i](_Info);
				}
				catch (System.Exception e)
				{
					LiteCommon.BLog.E(this, "WWWDownloadCallback:" + e);
				}
			}
		}
	}
}
