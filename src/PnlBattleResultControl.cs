/*
 * Drives the battle result screen. On Start the window is hidden and InitializeTask runs: it loads
 * the navigator character, fetches its voice lines and the battle result over HTTP as MessagePack,
 * and fills labels and bars with the pre-battle values. ResultEffectPhase then counts experience,
 * battle points and monthly ranking points from their before values to their now values.
 * ResultItemPhase follows with win streak, event, reward, unlock and title dialogs in turn, then
 * shows the exit buttons and the navigator's line. The btnSkipUseFlg field is shared by every
 * phase: once it is set, counting loops stop, and OnClickSkipResultEffect jumps every label to its
 * final value and goes straight to ResultItemPhase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Linq;

public partial class PnlBattleResultControl : PageBaseControl
{

	[SerializeField] UILabel lblNowRank;
	[SerializeField] UILabel lblLevel;
	[SerializeField] UILabel lblNextLevel;
	[SerializeField] UILabel lblExpNum;
	[SerializeField] UILabel lblExpUpNum;
	[SerializeField] UILabel lblBpNum;
	[SerializeField] UILabel lblBpUpNum;
	[SerializeField] UILabel lblRpNum;
	[SerializeField] UILabel lblWinNum;
	[SerializeField] UILabel lblNextRank;

	[SerializeField] UISprite sprExpBarBg;
	[SerializeField] UISprite sprExpBar;
	[SerializeField] UITexture texRankIcon;
	[SerializeField] UISprite sprCountryIcon;
	[SerializeField] UITexture texRankEffect;
	[SerializeField] UISprite sprRankBar;
	/// <summary>
	/// The result window stays hidden until InitializeTask has loaded everything, played the break
	/// sound and opened it.
	/// </summary>
	[SerializeField] GameObject windowObj;
	/// <summary>
	/// Only one of the two button groups is activated at the end of ResultItemPhase, chosen by
	/// battle mode, result and the story lose-event flag.
	/// </summary>
	[SerializeField] GameObject wgtStoryWinButtons;
	[SerializeField] GameObject wgtDefaultButtons;

	[SerializeField] GameObject wgtRpObj;
	[SerializeField] GameObject lblRpTextObj;
	[SerializeField] GameObject lblNextRankTextObj;
	[SerializeField] GameObject lblNextLevelTextObj;

	[SerializeField] WgtNaviCharacterManager naviManager;

	/// <summary>
	/// Shared skip flag. It is set by OnClickSkipResultEffect or at the end of ResultEffectPhase.
	/// While it is true, the counting loops in GetExp, GetBattlePoint and GetRp exit, and further
	/// skip clicks return at once.
	/// </summary>
	bool btnSkipUseFlg = false;
	/// <summary>
	/// Set in InitializeTask when nowRank is at least the number of names in RANK_TYPE. While true,
	/// the rank bar stays fully filled during GetBattlePoint and on skip.
	/// </summary>
	bool isMaxRank;

	/// <summary>
	/// Entry i of the downloaded line data is stored under enum value i, so the server's entry
	/// order decides which line plays for rank up, level up, win (keys 0 and 1) and loss (keys 2
	/// and 3).
	/// </summary>
	Dictionary<NaviSerifConfig.RESULT_SERIF_TYPE, NaviData> naviDataDic = new Dictionary<NaviSerifConfig.RESULT_SERIF_TYPE, NaviData>();

	/// <summary>
	/// Maps the result's countryId to a sprite name for sprCountryIcon. A countryId with no entry
	/// here makes the indexer throw a KeyNotFoundException.
	/// </summary>
	readonly Dictionary<AppConfig.COUNTRY_TYPE,string> countrySpriteNameDic = new Dictionary<AppConfig.COUNTRY_TYPE, string>()
	{
		{AppConfig.COUNTRY_TYPE.JAPAN , "LAPIS_06"},
		{AppConfig.COUNTRY_TYPE.CHINA , "TAOSIN_06"},
		{AppConfig.COUNTRY_TYPE.INDIA , "SHEDO_06"},
		{AppConfig.COUNTRY_TYPE.EU, "MAGNA_06"},
		{AppConfig.COUNTRY_TYPE.USA , "EG-UNION_06"},
	};

	/// <summary>
	/// Null until the BATTLE_RESULT request succeeds. Every later method assumes it is loaded, and
	/// most of its fields are strings parsed with int.Parse where they are used.
	/// </summary>
	BattleResultData battleResultData;

	void Start()
	{
		init();
		// Registers the Android back key handler. OnClickGotoMypage pops it, and the confirm
		// dialog's cancel and close callbacks push it again.
		AndroidBackButtonMgr.self.Push(this, "OnClickGotoMypage");
		btnSkipUseFlg = false;

		windowObj.SetActive(false);
		wgtStoryWinButtons.SetActive(false);
		wgtDefaultButtons.SetActive(false);

		// Everything after this point waits on downloads, so the rest of setup runs as a
		// coroutine.
		StartCoroutine(InitializeTask());
	}

	/// <summary>
	/// 初期情報の読み込み
	/// </summary>
	IEnumerator InitializeTask()
	{
		//Naviのデータ読み込みを開始
		naviManager.InitNavi(UserConfig.GetNaviID(), SoundManager.Instance);

		// The line data is only requested after the navigator has finished loading.
		yield return new WaitWhile(() => naviManager.GetLoadEndNavi() == false);

		//セリフデータの取得
		NaviCharaDataPack naviCharaDataPack = null;

		// Requests the navigator's lines with its ID as cid. Success deserializes the MessagePack
		// body. Failure sends the player to the error scene, so the wait below never has to handle
		// a failed download.
		HttpClient.Get(
			string.Format("{0}{1}?cid={2}&pid=7&msgpack=1", UserConfig.html_base, ConnectConfig.apiUrl[ConnectConfig.ApiType.NAVI_GET_DATA], UserConfig.GetNaviID()),
			(HttpClient.Request www) =>
		{
			naviCharaDataPack = GameDevWare.Serialization.MsgPack.Deserialize<NaviCharaDataPack>(new MemoryStream(www.bytes));
		},
			(HttpClient.Request www) =>
		{
			ErrorSceneManager.GotoErrorScene();
		});

		// Polls every frame until the success callback assigns the pack.
		yield return new WaitWhile(() => naviCharaDataPack == null);

		for (int i = 0; i < naviCharaDataPack.data.Length; i++)
		{
			NaviData naviData = new NaviData();
			naviData.text = naviCharaDataPack.data[i].text;
			naviData.faceID = (AppConfig.NAVI_FACE_TYPE)naviCharaDataPack.data[i].expression_id;
			naviData.poseID = (AppConfig.NAVI_POSE_TYPE)naviCharaDataPack.data[i].pose_id;

			string assetName = naviCharaDataPack.data[i].asset_name;
			// Each voice load is awaited before the next entry, so all clips are ready before the
			// battle result is requested.
			if (naviCharaDataPack.data[i].asset_name != "-")
				//ファイル名が"-",つまりボイスファイル名が登録されていない場合音を読まない 
				yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), asset => naviData.clipVoice = asset, true);

			// Keys come from the loop index and are therefore distinct, so Add cannot throw here
			// on a duplicate.
			naviDataDic.Add((NaviSerifConfig.RESULT_SERIF_TYPE)i, naviData);
		}

		//戦闘結果データの取得
		HttpClient.Get(
			 UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.BATTLE_RESULT] + "?msgpack=1",
			(HttpClient.Request www) =>
		{
			battleResultData = GameDevWare.Serialization.MsgPack.Deserialize<BattleResultData>(new MemoryStream(www.bytes));
		},
			(HttpClient.Request www) =>
		{
			ErrorSceneManager.GotoErrorScene();
		});

		// The same polling pattern as for the line data: only the success callback ends this wait.
		yield return new WaitWhile(() => battleResultData == null);

		// Gains are derived from string fields. For example, nowExp "1500" and beforeExp "1200"
		// give expUpNum 300. pointUpNum can be negative, and GetBattlePoint then counts down.
		battleResultData.expUpNum = int.Parse(battleResultData.nowExp) - int.Parse(battleResultData.beforeExp);
		battleResultData.pointUpNum = int.Parse(battleResultData.nowPoint) - int.Parse(battleResultData.beforePoint);

		int rp = 0;
		// When parsing fails, as for "-", TryParse leaves rp at 0, so the display stays enabled.
		// Only a parsable negative value turns monthly ranking points off.
		int.TryParse(battleResultData.beforeMonthlyRankingPoint, out rp);
		bool isRPEnable = (0 <= rp);

		if (isRPEnable)
		{
			// The gain is computed only when both values are numeric. Otherwise
			// monthlyRankingUpNum keeps whatever value was deserialized.
			if (battleResultData.nowMonthlyRankingPoint != "-" && battleResultData.beforeMonthlyRankingPoint != "-")
			{
				battleResultData.monthlyRankingUpNum = int.Parse(battleResultData.nowMonthlyRankingPoint) - int.Parse(battleResultData.beforeMonthlyRankingPoint);
			}
		}
		else
		{
			//非表示にするためデータを0にしておく
			battleResultData.monthlyRankingUpNum = 0;
		}

		// The rank number is zero-padded to three digits for the asset name. For example, "7"
		// becomes "007".
		string beforeRankAssetName = int.Parse(battleResultData.beforeRank).ToString("D3");
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(
			AssetBundleNameConverter.GetAssetName(beforeRankAssetName, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M), texture =>
		{
			// A null texture leaves the icon that is already on texRankIcon.
			if (texture != null)
			{
				texRankIcon.mainTexture = texture;
			}
		}, false);

		sprCountryIcon.spriteName = countrySpriteNameDic[(AppConfig.COUNTRY_TYPE)int.Parse(battleResultData.countryId)];
		// Experience still needed to reach the next level, taken from the first table entry. With
		// expNext 2000 and beforeExp 1200 the label shows "800".
		lblNextLevel.text = (int.Parse(battleResultData.expTableInfo[0].expNext) - int.Parse(battleResultData.beforeExp)).ToString();

		lblLevel.text = battleResultData.beforeLevel;
		// beforeExp is passed as a string, so the numeric format pattern does not apply and the
		// text appears as received. GetExp later writes formatted numbers.
		lblExpNum.text = string.Format("{0:#,##0}", battleResultData.beforeExp);

		// The gain label is shown only for a positive gain.
		if (0 < battleResultData.expUpNum)
		{
			lblExpUpNum.text = string.Format("+{0:#,##0}", battleResultData.expUpNum);
			lblExpUpNum.gameObject.SetActive(true);
		}

		// The next-level display is hidden here only when nothing was gained and the level is
		// already at the country maximum. In other cases GetExp hides it after its animation.
		if (battleResultData.expUpNum <= 0 && int.Parse(battleResultData.nowLevel) >= battleResultData.maxCountryLevel)
		{
			// 経験値上げがないかつ最大レベルに達していた場合は、次のLvと必要経験値の表示を消す
			lblNextLevelTextObj.SetActive(false);
			lblNextLevel.gameObject.SetActive(false);
		}

		//経験値バーのScaleの値を(現在の所持経験値-レベル開始時の経験値)/必要な経験値の量で算出
		float expBarScaleY = (float)(int.Parse(battleResultData.beforeExp) - int.Parse(battleResultData.expTableInfo[0].expFrom))
			/ (float)(int.Parse(battleResultData.expTableInfo[0].expNext) - int.Parse(battleResultData.expTableInfo[0].expFrom));
		// The bar's Y scale is the fraction of the current level filled. With expFrom 1000,
		// expNext 2000 and beforeExp 1200, the scale is 200/1000 = 0.2.
		sprExpBar.transform.localScale = new Vector3(1f, expBarScaleY, 1f);

		// When the rank name changed, the new rank's icon is preloaded into texRankEffect.
		// ResultEffectPhase or a skip later swaps it into texRankIcon.
		if (battleResultData.beforeRankName != battleResultData.nowRankName)
		{
			string assetName = int.Parse(battleResultData.nowRank).ToString("D3");
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(
				AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M), texture =>
			{
				if (texture != null)
				{
					texRankEffect.mainTexture = texture;
				}
			}, false);
		}

		lblBpNum.text = string.Format("{0:#,##0}", int.Parse(battleResultData.beforePoint));
		// Points still needed to reach the rank's upper bound. With maxRankPoint 500 and
		// beforePoint 420 the label shows "80pt".
		lblNextRank.text = (int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.beforePoint)).ToString() + "pt";

		// Fill is the position of beforePoint between minRankPoint and maxRankPoint, clamped below
		// at 0. The clamp does not cap the top.
		sprRankBar.transform.localScale = new Vector3(1f, Mathf.Max((float)(int.Parse(battleResultData.beforePoint) - int.Parse(battleResultData.minRankPoint))
			/ (float)(int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.minRankPoint)), 0f), 1f);

		//ランクが最高に達しているかチェック
		isMaxRank = int.Parse(battleResultData.nowRank) >= Enum.GetNames(typeof(AppConfig.RANK_TYPE)).Length;
		// A rank at or past the number of RANK_TYPE names counts as the top rank.
		if (isMaxRank)
		{
			// ランク上限に達していた場合は、最大にした状態で固定する
			sprRankBar.transform.localScale = Vector3.one;

			// 次のランク必要ポイントの表示を消す
			lblNextRankTextObj.SetActive(false);
			lblNextRank.gameObject.SetActive(false);
		}

		// Starts with the before rank name. ResultEffectPhase compares this label's text with
		// nowRankName to decide whether to reveal the new rank.
		lblNowRank.text = battleResultData.beforeRankName;

		if (0 < battleResultData.pointUpNum)
		{
			lblBpUpNum.text = string.Format("+{0:#,##0}", battleResultData.pointUpNum);
			lblBpUpNum.gameObject.SetActive(true);
		}

		// Three display states: a numeric before value shows the counter widget, "-" shows the
		// text object instead, and a negative value hides both.
		if (isRPEnable)
		{
			if (battleResultData.beforeMonthlyRankingPoint != "-")
			{
				wgtRpObj.SetActive(true);
				lblRpTextObj.SetActive(false);

				lblRpNum.text = string.Format("{0:#,##0}", int.Parse(battleResultData.beforeMonthlyRankingPoint));
			}
			else
			{
				wgtRpObj.SetActive(false);
				lblRpTextObj.SetActive(true);
			}
		}
		else
		{
			//非表示にする
			wgtRpObj.SetActive(false);
			lblRpTextObj.SetActive(false);
		}


		//Serifの初期化
		NaviSerifConfig.RESULT_SERIF_TYPE resultSerifType;

		// Line priority is rank up, then any level change, then win or loss. Random.Range with
		// ints excludes the upper bound, so a win picks 0 or 1 and a loss picks 2 or 3.
		if (int.Parse(battleResultData.nowRank) > int.Parse(battleResultData.beforeRank))
		{
			//ランクアップしていた場合
			resultSerifType = NaviSerifConfig.RESULT_SERIF_TYPE.RANK_UP;
		}
		else if (battleResultData.nowLevel != battleResultData.beforeLevel)
		{
			//国レベルアップしていた場合
			resultSerifType = NaviSerifConfig.RESULT_SERIF_TYPE.LEVEL_UP;
		}
		else if (battleResultData.result == "1")
		{
			//勝利していた場合
			//勝利時のセリフはランダムに2パターン
			resultSerifType = (NaviSerifConfig.RESULT_SERIF_TYPE)UnityEngine.Random.Range(0, 2);
		}
		else
		{
			//敗北していた場合
			//敗北時のセリフはランダムに2パターン
			resultSerifType = (NaviSerifConfig.RESULT_SERIF_TYPE)UnityEngine.Random.Range(2, 4);
		}

		// When the key is missing, no line is set and nothing throws.
		if (naviDataDic.ContainsKey(resultSerifType))
		{
			naviManager.SetNaviData(naviDataDic[resultSerifType]);
		}

		// The line text stays hidden until ResultItemPhase has finished.
		naviManager.SetNaviTextActive(false);

		// Closes the loading screen. The window opens 0.8 seconds later, and the count animation
		// starts one second after that.
		PnlLoading.self.LoadEnd();

		yield return new WaitForSeconds(0.8f);

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.BREAK);
		windowObj.SetActive(true);

		yield return new WaitForSeconds(1f);

		// The flag is cleared right before the animations so they run from the start.
		btnSkipUseFlg = false;
		StartCoroutine(ResultEffectPhase());
	}

	/// <summary>
	/// 獲得経験値、獲得戦略ポイント、月間ランキングポイントの演出
	/// </summary>
	IEnumerator ResultEffectPhase()
	{

		// Each step is skipped once the flag is set. A skip click also stops this coroutine
		// outright through StopAllCoroutines.
		if (!btnSkipUseFlg)
			yield return (StartCoroutine(GetExp()));   // _経験値表示

		if (!btnSkipUseFlg)
			yield return (StartCoroutine(GetBattlePoint(battleResultData.pointUpNum)));  // _戦略ポイント表示

		// The new rank is revealed after the point count. The label still holds the before name
		// unless a skip has already replaced it.
		if (lblNowRank.text != battleResultData.nowRankName)
		{
			//ランク名を現在のランクに
			lblNowRank.text = battleResultData.nowRankName;

			//ランクのアイコンをEffect用のものと差し替え
			texRankIcon.mainTexture = texRankEffect.mainTexture;

			this.texRankEffect.gameObject.SetActive(true);


		}

		if (!btnSkipUseFlg)
			yield return StartCoroutine(GetRp(battleResultData.monthlyRankingUpNum));

		// Marks the effects as finished, so a later skip click returns immediately and
		// ResultItemPhase is not started twice.
		btnSkipUseFlg = true;

		// ResultItemPhase is started, not awaited, and this coroutine ends here.
		StartCoroutine(ResultItemPhase());
	}

	/// <summary>
	/// 連勝数、イベント結果、報酬、解禁、称号、トロフィーの順に表示
	/// </summary>
	IEnumerator ResultItemPhase()
	{
		// The win streak applies only to btlType 2 with winsRank present. The value is capped at
		// 99 and shown only from 2 upward: "150" becomes "99", and "1" shows nothing.
		if (int.Parse(battleResultData.btlType) == 2 && !string.IsNullOrEmpty(battleResultData.winsRank))
		{
			battleResultData.winsRank = Mathf.Min(int.Parse(battleResultData.winsRank), 99).ToString();

			if (2 <= int.Parse(battleResultData.winsRank))
			{
				SoundManager.Instance.PlaySE(SoundConfig.SE_Type.BREAK);
				lblWinNum.text = battleResultData.winsRank;
				lblWinNum.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
		}

		// The event dialog prefab is loaded from Resources and parented under this panel. The wait
		// that follows ends when Unity destroys it, because a destroyed object compares equal to
		// null.
		if (battleResultData.eventParam == "1")
		{
			//イベントパラメータが存在する場合
			//イベントごとの実装が面倒なのでプレハブを作る方式を選んだ
			GameObject eventDialog = Instantiate(Resources.Load("Prefabs/SceneMenu/BattleResult/PnlEventResultDialog")) as GameObject;
			eventDialog.transform.parent = gameObject.transform;
			eventDialog.transform.localPosition = Vector3.zero;
			eventDialog.transform.localScale = Vector3.one;

			eventDialog.GetComponent<PnlEventResultDialog>().OpenEventDialog(int.Parse(battleResultData.result), battleResultData.eventMessage);

			// イベントダイアログ終了まで待つ
			yield return new WaitWhile(() => eventDialog != null);
		}

		// Reward dialogs come in a fixed order: first-clear rewards, then level-up rewards, then
		// the unlock and title dialogs, then the secret rewards.
		if(battleResultData.storyClearRewardList != null && battleResultData.storyClearRewardList.Count > 0)
		{
			// 初回クリア報酬を持っていた場合はダイアログをオープンにかけ終わるまで待つ
			yield return StartCoroutine(OpenRewardDialogTask("初回クリア報酬", string.Empty, battleResultData.storyClearRewardList));
		}

		if(battleResultData.nowRewardList != null && battleResultData.nowRewardList.Count > 0)
		{
			// レベルアップ報酬を持っていた場合はダイアログをオープンにかけ終わるまで待つ
			yield return StartCoroutine(OpenRewardDialogTask("レベルアップ報酬", string.Empty, battleResultData.nowRewardList));
		}

		// A positive unlockCid means a deck was unlocked. Its value is cast to a country type, and
		// the coroutine waits while the unlock panel is active.
		if (int.Parse(battleResultData.unlockCid) > 0)
			//もし、新規デッキ解禁があった場合は解禁ダイアログを表示
		{
			OpenGetDeckGetDialog();
			yield return new WaitWhile(() => PnlUnlock.IsDispUnlockActive());
		}

		// Title dialogs open one at a time, and each waits until the previous dialog object has
		// been destroyed.
		foreach (TitleData title in battleResultData.titleList)
		{
			// 称号取得ダイアログ(PnlCommonDialog.cs）
			var dialogObj = OpenGetDegreeDialog(title);
			yield return new WaitWhile(()=> dialogObj != null);
		}

		if(battleResultData.secretRewardList != null && battleResultData.secretRewardList.Count > 0)
		{
			// シークレットプレゼントを持っていた場合はダイアログをオープンにかけ終わるまで待つ
			yield return StartCoroutine(OpenRewardDialogTask("スペシャルプレゼント", "報酬はプレゼントボックスへ送られます。", battleResultData.secretRewardList));
		}

		// Each achievement ID in the result is passed to a single new AchievementManager.
		AchievementManager achievementManager = new AchievementManager();
		foreach (string achievement in battleResultData.achievementList)
		{
			//いくつかのバトルトロフィーを達成していた場合
			achievementManager.addAcieve(achievement);
		}


		// 処理が全て終わったらセリフを表示して終了
		naviManager.SetNaviTextActive(true);

		//LoseOrWin
		var state = UserConfig.GetBattleSettingMode();
		// && binds tighter than ||, so the story buttons appear for a story-mode win, or whenever
		// the lose-event flag is set.
		if (state == 2 && battleResultData.result == "1" || StoryGlobal.isLoseEvent)
		{
			wgtStoryWinButtons.SetActive(true);
		}
		else
			wgtDefaultButtons.SetActive(true);

		// The voice plays only after the buttons appear.
		naviManager.PlayVoice();

		yield break;
	}

	/// <summary>
	/// Counts experience up by one point per step, updating the bar, the remaining amount and the
	/// total. When the bar reaches 1, it moves to the next expTableInfo entry, resets the bar and
	/// shows a two-second level-up effect. For example, with expFrom 1000, expNext 1100, beforeExp
	/// 1090 and a gain of 30, the level rises after 10 steps and the other 20 fill the new level.
	/// </summary>
	IEnumerator GetExp()
	{
		float oldExp = int.Parse(battleResultData.beforeExp);
		float fromLevelExp = int.Parse(battleResultData.beforeExp) - int.Parse(battleResultData.expTableInfo[0].expFrom);
		// Experience remaining until the next level, counted down each step.
		int nextLevelExp = int.Parse(battleResultData.expTableInfo[0].expNext) - int.Parse(battleResultData.beforeExp);

		float expLength = int.Parse(battleResultData.expTableInfo[0].expNext) - int.Parse(battleResultData.expTableInfo[0].expFrom);
		int expUpNum = battleResultData.expUpNum;
		int nextExpArrayCnt = 0;

		int level = int.Parse(battleResultData.beforeLevel);

		// レベルアップした時にexpTableInfoのインデックスを進める
		// LINQだとindex周りがややこしくなったので愚直にカウンタを用意しました
		int expTableInfoIndex = 0;

		// 経験値に変更がなければ処理しない
		if (battleResultData.nowExp != battleResultData.beforeExp)
		{

			// The tick sound runs alongside the count. It is stopped at each level up and
			// restarted after the effect.
			Coroutine playCountUpSE = StartCoroutine(PlayCountUpSE());
			
			// The loop ends when the gain is used up, or on skip.
			while (!btnSkipUseFlg)
			{
				// 獲得経験値カウントダウン
				expUpNum--;
				nextLevelExp--;
				oldExp++;
				fromLevelExp++;

				// 経験値バーのスケールを表示しなおす
				sprExpBar.transform.localScale = new Vector3(1f, (float)fromLevelExp / (float)expLength, 1f);

				// 次のレベルアップに必要な経験値量を減らす
				lblNextLevel.text = string.Format("{0:#,##0}", nextLevelExp);

				// 持っている経験値の量を更新
				lblExpNum.text = string.Format("{0:#,##0}", oldExp);

				// 現在の経験値の量が次のレベルアップに必要な経験値以上になった場合
				if (1f <= sprExpBar.transform.localScale.y)
				{
					// Each level crossed needs its own table entry, reached through this index.
					expTableInfoIndex++;

					// 獲得経験値カウントダウンを一旦停止
					StopCoroutine(playCountUpSE);
					SoundManager.Instance.PlaySE(SoundConfig.SE_Dic[SoundConfig.SE_Type.ACHIEVE]);

					nextExpArrayCnt++;

					// レベルを繰り上げて
					level++;

					// 経験値バーを再表示
					sprExpBar.transform.localScale = new Vector3(1f, 0, 1f);
					fromLevelExp = 0;
					expLength = int.Parse(battleResultData.expTableInfo[expTableInfoIndex].expNext) - int.Parse(battleResultData.expTableInfo[expTableInfoIndex].expFrom);
					// fromLevelExp restarts at 0, so the remaining amount becomes the full span of
					// the new level.
					nextLevelExp = int.Parse(battleResultData.expTableInfo[expTableInfoIndex].expNext) - int.Parse(battleResultData.expTableInfo[expTableInfoIndex].expFrom);

					lblLevel.text = level.ToString();

					// 経験値バーのスケールを表示しなおす
					sprExpBar.transform.localScale = new Vector3(1f, (float)fromLevelExp / (float)expLength, 1f);

					// 次のレベルアップに必要な経験値量を減らす
					lblNextLevel.text = string.Format("{0:#,##0}", nextLevelExp);

					// 持っている経験値の量を更新
					lblExpNum.text = string.Format("{0:#,##0}", oldExp);

					// レベルアップエフェクト生成
					GameObject levelUpObj = Instantiate(Resources.Load("Prefabs/SceneMenu/BattleResult/level_up")) as GameObject;
					levelUpObj.transform.parent = sprExpBarBg.transform;
					levelUpObj.transform.localPosition = Vector3.zero;
					levelUpObj.transform.localScale = Vector3.one;

					var particles = levelUpObj.GetComponentsInChildren<ParticleSystem>();
					// Particle start sizes are multiplied by 320 divided by the root's pixel size
					// adjustment, so the effect scales with the UI root.
					var coe = 320f / sprExpBarBg.root.GetPixelSizeAdjustment(1);
					for (int i = 0; i < particles.Length; i++)
					{
						particles[i].startSize *= coe;
					}

					// 経験値バーReset -> 獲得経験値カウントダウン再開
					yield return new WaitForSeconds(2.0f);
					Destroy(levelUpObj);
					levelUpObj = null;
					playCountUpSE = StartCoroutine(PlayCountUpSE());
				}

				// 経験値カウントダウン終了の条件 -> 一旦コルーチンを停止
				if (expUpNum <= 0)
				{
					// The tick sound is stopped before leaving the loop.
					StopCoroutine(playCountUpSE);
					break;
				}

				// WaitForSeconds resumes no sooner than the next frame, so speed is bound by frame
				// rate. At 60 fps, a 300-point gain takes about five seconds.
				yield return new WaitForSeconds(0.015f);
			}
		}

		// After the count, the next-level display is hidden once the new level reaches the country
		// maximum.
		if (int.Parse(battleResultData.nowLevel) >= battleResultData.maxCountryLevel)
		{
			// 最大レベルに達していた場合は、次のLvと必要経験値の表示を消す
			lblNextLevelTextObj.SetActive(false);
			lblNextLevel.gameObject.SetActive(false);
		}


		// 獲得経験値の表示を消す
		lblExpUpNum.gameObject.SetActive(false);
	}

	/// <summary>
	/// Moves beforePoint by plus or minus one per step, for |bp_vol| steps, with direction taken
	/// from the sign of bp_vol. For example, -3 gives three steps of -1. The zero check reads
	/// pointUpNum, which is the same value ResultEffectPhase passes in.
	/// </summary>
	IEnumerator GetBattlePoint(int bp_vol)
	{
		if(battleResultData.pointUpNum == 0)
		{
			// 戦略ポイント変化なしの場合は表示しない
			yield break;
		}

		int bpNum = int.Parse(battleResultData.beforePoint);
		int bpUpNum = Mathf.Abs(bp_vol);
		int vol = 0 < bp_vol ? 1 : -1;

		Coroutine playCountUpSE = StartCoroutine(PlayCountUpSE());

		while (!btnSkipUseFlg)
		{
			// The rank bar is redrawn only when not at max rank, where it stays fully filled.
			bpNum += vol;
			bpUpNum--;

			// 戦略ポイントの量を更新
			lblBpNum.text = string.Format("{0:#,##0}", bpNum);

			// 次のランクアップに必要な戦略ポイント量を減らす
			lblNextRank.text = (int.Parse(battleResultData.maxRankPoint) - bpNum).ToString() + "pt";

			// 戦略ポイントバーのスケールを表示しなおす
			if(!isMaxRank)
				sprRankBar.transform.localScale = new Vector3(1f, Mathf.Max((float)(bpNum - int.Parse(battleResultData.minRankPoint))
				/ (float)(int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.minRankPoint)), 0f), 1f);

			//カウントアップコルーチン終了条件 -> 一旦コルーチンを停止
			if (bpUpNum <= 0)
			{
				StopCoroutine(playCountUpSE);
				break;
			}

			yield return new WaitForSeconds(0.015f);
		}

		// The gain label is hidden when the count ends normally. A skip hides it in
		// OnClickSkipResultEffect instead.
		lblBpUpNum.gameObject.SetActive(false);
	}

	/// <summary>
	/// Uses the same stepping as GetBattlePoint, but for monthly ranking points, and only lblRpNum
	/// changes.
	/// </summary>
	IEnumerator GetRp(int rp_vol)
	{
		if (battleResultData.monthlyRankingUpNum == 0)
		{
			// 月間ランキングポイント変化なしの場合は表示しない
			yield break;
		}

		// The start value is parsed from beforeMonthlyRankingPoint.
		int rpNum = int.Parse(battleResultData.beforeMonthlyRankingPoint);
		int rpUpNum = Mathf.Abs(rp_vol);
		int vol = 0 < rp_vol ? 1 : -1;

		Coroutine playCountUpSE = StartCoroutine(PlayCountUpSE());

		while (!btnSkipUseFlg)
		{
			rpNum += vol;
			rpUpNum--;

			// RPの量を更新
			lblRpNum.text = string.Format("{0:#,##0}", rpNum);

			//カウントアップコルーチン終了条件 -> 一旦コルーチンを停止
			if (rpUpNum <= 0)
			{
				StopCoroutine(playCountUpSE);
				break;
			}

			yield return new WaitForSeconds(0.015f);
		}
	}

	/// <summary>
	/// 値変化中はカチカチ音を小刻みにならす
	/// </summary>
	IEnumerator PlayCountUpSE()
	{
		// This loop never ends by itself. Callers stop it with StopCoroutine, and a skip stops it
		// through StopAllCoroutines.
		while (true)
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CURSOR_MOVE);
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// 称号獲得ダイアログを開く
	/// </summary>
	private GameObject OpenGetDegreeDialog(TitleData title)
	{
		// Builds a title dialog with fixed heading and text. It returns the dialog object, which
		// ResultItemPhase polls until it is destroyed.
		CommonDialogData data = new CommonDialogData();
		data.title = "称号獲得";
		data.text = "称号はプロフィールで変更できます。";
		data.degreeID = int.Parse(title.title_id);
		data.degreeGetText = title.description;
		return GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.DEGREE);
	}

	/// <summary>
	/// 報酬リストの内容をダイアログで表示
	/// </summary>
	IEnumerator OpenRewardDialogTask(string title, string text, List<RewardItemData> rewardList)
	{
		// Category 1 entries are cards and each gets its own dialog. All other entries share one
		// dialog, which is shown first.
		List<RewardItemData> itemRewardList = rewardList.Where(x => x.itemCategory != 1).ToList();
		List<RewardItemData> cardRewardList = rewardList.Where(x => x.itemCategory == 1).ToList();
		if (itemRewardList.Count > 0)
		{
			// カード以外の報酬をまとめてダイアログ表示
			CommonDialogData itemDialogData = new CommonDialogData();
			itemDialogData.title = title;
			itemDialogData.text = text;
			foreach (RewardItemData reward in itemRewardList)
			{
				// Every reward with both a title and a message overwrites the dialog text, so the
				// last such reward wins. Without one, the passed-in text stays.
				if (!string.IsNullOrEmpty(reward.title) && !string.IsNullOrEmpty(reward.message))
				{
					itemDialogData.text = reward.title + "\n" + reward.message;
				}
				PresentItemData presentItemData = new PresentItemData();
				presentItemData.categoryID = reward.itemCategory;
				presentItemData.itemID = reward.itemId;
				presentItemData.itemNum = reward.itemNum;
				presentItemData.itemName = reward.itemName;
				itemDialogData.itemDataList.Add(presentItemData);
			}
			var itemDialog = GetCommonDialogManager().CreateCommonDialog(itemDialogData, AppConfig.DIALOG_TYPE.PRESENT);
			// ダイアログが消えるまで待つ
			yield return new WaitUntil(() => itemDialog == null);
		}

		if (cardRewardList.Count > 0)
		{
			// カードがあったら個別でダイアログ表示
			foreach (RewardItemData reward in cardRewardList)
			{
				PresentItemData presentItemData = new PresentItemData();
				presentItemData.categoryID = reward.itemCategory;
				// Card rewards carry their ID in cardID, with itemID set to 0.
				presentItemData.itemID = 0;
				presentItemData.itemNum = reward.itemNum;
				presentItemData.itemName = reward.itemName;
				presentItemData.cardID = reward.itemId;

				CommonDialogData cardDialogData = new CommonDialogData();
				cardDialogData.title = title;
				cardDialogData.text = reward.title + "\n" + reward.message;
				cardDialogData.itemDataList.Add(presentItemData);
				var cardDialog = GetCommonDialogManager().CreateCommonDialog(cardDialogData, AppConfig.DIALOG_TYPE.CARD);

				// ダイアログが消えるまで待つ
				yield return new WaitUntil(() => cardDialog == null);
			}
		}

	}
	
	/// <summary>
	/// デッキ解禁ダイアログを表示
	/// </summary>
	private void OpenGetDeckGetDialog() {
		// unlockCid is cast to a country type for the unlock panel.
		PnlUnlock.DispUnlock(gameObject, (AppConfig.COUNTRY_TYPE)(int.Parse(battleResultData.unlockCid)));
	}

	/// <summary>
	/// リザルトの演出をスキップするメソッド
	/// </summary>
	public void OnClickSkipResultEffect()
	{
		// Ignores repeat clicks, and clicks after ResultEffectPhase has finished.
		if (btnSkipUseFlg)
		{
			return;
		}

		btnSkipUseFlg = true;
		// Stops every coroutine on this component, including the count sounds and any pending
		// dialog wait.
		StopAllCoroutines();

		//演出途中の表示を最終的な値で表示し直す
		int iExpBar = battleResultData.expTableInfo.Count - 1;

		float expBarScaleY = (float)(int.Parse(battleResultData.nowExp) - int.Parse(battleResultData.expTableInfo[iExpBar].expFrom))
			/ (float)(int.Parse(battleResultData.expTableInfo[iExpBar].expNext) - int.Parse(battleResultData.expTableInfo[iExpBar].expFrom));

		//ランクアップエフェクトを使用している場合はそちらを表示させる
		if (battleResultData.beforeRankName != battleResultData.nowRankName && texRankEffect.mainTexture != null)
		{
			texRankIcon.mainTexture = texRankEffect.mainTexture;
		}

		sprExpBar.transform.localScale = new Vector3(1f, expBarScaleY, 1f);
		lblNextLevel.text = string.Format("{0:#,##0}", (int.Parse(battleResultData.expTableInfo[iExpBar].expNext) - int.Parse(battleResultData.nowExp)));
		lblExpNum.text = string.Format("{0:#,##0}", (int.Parse(battleResultData.nowExp)));
		lblLevel.text = string.Format("{0:#,##0}", (int.Parse(battleResultData.nowLevel)));
		lblBpNum.text = string.Format("{0:#,##0}", (int.Parse(battleResultData.nowPoint)));
		lblNextRank.text = (int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.nowPoint)).ToString() + "pt";
		lblNowRank.text = battleResultData.nowRankName;

		if (int.Parse(battleResultData.nowLevel) >= battleResultData.maxCountryLevel)
		{
			// 最大レベルに達していた場合は、次のLvと必要経験値の表示を消す
			lblNextLevelTextObj.SetActive(false);
			lblNextLevel.gameObject.SetActive(false);
		}

		// At max rank, the bar keeps the full scale set in InitializeTask.
		if (!isMaxRank)
			sprRankBar.transform.localScale = new Vector3(1f, Mathf.Max((float)(int.Parse(battleResultData.nowPoint) - int.Parse(battleResultData.minRankPoint))
			/ (float)(int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.minRankPoint)), 0f), 1f);

		// The final ranking points are written only when they are numeric.
		if (battleResultData.nowMonthlyRankingPoint != "-")
		{
			lblRpNum.text = string.Format("{0:#,##0}", int.Parse(battleResultData.nowMonthlyRankingPoint));
		}

		lblExpUpNum.gameObject.SetActive(false);
		lblBpUpNum.gameObject.SetActive(false);

		// Continues with the item dialogs straight away, because the effect phase was stopped.
		StartCoroutine(ResultItemPhase());
	}

	IEnumerator WaitForDisableDialog(CommonDialogData data)
	{
		// Opens the dialog, waits until it is destroyed, then calls SetUsedBtn(false) on the
		// button manager.
		var dialog = GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);

		yield return new WaitWhile(() => dialog != null);
		GetBtnManager().SetUsedBtn(false);
	}

	public void OnClickGotoMypage()
	{
		// Pops the back handler while the confirm dialog is open. Cancel or close pushes it back.
		AndroidBackButtonMgr.self.Pop();

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		CommonDialogData data = new CommonDialogData();
		data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
		data.title = "確認";
		data.text = "マイページに戻りますか？";
		data.colorType = CommonDialogData.COLOR_TYPE.RED;
		data.okCallback = () =>
		{
			// OK leaves for MyPage.
			PageManager.LoadPage(PageManager.Pages.MyPage);
		};

		data.cancelCallback = () =>
		{
			AndroidBackButtonMgr.self.Push(this, "OnClickGotoMypage");
		};
		data.closeCallback = () =>
		{
			AndroidBackButtonMgr.self.Push(this, "OnClickGotoMypage");
		};

		StartCoroutine(WaitForDisableDialog(data));
	}

	public void OnClickNext()
	{
		var mode = UserConfig.GetBattleSettingMode();
		// Mode 2 is the same value ResultItemPhase checks before showing the story buttons.
		if (mode == 2) OnClickNextStory();
		else OnClickGotoBattleSetting();
	}

	/// <summary>
	/// ストーリーモードにおける物語の継続処理
	/// </summary>
	public void OnClickNextStory()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		var isVicory = battleResultData.result == "1";
		// A win or a lose event sets clearCheckFlg. With a B part, play continues in StoryAdv at
		// part B. Without one, play goes to StoryTop at chapter select.
		if (isVicory || StoryGlobal.isLoseEvent)
		{
			//勝利している場合　-> ストーリー進行、Bパートがある場合も継続
			StoryGlobal.clearCheckFlg = true;
			if(StoryGlobal.isExistBPart)
			{
				StoryGlobal.selectedStoryPart = StoryEnum.StoryPart.B;
				PageManager.LoadPage(PageManager.Pages.StoryAdv);
			}
			else //ない場合はチャプター選択へ
			{
				StoryGlobal.NextPage = MainStoryControl.Page.SelectChapter;
				PageManager.LoadPage(PageManager.Pages.StoryTop);
			}
		}
		else
		{
			// A loss without a lose event returns to StoryTop without setting NextPage or
			// clearCheckFlg.
			PageManager.LoadPage(PageManager.Pages.StoryTop);
		}
	}

	/// <summary>
	/// 対戦結果画面から戦闘設定画面に戻るメソッド 
	/// </summary>
	public void OnClickGotoBattleSetting()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		// Before maintenance, the server's message is shown in a one-button dialog and the page
		// does not change.
		if (!battleResultData.isPreMaintenance)
		{
			gotoPage("BattleSetting");
		}
		else
		{
			//メンテナンス前の場合はメッセージを表示
			CommonDialogData data = new CommonDialogData();
			data.text = battleResultData.preMaintenanceMessage;
			data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
		}
	}


	/// <summary>
	/// 対戦結果画面から編集画面に戻るメソッド
	/// </summary>
	public void OnClickGotoEditDeck()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		// Leaves for the deck editor without any maintenance check.
		gotoPage("EditDeck");
	}
}
