/*
 * Runs the post-battle result screen. Start hides the window and buttons and launches one
 * coroutine chain. That chain fetches the battle result and the navi character data over HTTP
 * (MessagePack), draws the experience, battle point and monthly ranking point displays from their
 * "before" values, shows the window, and then counts each value up toward its "now" value.
 * ResultItemPhase then opens reward, title and mission dialogs one at a time, records
 * achievements, shows the Next or Retry button and plays the navi voice. The useSkip flag is
 * shared by every count-up loop and by OnClickSkipResultEffect, which stops all coroutines, writes
 * the final values directly and restarts the item phase.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameDevWare.Serialization;

public class BattleResultController : MonoBehaviour
{
    #region serialize

    [SerializeField]
    private UISprite CountryIconSprite;
    [SerializeField]
    private UILabel LevelLabel;
    [SerializeField]
    private UILabel ExpLabel;
    [SerializeField]
    private UILabel NextLevelExpLabel;
    [SerializeField]
    private UISprite ExpBarSprite;
    [SerializeField]
    private UISprite ExpBarBgSprite;
    [SerializeField]
    private UITexture RankIconTexture;
    [SerializeField]
    private UILabel RankLabel;
    [SerializeField]
    private UILabel BPLabel;
    [SerializeField]
    private UILabel NextRankBPLabel;
    [SerializeField]
    private UISprite BPBarSprite;
    [SerializeField]
    private UITexture RankEffectTexture;
    [SerializeField]
    private UILabel RPLabel;
    [SerializeField]
    private GameObject RPLayer;
    [SerializeField]
    private GameObject NORPLayer;
    [SerializeField]
    private GameObject WindowLayer;
    [SerializeField]
    private GameObject NextButtonLayer;
    [SerializeField]
    private GameObject RetryButtonLayer;
    [SerializeField]
    private Transform NaviPosition;

    #endregion serialize

    #region privateField

    /// <summary>
    /// Set true by OnClickSkipResultEffect and again at the end of ResultEffectPhase. Every
    /// count-up loop checks it on each step and breaks out. Once it is true, further skip clicks
    /// return at once.
    /// </summary>
    private bool useSkip = false;

    private BattleResultData battleResultData;

    /// <summary>
    /// Looked up by InitExp with the server's countryId parsed to int and cast to the enum; a value
    /// with no entry here makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    readonly Dictionary<AppConfig.COUNTRY_TYPE, string> COUNTRY_SPRITE_TABLE =
        new Dictionary<AppConfig.COUNTRY_TYPE, string>() 
        {
            {AppConfig.COUNTRY_TYPE.JAPAN,  "LAPIS_06"  },
            {AppConfig.COUNTRY_TYPE.CHINA,  "TAOSIN_06" },
            {AppConfig.COUNTRY_TYPE.INDIA,  "SHEDO_06"  },
            {AppConfig.COUNTRY_TYPE.EU,     "MAGNA_06"  },
            {AppConfig.COUNTRY_TYPE.USA,    "EG-UNION_06"}
        };

    CommonDialogManager CommonDialogManager;

    AudioClip NaviVoice;

    /// <summary>
    /// Assigned in LoadNavi from the loaded navi object and used at the very end of ResultItemPhase
    /// for lip sync, so it stays unset until LoadNavi finishes.
    /// </summary>
    NaviCharacterController NaviCharacterController;

    /// <summary>
    /// Set true by the reward dialog builders when any reward has category 1. Those rewards are
    /// kept out of the present dialog and shown afterwards one by one as card dialogs. Only the
    /// secret-reward branch of ResultItemPhase sets it back to false.
    /// </summary>
    bool cardGetFlg = false;

    #endregion privateField

    #region interface

    private void Awake()
    {
        // The dialog manager is taken from the children of the scene object named "Singleton";
        // every dialog on this screen is created through it.
        var Singleton = GameObject.Find("Singleton");
        CommonDialogManager = Singleton.GetComponentInChildren<CommonDialogManager>();
        useSkip = false;
    }

    private void Start()
    {
        // The window and both buttons stay hidden until InitializeTask has filled the displays;
        // ResultItemPhase later turns on exactly one of the buttons.
        WindowLayer.SetActive(false);
        NextButtonLayer.SetActive(false);
        RetryButtonLayer.SetActive(false);

        StartCoroutine(InitializeTask());
    }

    public void OnClickGotoMypage()
    {
        AndroidBackButtonMgr.self.Pop();

        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

        CommonDialogData data = new CommonDialogData();
        data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
        data.title = "確認";
        data.text = "マイページに戻りますか？";
        data.colorType = CommonDialogData.COLOR_TYPE.RED;
        // Runs only when the player confirms in the two-button dialog; cancelling leaves the
        // result screen as it is.
        data.okCallback = () =>
            {
                PageManager.LoadPage(PageManager.Pages.MyPage);
            };

        // The coroutine only waits for the dialog object to be destroyed, so the page change comes
        // solely from okCallback.
        StartCoroutine(WaitForDisableDialog(data));
    }

    public void OnClickGotoEditDeck()
    {
        LoadOldPage("EditDeck");
    }

    public void OnClickNext()
    {

    }

    public void OnClickRetry()
    {

    }

    /// <summary>
    /// Exactly one of the two layers ends up active: a win shows Next, anything else shows Retry.
    /// </summary>
    public void SetButtonLayer(bool isWin)
    {
        NextButtonLayer.SetActive(isWin);
        RetryButtonLayer.SetActive(!isWin);
    }

    #endregion interface

    #region utility

    /// <summary>
    /// The order matters. LoadResultData must finish before LoadNavi, because LoadNavi picks the
    /// navi line from the result's rank, level and outcome. InitExp, InitBP and InitRP all read
    /// battleResultData. After loading ends, it waits 0.8 s, plays the break sound, shows the
    /// window, and waits 1 s before the effects start.
    /// </summary>
    private IEnumerator InitializeTask()
    {
        // SEをロード
        yield return PreLoadSE(SoundConfig.SE_Type.ACHIEVE);

        yield return LoadResultData();

        // ナビキャラをロードしてからポジションをセットして最後にボイスをセット
        yield return LoadNavi();

        InitExp();

        yield return InitBP();

        InitRP();

        PnlLoading.self.LoadEnd();
        yield return new WaitForSeconds(0.8f);

        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.BREAK);

        WindowLayer.SetActive(true);

        yield return new WaitForSeconds(1);

        // Reset so that ResultEffectPhase runs its count-up steps rather than skipping them.
        useSkip = false;
        StartCoroutine(ResultEffectPhase());
    }

    private IEnumerator PreLoadSE(SoundConfig.SE_Type type)
    {
        yield break;
    }

    private IEnumerator LoadNavi()
    {
        NaviCharaDataPack data = null;

        // The navi ID from UserConfig is sent as cid. On failure the error callback sends the
        // player to the error scene and leaves data null, so the WaitWhile below never ends in
        // this scene.
        HttpClient.Get(
                                    string.Format("{0}{1}?cid={2}&pid=7",
                                        UserConfig.html_base,
                                        ConnectConfig.apiUrl[ConnectConfig.ApiType.NAVI_GET_DATA],
                                        UserConfig.GetNaviID()),
            (www) =>
            {
                data = MsgPack.Deserialize<NaviCharaDataPack>(new System.IO.MemoryStream(www.bytes));
            },
            (www) =>
            {
                ErrorSceneManager.GotoErrorScene(null);
                return;
            });

		yield return new WaitWhile(() => 
		{
			return data == null;
		});
		
        NaviSerifConfig.RESULT_SERIF_TYPE type;

        // Priority is rank up (compared as numbers), then level change, then outcome. Random.Range
        // with int arguments excludes the upper bound, so a win picks type 0 or 1 and a loss picks
        // 2 or 3. For example, a win with no rank or level change yields index 0 or 1.
        if (int.Parse(battleResultData.nowRank) > int.Parse(battleResultData.beforeRank))
        {
            type = NaviSerifConfig.RESULT_SERIF_TYPE.RANK_UP;
        }
        else if (battleResultData.nowLevel != battleResultData.beforeLevel)
        {
            type = NaviSerifConfig.RESULT_SERIF_TYPE.LEVEL_UP;
        }
        else if (battleResultData.result == "1")
        {
            type = (NaviSerifConfig.RESULT_SERIF_TYPE)(UnityEngine.Random.Range(0, 2));
        }
        else
        {
            type = (NaviSerifConfig.RESULT_SERIF_TYPE)(UnityEngine.Random.Range(2, 4));
        }

        int serifInfo = (int)type;

        // The enum value is used directly as an index, so the server's list must follow the enum's
        // order and have an entry for every value that can be chosen.
        var naviData = data.data[serifInfo];
        var naviObj = NaviCharacterController.LoadNaviObject(
                        new NaviDataPack()
                        {
                            countryId = naviData.category_id,
                            faceId = naviData.expression_id,
                            poseId = naviData.pose_id,
                        });

        // The field is replaced with the component from the new object, which is then parented
        // under NaviPosition so it appears at the navi slot.
        NaviCharacterController = naviObj.GetComponent<NaviCharacterController>();
        naviObj.transform.parent = NaviPosition;
        naviObj.transform.Reset();

		var assetName = naviData.asset_name;

        // The voice clip is loaded here but only played at the end of ResultItemPhase, where its
        // length also drives the lip sync.
        yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
            AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE),
            (asset)=>
            {
                NaviVoice = asset;
            });
    }

    private IEnumerator LoadResultData()
    {
        BattleResultDataPack dataPack = null;

        // Same request pattern as LoadNavi: the success callback fills dataPack, and the WaitWhile
        // below ends only after deserialization succeeds.
        HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.BATTLE_RESULT],
            (www) =>
            {
                dataPack = MsgPack.Deserialize<BattleResultDataPack>(new System.IO.MemoryStream(www.bytes));
            },
            (www) =>
            {
                ErrorSceneManager.GotoErrorScene(null);
                return;
            });

		yield return new WaitWhile(() => 
		{
			return dataPack == null;
		});

        battleResultData = dataPack.data;

        // データ計算

        battleResultData.expUpNum = int.Parse(battleResultData.nowExp) - int.Parse(battleResultData.beforeExp);
        // All values arrive as strings and are parsed here. For example, beforeExp "120" and
        // nowExp "180" give expUpNum 60; a point drop gives a negative pointUpNum, which
        // GetBattlePoint counts downward.
        battleResultData.pointUpNum = int.Parse(battleResultData.nowPoint) - int.Parse(battleResultData.beforePoint);

        // "-" marks a player without monthly ranking points. In that case monthlyRankingUpNum is
        // not computed, and InitRP shows the no-ranking layer.
        if (battleResultData.nowMonthlyRankingPoint != "-"
         && battleResultData.beforeMonthlyRankingPoint != "-" )
        {
            battleResultData.monthlyRankingUpNum
                 = int.Parse(battleResultData.nowMonthlyRankingPoint) - int.Parse(battleResultData.beforeMonthlyRankingPoint);
        }
    }

    private void InitExp()
    {
        CountryIconSprite.spriteName
             = COUNTRY_SPRITE_TABLE[(AppConfig.COUNTRY_TYPE)(int.Parse(battleResultData.countryId))];

        // expTableInfo[0] is the band of the level before the battle. For example, expNext 200 and
        // beforeExp 150 show 50.
        NextLevelExpLabel.text
             = (int.Parse(battleResultData.expTableInfo[0].expNext)
                - int.Parse(battleResultData.beforeExp)).ToString();

        LevelLabel.text = battleResultData.beforeLevel;

        ExpLabel.text = string.Format("{0:#,##0}", battleResultData.beforeExp);

        // This is the fraction of the current level band already filled. With expFrom 100, expNext
        // 200 and beforeExp 150, it gives (150-100)/(200-100) = 0.5. It is applied to the
        // background bar, while GetExp animates ExpBarSprite.
        var gaugeRate = (float)((int.Parse(battleResultData.beforeExp) - int.Parse(battleResultData.expTableInfo[0].expFrom)))
              / (float)((int.Parse(battleResultData.expTableInfo[0].expNext)
                     - int.Parse(battleResultData.expTableInfo[0].expFrom)));

        ExpBarBgSprite.transform.localScale = new Vector3(1, gaugeRate, 1);
    }

    private IEnumerator InitBP()
    {
        // The rank number is zero-padded to three digits to form the asset name, so rank "7"
        // becomes "007".
        string beforeRankAssetName = int.Parse(battleResultData.beforeRank).ToString("D3");

        DownLoadManager.self.SetResource(beforeRankAssetName
                                     , DownLoadManager.ASSETTYPE.RANK
                                     , DownLoadManager.SIZE.M
                                     , DownLoadManager.PLACE.MAX
                                     , DownLoadManager.VOICE.MAX);
        DownLoadManager.self.LoadStart();

		// DownLoadManager is polled each frame until its load ends; a missing texture leaves the
		// icon unchanged because of the null check below.
		yield return new WaitWhile(() =>
		{
			return !DownLoadManager.self.GetLoadEnd();
		});

        var beforeRankTexture = DownLoadManager.self.GetTexture(beforeRankAssetName
                                                              , DownLoadManager.ASSETTYPE.RANK
                                                              , DownLoadManager.SIZE.M
                                                              , DownLoadManager.PLACE.MAX
                                                              , DownLoadManager.VOICE.MAX);

        if (beforeRankTexture != null)
        {
            RankIconTexture.mainTexture = beforeRankTexture;
        }

        // The new rank's texture is preloaded into RankEffectTexture so that ResultEffectPhase and
        // the skip handler can swap it into the icon without another download.
        if (battleResultData.beforeRankName != battleResultData.nowRankName)
        {
            // ランクが上がっている場合はこれを予め上がったランク側にしておきます
            string assetName = int.Parse(battleResultData.nowRank).ToString("D3");
            DownLoadManager.self.SetResource(assetName
                                    , DownLoadManager.ASSETTYPE.RANK
                                    , DownLoadManager.SIZE.M
                                    , DownLoadManager.PLACE.MAX
                                    , DownLoadManager.VOICE.MAX);
            DownLoadManager.self.LoadStart();

			yield return new WaitWhile(() =>
			{
				return !DownLoadManager.self.GetLoadEnd();
			});

            var nowRankTexture = DownLoadManager.self.GetTexture(assetName
                                                                , DownLoadManager.ASSETTYPE.RANK
                                                                , DownLoadManager.SIZE.M
                                                                , DownLoadManager.PLACE.MAX
                                                                , DownLoadManager.VOICE.MAX);

            if (nowRankTexture != null)
            {
                RankEffectTexture.mainTexture = nowRankTexture;
            }
        }

        BPLabel.text = string.Format("{0:#,##0}", (int.Parse(battleResultData.beforePoint)));

        NextRankBPLabel.text = (int.Parse(battleResultData.maxRankPoint)
                                    - int.Parse(battleResultData.beforePoint)).ToString() + "pt";

        // The bar fills as (point - min) / (max - min), clamped at 0 from below only. For example,
        // with min 1000, max 2000 and before 1500 it gives 0.5; a before value of 900 gives 0.
        BPBarSprite.transform.localScale
              = new Vector3(1, Mathf.Max((int.Parse(battleResultData.beforePoint) - int.Parse(battleResultData.minRankPoint))
                                        / (float)(int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.minRankPoint)),
                                    0
                                    ),
                            1);
        RankLabel.text = battleResultData.beforeRankName;
    }

    private void InitRP()
    {
        // "-" means no monthly ranking points, so the label layer is swapped for the no-ranking
        // layer and RPLabel is left untouched.
        if (battleResultData.beforeMonthlyRankingPoint != "-")
        {
            RPLayer.SetActive(true);
            NORPLayer.SetActive(false);
            RPLabel.text = string.Format("{0:#,##0}", (int.Parse(battleResultData.beforeMonthlyRankingPoint)));
        }
        else
        {
            RPLayer.SetActive(false);
            NORPLayer.SetActive(true);
        }
    }

    /// <summary>
    /// Each count-up step runs only while useSkip is false. The rank icon swap sits between the
    /// battle point and ranking point steps, and fires when the label still differs from the new
    /// rank name. Setting useSkip at the end makes later skip clicks do nothing before the item
    /// phase starts.
    /// </summary>
    private IEnumerator ResultEffectPhase()
    {
        if (!useSkip)
        {
            yield return StartCoroutine(GetExp());
        }

        if (!useSkip)
        {
            yield return StartCoroutine(GetBattlePoint(battleResultData.pointUpNum));
        }

        if (RankLabel.text != battleResultData.nowRankName)
        {
            RankLabel.text = battleResultData.nowRankName;
            // This reuses the texture that InitBP preloaded into the effect texture and then shows
            // the effect object.
            RankIconTexture.mainTexture = RankEffectTexture.mainTexture;
            RankEffectTexture.gameObject.SetActive(true);
        }

        if (!useSkip)
        {
            yield return StartCoroutine(GetRp(battleResultData.monthlyRankingUpNum));
        }

        useSkip = true;
        StartCoroutine(ResultItemPhase());
    }

    private IEnumerator ResultItemPhase()
    {
        // Non-card rewards appear together in one present dialog first. If every reward is a card,
        // the builder returns null and the wait ends at once. The card rewards then follow, one
        // dialog at a time.
        if (battleResultData.nowRewardList.Count > 0)
        {
            GameObject dialogObj = OpenGetLevelUpRewardDialog();

			// A destroyed Unity object compares equal to null, so each of these waits ends when
			// the dialog destroys itself.
			yield return new WaitWhile(() =>
			{
				return dialogObj != null;
			});

            if (cardGetFlg)
            {
                foreach (RewardItemData reward in battleResultData.nowRewardList)
                {
                    CommonDialogData dialog = new CommonDialogData();
                    dialog.title = "レベルアップ報酬";
                    dialog.text = "報酬はプレゼントボックスへ送られます。";

                    PresentItemData data = new PresentItemData();
                    data.categoryID = reward.itemCategory;
                    // Only category 1 rewards get a card dialog here, with the reward's itemId
                    // passed as cardID. The other categories were already listed in the present
                    // dialog.
                    if (data.categoryID == 1)
                    {
                        data.itemID = 0;
                        data.itemNum = reward.itemNum;
                        data.itemName = reward.itemName;
                        data.cardID = reward.itemId;
                        dialog.itemDataList.Add(data);

                        GameObject cardDialog = CommonDialogManager.CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.CARD);

						yield return new WaitWhile(() =>
						{
							return cardDialog != null;
						});
                    }
                }
            }
        }

        // unlockCid is parsed as a number; a value above 0 opens the deck dialog and waits for as
        // long as PnlUnlock reports itself active.
        if (int.Parse(battleResultData.unlockCid) > 0)
        {
            OpenGetDeckGetDialog();

			yield return new WaitWhile(() =>
			{
				return PnlUnlock.IsDispUnlockActive();
			});
        }

        // Titles are shown in list order, one degree dialog at a time, each waited on until it is
        // destroyed.
        foreach (var title in battleResultData.titleList)
        {
            GameObject dialogObj = OpenGetDegreeDialog(title);

            yield return new WaitWhile(() =>
            {
                return dialogObj != null;
            });
        }

        if (battleResultData.getMissionReward > 0)
        {
            OpenMissionUpdate();

			yield return new WaitWhile(() =>
			{
				return PnlMissionList.IsMissionListActive();
			});
        }

        // Same two-stage flow as the level-up rewards: a present dialog for the non-card items,
        // then one card dialog per category 1 reward, each showing that reward's own title and
        // message.
        if (battleResultData.secretRewardList.Count > 0)
        {
            GameObject dialogObj = OpenGetSecretRewardDialog();

            yield return new WaitWhile(() =>
            {
                return dialogObj != null;
            });

            if (cardGetFlg)
            {
                cardGetFlg = false;
                foreach (RewardItemData reward in battleResultData.secretRewardList)
                {

                    CommonDialogData dialog = new CommonDialogData();
                    dialog.title = "スペシャルプレゼント";

                    PresentItemData data = new PresentItemData();
                    data.categoryID = reward.itemCategory;
                    if (data.categoryID == 1)
                    {
                        dialog.text = reward.title + "\n" + reward.message;
                        data.itemID = 0;
                        data.itemNum = reward.itemNum;
                        data.itemName = reward.itemName;
                        data.cardID = reward.itemId;
                        dialog.itemDataList.Add(data);

                        GameObject cardObj = CommonDialogManager.CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.CARD);

                        yield return new WaitWhile(() =>
                        {
                            return cardObj != null;
                        });
                    }
                }
            }
        }

        // Each achievement string from the result is passed to a new AchievementManager in list
        // order.
        AchievementManager achievementManager = new AchievementManager();

        foreach (string achievement in battleResultData.achievementList)
        {
            achievementManager.addAcieve(achievement);
        }

        // NEXT or RETRY ボタン
        SetButtonLayer(battleResultData.result == "1");

        // This relies on LoadNavi having set both NaviVoice and the controller; the clip length
        // sets how long the lip sync runs.
        SoundManager.Instance.PlayVOICE(NaviVoice, true);
        NaviCharacterController.LipSync(NaviVoice.length);
    }

    /// <summary>
    /// Adds one experience point per step, about every 0.015 s. Example: expFrom 100, expNext 200,
    /// beforeExp 190 and a gain of 30 give fromLevelExp 90, nextLevelExp 10 and expLength 100.
    /// After 10 steps the bar reaches 1 and a level-up moves to expTableInfo[1]; the last 20 steps
    /// continue in the new band. The table therefore needs one entry per level gained plus one.
    /// </summary>
    private IEnumerator GetExp()
    {
        var oldExp = (float)int.Parse(battleResultData.beforeExp);
        var fromLevelExp = (int.Parse(battleResultData.beforeExp) - int.Parse(battleResultData.expTableInfo[0].expFrom));
        var nextLevelExp = (int.Parse(battleResultData.expTableInfo[0].expNext) - int.Parse(battleResultData.beforeExp));
        var expLength = (int.Parse(battleResultData.expTableInfo[0].expNext)
                        - int.Parse(battleResultData.expTableInfo[0].expFrom));
        int expUpNum = battleResultData.expUpNum;
        int nextExpArrayCnt = 0;
        int level = int.Parse(battleResultData.beforeLevel);

        // Equal strings mean no experience was gained, so no animation or sound runs.
        if (battleResultData.nowExp != battleResultData.beforeExp)
        {
            // This sound loop repeats until stopped. It is stopped for each level-up effect and
            // restarted afterwards. On a skip break it is not stopped here, because the skip
            // handler's StopAllCoroutines ends it.
            Coroutine playCountUpSE = StartCoroutine(PlayCountUpSE());
            while (true)
            {
                if (useSkip)
                {
                    break;
                }

                // まずは増えた分の値を減らしていく
                --expUpNum;
                --nextLevelExp;

                ++oldExp;
                ++fromLevelExp;

                // 経験値バーの長さ変更
                ExpBarSprite.transform.localScale = new Vector3(1, (float)fromLevelExp / (float)expLength, 1);

                // 次のレベルに必要な経験値
                NextLevelExpLabel.text = String.Format("{0:#,##0}", nextLevelExp);

                ExpLabel.text = String.Format("{0:#,##0}", (int)oldExp);

                // レベルアップ処理 ---
                if (1 <= ExpBarSprite.transform.localScale.y)
                {
                    StopCoroutine(playCountUpSE);

                    SoundManager.Instance.PlaySE(SoundConfig.SE_Dic[SoundConfig.SE_Type.ACHIEVE]);

                    ++nextExpArrayCnt;
                    level++;
                    // データの上書き
                    ExpBarSprite.transform.localScale = new Vector3(1, 0, 1);
                    fromLevelExp = 0;

                    // Each level-up advances one table entry. The new band length comes from that
                    // entry, and the remainder to the next level is measured from the running
                    // total oldExp.
                    expLength = int.Parse(battleResultData.expTableInfo[nextExpArrayCnt].expNext) - int.Parse(battleResultData.expTableInfo[nextExpArrayCnt].expFrom);

                    nextLevelExp = (int.Parse(battleResultData.expTableInfo[nextExpArrayCnt].expNext) - (int)oldExp);

                    LevelLabel.text = level.ToString();
                    ExpBarSprite.transform.localScale = new Vector3(1, (float)fromLevelExp / (float)expLength, 1);

                    NextLevelExpLabel.text = String.Format("{0:#,##0}", nextLevelExp);
                    ExpLabel.text = String.Format("{0:#,##0}", (int)oldExp);

                    GameObject levelupEffect = Resources.Load("Prefabs/SceneMenu/BattleResult/level_up") as GameObject;
                    GameObject levelUpObj = GameObject.Instantiate(levelupEffect) as GameObject;

                    levelUpObj.transform.parent = ExpBarBgSprite.transform;
                    levelUpObj.transform.localPosition = Vector3.zero;
                    levelUpObj.transform.localScale = Vector3.one;

                    var particles = levelUpObj.GetComponentsInChildren<ParticleSystem>();
                    // Particle start sizes are multiplied by 320 divided by the UI root's pixel
                    // size adjustment, so the effect's size follows the UI scaling.
                    var sizeRatio = 320f / ExpBarBgSprite.root.GetPixelSizeAdjustment(1);
                    for (int i = 0; i < particles.Length; ++i)
                    {
                        particles[i].startSize *= sizeRatio;
                    }

                    // The count-up pauses for 2 s with its sound stopped while the effect plays;
                    // then the effect is destroyed and the sound restarts.
                    yield return new WaitForSeconds(2);

                    GameObject.Destroy(levelUpObj);
                    levelUpObj = null;

                    playCountUpSE = StartCoroutine(PlayCountUpSE());
                }

                // レベルアップ処理終わり ---

                if (expUpNum <= 0)
                {
                    StopCoroutine(playCountUpSE);
                    break;
                }

                yield return new WaitForSeconds(0.015f);
            }
        }
    }

    /// <summary>
    /// The sign of bp_vol gives the direction and its magnitude the number of steps. For example,
    /// beforePoint 1500 and bp_vol -20 count down 20 steps to 1480. The early exit reads
    /// pointUpNum, which the caller also passes in as bp_vol.
    /// </summary>
    private IEnumerator GetBattlePoint(int bp_vol)
    {
        if (battleResultData.pointUpNum == 0)
        {
            yield break;
        }

        int bpNum = int.Parse(battleResultData.beforePoint);
        int bpUpNum = Mathf.Abs(bp_vol);

        int vol = bp_vol > 0 ? 1 : -1;

        Coroutine playCountUpSE = StartCoroutine(PlayCountUpSE());

        while (true)
        {
            if (useSkip)
            {
                break;
            }

            bpNum += vol;
            bpUpNum--;

            BPLabel.text = String.Format("{0:#,##0}", bpNum);

            NextRankBPLabel.text = (int.Parse(battleResultData.maxRankPoint) - bpNum).ToString() + "pt";

            // Same gauge formula as InitBP, recomputed on every step. It is clamped at 0 from
            // below only.
            BPBarSprite.transform.localScale = new Vector3(1, Mathf.Max((bpNum - int.Parse(battleResultData.minRankPoint))
                                                                       /
                                      (float)(int.Parse(battleResultData.maxRankPoint) - int.Parse(battleResultData.minRankPoint)),
                                                                                                                         0)
                                          , 1);
            if (bpUpNum <= 0)
            {
                StopCoroutine(playCountUpSE);
                break;
            }

            yield return new WaitForSeconds(0.015f);
        }
    }

    /// <summary>
    /// Same stepping as GetBattlePoint but with no bar. When monthlyRankingUpNum is zero, the
    /// method returns before parsing beforeMonthlyRankingPoint, so a "-" value is never parsed
    /// here.
    /// </summary>
    private IEnumerator GetRp(int rp_vol)
    {
        if (battleResultData.monthlyRankingUpNum == 0)
        {
            yield break;
        }

        int rpNum = int.Parse(battleResultData.beforeMonthlyRankingPoint);
        int rpUpNum = Mathf.Abs(rp_vol);

        int vol = rp_vol > 0 ? 1 : -1;

        Coroutine playCountUpSE = StartCoroutine(PlayCountUpSE());

        while (true)
        {
            if (useSkip)
            {
                break;
            }

            rpNum += vol;
            rpUpNum--;

            RPLabel.text = String.Format("{0:#,##0}", rpNum);

            if (rpUpNum <= 0)
            {
                StopCoroutine(playCountUpSE);
                break;
            }

            yield return new WaitForSeconds(0.015f);
        }
    }

    /// <summary>
    /// This loop never ends on its own; each caller stops it with StopCoroutine, or the skip
    /// handler's StopAllCoroutines does.
    /// </summary>
    private IEnumerator PlayCountUpSE()
    {
        for (; ; )
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CURSOR_MOVE);
            yield return new WaitForSeconds(0.05f);
        }
    }

    private GameObject OpenGetLevelUpRewardDialog()
    {
        // Sets the device screen so it never sleeps while the result dialogs run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CommonDialogData dialog = new CommonDialogData();
        dialog.title = "レベルアップ報酬";
        dialog.text = "報酬はプレゼントボックスへ送られます。";
        foreach(RewardItemData reward in battleResultData.nowRewardList)
        {
            PresentItemData data = new PresentItemData();
            data.itemID = reward.itemId;
            data.categoryID = reward.itemCategory;
            data.itemNum = reward.itemNum;
            data.itemName = reward.itemName;
            // Card rewards only raise the flag and are kept out of this dialog; ResultItemPhase
            // shows them separately afterwards.
            if(data.categoryID == 1)
            {
                cardGetFlg = true;
            }
            else
            {
                dialog.itemDataList.Add(data);
            }
        }

        if(dialog.itemDataList.Count > 0)
        {
            return CommonDialogManager.CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.PRESENT);
        }

        return null;
    }

    private GameObject OpenGetDegreeDialog(TitleData title)
    {
        CommonDialogData dialog = new CommonDialogData();
        dialog.title = "称号獲得";
        dialog.text = "称号はプロフィールで変更できます。";
        // title_id is parsed to int, so a non-numeric ID throws here.
        dialog.degreeID = int.Parse(title.title_id);
        dialog.degreeGetText = title.description;
        return CommonDialogManager.CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.DEGREE);
    }

    private GameObject OpenGetSecretRewardDialog()
    {
        CommonDialogData dialog = new CommonDialogData();
        dialog.title = "スペシャルプレゼント";
        foreach (RewardItemData reward in battleResultData.secretRewardList)
        {
            PresentItemData data = new PresentItemData();
            // The text is overwritten on each pass, so the present dialog shows the title and
            // message of the last reward in the list.
            dialog.text = reward.title + "\n" + reward.message;
            data.itemID = reward.itemId;
            data.categoryID = reward.itemCategory;
            data.itemNum = reward.itemNum;
            data.itemName = reward.itemName;
            if (data.categoryID == 1)
            {
                cardGetFlg = true;
            }
            else
            {
                dialog.itemDataList.Add(data);
            }
        }

        if (dialog.itemDataList.Count > 0)
        {
            return CommonDialogManager.CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.PRESENT);
        }

        return null;
    }

    private void OpenGetDeckGetDialog()
    {
    }

    private void OpenMissionUpdate()
    {
    }

    /// <summary>
    /// Stops every running coroutine on this component, including InitializeTask, the effect phase
    /// and the count-up sounds. It then writes the final values directly and restarts only the item
    /// phase. Because useSkip stays true, a second click and any click after the effects have
    /// finished return at once.
    /// </summary>
    public void OnClickSkipResultEffect()
    {
        if (useSkip)
        {
            return;
        }

        useSkip = true;

        StopAllCoroutines();

        // 経験値のパーセントを求める
        // The band of the final level is the table's last entry (index 0 is the level before the battle).
        int iExpBar = battleResultData.expTableInfo.Count - 1;
        float expPer;
        if (int.Parse(battleResultData.expTableInfo[iExpBar].expNext) > 0)
        {
            expPer = (float)(int.Parse(battleResultData.nowExp)
                    - int.Parse(battleResultData.expTableInfo[iExpBar].expFrom))
                    / (float)(int.Parse(battleResultData.expTableInfo[iExpBar].expNext)
                    - int.Parse(battleResultData.expTableInfo[iExpBar].expFrom));
        }
        else
        {
            // No next level (the max level): the bar is full.
            expPer = 1f;
        }

        // The icon is swapped only if InitBP managed to preload the new rank's texture.
        if (battleResultData.beforeRankName != battleResultData.nowRankName)
        {
            if (RankEffectTexture.mainTexture != null)
            {
                RankIconTexture.mainTexture = RankEffectTexture.mainTexture;
            }
        }

        // 経験値バーを増やす
        ExpBarSprite.transform.localScale = new Vector3(1, expPer, 1);

        // 次のレベルまでの経験値を表示
        NextLevelExpLabel.text = String.Format("{0:#,##0}", int.Parse(battleResultData.expTableInfo[iExpBar].expNext) - int.Parse(battleResultData.nowExp));

        // 現在の経験値を表示
        ExpLabel.text = String.Format("{0:#,##0}", int.Parse(battleResultData.nowExp));

        // 現在のレベルを表示
        LevelLabel.text = String.Format("{0:#,##0}", int.Parse(battleResultData.nowLevel));

        // 現在のBPを表示
        BPLabel.text = String.Format("{0:#,##0}", int.Parse(battleResultData.nowPoint));

        // 次のランクまでのポイント
        NextRankBPLabel.text = (int.Parse(battleResultData.maxRankPoint)
                                    - int.Parse(battleResultData.nowPoint)).ToString() + "pt";

        // BPバーを増やす
        BPBarSprite.transform.localScale = new Vector3(1, Mathf.Max((int.Parse(battleResultData.nowPoint)
                                                                        - int.Parse(battleResultData.minRankPoint)) /
                                                        (float)(int.Parse(battleResultData.maxRankPoint)
                                                        - int.Parse(battleResultData.minRankPoint)), 0)
                                                , 1);
        // 現在のランク称号
        RankLabel.text = battleResultData.nowRankName;

        // 現在のマンスリー報酬用ポイントを表示
        if (battleResultData.nowMonthlyRankingPoint != "-")
        {
            // With "-" the label keeps whatever InitRP left, and its layer is already hidden.
            RPLabel.text = String.Format("{0:#,##0}", int.Parse(battleResultData.nowMonthlyRankingPoint));
        }

        // This must restart the item phase, because StopAllCoroutines above ended the chain that
        // would have reached it.
        StartCoroutine(ResultItemPhase());
    }

    private IEnumerator WaitForDisableDialog(CommonDialogData data)
    {
        var dialog = CommonDialogManager.CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);

        yield return new WaitWhile(() =>
        {
            return dialog != null;
        });
    }

    /// <summary>
    /// Plays the OK sound and starts the transition to the named page in the "Menu" scene, passing
    /// 0.2f to LoadTransition.Load.
    /// </summary>
    private void LoadOldPage(string pageName)
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
        LoadTransition.Load("Menu", pageName, 0.2f);
    }

    #endregion utility
}
