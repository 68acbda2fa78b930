// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest, doing real HTTP with HttpClient (as WWW does).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] m_Data = new byte[0];
		public byte[] data { get { return m_Data; } }
		public string text { get { return Encoding.UTF8.GetString(m_Data); } }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	// GET, or a url-encoded form POST; the answer is in downloadHandler once isDone.
	public class UnityWebRequest : System.IDisposable
	{
		readonly string m_Url, m_Method;
		readonly byte[] m_Body;
		HttpExchange m_Exchange;
		UnityWebRequestAsyncOperation m_Operation;

		UnityWebRequest(string url, string method, byte[] body) { m_Url = url; m_Method = method; m_Body = body; }
		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", null); }
		public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, "POST", formData.data); }

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Operation != null) return m_Operation;
			m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
			m_Exchange = new HttpExchange();
			m_Exchange.onDone = () =>
			{
				downloadHandler.m_Data = m_Exchange.bytes;
				m_Operation.Complete();
			};
			m_Exchange.Start(m_Method, m_Url, m_Body, null);
			return m_Operation;
		}
		public bool isDone { get { return m_Exchange != null && m_Exchange.isDone; } }
		public string error { get { return isDone ? m_Exchange.error : null; } }
		public long responseCode { get { return isDone ? m_Exchange.responseCode : 0; } }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		public Dictionary<string, string> GetResponseHeaders() { return isDone ? m_Exchange.responseHeaders : null; }
		public void Dispose() { }
	}
}
