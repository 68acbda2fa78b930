/*
 * Keeps downloaded asset bundles as files under the app's persistent data folder, with version,
 * timestamp and zip-hash tables held in static dictionaries and saved as JSON next to them. Start
 * loads those tables, keeps only entries whose files exist, deletes unmanaged files and sums the
 * used size, then sets Ready. WaitForCache downloads a missing file, records it and purges the
 * oldest unlocked files when the size limit is passed. WaitForZip does the same for every entry of
 * a zip archive, and WaitForRead caches a bundle first and then loads it. Lock counts protect
 * files in use from purges, and FlushCache writes the tables back when they have changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using Ionic.Zip;

/// <summary>
/// Asset bundle cache.
/// json_version_fileに、今までキャッシュしたアセット情報がある。
/// 起動後キャッシュの情報がここに読み込まれ、アセットがキャッシュされる度にここに読み込まれる。また、
/// デフォルトでは31個キャッシュした毎に、その情報をjson_version_fileに書き出す。(FlushCache()でも可能)
/// キャッシュされたアセットの削除は起動後行われ、その時の最新のjson_version_fileの情報見て行われる。
/// キャッシュクリアの時は起動後でも出来る。
/// </summary>
public class AssetBundleCache : MonoBehaviour
{
	/// <summary>
	/// These metadata files share cache_dir with the bundles; Start adds their size to cursize and
	/// never deletes them as unmanaged files.
	/// </summary>
	public const string json_version_file = "version.json";
	public const string json_time_file = "time.json";
	public const string json_zip_file = "zip.json";

	/// <summary>
	/// WaitForCache flushes when its counter exceeds this value, so the tables are written after
	/// the 31st completed download since the last flush.
	/// </summary>
	const int flash_cache_par_num = 30;
	/// <summary>
	/// dict_version maps a file name (the last URL segment) to its version string; it is the list
	/// of managed files, and Start prunes it to files that exist on disk.
	/// </summary>
	public static Dictionary<string,string> dict_version;
	/// <summary>
	/// Byte length per file, rebuilt from disk at startup and never saved; purge subtracts it from
	/// cursize.
	/// </summary>
	public static Dictionary<string,int> dict_size;
	/// <summary>
	/// Unix seconds of the last write per file; purge deletes in ascending order, so the oldest
	/// goes first.
	/// </summary>
	public static Dictionary<string,int> dict_time;
	/// <summary>
	/// Reference count per file name; a count above zero keeps the file out of a purge. Never
	/// saved.
	/// </summary>
	public static Dictionary<string,int> dict_lock;
	/// <summary>
	/// Zip file name mapped to the hash of the last fully extracted archive.
	/// </summary>
	public static Dictionary<string,string> dict_zip;
	// 一時的にjsonを保存
	static string str_ver;
	static string str_time;
	static string str_zip;

	/// <summary>
	/// Default 500 MB (524,288,000 bytes); Start replaces it with the size stored in UserConfig.
	/// </summary>
	static long _maxsize = 500 * 1024 * 1024;
    /// <summary>
    /// Set when the in-memory tables change; FlushCache writes only while this is true.
    /// </summary>
    public static bool dirty;
	public static string cache_dir;
	/// <summary>
	/// Completed downloads since the last flush; FlushCache resets it to 0.
	/// </summary>
	static int flash_cache_delay_count = 0;
	static bool _ready = false;
	/// <summary>
	/// A requested clear waits in this flag until Ready or FlushCacheTime runs it.
	/// </summary>
	static bool _clear = false;

    public static bool Ready
    {
        get {
            // A pending clear runs before the flag is returned, so polling Ready after ClearCache
            // performs the wipe first.
            if( _clear ) { _ClearCache(); }
            return _ready;
        }
    }

	/// <summary> 名前でファイルをロック、書き込みを禁止する</summary>
	/// <param name="name">ファイル名(url)</param>
	public static void lock_file(string name)
	{
		// Locks nest: two lock_file calls and one unlock_file leave a count of 1 and the file
		// still protected.
		if( !dict_lock.ContainsKey(name) ) {
			dict_lock.Add(name,1);
		}
		else {
			dict_lock[name]++;
		}
	}

	public static void unlock_file(string name)
	{
		// The count never goes below zero; entries left at zero stay until FlushCacheTime removes
		// them.
		if( dict_lock.ContainsKey(name) && dict_lock[name]>0 ) {
			dict_lock[name]--;
		}
	}

	/// <summary> ロック、書き込みを禁止されている否か</summary>
	/// <param name="name">ファイル名(url)</param>
	public static bool islock_file(string name)
	{
		// A name that was never locked counts as unlocked.
		bool _lock = dict_lock.ContainsKey(name) && dict_lock[name] > 0;
		return _lock;
	}

	public static void set_time(string name)
	{
		// Seconds since the Unix epoch, truncated to int; an existing stamp is overwritten, so a
		// rewritten file becomes the newest.
		int t = (int)System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds;
		if (!dict_time.ContainsKey(name)) {
			dict_time.Add(name,t);
		}
		else {
			dict_time[name] = t;
		}
	}
	
	// キャッシュしたデータがverの物であるか、キャッシュを勝手に削除されていないか
	public static bool isCache(string url,int ver)
	{
		// The int is turned into its decimal text, so version 12 matches a stored "12".
		return isCache(url,ver+"");
	}
	
	public static bool isCache(string url,string ver)
	{
		// Only the file name is the key, so URLs that differ only in their folder share one entry
		// and one file.
		string name = Path.GetFileName(url);
		// Stored "3" with the file present and "3" asked returns true; with the file gone the
		// entry is set to empty and false is returned; asking "4" while a file exists deletes the
		// file and returns false.
		bool b = dict_version.ContainsKey(name) && dict_version[name].ToString()==ver;
		bool f = File.Exists(AssetBundleCache.cache_dir + name);
		// ファイルが消えたのに記録が残っていたら、記録を削除
		if( b ) {
			if( !f && dict_version.ContainsKey(name) ) { dict_version[name]=string.Empty; }
			return f;
		}
		// ファイルがあれば削除
		if( f ) { File.Delete(AssetBundleCache.cache_dir + name); }
		return false;
	}

	public static bool isZip(string url,string hash)
	{
		string name = Path.GetFileName(url);
		// Exact string match on the hash; an unknown name gives false.
		return dict_zip.ContainsKey(name) && dict_zip[name].ToString()==hash;
	}

	public static void addZip(string url,string hash)
	{
		// Inserts or overwrites without setting dirty; the value reaches disk on the next
		// FlushCache that runs.
		string name = Path.GetFileName(url);
		if( dict_zip.ContainsKey(name) ) {
			dict_zip[name] = hash;
		}
		else {
			dict_zip.Add(name,hash);
		}
	}

	public static void rmCache(string url)
	{
		// Does nothing unless the name is in dict_version; otherwise removes the version, time and
		// size entries and deletes the file.
		string name = Path.GetFileName(url);
		if( dict_version.ContainsKey(name) ) {
			dict_version.Remove(name);
			dict_time.Remove(name);
			dict_size.Remove(name);
			File.Delete(AssetBundleCache.cache_dir + name);
		}
	}

	// キャッシュサイズの最大値直接入力
	public static long maxsize {
		get { return _maxsize; }
		// A request above free storage is cut to free storage minus 10 MB: asking 500 MB with 300
		// MB free gives 290 MB, and under 10 MB free gives 0.
		set { 
			// ストレージ空き容量確認
			long strage = Platform.GetAvailableStorage();
			long size = value;
			if( size > strage ) {
				size = strage - 10*1024*1024;
				if( size < 0 ) { size = 0; }
			}
			_maxsize = size;
			Debug.Log("Cache set:"+value+" strage:"+strage+" size:"+_maxsize);
			// Saved so Start reads the same limit back on the next launch.
			UserConfig.SetFileCacheSize(_maxsize);
		}
		}
	// 現在のキャッシュサイズ
	public static long cursize { get; protected set; }

	static void resetCacheJson()
	{
		// Writes empty tables to disk and leaves the text in str_ver and str_time for decodeJson;
		// the CURSIZE and MAXSIZE keys decode as ordinary version entries.
		str_ver = "{\"CURSIZE\":0,\"MAXSIZE\":"+maxsize+"}";
		writeJson(cache_dir+json_version_file,str_ver);
		str_time = "{}";
		writeJson(cache_dir+json_time_file,str_time);
	}

	static void resetZipJson()
	{
		str_zip = "{}";
		writeJson(cache_dir+json_zip_file,str_zip);
	}
	
	/// <summary>
	/// Turns the saved JSON text into the tables; on a parse error it logs, and tables not yet
	/// rebuilt keep their previous contents.
	/// </summary>
	static void decodeJson()
	{
		// バージョン情報
		try {
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(str_ver);
			IDictionary d = (IDictionary)json;
			dict_version = new Dictionary<string, string>( d.Keys.Count );
			foreach (string k in d.Keys) {
				dict_version.Add(k , d[k].ToString());
			}
			// 時間情報
			LitJson.JsonData json_time = LitJson.JsonMapper.ToObject(str_time);
			IDictionary d_time = (IDictionary)json_time;
			dict_time = new Dictionary<string, int>( d_time.Keys.Count );
			foreach (string k in d_time.Keys) {
				dict_time.Add(k , ((IJsonWrapper)d_time[k]).GetInt());
			}
		} catch (Exception e) {
			Debug.LogError(e.Message);
			}
		// The texts are dropped after parsing; Start and a clear load or rewrite them before the
		// next decode.
		str_ver = null;
		str_time = null;
		// zip情報
		try {
			LitJson.JsonData json = LitJson.JsonMapper.ToObject(str_zip);
			IDictionary d = (IDictionary)json;
			dict_zip = new Dictionary<string, string>( d.Keys.Count );
			foreach (string k in d.Keys) {
				dict_zip.Add(k , ((IJsonWrapper)d[k]).GetString());
			}
		} catch (Exception e) {
			Debug.LogError(e.Message);
			}
		str_zip = null;
		// アセットサイズ情報
		dict_size = new Dictionary<string, int>( dict_version.Count );
		// アセットロック情報
		dict_lock = new Dictionary<string, int>();
	}

	// 初期化
	IEnumerator Start()
	{
		// Coroutine run by Unity; the static tables are not usable until Ready turns true at its
		// end. The setter clamps the stored size to free storage and saves it back.
		long cs = UserConfig.GetFileCacheSize();
		maxsize = cs;
		cursize = 0;
		flash_cache_delay_count = 0;
		cache_dir = Application.persistentDataPath + "/cache/";

		dict_version = new Dictionary<string, string>();
		dict_time = new Dictionary<string, int>();
		dict_zip = new Dictionary<string, string>();
		dict_size = new Dictionary<string, int>();
		dict_lock = new Dictionary<string,int>();

		// キャッシュ情報獲得
		if( Directory.Exists(cache_dir) ) {
			// 情報ファイルロード

			if( File.Exists(cache_dir+json_version_file) && File.Exists(cache_dir+json_time_file) ) {
				Connect.WaitForLoadUrl file;
				file = new Connect.WaitForLoadUrl("file://" + cache_dir+json_version_file);
				yield return file;
				if( !file.isError ) { str_ver = file.text; }
				file = new Connect.WaitForLoadUrl("file://" + cache_dir+json_time_file);
				yield return file;
				if( !file.isError ) { str_time = file.text; }
			}
			if( File.Exists(cache_dir+json_zip_file) ) {
				Connect.WaitForLoadUrl file = new Connect.WaitForLoadUrl("file://" + cache_dir+json_zip_file);
				yield return file;
				if( !file.isError ) { str_zip = file.text; }
			}
		}
		else {
			Directory.CreateDirectory(cache_dir);
			}
		if( string.IsNullOrEmpty(str_ver) || string.IsNullOrEmpty(str_time) ) { resetCacheJson(); }
		if( string.IsNullOrEmpty(str_zip) ) { resetZipJson(); }
		// パース
		decodeJson();
		// 存在するアセットの列挙
		string[] paths = Directory.GetFiles(cache_dir);
		// dv collects only entries whose file exists and then replaces dict_version, so records
		// for deleted files are dropped; dict_time is not pruned.
		Dictionary<string,string> dv = new Dictionary<string, string>( dict_version.Count );
		cursize = 0;
		foreach(string path in paths) {
			string name = Path.GetFileName(path);
			FileInfo fi = new FileInfo(path);
			if( dict_version.ContainsKey(name) ) {
				dict_size.Add(name,(int)fi.Length);
				dv.Add(name,dict_version[name]);
				cursize += fi.Length;
			} else {
				// Metadata files count toward cursize but are not in the tables.
				if( name==json_time_file || name==json_version_file || name==json_zip_file ) {
					cursize += fi.Length;
				} else {
					// キャッシュ管理外のファイルは削除
					File.Delete(cache_dir+name);
				}
			}
		}
		dict_version = dv;

		// Waits one frame before marking the cache ready.
		yield return null;
		// The loaded tables already match disk, so nothing needs flushing.
		AssetBundleCache.dirty = false;
		_ready = true;
	}

	void Update()
	{
	}

	static void writeJson(string path,string text)
	{
		// Overwrites the whole file synchronously.
		File.WriteAllText(path,text);
	}
	
	/// <summary> アセット情報を現在の状態に更新する</summary>
	public static void FlushCache()
	{
		// All three tables are written together, and only when something changed since the last
		// flush.
		if(dirty)
		{
			string data_ver = LitJson.JsonMapper.ToJson(dict_version);
			writeJson(cache_dir + json_version_file, data_ver);
			string data_time = LitJson.JsonMapper.ToJson(dict_time);
			writeJson(cache_dir + json_time_file, data_time);
			string data_zip = LitJson.JsonMapper.ToJson(dict_zip);
			writeJson(cache_dir + json_zip_file, data_zip);
			dirty = false;
			flash_cache_delay_count = 0;
		}
	}

	/// <summary> アセット情報(時間)を現在の時間に更新する</summary>
	public static void FlushCacheTime()
	{
		// _ClearCache flushes itself when it runs, so the plain flush is needed only when no clear
		// was pending.
		if( !_ClearCache() ) { FlushCache(); }
		if( dict_lock!=null ) {
			// Keys are copied first because entries are removed while looping.
			List<string> keys = new List<string>(dict_lock.Keys);
			foreach( string key in keys ) {
				Debug.Log("name: "+key+" "+dict_lock[key]);
				if( dict_lock[key]==0 ) { dict_lock.Remove(key); }
			}
		}
	}

	public static void ClearCache()
	{
		// Only sets the flag; the wipe runs at the next Ready or FlushCacheTime.
		_clear = true;
	}

	static bool _ClearCache()
	{
		// Deletes every file in cache_dir, metadata included, rebuilds empty tables and returns
		// true so callers know a flush already ran.
		if( _clear ) {
			string[] paths = Directory.GetFiles(cache_dir);
			foreach(string path in paths) {
				File.Delete(path);
			}
			resetCacheJson();
			resetZipJson();
			decodeJson();
			str_ver = null;
			cursize = 0;
			// Forced so FlushCache rewrites the metadata files from the rebuilt tables.
			dirty = true;
			FlushCache();
			_clear = false;
			return true;
		}
		return false;
	}

	// CustomYieldInstructionを継承して作った
	public class WaitForCache : CustomYieldInstruction {
		/// <summary>
		/// WaitForCache moves INIT, RUN, then DONE (through PURGE when over the limit) or ERROR,
		/// then END; the UNZIP states are used only by WaitForZip.
		/// </summary>
		protected enum STAT {
			INIT,
			RUN,
			DONE,
			PURGE,
			ERROR,
			END,
			UNZIP_UNCOMP,	// 解凍
			UNZIP_WRITE,	// 書き込み
		}

		// 待ち時間
		protected float timeOut;
		protected string ver;
		// URL
		protected string url ;
		protected string name;
		// アセット
        
		public Connect.WaitForLoadUrl file { get; protected set; }
		// STAT
		protected STAT stat;
		// エラー
		public bool isError { get; protected set; }
		// 終了
		public bool isDone { get; protected set; }
        public string error
        {
            get
            {
                if (file != null) { return file.error; };
                return null;
            }
        }
        /// <summary>
        /// Coarse progress: 0.5 while running, 1 when done.
        /// </summary>
        public float progress { get { return isDone ? 1 : .5f; } }

		protected WaitForCache() {}
		public WaitForCache(string url,int ver,float time=3.0f)
		{
			_WaitForCache(url,ver+"",time);
		}
		public WaitForCache(string url,string ver,float time=3.0f)
		{
			_WaitForCache(url,ver,time);
		}

		/// <summary>
		/// Ascending by value, so sorting by timestamps puts the oldest file first.
		/// </summary>
		static int CompKeyValue(KeyValuePair<string,int> x, KeyValuePair<string,int> y)
		{
			if (x.Value == y.Value)
			{
				return 0;
			}
			if (x.Value < y.Value)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		
		public override bool keepWaiting {
			get {
				// Runs instant transitions in one call; returns true only while the download is
				// pending and false once END is reached.
				while( true ) {
					switch( stat ) {
					case STAT.INIT:
						file = new Connect.WaitForLoadUrl(url,timeOut);
						stat = STAT.RUN;
						break;
					case STAT.RUN:
						// The download is advanced by hand here, not by Unity's scheduler.
						file.MoveNext();
						if( !file.isDone ) {
							return true;
						}
						if( file.isError ) {
							stat = STAT.ERROR;
						}
						else {
							// Sets the next state: ERROR, PURGE or DONE.
							_writeCache(name,file.bytes,ver);
						}
						break;
					case STAT.PURGE:
						_purgeCache();
						break;
					case STAT.DONE:
						unlock_file(name);
						flash_cache_delay_count ++;
						// Counter reaching 31 triggers a flush.
						if( flash_cache_delay_count > flash_cache_par_num ) {
							FlushCache();
						}
						isDone = true;
						stat = STAT.END;
						break;
					case STAT.ERROR:
						isError = true;
						isDone = true;
						stat = STAT.END;
						break;
					case STAT.END:
					default:
						return false;
					}
				}
			}
		}

		protected void _writeCache(string name,byte[] buf,string ver)
		{
			// An IO failure goes to ERROR before any table is touched, so a half-written file gets
			// no record.
			try {
				Debug.Log("Write: "+AssetBundleCache.cache_dir+name+" "+ver);
				DebugControl.AddDebugString("Write:"+name+" "+ver);
				FileStream sw = new FileStream(AssetBundleCache.cache_dir+name,FileMode.Create);
				sw.Write(buf,0,buf.Length);
				sw.Close();
				}
			catch (Exception e) {
				Debug.LogError("Error: "+name+" "+ver+" "+e.Message);
				stat = STAT.ERROR;
				return;
				}

			if( !AssetBundleCache.dict_version.ContainsKey(name) ) {
				Debug.Log("Add:"+name+" "+ver);
				DebugControl.AddDebugString("Add:"+name+" "+ver);
				AssetBundleCache.dict_version.Add(name,ver);
				AssetBundleCache.dict_size.Add(name,buf.Length);
			}
			else {
				Debug.Log("Set:"+name+" "+ver);
				DebugControl.AddDebugString("Set:"+name+" "+ver);		
				AssetBundleCache.dict_version[name] = ver;
				AssetBundleCache.dict_size[name] = buf.Length;
			}
			AssetBundleCache.set_time(name);
			AssetBundleCache.dirty = true;
			AssetBundleCache.cursize += buf.Length;
			// Over the limit after adding this file's length sends the machine to PURGE before
			// DONE.
			if( AssetBundleCache.cursize > AssetBundleCache.maxsize ) {
				Debug.Log("Cache Over:"+name+" "+ver+" "+AssetBundleCache.cursize+">"+AssetBundleCache.maxsize);
				DebugControl.AddDebugString("Cache Over:"+name+" "+ver+" "+AssetBundleCache.cursize+">"+AssetBundleCache.maxsize);
				stat = STAT.PURGE;
			}
			else {
				stat = STAT.DONE;
			}
		}

		protected void _purgeCache()
		{
			// Example: cursize 510 MB, max 500 MB, oldest unlocked file 15 MB; it is deleted,
			// cursize drops to 495 MB and the loop stops. Locked files are skipped, so cursize can
			// stay above the limit.
			List<KeyValuePair<string,int>> list = new List<KeyValuePair<string,int>>(AssetBundleCache.dict_time);
			list.Sort(CompKeyValue);
			foreach( KeyValuePair<string,int> pair in list ) {
				if( AssetBundleCache.cursize < AssetBundleCache.maxsize ) { break; }
				string key = pair.Key;
				// ロックされているものは削除しない
				if( AssetBundleCache.islock_file(key) ) { continue; }
				Debug.Log("Del:"+name);
				try {
					File.Delete(AssetBundleCache.cache_dir+key);
				}
				catch (Exception e) {
					Debug.LogError("Error: "+name+" "+ver+" "+e.Message);
				}
				// The size is subtracted only when known, so a file without a size entry is
				// deleted without lowering cursize.
				if( AssetBundleCache.dict_size.ContainsKey(key) ) {
					AssetBundleCache.cursize -= AssetBundleCache.dict_size[key];
					AssetBundleCache.dict_size.Remove(key);
				}
				if( AssetBundleCache.dict_version.ContainsKey(key) ) {
					AssetBundleCache.dict_version.Remove(key);
				}
				if( AssetBundleCache.dict_time.ContainsKey(key) ) {
					AssetBundleCache.dict_time.Remove(key);
				}
			}
			// Goes to DONE whether or not enough was freed.
			stat = STAT.DONE;
		}

		private void _WaitForCache(string url,string ver,float time)
		{
			timeOut = time;
			name = Path.GetFileName(url);
			// A cache hit ends at once without locking; a miss locks the name so purges during the
			// download skip it, and DONE releases it.
			if( AssetBundleCache.isCache(url,ver) ) {
				isError = false;
				isDone  = true;
				stat = STAT.END;
			}
			else {
				AssetBundleCache.lock_file(name);
				stat = STAT.INIT;
				this.url = url;
				this.ver = ver;
				}
		}
	}

	// zipを展開してキャッシュするパス
	public class WaitForZip : WaitForCache {
		public List<string> files = new List<string>();
		MemoryStream ms;
		ZipInputStream zs;
		ZipEntry zip_ent;
		byte[] zip_buf;

		protected WaitForZip():base() {}
		/// <summary>
		/// The third argument is the archive hash recorded by addZip when extraction finishes;
		/// isZip is not checked here, so the archive is always downloaded.
		/// </summary>
		public WaitForZip(string url,string var,float time=3.0f) : base()
		{
			_WaitForZip(url,var,time);
		}

		/// <summary>
		/// Extracts entries over several frames: one call reads an entry, the next writes it.
		/// </summary>
		public override bool keepWaiting {
			get {
				while( true ) {
					switch( stat ) {
					case STAT.INIT:
						// Each step writes its name into LoadingControl.error, so the last value
						// shows how far extraction got.
						LoadingControl.error = "Connect.WaitForLoadUrl start";
						file = new Connect.WaitForLoadUrl(url,timeOut);
						LoadingControl.error = "Connect.WaitForLoadUrl call";
						stat = STAT.RUN;
						break;
					case STAT.RUN:
						file.MoveNext();
						if( !file.isDone ) {
							return true;
						}
						LoadingControl.error = "WaitForZip STAT.RUN done";
						if( file.isError ) {
							LoadingControl.error = "WaitForZip STAT.RUN error";
							stat = STAT.ERROR;
						}
						else {
							LoadingControl.error = "MemoryStream start";
							ms = new MemoryStream(file.bytes);
							LoadingControl.error = "MemoryStream done, ZipInputStream start";
							zs = new ZipInputStream(ms);
							LoadingControl.error = "ZipInputStream done";
							stat = STAT.UNZIP_UNCOMP;
						}
						break;
					case STAT.UNZIP_UNCOMP:
						zip_ent = zs.GetNextEntry();
						// No further entry means the archive is finished and its hash is recorded.
						if( zip_ent==null ) {
							LoadingControl.error = "AssetBundleCache.addZip start";
							AssetBundleCache.addZip(url,ver);
							LoadingControl.error = "AssetBundleCache.addZip done";
							stat = STAT.DONE;
						}
						else {
							string _name = Path.GetFileName(zip_ent.FileName);
							// Each entry's version comes from its path inside the archive, not
							// from the zip hash.
							string _ver = Common.getAssetBundleVersion(zip_ent.FileName)+"";
							LoadingControl.error = "isCache start";
							bool _cache = AssetBundleCache.isCache(_name,_ver);
							LoadingControl.error = "isCache done";
							// Entries already cached at that version are skipped without reading
							// their data.
							if( !_cache ) {
								// Buffer sized from the entry header; a stream ending early throws
								// EndOfStreamException and moves to ERROR.
								zip_buf = new byte[zip_ent.UncompressedSize];
								LoadingControl.error = "zs.Read start";
								try {
									int _off = 0;
									while( _off < zip_buf.Length ) {
										int _n = zs.Read(zip_buf,_off,zip_buf.Length-_off);
										if( _n <= 0 ) { throw new EndOfStreamException(); }
										_off += _n;
									}
									LoadingControl.error = "zs.Read done";
									stat = STAT.UNZIP_WRITE;
									return true;
								} catch( Exception ex ) {
									LoadingControl.error = LoadingControl.error2 = "zs.Read error: "+ex;
									stat = STAT.ERROR;
								}
							}
						}
						break;
					case STAT.UNZIP_WRITE:
						{
							string _name = Path.GetFileName(zip_ent.FileName);
							string _ver = Common.getAssetBundleVersion(zip_ent.FileName)+"";
							LoadingControl.error = "lock_file start";
							// Locked during the write so a purge triggered by this entry cannot
							// delete it.
							AssetBundleCache.lock_file(_name);
							LoadingControl.error = "lock_file done, _writeCache start";
							_writeCache(_name,zip_buf,_ver);
							LoadingControl.error = "_writeCache done";
							// When the write pushed the cache over the limit, stat is PURGE and
							// the lock stays until the purge ends.
							if( stat == STAT.DONE ) {
								LoadingControl.error = "unlock_file start";
								AssetBundleCache.unlock_file(_name);
								LoadingControl.error = "unlock_file done";
								stat = STAT.UNZIP_UNCOMP;
							}
							return true;
						}
					case STAT.PURGE:
						_purgeCache();
						if( stat == STAT.DONE ) {
							// After the purge the entry is unlocked and extraction goes on to the
							// next entry.
							AssetBundleCache.unlock_file(Path.GetFileName(zip_ent.FileName));
							stat = STAT.UNZIP_UNCOMP;
						}
						break;
					case STAT.DONE:
						LoadingControl.error = "AssetBundleCache.FlushCache start";
                        // Runs on success and after an error, so tables changed before a failure
                        // are still saved.
                        AssetBundleCache.FlushCache();
						LoadingControl.error = "AssetBundleCache.FlushCache done";
                        isDone = true;
						stat = STAT.END;
						break;
					case STAT.ERROR:
						isError = true;
						// An error passes through DONE so the flush runs and isDone is set.
						stat = STAT.DONE;
						break;
					case STAT.END:
					default:
						return false;
					}
				}
			}
		}

		private void _WaitForZip(string url,string ver,float time)
		{
			timeOut = time;
			name = System.IO.Path.GetFileName(url);
			this.url = url;
			this.ver = ver;
			stat = STAT.INIT;
		}
	}

	// キャッシュと共にアセットバンドルをアセットバンドルキャッシュに展開して返すパス
	public class WaitForRead : WaitForCache {
		public AssetBundleCreateRequest request;
		/// <summary>
		/// Inner WaitForCache that downloads the bundle when the file is not cached yet.
		/// </summary>
		WaitForCache cache = null;

		protected WaitForRead():base() {}
		public WaitForRead(string url,int ver,float time=3.0f)
		{
			_WaitForRead(url,ver+"",time);
		}
		public WaitForRead(string url,string ver,float time=3.0f)
		{
			_WaitForRead(url,ver,time);
		}

		public override bool keepWaiting {
			get {
				DebugControl.AddDebugString("WaitForRead keepWaiting: "+url);
				// Once a load request exists, only its completion is polled; on completion the
				// bundle is registered and the lock taken by the constructor is released.
				if( request != null ) {
					isDone = request.isDone;
					if( isDone ) {
						AssetBundleManager.Instance.AddAssetBundleCache(name,request.assetBundle);
						unlock_file(name);
					}
					return !isDone;
				}
				// The inner cache job is built on the first poll; when the file is already cached
				// it ends at once.
				if( cache == null ) {
					cache = new WaitForCache(url,ver,3.0f);
					file = cache.file;
				}
				if( !cache.isDone ) {
					cache.MoveNext();
					return true;
				}
				if( cache.isError ) {
					isError = true;
					isDone = true;
					return false;
				}
				// キャッシュが出来ていたらキャッシュからロードする
				string _name = Path.GetFileName(url);
				DebugControl.AddDebugString("WaitForRead keepWaiting LoadFromFileAsync: "+url);
				// The bundle is always loaded from the cache file, never from the downloaded
				// bytes.
				request = AssetBundle.LoadFromFileAsync(AssetBundleCache.cache_dir+_name);
				AssetBundleManager.Instance.AddAssetBundleCache(_name,request.assetBundle);
				return true;
			}
		}

		private void _WaitForRead(string url,string ver,float time)
		{
			timeOut = time;
			name = Path.GetFileName(url);
			// The lock is held for the whole read and released when the asynchronous load
			// finishes.
			lock_file(name);
			// キャッシュが出来ていたらキャッシュからロードする
			if( AssetBundleCache.isCache(url,ver) ) {
				DebugControl.AddDebugString("_WaitForRead: "+url);
				// A cached file starts loading at once, so keepWaiting only waits for the request.
				request = AssetBundle.LoadFromFileAsync(AssetBundleCache.cache_dir+name);
				}
			// 出来ていなかったらキャッシュする
			this.url = url;
			this.ver = ver;
			stat = STAT.INIT;
		}
	}
}
