// Stand-in of the Unity engine (UnityEngine): WWW and WWWForm, fetch file:// paths from disk and http(s):// URLs
// through HttpClient in the background; a coroutine can yield the WWW to wait for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_IsDone;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		long m_Total;
		long m_Received;

		public WWW(string url) : this(url, (byte[])null, null) { }

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Fetch(url, postData, headers));
		}

		public string url { get; private set; }
		public bool isDone { get { return m_IsDone; } }
		public string error { get { return m_IsDone ? m_Error : null; } }
		public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }
		public int bytesDownloaded { get { return (int)Interlocked.Read(ref m_Received); } }
		/// <summary>
		/// Stays 0 until the whole request is done in this stub, whereas Unity reports the upload
		/// as it goes.
		/// </summary>
		public float uploadProgress { get { return m_IsDone ? 1f : 0f; } }
		public Dictionary<string, string> responseHeaders { get { return m_IsDone ? m_ResponseHeaders : new Dictionary<string, string>(); } }
		public ThreadPriority threadPriority { get; set; }

		public float progress
		{
			get
			{
				if (m_IsDone) return 1f;
				long total = Interlocked.Read(ref m_Total);
				return total > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref m_Received) / total) : 0f;
			}
		}

		public string text
		{
			get
			{
				if (!m_IsDone) return string.Empty;
				byte[] b = m_Bytes;
				int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, start, b.Length - start);
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				if (m_IsDone) tex.LoadImage(m_Bytes);
				return tex;
			}
		}

		public AssetBundle assetBundle { get { return m_IsDone && m_Error == null ? AssetBundle.LoadFromMemory(m_Bytes) : null; } }

		public override bool keepWaiting { get { return !m_IsDone; } }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (m_IsDone && (object)tex != null) tex.LoadImage(m_Bytes);
		}

		public void Dispose()
		{
			if (!m_IsDone) m_Cancel.Cancel();
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri;
				if (url == null) throw new ArgumentNullException("url");
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(url, UriKind.Absolute, out uri))
					ReadFile(uri.LocalPath, headers);
				else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					await Download(url, postData, headers);
				else if (Path.IsPathRooted(url))
					ReadFile(url, headers);
				else
					m_Error = "<url> malformed";
			}
			catch (OperationCanceledException)
			{
				m_Error = "Request aborted";
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				m_IsDone = true;
			}
		}

		void ReadFile(string path, Dictionary<string, string> headers)
		{
			if (!File.Exists(path))
			{
				m_Error = "Couldn't open file " + path;
				return;
			}
			byte[] all = File.ReadAllBytes(path);
			string range;
			long from, to;
			if (headers != null && headers.TryGetValue("Range", out range) && ParseRange(range, all.Length, out from, out to))
			{
				byte[] part = new byte[to - from + 1];
				Array.Copy(all, from, part, 0, part.Length);
				all = part;
			}
			Interlocked.Exchange(ref m_Total, all.Length);
			Interlocked.Exchange(ref m_Received, all.Length);
			m_Bytes = all;
		}

		static bool ParseRange(string range, long length, out long from, out long to)
		{
			from = 0;
			to = length - 1;
			if (!range.StartsWith("bytes=")) return false;
			string[] parts = range.Substring(6).Split('-');
			if (parts.Length != 2 || !long.TryParse(parts[0], out from)) return false;
			if (parts[1].Length > 0 && long.TryParse(parts[1], out to)) to = Math.Min(to, length - 1);
			else to = length - 1;
			return from <= to && from < length;
		}

		async Task Download(string url, byte[] postData, Dictionary<string, string> headers)
		{
			using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
			{
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
				{
					Dictionary<string, string> rh = new Dictionary<string, string>();
					rh["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					m_ResponseHeaders = rh;
					long? length = response.Content.Headers.ContentLength;
					if (length.HasValue) Interlocked.Exchange(ref m_Total, length.Value);
					using (Stream stream = await response.Content.ReadAsStreamAsync())
					using (MemoryStream ms = new MemoryStream())
					{
						byte[] buffer = new byte[81920];
						int read;
						while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token)) > 0)
						{
							ms.Write(buffer, 0, read);
							Interlocked.Add(ref m_Received, read);
						}
						m_Bytes = ms.ToArray();
					}
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
		}

		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		/// <summary>
		/// The Encoding argument is ignored here, and UTF-8 escaping is always used, unlike Unity,
		/// which escapes with the given encoding.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return EscapeURL(s); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace("+", " ")); }
		public static string UnEscapeURL(string s, Encoding e) { return UnEscapeURL(s); }

		/// <summary>
		/// No cache here: version and crc are ignored and every call starts a new fetch, whereas
		/// Unity reuses a cached download of the same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
	}

	public partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>
		/// The bytes go in as a Base64 text field of the url-encoded body here; Unity instead
		/// switches the form to multipart/form-data and sends them raw with the file name and MIME
		/// type.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents ?? new byte[0])); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
