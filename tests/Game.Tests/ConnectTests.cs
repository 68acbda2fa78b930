/*
 * Runs Connect's request helpers and the back-key manager against a small HTTP server started on
 * this machine for each test. The constructor finds a free port, points UserConfig.html_base at it
 * and starts Serve on a background thread. Each test queues its answers with Answer before it
 * sends anything, because Serve hands them out in order, one per request. Post and RunUntil then
 * run player-loop frames until the request ends or twenty seconds pass, and the test checks the
 * results the callbacks saw and the paths the server logged.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Connect.WaitForPost against a small HTTP server on this machine: what a request does with each
/// response_code of Connect's table, and a retry after a failed request.
/// Runs frames of the one player loop, so it shares a collection with the other tests that do.
/// </summary>
[Collection("PlayerLoopRunner")]
public class ConnectTests : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	/// <summary>
	/// Answers still to be given, as status code and body. The test thread fills this queue and the
	/// Serve thread empties it, so both sides lock on it.
	/// </summary>
	readonly Queue<KeyValuePair<int, string>> answers = new Queue<KeyValuePair<int, string>>();
	/// <summary>
	/// Path of each request received, in arrival order. Its count shows how many times a request
	/// was sent, for example two when a failed request was sent again.
	/// </summary>
	readonly List<string> paths = new List<string>();

	public ConnectTests()
	{
		// Binding to port 0 lets the system pick a free port. The probe is stopped right away so
		// HttpListener can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		UserConfig.html_base = "http://127.0.0.1:" + port + "/";
		// These values are static, so they are reset here. Otherwise a maintenance or entry error
		// left by an earlier test would carry over into this one.
		Common.maintenanceMode = MaintenanceStatus.Normal;
		Connect.enterError = false;
	}

	public void Dispose()
	{
		// Closing the listener makes the blocked GetContext in Serve throw. The catch below then
		// ends that thread.
		listener.Close();
		Common.maintenanceMode = MaintenanceStatus.Normal;
	}

	void Serve()
	{
		try {
			while (true) {
				HttpListenerContext ctx = listener.GetContext();
				KeyValuePair<int, string> answer;
				lock (answers) {
					paths.Add(ctx.Request.Url.AbsolutePath);
					// When no answer is queued, the request gets a 404, so a request the test did
					// not expect still ends.
					answer = answers.Count > 0 ? answers.Dequeue() : new KeyValuePair<int, string>(404, "");
				}
				// A status of 0 means the request gets no answer. Aborting it on a separate thread
				// lets this loop go on and serve the next attempt while the first one is still
				// hanging.
				if (answer.Key == 0) {
					// An answer that stalls: the request is left unanswered for five seconds.
					new Thread(() => { Thread.Sleep(5000); try { ctx.Response.Abort(); } catch (Exception) { } }) { IsBackground = true }.Start();
					continue;
				}
				byte[] body = Encoding.UTF8.GetBytes(answer.Value);
				ctx.Response.StatusCode = answer.Key;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		} catch (Exception) {
		}
	}

	void Answer(int status, string body)
	{
		lock (answers) {
			answers.Enqueue(new KeyValuePair<int, string>(status, body));
		}
	}

	// Posts ApiType.GET_PLAYER_DATA and runs frames until the request is done. Records what the
	// callback saw; an error scene is not wanted here, so the callback clears it.
	Connect.WaitForPost Post(bool retry, List<ConnectStatus> seen, StringBuilder text)
	{
		var post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_PLAYER_DATA, Connect.ResultType.JSON, retry, false,
			(ConnectStatus stat, ref ConnectContainer container) => {
				seen.Add(stat);
				container.errorScene = null;
				if (stat == ConnectStatus.FINISH) {
					text.Append(container.text);
				}
			});
		DateTime limit = DateTime.Now.AddSeconds(20);
		// A maintenance answer keeps keepWaiting true, so the loop also stops once the request is
		// done and the maintenance mode has left Normal. The time limit keeps a hung request from
		// blocking the test.
		while (post.keepWaiting && !(post.isDone && Common.maintenanceMode != MaintenanceStatus.Normal) && DateTime.Now < limit) {
			PlayerLoopRunner.RunFrame(0.1f);
			Thread.Sleep(2);
		}
		Assert.True(post.isDone, "the request did not end");
		return post;
	}

	[Fact]
	public void OkAnswerReachesTheCallbackFromTheApisPath()
	{
		const string json = "{\"status\": \"ok\", \"response_code\": 1, \"data\": {\"id\": 7}}";
		Answer(200, json);
		var seen = new List<ConnectStatus>();
		var text = new StringBuilder();

		var post = Post(false, seen, text);

		Assert.False(post.isError);
		Assert.Equal(Connect.ErrorTypeID.None, post.con.errorType);
		Assert.Equal(json, text.ToString());
		// INIT, VALIDATE and FINISH, in that order, are the callback states for a request that
		// succeeds on its first try.
		Assert.Equal(new[] { ConnectStatus.INIT, ConnectStatus.VALIDATE, ConnectStatus.FINISH }, seen);
		Assert.Equal(Connect.RESPONSE_CODE.OK, ConnectConfig.m_ResponseCode);
		Assert.Equal("/" + ConnectConfig.apiUrl[ConnectConfig.ApiType.GET_PLAYER_DATA], paths[0]);
	}

	[Fact]
	public void MaintenanceAnswerHoldsTheRequestAndAsksForTheErrorScene()
	{
		// Response code 900 is maintenance. The URL and comment from the answer are expected in
		// Common and ConnectConfig.
		Answer(200, "{\"response_code\": 900, \"maintenance\": \"http://maint/\", \"data\": {\"comment\": \"until noon\"}}");
		var seen = new List<ConnectStatus>();

		var post = Post(true, seen, new StringBuilder());

		Assert.True(post.keepWaiting);
		Assert.Equal(MaintenanceStatus.Detect, Common.maintenanceMode);
		Assert.Equal("http://maint/", Common.maintenanceUrl);
		Assert.Equal("until noon", ConnectConfig.m_MaintComment);
		Assert.Equal(Connect.RESPONSE_CODE.MAINTENANCE, ConnectConfig.m_ResponseCode);
		Assert.DoesNotContain(ConnectStatus.FINISH, seen);
	}

	[Fact]
	public void SessionTimeoutAnswerFailsTheRequest()
	{
		Answer(200, "{\"response_code\": 901}");
		var seen = new List<ConnectStatus>();

		var post = Post(false, seen, new StringBuilder());

		Assert.True(post.isError);
		Assert.Equal(Connect.ErrorTypeID.SessionTimeOut, post.con.errorType);
		Assert.Equal(Connect.RESPONSE_CODE.SESSION_TIMEOUT, ConnectConfig.m_ResponseCode);
		Assert.Contains(ConnectStatus.ERROR, seen);
		Assert.DoesNotContain(ConnectStatus.FINISH, seen);
	}

	[Fact]
	public void VersionUpAnswerKeepsTheStoreUrl()
	{
		Answer(200, "{\"response_code\": 903, \"data\": {\"url\": \"http://store/app\"}}");

		var post = Post(false, new List<ConnectStatus>(), new StringBuilder());

		Assert.True(post.isError);
		Assert.Equal(Connect.RESPONSE_CODE.CLIENT_VERSION_UP, ConnectConfig.m_ResponseCode);
		Assert.Equal("http://store/app", ConnectConfig.m_StoreUrl);
	}

	[Fact]
	public void FailedRequestIsSentAgainAndThenSucceeds()
	{
		// The first attempt gets a 500 and the second a 200. With retry on, the callback should
		// never see ERROR.
		Answer(500, "");
		Answer(200, "{\"status\": \"ok\", \"response_code\": 1}");
		var seen = new List<ConnectStatus>();
		var text = new StringBuilder();

		var post = Post(true, seen, text);

		Assert.False(post.isError);
		Assert.Equal(2, paths.Count);
		Assert.Equal("{\"status\": \"ok\", \"response_code\": 1}", text.ToString());
		Assert.DoesNotContain(ConnectStatus.ERROR, seen);
	}

	[Fact]
	public void FailedRequestWithoutRetryReportsTheError()
	{
		Answer(500, "");
		var seen = new List<ConnectStatus>();

		var post = Post(false, seen, new StringBuilder());

		Assert.True(post.isError);
		Assert.Single(paths);
		Assert.Contains(ConnectStatus.ERROR, seen);
	}

	// A load that stalls past its time-out is sent again, and the new attempt gets its own time.
	[Fact]
	public void StalledLoadIsSentAgainAndThenSucceeds()
	{
		// The first request is left unanswered until it is aborted after five seconds. The resent
		// request then gets "abc".
		Answer(0, "");
		Answer(200, "abc");

		var load = new Connect.WaitForLoadUrl(UserConfig.html_base + "a", 10.0f);
		RunUntil(() => !load.keepWaiting);

		Assert.False(load.isError, load.error);
		Assert.Equal("abc", Encoding.UTF8.GetString(load.bytes));
		Assert.Equal(2, paths.Count);
	}

	class BackTarget : MonoBehaviour
	{
		public int closed;
		public void OnClickClose() { closed++; }
	}

	static void PressBack()
	{
		// Escape is held for one frame and released in the next, so the key is read as a single
		// press.
		PlayerLoopRunner.SetKey(KeyCode.Escape, true);
		PlayerLoopRunner.RunFrame(0.1f);
		PlayerLoopRunner.SetKey(KeyCode.Escape, false);
		PlayerLoopRunner.RunFrame(0.1f);
	}

	// The device's back key reaches the handler pushed last; once that dialog pops, the one before.
	[Fact]
	public void BackKeyRunsTheHandlerPushedLast()
	{
		var singleton = new GameObject("BackButtonTest");
		singleton.AddComponent<PlatformUtilObject>();
		AndroidBackButtonMgr mgr = singleton.AddComponent<AndroidBackButtonMgr>();
		var page = new GameObject("page").AddComponent<BackTarget>();
		var dialog = new GameObject("dialog").AddComponent<BackTarget>();
		// One frame runs first so the new components can start before any handler is pushed.
		PlayerLoopRunner.RunFrame(0.1f);

		mgr.Push(page, "OnClickClose");
		mgr.Push(dialog, "OnClickClose");
		PressBack();
		// Popping the dialog's handler makes the page's handler the one the second press reaches.
		mgr.Pop();
		PressBack();

		Assert.Equal(1, dialog.closed);
		Assert.Equal(1, page.closed);
		UnityEngine.Object.Destroy(singleton);
	}

	// The MessagePack pages read with HttpClient.Get: the answer's bytes reach onSuccess, a failed
	// request reaches onError instead.
	[Fact]
	public void GetHandsTheBytesOnOrTheFailure()
	{
		Answer(200, "abc");
		Answer(500, "");
		string got = null, failed = null;
		// The first Get receives the queued 200 "abc" and the second receives the 500. The second
		// wait ends when either callback of the second request changes got or failed.
		HttpClient.Get(UserConfig.html_base + "a", www => got = Encoding.UTF8.GetString(www.bytes), www => failed = "first");
		RunUntil(() => got != null || failed != null);
		HttpClient.Get(UserConfig.html_base + "b", www => got = "second", www => failed = www.error);
		RunUntil(() => failed != null || got != "abc");

		Assert.Equal("abc", got);
		// The error text passed to onError is expected to start with the HTTP status code.
		Assert.StartsWith("500", failed);
	}

	static void RunUntil(Func<bool> done)
	{
		DateTime limit = DateTime.Now.AddSeconds(20);
		while (!done() && DateTime.Now < limit) {
			PlayerLoopRunner.RunFrame(0.1f);
			Thread.Sleep(2);
		}
	}
}
