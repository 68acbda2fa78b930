// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest, doing real HTTP with HttpClient (as WWW does).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data = new byte[0];
		public byte[] data { get { return m_Data; } }
		public string text { get { return Encoding.UTF8.GetString(m_Data); } }
		public bool isDone { get; internal set; }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { m_Data = data; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }
		public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";

		readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
		HttpExchange m_Exchange;
		UnityWebRequestAsyncOperation m_Operation;

		public UnityWebRequest() { }
		public UnityWebRequest(string url) { this.url = url; }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; } = kHttpVerbGET;
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public int timeout { get; set; }
		public bool chunkedTransfer { get; set; }
		public bool useHttpContinue { get; set; } = true;
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
		public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
		public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
		public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
			foreach (var h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
			return request;
		}
		// A form post of the string, escaped as a form value.
		public static UnityWebRequest Post(string uri, string postData)
		{
			var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(WWW.EscapeURL(postData))));
			request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
			return request;
		}
		public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
		{
			var form = new WWWForm();
			foreach (var f in formFields) form.AddField(f.Key, f.Value);
			return Post(uri, form);
		}
		public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
		public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }

		public void SetRequestHeader(string name, string value) { m_RequestHeaders[name] = value; }
		public string GetRequestHeader(string name) { return m_RequestHeaders.TryGetValue(name, out string v) ? v : null; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Operation != null) return m_Operation;
			m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
			m_Exchange = new HttpExchange();
			m_Exchange.onDone = () =>
			{
				if (downloadHandler != null) { downloadHandler.m_Data = m_Exchange.bytes; downloadHandler.isDone = true; }
				m_Operation.Complete();
			};
			if (uploadHandler != null && uploadHandler.contentType != null && !m_RequestHeaders.ContainsKey("Content-Type")) m_RequestHeaders["Content-Type"] = uploadHandler.contentType;
			m_Exchange.Start(method, url, uploadHandler?.data, m_RequestHeaders, timeout);
			return m_Operation;
		}
		public AsyncOperation Send() { return SendWebRequest(); }
		public void Abort() { }

		public bool isDone { get { return m_Exchange != null && m_Exchange.isDone; } }
		public bool isNetworkError { get { return isDone && m_Exchange.networkError; } }
		public bool isHttpError { get { return isDone && m_Exchange.responseCode >= 400; } }
		public Result result { get { return !isDone ? Result.InProgress : isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success; } }
		public string error { get { return isDone ? m_Exchange.error : null; } }
		public long responseCode { get { return isDone ? m_Exchange.responseCode : 0; } }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public ulong downloadedBytes { get { return isDone ? (ulong)m_Exchange.bytes.Length : 0; } }
		public string GetResponseHeader(string name) { return isDone && m_Exchange.responseHeaders.TryGetValue(name, out string v) ? v : null; }
		public Dictionary<string, string> GetResponseHeaders() { return isDone ? new Dictionary<string, string>(m_Exchange.responseHeaders, StringComparer.OrdinalIgnoreCase) : null; }
		public void Dispose() { if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose(); }
	}
}
