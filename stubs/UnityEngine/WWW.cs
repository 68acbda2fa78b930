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
	// One HTTP exchange, shared by WWW and UnityWebRequest.
	class HttpExchange
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseCookies = false, AutomaticDecompression = System.Net.DecompressionMethods.None });

		public byte[] bytes = new byte[0];
		public string error;
		public long responseCode;
		public bool networkError;
		public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public bool isDone;
		public Action onDone;
		Task m_Task;
		Action m_Poll;

		public void Start(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
		{
			m_Task = Run(method, url, body, headers, timeoutSeconds);
			PlayerLoopRunner.RegisterRequest(m_Task);
			m_Poll = () =>
			{
				if (!m_Task.IsCompleted) return;
				PlayerLoopRunner.RemoveFramePoll(m_Poll);
				isDone = true;
				onDone?.Invoke();
			};
			PlayerLoopRunner.AddFramePoll(m_Poll);
		}

		async Task Run(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = new Uri(url).LocalPath;
					if (File.Exists(path)) { bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(false); responseCode = 200; }
					else { error = "Cannot connect to destination host"; networkError = true; }
					return;
				}
				using (var request = new HttpRequestMessage(new HttpMethod(method), url))
				using (var cts = new System.Threading.CancellationTokenSource())
				{
					if (timeoutSeconds > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
					if (body != null) request.Content = new ByteArrayContent(body);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
							{
								if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
								request.Content.Headers.Remove(h.Key);
								request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					if (body != null && request.Content.Headers.ContentType == null)
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (HttpResponseMessage response = await s_Client.SendAsync(request, cts.Token).ConfigureAwait(false))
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
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is IOException || e is UriFormatException || e is InvalidOperationException)
			{
				error = e is TaskCanceledException ? "Request timeout" : e.Message;
				networkError = true;
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly HttpExchange m_Exchange = new HttpExchange();
		Texture2D m_Texture;
		AssetBundle m_AssetBundle;

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		// A POST when there is data, else a GET.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_Exchange.Start(postData != null ? "POST" : "GET", url, postData, headers, 0);
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Exchange.isDone; } }
		public override bool keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string error { get { return isDone ? m_Exchange.error : null; } }
		public byte[] bytes { get { return isDone ? m_Exchange.bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? m_Exchange.responseHeaders : new Dictionary<string, string>(); } }
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null) { m_Texture = new Texture2D(2, 2) { name = url }; m_Texture.LoadImage(bytes); }
				return m_Texture;
			}
		}
		public Texture2D textureNonReadable { get { return texture; } }
		public AudioClip GetAudioClip() { return AudioClip.Create(url, 0, 2, 44100, false); }
		public AssetBundle assetBundle { get { return m_AssetBundle ?? (m_AssetBundle = isDone ? AssetBundle.LoadFromMemory(bytes) : null); } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		// Form encoding: spaces as '+', other reserved bytes as %XX.
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			if (s.Length == 0) return "";
			var sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			var bytesOut = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '+') bytesOut.Add((byte)' ');
				else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2])) { bytesOut.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
				else bytesOut.AddRange(e.GetBytes(c.ToString()));
			}
			return e.GetString(bytesOut.ToArray());
		}
	}

	public class WWWForm
	{
		readonly List<string> m_Names = new List<string>();
		readonly List<byte[]> m_Values = new List<byte[]>();
		readonly List<string> m_FileNames = new List<string>();
		readonly List<string> m_Types = new List<string>();
		readonly string m_Boundary = "----" + Guid.NewGuid().ToString("N");
		bool m_Multipart;

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { Add(fieldName, e.GetBytes(value ?? ""), null, "text/plain; charset=\"utf-8\""); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_Multipart = true;
			Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
		}
		void Add(string name, byte[] value, string fileName, string type) { m_Names.Add(name); m_Values.Add(value); m_FileNames.Add(fileName); m_Types.Add(type); }

		public Dictionary<string, string> headers
		{
			get
			{
				return new Dictionary<string, string> { { "Content-Type", m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded" } };
			}
		}

		public byte[] data
		{
			get
			{
				var ms = new MemoryStream();
				if (!m_Multipart)
				{
					for (int i = 0; i < m_Names.Count; i++)
					{
						string pair = (i > 0 ? "&" : "") + WWW.EscapeURL(m_Names[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_Values[i]));
						byte[] b = Encoding.UTF8.GetBytes(pair);
						ms.Write(b, 0, b.Length);
					}
					return ms.ToArray();
				}
				for (int i = 0; i < m_Names.Count; i++)
				{
					string head = "--" + m_Boundary + "\r\nContent-Type: " + m_Types[i] + "\r\nContent-disposition: form-data; name=\"" + m_Names[i] + "\""
						+ (m_FileNames[i] != null ? "; filename=\"" + m_FileNames[i] + "\"" : "") + "\r\n\r\n";
					byte[] h = Encoding.UTF8.GetBytes(head);
					ms.Write(h, 0, h.Length);
					ms.Write(m_Values[i], 0, m_Values[i].Length);
					ms.Write(new byte[] { 13, 10 }, 0, 2);
				}
				byte[] end = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
				ms.Write(end, 0, end.Length);
				return ms.ToArray();
			}
		}
	}
}
