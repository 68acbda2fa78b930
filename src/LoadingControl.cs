/*
 * Runs the bulk asset download screen and then moves on to the next scene. Start first builds
 * seven character panels, loading three textures for each one after another, and adds a page icon
 * per panel. It then requests GET_ASSET_SIZE and checks each known asset bundle against the cache.
 * Any bundle that is not cached is queued on its own or through the zip archive that lists it, and
 * Start then launches LoadingUpdate and CharaDescUpdate. LoadingUpdate polls PnlLoading's
 * downCount/downMax to fill the bar, then transitions to nextStage/nextPage. countryCnt is the
 * shared panel index used by the carousel, the swipe handler and PageUpdate, and the static error
 * strings record progress for the debug overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using System.Text.RegularExpressions;

public class LoadingControl : AppBaseControl
{
	/// <summary>
	/// Sets how many panels, page icons and flavour texts Start creates and how large sprPage is;
	/// flaverTextArray is declared with the same size, 7.
	/// </summary>
	const int TEXT_MAX=7;
	/// <summary>
	/// Only the first instance assigns this in Awake; later instances leave the earlier reference
	/// in place.
	/// </summary>
	public static LoadingControl self;
	/// <summary>
	/// nextStage and nextPage are read at the end of LoadingUpdate, and an empty value there
	/// becomes "Menu" or "MyPage".
	/// </summary>
	[HideInInspector]
	public string nextStage;
	[HideInInspector]
	public string nextPage;

	/// <summary>
	/// Start copies these seven texts into flaverTextArray, and panel i receives entry i.
	/// </summary>
	string DOWNLOAD_TEXT_1="バトル中に1度だけ使用できる\nソウルバースト！それまでの戦況を\n一変させる強力な必殺技だ！\n効果は使用する国によって異なるぞ！";
	string DOWNLOAD_TEXT_2="カードを駆使して相手プレイヤーを攻撃！\n相手ライフを0にすれば勝利だ！";
	string DOWNLOAD_TEXT_3="医学による世界征服の野望。\n手始めに、父の病院を継いだ\n院長のマイロを傀儡にして\n資金集めを始めた。";
	string DOWNLOAD_TEXT_4="八重が纏う\n八本の剣「鬼神衆“桜”」は、\n鬼神の名を繋ぐ者達の魂である。";
	string DOWNLOAD_TEXT_5="オルディアは死を覚悟した戦士に\n興味は無い。\n綺麗な靴を履き、駒を動かす将に\nのみ、その銃口を向ける。";
	string DOWNLOAD_TEXT_6="伝説の女神ヴェーダは、\n今尚「死地の華」に\n大きな影響を与え続けている。";
	string DOWNLOAD_TEXT_7="戦いの炎、憎しみの連鎖、鎮める力を\nあなたにお貸ししましょう。\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000～龍吉公主～";

	[SerializeField]
	GameObject uiRootObj;
	[SerializeField]
	GameObject sprLoadingBar;
	[SerializeField]
	UILabel lblDownload;
	/// <summary>
	/// The GET_ASSET_SIZE callback fills this on FINISH; Start reads it only when the request
	/// reports ErrorType.NONE.
	/// </summary>
	LitJson.JsonData jsonData;
	/// <summary>
	/// Counts seconds while PnlLoading reports isDownload; OnGUI shows it in debug builds.
	/// </summary>
	float debug_timer;
	AssetBundleControl assetBundleControl;
	[SerializeField]
	UIGrid gridPage;
	UISprite[] sprPage;
	List<PnlDownLoadChara> pnlDownLoadCharaList=new List<PnlDownLoadChara>();
	/// <summary>
	/// Shared index into pnlDownLoadCharaList and sprPage; every change wraps it back into
	/// 0..Count-1, e.g. 6 advances to 0 and 0 steps back to 6.
	/// </summary>
	int countryCnt;
	string[] flaverTextArray=new string[7];
	BtnManager btnManager;

	/// <summary>
	/// Overwritten at the start of every FrickUpdate iteration, so it holds the previous frame's
	/// pointer position rather than the press point.
	/// </summary>
	Vector3 tapPosition;

	/// <summary>
	/// Keeps OnPressScreen from starting a second FrickUpdate; only OnReleaseScreen clears it, even
	/// after a swipe has ended the coroutine.
	/// </summary>
	bool screenTouchFlg;

	/// <summary>
	/// Static progress strings overwritten at each step of Start and by the download callbacks,
	/// drawn by OnGUI; error2 is only read in this class.
	/// </summary>
	public static string error = "no error";
	public static string error2 = "no error2";

	public override void Awake()
	{
		base.Awake();
		// base.Awake runs for every instance, but only the first one registers itself and sets the
		// progress text.
		if (self != null){return;}
		self = this;
		error = "Awakeしました";
	}
	
	IEnumerator Start ()
	{
		error = "Start ()";
		init();
		Debug.Log("一括ダウンロード画面に遷移しました。");
		error = "一括ダウンロード画面に遷移しました。";
		PnlLoading.self.LoadStart();
		// These setup calls run before any panel is built, so the loading panel and managers exist
		// when the download loop below uses DownLoadManager.
		DownLoadManager.self.RemoveAssetData();
		error = "RemoveAssetData done";
		btnManager=GetBtnManager();
		error = "GetBtnManager done";

		// スリープ禁止設定
		Screen.sleepTimeout=SleepTimeout.NeverSleep;

		TapScreenEffectManager tapEffectManager=GetTapEffectManager();
		error = "GetTapEffectManager done";
		tapEffectManager.SetScreenTapEffectParent();
		error = "SetScreenTapEffectParent done";
		assetBundleControl = GetAssetBundleControl();
		error = "GetAssetBundleControl done";

		flaverTextArray[0]=DOWNLOAD_TEXT_1;
		flaverTextArray[1]=DOWNLOAD_TEXT_2;
		flaverTextArray[2]=DOWNLOAD_TEXT_3;
		flaverTextArray[3]=DOWNLOAD_TEXT_4;
		flaverTextArray[4]=DOWNLOAD_TEXT_5;
		flaverTextArray[5]=DOWNLOAD_TEXT_6;
		flaverTextArray[6]=DOWNLOAD_TEXT_7;

		sprPage=new UISprite[TEXT_MAX];

		// Each iteration loads three textures one after another through the single
		// DownLoadManager, calling SetResource, then LoadStart, then yielding one frame at a time
		// until GetLoadEnd.
		for(int i=0; i<TEXT_MAX; i++)
		{
			GameObject downLoadChara=Instantiate(Resources.Load("Prefabs/SceneLoading/PnlDownLoadChara")) as GameObject;

			downLoadChara.transform.parent=uiRootObj.transform;
			downLoadChara.transform.localPosition=Vector3.zero;
			downLoadChara.transform.localScale=Vector3.one;

			// i=0 gives "dl_c001" and i=6 gives "dl_c007"; the n and v names below follow the same
			// pattern.
			string fileName="dl_c00"+(i+1);
			DownLoadManager.self.SetResource(fileName,
			                                 DownLoadManager.ASSETTYPE.BANNER,
			                                 DownLoadManager.SIZE.MAX,
			                                 DownLoadManager.PLACE.MAX,
			                                 DownLoadManager.VOICE.MAX);
			DownLoadManager.self.LoadStart();
			while(!DownLoadManager.self.GetLoadEnd())
			{
				yield return null;
			}

			Texture country=DownLoadManager.self.GetTexture(fileName,
			                                                 DownLoadManager.ASSETTYPE.DL,
			                                                 DownLoadManager.SIZE.MAX,
			                                                 DownLoadManager.PLACE.MAX,
			                                                 DownLoadManager.VOICE.MAX);

			fileName="dl_n00"+(i+1);
			DownLoadManager.self.SetResource(fileName,
			                                 DownLoadManager.ASSETTYPE.BANNER,
			                                 DownLoadManager.SIZE.MAX,
			                                 DownLoadManager.PLACE.MAX,
			                                 DownLoadManager.VOICE.MAX);
			DownLoadManager.self.LoadStart();
			while(!DownLoadManager.self.GetLoadEnd())
			{
				yield return null;
			}
			Texture name=DownLoadManager.self.GetTexture(fileName,
			                                             DownLoadManager.ASSETTYPE.DL,
			                                             DownLoadManager.SIZE.MAX,
			                                             DownLoadManager.PLACE.MAX,
			                                             DownLoadManager.VOICE.MAX);

			fileName="dl_v00"+(i+1);
			DownLoadManager.self.SetResource(fileName,
			                                 DownLoadManager.ASSETTYPE.BANNER,
			                                 DownLoadManager.SIZE.MAX,
			                                 DownLoadManager.PLACE.MAX,
			                                 DownLoadManager.VOICE.MAX);
			DownLoadManager.self.LoadStart();
			while(!DownLoadManager.self.GetLoadEnd())
			{
				yield return null;
			}
			Texture voice=DownLoadManager.self.GetTexture(fileName,
			                                             DownLoadManager.ASSETTYPE.DL,
			                                             DownLoadManager.SIZE.MAX,
			                                             DownLoadManager.PLACE.MAX,
			                                             DownLoadManager.VOICE.MAX);

			PnlDownLoadChara pnlDownLoadChara=downLoadChara.GetComponent<PnlDownLoadChara>();

			// The panel receives the three textures and the flavour text that share its index.
			pnlDownLoadChara.Init(country,name,voice,flaverTextArray[i]);

			pnlDownLoadCharaList.Add(pnlDownLoadChara);

			GameObject gO=Instantiate(Resources.Load("Prefabs/SceneLoading/SprPageIcon")) as GameObject;
			gridPage.AddChild(gO.transform);
			gO.transform.localPosition=Vector3.zero;
			gO.transform.localScale=Vector3.one;

			// sprPage[i] is the icon for panel i, which lets PageUpdate highlight it by
			// countryCnt.
			sprPage[i]=gO.GetComponent<UISprite>();
		}
		// Repositioning runs once after all icons are added; countryCnt is still 0, so panel 0
		// slides in and icon 0 is highlighted.
		gridPage.Reposition();
		pnlDownLoadCharaList[0].StartSlide(true);
		error = "StartSlide done";
		PageUpdate();
		error = "PageUpdate done";
		// 一括ダウンロード画面処理

		// ダウンロードカウントを初期化
		PnlLoading.self.downCount = 0;
		PnlLoading.self.downMax = 0;

		// ロード処理開始
		PnlLoading.self.isDownload = true;

		// ダウンロードサイズ取得
		error = "GET_ASSET_SIZE start";
		// Yielding this request suspends Start until it completes; the callback only parses the
		// response text on FINISH.
		Connect.WaitForPost wait = new Connect.WaitForPost(ConnectConfig.ApiType.GET_ASSET_SIZE,
																														Connect.ResultType.JSON,
																														true,
																														false,
																														delegate(ConnectStatus stat, ref ConnectContainer container)
			{
				switch(stat)
				{
				case ConnectStatus.INIT:
					break;
				case ConnectStatus.VALIDATE:
					break;
				case ConnectStatus.FINISH:
					string text = container.text;
					jsonData = JsonMapper.ToObject(text);
					break;
				case ConnectStatus.ERROR:
					break;
				}
			}
		);
		yield return wait;
	error = "GET_ASSET_SIZE end";

		// Connect終了後
		if(wait.con.errorType != ConnectConfig.ErrorType.NONE)
		{
			// エラー処理
			error = "GET_ASSET_SIZE error: "+wait.con.errorType;
		}
		else
		{
			string status=jsonData["status"].ToString();
			if(status != "ok")
			{
				error = "status not ok: "+status;
				Debug.Log("ステータスNG：LoadingControl.cs");
				// Any status other than "ok" sends the game to the Error scene, and none of the
				// download setup below runs.
				LoadTransition.Load("Error", 0.2f, Color.black);
			}
			else
			{
				// version_data.size becomes the cache's maximum size; "file" maps a bundle key to
				// a zip name, and "zip" maps a zip name to its checksum.
				AssetBundleCache.maxsize = int.Parse(jsonData["version_data"]["size"].ToString());
				IDictionary files = jsonData["version_data"]["file"];
				IDictionary zips = jsonData["version_data"]["zip"];

				string baseUrl = UserConfig.html_base + "res/assetbundles/";
				string baseZipUrl = UserConfig.html_base + "res/zip/";
				List<string> zipList = new List<string>();
				List<string> dlList = new List<string>();
				// Maps a key prefix to a folder, e.g. a key starting "cd" becomes "card/" +
				// UserConfig.assetBundle + key; keys that match no prefix are skipped.
				Dictionary<Regex, string> nameDict = new Dictionary<Regex, string>() {
					{ new Regex("^Eff"), "effect" },
					{ new Regex("^cd"), "card" },
					{ new Regex("^av"), "texture" },
					{ new Regex("^dgr"), "texture" },
					{ new Regex("^navi"), "texture" },
					{ new Regex("^t"), "texture" },
					{ new Regex("^icon"), "texture" },
					{ new Regex("^r"), "texture" },
					{ new Regex("^BGM"), "sound" },
					{ new Regex("^s"), "sound" },
					{ new Regex("^v"), "voice" },
					{ new Regex("^Ma"), "map" },
					{ new Regex("^lo"), "banner" },
					{ new Regex("^pp"), "texture" },
					{ new Regex("^bn"), "banner" },
				};

				// A bundle already cached at its current version is skipped, and a bundle listed
				// in files adds its zip at most once instead of being queued on its own.
				foreach(string key in Common.assetBundleVersion.Keys)
				{
					string nameStr=string.Empty;
					foreach(KeyValuePair<Regex, string> pair in nameDict)
					{
						if(pair.Key.IsMatch(key))
						{
							nameStr = pair.Value+"/"+UserConfig.assetBundle+key;
							break;
						}
					}
					if(string.IsNullOrEmpty(nameStr)){continue;}
					int ver = Common.getAssetBundleVersion(key);

					if(AssetBundleCache.isCache(nameStr, ver))
					{
						continue;
					}

					if(files.Contains(key))
					{
						string name = (files[key] as LitJson.IJsonWrapper).GetString();
						if(!zipList.Contains(name))
						{
							zipList.Add(name);
						}
						continue;
					}
					dlList.Add(nameStr);
				}

				// downMax counts individual bundles plus distinct zips, e.g. 3 bundles and 2 zips
				// give 5, which is the target LoadingUpdate waits for.
				PnlLoading.self.downMax += dlList.Count;
				PnlLoading.self.downMax += zipList.Count;
				error = "個別ダウンロード count: "+dlList.Count;

				foreach(string url in dlList)
				{
					int ver = Common.getAssetBundleVersion(url);
					// Each DONE callback adds one to downCount, which moves the progress bar;
					// ERROR only records the message.
					assetBundleControl.RegisterDownloadQueue(baseUrl + url, ver, delegate(AssetBundleCallbackStatus stat, ref AssetBundleContainer container)
						{
							switch(stat)
							{
							case AssetBundleCallbackStatus.INIT:
								break;
							case AssetBundleCallbackStatus.DONE:
								PnlLoading.self.downCount++;
								error = "done one: " + baseUrl + url + ", " + ver;
								break;
							case AssetBundleCallbackStatus.ERROR:
								Debug.Log("アセット読み込みエラー");
								error = "アセット読み込みエラー: " + baseUrl + url + ", " + ver;
								break;
							}
						}
					);
				}

			error = "zip ダウンロード count: "+zipList.Count;
				foreach(string name in zipList)
				{
					string checkSum = (zips[name] as LitJson.IJsonWrapper).GetString();
					bool abort=false;
					// abort is captured by the callback, so the check after registration stops the
					// loop only if an ERROR callback has already run by then.
					assetBundleControl.RegisterDownloadZipQueue(baseZipUrl + UserConfig.assetBundle + name, checkSum, delegate(AssetBundleCallbackStatus stat, ref AssetBundleContainer container)
						{
							switch(stat)
							{
							case AssetBundleCallbackStatus.INIT:
								error = "init zip: " + container.url;
								break;
							case AssetBundleCallbackStatus.START:
								error = "start zip: " + container.url;
								break;
							case AssetBundleCallbackStatus.DONE:
								Debug.LogWarning("done zip: " + container.url);
								error = "done zip: " + container.url;
								PnlLoading.self.downCount++;
								break;
							case AssetBundleCallbackStatus.ERROR:
								Debug.Log("アセット読み込みエラー");
								error = "アセット読み込みエラー: " + container.url;
								abort=true;
								break;
							}
						}
					);
					if(abort){break;}
				}

				countryCnt=0;

				btnManager.SetUsedBtn(false);
	
				// ダウンロード終了
				if(PnlLoading.self.downMax!=0)
				{
					PnlLoading.self.LoadEnd();
				}

				AssetBundleCache.FlushCache();
				
				// ゲーム画面に遷移する
				StartCoroutine("LoadingUpdate");
				StartCoroutine("CharaDescUpdate");
			}
		}
	}
	
	void OnDestroy()
	{
		// Restores the normal sleep timeout set aside in Start and stops the panel carousel.
		Screen.sleepTimeout=SleepTimeout.SystemSetting;
		StopCoroutine("CharaDescUpdate");
		destroy();
	}

	IEnumerator LoadingUpdate()
	{
		// downMax is read once; when it is 0 the loop is skipped and a fixed 5-second wait is used
		// instead.
		float max=PnlLoading.self.downMax;
		float count;
		float par;
		float p;
		string text;
		if(max>0f)
		{
			while(true)
			{
				count=PnlLoading.self.downCount;
				// 3 done of 5 gives par 0.6 and a bar scale of 0.6; the scale only ever grows, and
				// the loop exits once a new par reaches 1.0 (p >= 100).
				par=count/PnlLoading.self.downMax;

				lblDownload.text = count+" / "+PnlLoading.self.downMax;
				
				if(sprLoadingBar.transform.localScale.x<par)
				{
					sprLoadingBar.transform.localScale=new Vector3(par, 1, 1);

					p = par*100f;
					if(p>=100f)
					{
						break;
					}
				}
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(5f);
		}

		// assetBundleのサイズを格納
		text=AssetBundleCache.maxsize.ToString();
		UserConfig.SetAssetSize(text);
		Debug.Log("格納したアセットバンドルの最大容量の値:"+text);
		yield return new WaitForSeconds(2f);

		// ダウンロードが終わるまで、キャラ解説を動かす
		StopCoroutine("CharaDescUpdate");

		PnlLoading.self.isDownload=false;

		PnlLoading.self.LoadStart();

		if(string.IsNullOrEmpty(nextStage))
		{
			nextStage="Menu";
		}
		if(string.IsNullOrEmpty(nextPage))
		{
			nextPage="MyPage";
		}

		yield return new WaitForSeconds(0.5f);

		SoundManager.Instance.StopBgm(2.0f);
		// Fades the BGM over 2 seconds and waits until no LoadTransition is in progress before
		// starting the next one.
		yield return new WaitWhile(()=> LoadTransition.IsLoadTransition);

		Debug.Log("次の遷移先:"+nextStage);
		LoadTransition.Load(nextStage, nextPage, 0, Color.black, delegate (LoadingCallbackStatus stat, ref object obj, float fade) {
		});
	}

	void PageUpdate()
	{
		// Gives every icon the first colour, then gives the icon at countryCnt the second; if a
		// hex string fails to parse, that step is skipped.
		Color gray;
		string gray_hex="#224f79";
		if(ColorUtility.TryParseHtmlString(gray_hex, out gray))
		{
			for(int i=0; i<sprPage.Length; i++)
			{
				sprPage[i].color=gray;
			}
		}

		Color lightBlue;
		string lightBlue_hex="#42a8ff";
		if(ColorUtility.TryParseHtmlString(lightBlue_hex, out lightBlue))
		{
			sprPage[countryCnt].color=lightBlue;
		}
	}

	IEnumerator CharaDescUpdate()
	{
		while(true)
		{
			// Every 12 seconds the current panel slides out and the next one, wrapping from the
			// last to 0, slides in.
			yield return new WaitForSeconds(12f);

			pnlDownLoadCharaList[countryCnt].StartSlide(false);
			countryCnt++;
			if(countryCnt==pnlDownLoadCharaList.Count)
			{
				countryCnt=0;
			}
			pnlDownLoadCharaList[countryCnt].StartSlide(true);
			PageUpdate();
		}
	}

	void Update()
	{
		// The Unity object check guards against PnlLoading.self being missing before isDownload is
		// read.
		if(PnlLoading.self && PnlLoading.self.isDownload)
		{
			debug_timer += Time.deltaTime;
		}
	}

	public void OnPressScreen()
	{
		if(!screenTouchFlg) {
			screenTouchFlg=true;
			StartCoroutine("FrickUpdate");
		}
	}

	public void OnReleaseScreen()
	{
		screenTouchFlg=false;
		StopCoroutine("FrickUpdate");
	}

	/// <summary>
	/// Compares world x positions one frame apart. A move below -0.2 goes to the next panel and a
	/// move above 0.2 goes to the previous one. Either swipe restarts CharaDescUpdate so a full 12
	/// seconds pass before the next automatic slide, then ends the coroutine.
	/// </summary>
	IEnumerator FrickUpdate()
	{
		while(true)
		{
			tapPosition=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			yield return null;
			Vector3 frickPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			float length_X=frickPos.x-tapPosition.x;
			if(length_X < -0.2f)
			{
				pnlDownLoadCharaList[countryCnt].StartSlide(false);
				countryCnt++;
				if(countryCnt==pnlDownLoadCharaList.Count)
				{
					countryCnt=0;
				}
				pnlDownLoadCharaList[countryCnt].StartSlide(true);
				PageUpdate();

				StopCoroutine("CharaDescUpdate");
				StartCoroutine("CharaDescUpdate");
				break;
			}
			else if(0.2f < length_X)
			{
				pnlDownLoadCharaList[countryCnt].StartSlide(false);
				countryCnt--;
				if(countryCnt < 0)
				{
					countryCnt=pnlDownLoadCharaList.Count-1;
				}
				pnlDownLoadCharaList[countryCnt].StartSlide(true);
				PageUpdate();

				StopCoroutine("CharaDescUpdate");
				StartCoroutine("CharaDescUpdate");
				break;
			}
			yield return null;
		}
	}

	void OnGUI()
	{
		if(Debug.isDebugBuild)
		{
			GUI.depth = -100;

			GUIStyle myStyle = new GUIStyle();
			GUIStyle myLeftStyle = new GUIStyle();
			GUIStyleState myStyleState = new GUIStyleState();

			myStyleState.textColor = Color.white;
			myStyle.alignment = TextAnchor.UpperRight;
			myLeftStyle.alignment = TextAnchor.UpperLeft;
			
			// Font size follows screen width, e.g. a portrait screen 1080 wide gives 1080/30 = 36,
			// and a landscape screen 1920 wide gives 1920/50 = 38.
			if(Screen.width < Screen.height)
			{
				myStyle.fontSize = Screen.width/30;
				myLeftStyle.fontSize = Screen.width/30;
			}
			else
			{
				myStyle.fontSize = Screen.width/50;
				myLeftStyle.fontSize = Screen.width/50;
			}
			
			myStyle.normal = myStyleState;
			myLeftStyle.normal = myStyleState;
			
			GUI.Label(new Rect(10, 30, 200, 44), ""+debug_timer, myStyle);
			// "{0:#,0}" adds digit grouping, e.g. 1234567 becomes "1,234,567" with a culture that
			// uses commas.
			string curSizeLabel = string.Format("{0:#,0}", AssetBundleCache.cursize);
			string maxSizeLabel = string.Format("{0:#,0}", AssetBundleCache.maxsize);
			GUI.Label(new Rect(10, 50, 200, 44), curSizeLabel, myStyle);
			GUI.Label(new Rect(10, 70, 200, 44), maxSizeLabel, myStyle);
			GUI.Label(new Rect(10, 90, 2000, 44), error, myLeftStyle);
			GUI.Label(new Rect(10, 110, 2000, 44), error2, myLeftStyle);
		}
	}
}
