// Stand-in for the web view plug-in's WebViewObject (an in-app browser).
// Not rebuilt: nothing is shown and no script runs. LoadURL fetches the page over HTTP with the
// headers and cookies set, then reports the load result to the Init callbacks (on the main
// thread, in Update); margins, visibility and scripts are kept and logged.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	const string UserAgent = "Mozilla/5.0 (WebViewObject stand-in)";

	static readonly CookieContainer cookies = new CookieContainer();
	static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient(new HttpClientHandler { CookieContainer = cookies });

	readonly Dictionary<string, string> headers = new Dictionary<string, string>();
	Action<string> onError;
	Action<string> onLoaded;
	bool initialized;
	bool pageFinished;
	Uri currentUrl;
	Task<string> loading;


	/// <summary>
	/// cb, transparent and ua are ignored, so page messages never arrive and requests always carry
	/// the fixed UserAgent; the plug-in passes page messages to cb and uses ua as the browser's
	/// user agent.
	/// </summary>
	public void Init(Action<string> cb = null, bool transparent = false, string ua = null, Action<string> err = null, Action<string> ld = null)
	{
		onError = err;
		onLoaded = ld;
		initialized = true;
	}

	public bool isInit()
	{
		return initialized;
	}

	public string GetUserAgent()
	{
		return UserAgent;
	}

	public void AddPermitUrl(string url)
	{
	}

	public void SetHeader(string name, string value)
	{
		headers[name] = value;
	}

	public void LoadURL(string url)
	{
		Debug.Log("WebViewObject load: " + url);
		pageFinished = false;
		currentUrl = new Uri(url);
		HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, currentUrl);
		request.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
		foreach (KeyValuePair<string, string> header in headers)
		{
			request.Headers.TryAddWithoutValidation(header.Key, header.Value);
		}
		loading = Fetch(request);
	}

	static async Task<string> Fetch(HttpRequestMessage request)
	{
		using (HttpResponseMessage response = await http.SendAsync(request))
		{
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsStringAsync();
		}
	}

	public void LoadHTML(string html, string baseUrl)
	{
		loading = null;
		pageFinished = true;
	}

	void Update()
	{
		if (loading == null || !loading.IsCompleted)
		{
			return;
		}
		Task<string> done = loading;
		loading = null;
		pageFinished = true;
		if (done.IsCompletedSuccessfully)
		{
			if (onLoaded != null)
			{
				onLoaded(currentUrl.ToString());
			}
		}
		else
		{
			string message = done.Exception == null ? "cancelled" : done.Exception.GetBaseException().Message;
			Debug.LogWarning("WebViewObject load failed: " + currentUrl + ": " + message);
			if (onError != null)
			{
				onError(message);
			}
		}
	}

	public bool IsPageFinished()
	{
		return pageFinished;
	}

	public string GetCookie(string name)
	{
		if (currentUrl != null)
		{
			foreach (Cookie cookie in cookies.GetCookies(currentUrl))
			{
				if (cookie.Name == name)
				{
					return cookie.Value;
				}
			}
		}
		return string.Empty;
	}

	public void EvaluateJS(string js)
	{
		Debug.Log("WebViewObject EvaluateJS (not run): " + js);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Debug.Log("WebViewObject margins: " + left + ", " + top + ", " + right + ", " + bottom);
	}

	public void SetVisibility(bool v)
	{
		Debug.Log("WebViewObject visible: " + v);
	}

	public void SetBackground(int r, int g, int b, int a)
	{
	}
}
