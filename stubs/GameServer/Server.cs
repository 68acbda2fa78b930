// Stand-in for the game's server: its core. A console program on 127.0.0.1 (ASP.NET's own web server) that
// answers the client's requests by the path after the host, so a request sent through the proxy setting
// (http_proxy=http://127.0.0.1:PORT) for the code's own host names and a direct one are answered alike.
//   dotnet run --project stubs/GameServer [-- PORT] [--maintenance TEXT]
// Each part of the game registers its paths in the table (Register); the players live in memory, found by the
// session id the client sends (X-Alternate-Cookie-Sid) or its udid. An API answers in Connect's JSON (the
// response_code that Connect looks for, written as `"response_code": 1`), or in MsgPack where the caller asks
// ?msgpack=1, with the keys of the caller's classes. A path it does not know answers 404 and is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using MessagePack;
using MessagePack.Resolvers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static partial class GameServer
{
	public const int DefaultPort = 8080;

	public delegate object Handler(Call call);

	/// <summary>An HTML page, as the web view asks for (the user agent page, the notices).</summary>
	public class Page
	{
		public string html;
		public Page(string html) { this.html = html; }
	}

	static readonly Dictionary<string, Handler> s_Routes = new Dictionary<string, Handler>();
	static readonly HashSet<string> s_Apis = new HashSet<string>();
	static readonly List<PlayerState> s_Players = new List<PlayerState>();
	static readonly object s_Lock = new object();
	static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions {
		WriteIndented = true, IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
	};
	static readonly MessagePackSerializerOptions s_MsgPack = ContractlessStandardResolver.Options;

	/// <summary>With a text, every API answers as in maintenance, with that comment.</summary>
	public static string Maintenance;

	/// <summary>Where each request is printed.</summary>
	public static TextWriter Log = Console.Out;

	public static int Main(string[] args)
	{
		int port = DefaultPort;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--maintenance" && i + 1 < args.Length) Maintenance = args[++i];
			else if (!int.TryParse(args[i], out port)) { Console.Error.WriteLine("usage: GameServer [PORT] [--maintenance TEXT]"); return 2; }
		}
		WebApplication app = Start(port);
		Log.WriteLine("[server] listening on http://127.0.0.1:" + port + "/" + (Maintenance != null ? " (maintenance: " + Maintenance + ")" : ""));
		app.WaitForShutdown();
		return 0;
	}

	/// <summary>Starts listening on 127.0.0.1:port; the table is filled on the first start.</summary>
	public static WebApplication Start(int port)
	{
		lock (s_Lock) {
			if (s_Routes.Count == 0) Register();
		}
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
		WebApplication app = builder.Build();
		app.Run(Handle);
		app.StartAsync().GetAwaiter().GetResult();
		return app;
	}

	// Each part's paths: core (assets, pages), account and my page, cards and decks, shop and rewards, battle,
	// room, friends, story and debug, and the relay for the Photon stand-in's rooms.
	static void Register()
	{
		RegisterCore();
		RegisterAccount();
		RegisterCards();
		RegisterShop();
		RegisterBattle();
		RegisterRoom();
		RegisterFriends();
		RegisterStory();
		RegisterRelay();
	}

	/// <summary>An API of ConnectConfig.ApiType by its name: the path is the name lower-cased, its first '_' a '/'. Unless
	/// it is open (the title's, before a session), a call from no known player answers 901, the session's timeout.</summary>
	public static void Api(string apiType, Handler handler, bool open = false)
	{
		string name = apiType.ToLowerInvariant();
		int sep = name.IndexOf('_');
		string path = sep < 0 ? name : name.Substring(0, sep) + "/" + name.Substring(sep + 1);
		s_Routes[path] = open ? handler : call => call.player == null ? Ng(901, "session timeout") : handler(call);
		s_Apis.Add(path);
	}

	/// <summary>An API that the player's call is handed to with the player.</summary>
	public static void Api(string apiType, Func<Call, PlayerState, object> handler)
	{
		Api(apiType, call => handler(call, call.player));
	}

	/// <summary>A path that is no API (assets, pages); one ending in '/' answers every path under it.</summary>
	public static void Route(string path, Handler handler)
	{
		s_Routes[path] = handler;
	}

	/// <summary>Connect's answer for success: status "ok", response_code 1, and the data.</summary>
	public static Dictionary<string, object> Ok(object data = null)
	{
		return new Dictionary<string, object> { ["status"] = "ok", ["response_code"] = 1, ["data"] = data ?? new Dictionary<string, object>() };
	}

	/// <summary>A refusal: status "ng", the response code and the message the client shows (data.msg).</summary>
	public static Dictionary<string, object> Ng(int responseCode, string msg)
	{
		return new Dictionary<string, object> { ["status"] = "ng", ["response_code"] = responseCode, ["data"] = new Dictionary<string, object> { ["msg"] = msg } };
	}

	static async Task Handle(HttpContext ctx)
	{
		var call = new Call();
		call.path = ctx.Request.Path.Value.TrimStart('/');
		foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> q in ctx.Request.Query) call.query[q.Key] = q.Value.ToString();
		if (ctx.Request.HasFormContentType)
			foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> f in await ctx.Request.ReadFormAsync()) call.form[f.Key] = f.Value.ToString();
		call.msgPack = call.query.TryGetValue("msgpack", out string mp) && mp == "1";
		string sid = ctx.Request.Headers["X-Alternate-Cookie-Sid"].ToString();

		object answer;
		string route;
		lock (s_Lock) {
			call.player = s_Players.FirstOrDefault(p => !string.IsNullOrEmpty(sid) && p.sid == sid)
				?? s_Players.FirstOrDefault(p => call.form.ContainsKey("udid") && p.udid == call.form["udid"]);
			route = FindRoute(call.path);
			if (route == null) answer = null;
			else if (Maintenance != null && s_Apis.Contains(route)) answer = InMaintenance();
			else {
				try { answer = s_Routes[route](call); }
				catch (Exception e) { answer = Ng(0, e.GetType().Name + ": " + e.Message); Log.WriteLine("[server] " + call.path + ": " + e); }
			}
		}

		byte[] bytes;
		string what;
		if (answer == null) {
			ctx.Response.StatusCode = 404;
			bytes = Encoding.UTF8.GetBytes("Not Found");
			what = "404 (no route)";
		} else if (answer is byte[] raw) {
			ctx.Response.ContentType = "application/octet-stream";
			bytes = raw;
			what = bytes.Length + " bytes";
		} else if (answer is Page page) {
			ctx.Response.ContentType = "text/html; charset=utf-8";
			bytes = Encoding.UTF8.GetBytes(page.html);
			what = "page";
		} else if (call.msgPack) {
			ctx.Response.ContentType = "application/x-msgpack";
			bytes = MessagePackSerializer.Serialize(answer.GetType(), answer, s_MsgPack);
			what = "msgpack " + bytes.Length + " bytes";
		} else {
			ctx.Response.ContentType = "application/json; charset=utf-8";
			bytes = JsonSerializer.SerializeToUtf8Bytes(answer, answer.GetType(), s_Json);
			what = "response_code " + (answer is Dictionary<string, object> d && d.TryGetValue("response_code", out object code) ? code : "-");
		}
		if (!call.quiet) Log.WriteLine("[server] " + ctx.Request.Method + " " + call.path + (call.query.Count > 0 ? ctx.Request.QueryString.Value : "")
			+ string.Concat(call.form.Where(f => f.Key != "q").Select(f => " " + f.Key + "=" + f.Value)) + " -> " + what);
		await ctx.Response.Body.WriteAsync(bytes, 0, bytes.Length);
	}

	// The path itself, else the longest registered folder ("x/") that holds it.
	static string FindRoute(string path)
	{
		if (s_Routes.ContainsKey(path)) return path;
		for (int i = path.LastIndexOf('/'); i >= 0; i = i > 0 ? path.LastIndexOf('/', i - 1) : -1) {
			string folder = path.Substring(0, i + 1);
			if (s_Routes.ContainsKey(folder)) return folder;
		}
		return null;
	}

	static Dictionary<string, object> InMaintenance()
	{
		return new Dictionary<string, object> {
			["status"] = "ng", ["response_code"] = 900, ["maintenance"] = "",
			["data"] = new Dictionary<string, object> { ["comment"] = Maintenance },
		};
	}

	/// <summary>The players, in the order they were made.</summary>
	public static List<PlayerState> Players { get { return s_Players; } }

	// The core's paths: the asset list (GetAssetBundleVersion, GET_ASSET_SIZE), the bundles as plain bytes (the Unity
	// stand-in's AssetBundle gives placeholders), the zips of the catalogue, and the web view's pages.
	static void RegisterCore()
	{
		Api("GetAssetBundleVersion", call => new Dictionary<string, object> {
			["status"] = "ok", ["response_code"] = 1, ["version_data"] = Catalogue.Assets.ToDictionary(a => a.key, a => a.version),
		}, true);
		Api("GET_ASSET_SIZE", call => {
			Dictionary<string, object> answer = Ok();
			answer["version_data"] = new Dictionary<string, object> {
				["size"] = Catalogue.AssetRoom + Catalogue.Assets.Sum(a => Bundle(a.folder + "/" + a.key).Length),
				["file"] = Catalogue.Assets.Where(a => a.zip != null).ToDictionary(a => a.key, a => a.zip),
				["zip"] = Catalogue.Assets.Where(a => a.zip != null).Select(a => a.zip).Distinct().ToDictionary(z => z, z => Checksum(Zip(z))),
			};
			return answer;
		}, true);
		Route("res/assetbundles/", call => Bundle(call.path.Substring("res/assetbundles/".Length)));
		Route("res/zip/", call => {
			string name = call.path.Substring(call.path.LastIndexOf('/') + 1);
			return Catalogue.Assets.Any(a => a.zip == name) ? Zip(name) : null;
		});
		Route("Members/set_agent", call => new Page("<html><body>user agent</body></html>"));
		// The notices, and one of them by its number (Informations/detail/N, as a banner's link id names it).
		Route("Informations/index", call => new Page("<html><body>" + string.Concat(Catalogue.Informations.Select((n, i) => "<p><a href=\"detail/" + (i + 1) + "\">" + n + "</a></p>")) + "</body></html>"));
		Route("Informations/detail/", call => {
			string notice = Catalogue.Informations.ElementAtOrDefault((int.TryParse(call.path.Substring(call.path.LastIndexOf('/') + 1), out int n) ? n : 0) - 1);
			return notice == null ? null : new Page("<html><body>" + notice + "</body></html>");
		});
	}

	/// <summary>A bundle's bytes: the table of its one asset, named after the bundle, its kind by the folder (no real
	/// asset is held; the Unity stand-in's AssetBundle reads the table).</summary>
	static byte[] Bundle(string path)
	{
		string folder = path.Contains('/') ? path.Substring(0, path.IndexOf('/')) : "";
		string ext = folder == "sound" || folder == "voice" ? ".wav" : folder == "effect" || folder == "map" || folder == "" ? ".prefab" : ".png";
		return Encoding.UTF8.GetBytes(Path.GetFileNameWithoutExtension(path) + ext + "\n");
	}

	static readonly Dictionary<string, byte[]> s_Zips = new Dictionary<string, byte[]>();

	// A zip of the catalogue's bundles, made once, so that its checksum stays.
	static byte[] Zip(string name)
	{
		if (s_Zips.TryGetValue(name, out byte[] made)) return made;
		using (var zip = new Ionic.Zip.ZipFile())
		using (var output = new MemoryStream()) {
			foreach (Catalogue.Asset a in Catalogue.Assets.Where(a => a.zip == name)) zip.AddEntry(a.key, Bundle(a.folder + "/" + a.key));
			zip.Save(output);
			return s_Zips[name] = output.ToArray();
		}
	}

	static string Checksum(byte[] bytes)
	{
		return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(bytes)).ToLowerInvariant();
	}
}

/// <summary>One request: its path after the host, query, form fields, and the player it comes from.</summary>
public class Call
{
	public string path;
	public readonly Dictionary<string, string> query = new Dictionary<string, string>();
	public readonly Dictionary<string, string> form = new Dictionary<string, string>();
	public bool msgPack;
	public PlayerState player;
	public bool quiet;	// not printed

	/// <summary>A form field, else a query value, else null.</summary>
	public string this[string key]
	{
		get { return form.TryGetValue(key, out string v) ? v : query.TryGetValue(key, out v) ? v : null; }
	}

	public int Int(string key, int otherwise = 0)
	{
		return int.TryParse(this[key], out int v) ? v : otherwise;
	}
}

/// <summary>A player's state, kept in memory; each part adds what it keeps.</summary>
public partial class PlayerState
{
	public int mid;
	public string uuid;
	public string sid;
	public string udid;
	public string nickname;
	public Dictionary<int, int> cards = Catalogue.StarterCards();	// card id -> number owned
	public List<Deck> decks = new List<Deck> { new Deck { no = 1, name = "スターターデッキ", country = Catalogue.StarterCountry, cards = Catalogue.StarterDeck() } };
	public int battleDeckNo = 1;
}

/// <summary>A player's deck: its number, name, country and card ids (one entry a copy).</summary>
public partial class Deck
{
	public int no;
	public string name;
	public int country;
	public List<int> cards = new List<int>();
}
