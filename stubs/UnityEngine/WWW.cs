// Stand-in for the Unity engine: WWW and WWWForm, doing real HTTP with HttpClient. The request runs in the background;
// its result is published at the start of a frame by PlayerLoopRunner (isDone turns true then).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// One HTTP exchange, WWW's.
	class HttpExchange
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false, AutomaticDecompression = System.Net.DecompressionMethods.None });

		public byte[] bytes = new byte[0];
		public string error;
		public long responseCode;
		public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public bool isDone;
		Task m_Task;
		Action m_Poll;

		public void Start(string method, string url, byte[] body, IDictionary<string, string> headers)
		{
			m_Task = Run(method, url, body, headers);
			PlayerLoopRunner.RegisterRequest(m_Task);
			m_Poll = () =>
			{
				if (!m_Task.IsCompleted) return;
				PlayerLoopRunner.RemoveFramePoll(m_Poll);
				isDone = true;
			};
			PlayerLoopRunner.AddFramePoll(m_Poll);
		}

		async Task Run(string method, string url, byte[] body, IDictionary<string, string> headers)
		{
			try
			{
				// A local file, as the cache is read.
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = new Uri(url).LocalPath;
					if (!File.Exists(path)) { error = "Couldn't open file " + path; return; }
					bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(false);
					responseCode = 200;
					return;
				}
				using (var request = new HttpRequestMessage(new HttpMethod(method), url))
				{
					if (body != null) request.Content = new ByteArrayContent(body);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
							{
								request.Content.Headers.Remove(h.Key);
								request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					if (body != null && request.Content.Headers.ContentType == null)
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
					{
						responseCode = (long)response.StatusCode;
						responseHeaders["STATUS"] = "HTTP/" + response.Version + " " + responseCode + " " + response.ReasonPhrase;
						foreach (var h in response.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
						foreach (var h in response.Content.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
						bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						if (responseCode >= 400) error = responseCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				// Whatever ends the request (no connection, timeout, a bad URL) is its error.
				error = e.Message;
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly HttpExchange m_Exchange = new HttpExchange();
		readonly string m_Url;
		Texture2D m_Texture;
		AssetBundle m_AssetBundle;

		public WWW(string url) : this(url, null, null) { }
		// A POST of the data when there is data, else a GET.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			m_Exchange.Start(postData != null ? "POST" : "GET", url, postData, headers);
		}

		public bool isDone { get { return m_Exchange.isDone; } }
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>
		/// Only 0 or 1 in this stub. Unity's WWW reports the fraction downloaded in between.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Exchange.error : null; } }
		public byte[] bytes { get { return isDone ? m_Exchange.bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_Exchange.responseHeaders : new Dictionary<string, string>(); } }
		public Texture2D texture
		{
			get
			{
				// Built once and kept in this stub. Unity's WWW makes a new Texture2D each time
				// texture is read.
				if (m_Texture == null) { m_Texture = new Texture2D(2, 2) { name = m_Url }; m_Texture.LoadImage(bytes); }
				return m_Texture;
			}
		}
		public AssetBundle assetBundle { get { return m_AssetBundle ?? (m_AssetBundle = isDone ? AssetBundle.LoadFromMemory(bytes) : null); } }
		/// <summary>
		/// Does nothing in this stub, so the request runs on. Unity's WWW aborts it and frees it.
		/// </summary>
		public void Dispose() { }

		// Form encoding: spaces as '+', other reserved bytes as %xx.
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s)
		{
			if (s == null) return null;
			var bytesOut = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '+') bytesOut.Add((byte)' ');
				else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2])) { bytesOut.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
				else bytesOut.AddRange(Encoding.UTF8.GetBytes(c.ToString()));
			}
			return Encoding.UTF8.GetString(bytesOut.ToArray());
		}
	}

	// A form posted url-encoded.
	public class WWWForm
	{
		readonly StringBuilder m_Data = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (m_Data.Length > 0) m_Data.Append('&');
			m_Data.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
		}
		public byte[] data { get { return Encoding.UTF8.GetBytes(m_Data.ToString()); } }
	}
}
