// Stand-in of the Unity engine (UnityEngine.Networking): UnityWebRequest, a GET or POST done by the WWW stand-in
// (file:// from disk, http:// through HttpClient).
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public partial class UnityWebRequest : IDisposable
	{
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		WWW m_WWW;
		byte[] m_PostData;

		public UnityWebRequest() { downloadHandler = new DownloadHandlerBuffer(); }
		public UnityWebRequest(string url) : this() { this.url = url; }
		public UnityWebRequest(string url, string method) : this(url) { this.method = method; }

		public string url { get; set; }
		public string method { get; set; } = "GET";
		/// <summary>
		/// Stored but never read in this stub, so a request never times out, unlike Unity, which
		/// aborts it after this many seconds.
		/// </summary>
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public bool isDone { get { return m_WWW != null && m_WWW.isDone; } }
		public string error { get { return m_WWW == null ? null : m_WWW.error; } }
		public bool isNetworkError { get { return error != null && responseCode == 0; } }
		public bool isHttpError { get { return responseCode >= 400; } }
		public float downloadProgress { get { return m_WWW == null ? 0f : m_WWW.progress; } }
		public ulong downloadedBytes { get { return m_WWW == null ? 0ul : (ulong)m_WWW.bytesDownloaded; } }

		public long responseCode
		{
			get
			{
				string status;
				if (m_WWW == null || !m_WWW.isDone || !m_WWW.responseHeaders.TryGetValue("STATUS", out status)) return 0;
				string[] parts = status.Split(' ');
				long code;
				return parts.Length > 1 && long.TryParse(parts[1], out code) ? code : 0;
			}
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest r = new UnityWebRequest(uri, "POST");
			r.m_PostData = formData == null ? new byte[0] : formData.data;
			return r;
		}

		public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// Any method other than POST, such as PUT or DELETE, goes out as a GET with no body
			// here, unlike Unity, which sends the method that was set.
			m_WWW = new WWW(url, method == "POST" ? (m_PostData ?? new byte[0]) : null, m_Headers);
			DownloadHandler handler = downloadHandler;
			if (handler != null) handler.m_Source = m_WWW;
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
			op.webRequest = this;
			op.m_Source = m_WWW;
			return op;
		}

		[Obsolete("use SendWebRequest")]
		public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

		public void Abort() { if (m_WWW != null) m_WWW.Dispose(); }
		public void Dispose() { Abort(); }
	}

	public partial class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal WWW m_Source;
		public UnityWebRequest webRequest { get; internal set; }
		internal override bool Poll() { return m_Source != null && m_Source.isDone; }
	}

	public partial class DownloadHandler : IDisposable
	{
		internal WWW m_Source;
		public byte[] data { get { return m_Source == null ? null : m_Source.bytes; } }
		public string text { get { return m_Source == null ? null : m_Source.text; } }
		public bool isDone { get { return m_Source != null && m_Source.isDone; } }
		public void Dispose() { }
	}

	public partial class DownloadHandlerBuffer : DownloadHandler { }
}
