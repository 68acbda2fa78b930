/*
 * Drives an on-screen guide character by picking one character object and its three texture slots
 * (pose, eye, mouth) from an ID. It then loads every pose and face texture for that ID through
 * DownLoadManager one at a time and swaps those textures to show poses and expressions. InitNavi
 * starts the loading, and GetLoadEndNavi reports when it is done; SetNaviData, Blink and LipSync
 * read the texture dictionaries that loading fills. Blinking and lip movement are coroutines that
 * end when Face changes. The bubble text scrolls by tweening two copies of the same label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WgtNaviCharacterManager : MonoBehaviour
{
	/// <summary>
	/// Both labels hold the same text; SetNaviCharaInfo tweens them together, and
	/// OnFinishedTweenNaviCharaInfo restarts both tweens.
	/// </summary>
	[SerializeField]
	private UILabel[]		lblNaviCharaInfo = new UILabel[2];		//ナビキャラの吹き出し.


	[SerializeField]
	private UILabel   lblNaviCharaName;								//ナビキャラの名前.


	[SerializeField]
	private UIGrid	naviCharaInfoGrid;								//ナビキャラ吹き出し用のGrid.


	[SerializeField]
	private UIScrollView naviCharaInfoScroll;						//ナビキャラ吹き出し用のScrollView.

	//-- ナビキャラ画像.
	[SerializeField]
	private UnityEngine.GameObject naviCharaLapis;					//シノ（ラピス画像用）.
	[SerializeField]
	private UnityEngine.GameObject naviCharaTaosin;					//メイヨ（タオシン画像用）.
	[SerializeField]
	private UnityEngine.GameObject naviCharaMagna;					//ホワイト（マグナ画像用）.
	[SerializeField]
	private UnityEngine.GameObject naviCharaUnion;					//イザベラ（ユニオン画像用）.
	[SerializeField]
	private UnityEngine.GameObject naviCharaShedo;					//アニラ（シェド画像用）.
	/// <summary>
	/// Index 0 is the pose texture, 1 the eye and 2 the mouth, as InitTexture reads them; the other
	/// four character arrays use the same layout.
	/// </summary>
	[SerializeField]
	private UITexture[] texLapisNavi = new UITexture[3];			//シノの各テクスチャ.
	[SerializeField]
	private UITexture[] texTaosinNavi = new UITexture[3];			//メイヨの各テクスチャ.
	[SerializeField]
	private UITexture[] texMagnaNavi = new UITexture[3];			//ホワイトの各テクスチャ.
	[SerializeField]
	private UITexture[] texUnionNavi = new UITexture[3];			//イザベラの各テクスチャ.
	[SerializeField]
	private UITexture[] texShedoNavi = new UITexture[3];			//アニラの各テクスチャ.

	/// <summary>
	/// Chosen by InitTexture from one character's array; every later texture swap writes through
	/// these three references.
	/// </summary>
	private UITexture texSelectNaviPose;							//選択されたナビキャラ姿勢テクスチャ.
	private UITexture texSelectNaviEye;								//選択されたナビキャラ表情の眼の部分テクスチャ.
	private UITexture texSelectNaviMouth;							//選択されたナビキャラ表情の口の部分テクスチャ.

	/// <summary>
	/// Kept so LipSync and Blink can stop a running coroutine before starting a new one, and so
	/// OnDestroy can stop both.
	/// </summary>
	private Coroutine	LipCor = null;					//口のパクパクの終了待ち用のコルーチン.
	private Coroutine	BlinkCor = null;				//まばたきの終了待ち用のコルーチン.
	/// <summary>
	/// Result slot written by _LoadNaviTex and read by LoadNaviAsset right after each load
	/// finishes, so loads through it must run one at a time.
	/// </summary>
	private Texture		loadTex;
	private bool		loadEndFlg = false;				//ロード状態.
	private AudioClip	clipVoice = null;				//ボイス.

	//-- 姿勢（胴体）.
	private AppConfig.NAVI_POSE_TYPE Pose = AppConfig.NAVI_POSE_TYPE.BODY_A;
	//-- 表情.
	private AppConfig.NAVI_FACE_TYPE Face = AppConfig.NAVI_FACE_TYPE.HAPPINNESS_B;

	/// <summary>
	/// Keys run from 1 up to MAX minus one, matching the loops in LoadNaviAsset.
	/// </summary>
	private Dictionary<AppConfig.NAVI_POSE_TYPE, Texture>	naviPoseDic = new Dictionary<AppConfig.NAVI_POSE_TYPE, Texture>();
	private Dictionary<AppConfig.NAVI_FACE_TYPE, Texture>	naviEyeDic = new Dictionary<AppConfig.NAVI_FACE_TYPE, Texture>();
	private Dictionary<AppConfig.NAVI_FACE_TYPE, Texture>	naviMouthDic = new Dictionary<AppConfig.NAVI_FACE_TYPE, Texture>();
	/// <summary>
	/// Maps each face to its A variant. Blink and LipSync take this base value as ptn and use the
	/// enum values ptn and ptn+1 as their two frames, so JOY_B and JOY_A both animate between JOY_A
	/// and the value after it.
	/// </summary>
	private Dictionary<AppConfig.NAVI_FACE_TYPE, AppConfig.NAVI_FACE_TYPE> naviFaceBaseDic = new Dictionary<AppConfig.NAVI_FACE_TYPE, AppConfig.NAVI_FACE_TYPE>()
	{
		{AppConfig.NAVI_FACE_TYPE.NORMAL_A, AppConfig.NAVI_FACE_TYPE.NORMAL_A},
		{AppConfig.NAVI_FACE_TYPE.NORMAL_B, AppConfig.NAVI_FACE_TYPE.NORMAL_A},
		{AppConfig.NAVI_FACE_TYPE.JOY_A, AppConfig.NAVI_FACE_TYPE.JOY_A},
		{AppConfig.NAVI_FACE_TYPE.JOY_B, AppConfig.NAVI_FACE_TYPE.JOY_A},
		{AppConfig.NAVI_FACE_TYPE.ANGER_A, AppConfig.NAVI_FACE_TYPE.ANGER_A},
		{AppConfig.NAVI_FACE_TYPE.ANGER_B, AppConfig.NAVI_FACE_TYPE.ANGER_A},
		{AppConfig.NAVI_FACE_TYPE.SORROW_A, AppConfig.NAVI_FACE_TYPE.SORROW_A},
		{AppConfig.NAVI_FACE_TYPE.SORROW_B, AppConfig.NAVI_FACE_TYPE.SORROW_A},
		{AppConfig.NAVI_FACE_TYPE.HAPPINNESS_A, AppConfig.NAVI_FACE_TYPE.HAPPINNESS_A},
		{AppConfig.NAVI_FACE_TYPE.HAPPINNESS_B, AppConfig.NAVI_FACE_TYPE.HAPPINNESS_A},
	};

	void Start()
	{
	}
	
	void OnDestroy()
	{
		//-- まばたき・口をパクパクを止める.
		LipCheckStop();
		BlinkCheckStop();

		//-- ナビキャラボイスのストップ.
		if(SoundManager.Instance != null)	SoundManager.Instance.StopVoice();

		//-- ナビデータの廃棄.
		naviPoseDic.Clear();
		naviPoseDic = null;
		naviEyeDic.Clear();
		naviEyeDic = null;
		naviMouthDic.Clear();
		naviMouthDic = null;
		texSelectNaviPose = null;
		texSelectNaviEye = null;
		texSelectNaviMouth = null;
		clipVoice = null;

		//-- ナビ画像データの廃棄.
		texLapisNavi = null;
		texTaosinNavi = null;
		texMagnaNavi = null;
		texUnionNavi = null;
		texShedoNavi = null;
	}

	/// <summary>テクスチャの初期化.</summary>
	public void InitNavi(int navi_id, SoundManager sound)
	{
		// InitTexture runs first so the texture slots are chosen before the loader assigns
		// textures into them.
		InitTexture (navi_id);

		StartCoroutine(LoadNaviAsset(navi_id));
	}

	/// <summary>テクスチャの初期化.</summary>
	private void InitTexture(int navi_id)
	{
		// Reset so GetLoadEndNavi reports false until LoadNaviAsset completes again.
		loadEndFlg = false;
		
		// All five objects are hidden first, so exactly one is shown after the switch.
		naviCharaLapis.SetActive(false);
		naviCharaTaosin.SetActive(false);
		naviCharaMagna.SetActive(false);
		naviCharaUnion.SetActive(false);
		naviCharaShedo.SetActive(false);
		
		// IDs 2 to 6 map to characters; any other ID, including 0, 1 or a negative value, gets the
		// same setup as ID 2.
		switch(navi_id)
		{
			case 2:		//-- シノ.
				naviCharaLapis.SetActive(true);
				lblNaviCharaName.text = "SHINO";
				texSelectNaviPose = texLapisNavi[0];
				texSelectNaviEye = texLapisNavi[1];
				texSelectNaviMouth = texLapisNavi[2];
				break;
			case 3:		//-- メイヨ.
				naviCharaTaosin.SetActive(true);
				lblNaviCharaName.text = "MEIYO";
				texSelectNaviPose = texTaosinNavi[0];
				texSelectNaviEye = texTaosinNavi[1];
				texSelectNaviMouth = texTaosinNavi[2];
				break;
			case 5:		//-- ホワイト.
				naviCharaMagna.SetActive(true);
				lblNaviCharaName.text = "WHITE";
				texSelectNaviPose = texMagnaNavi[0];
				texSelectNaviEye = texMagnaNavi[1];
				texSelectNaviMouth = texMagnaNavi[2];
				break;
			case 6:		//-- イザベラ.
				naviCharaUnion.SetActive(true);
				lblNaviCharaName.text = "ISABELLA";
				texSelectNaviPose = texUnionNavi[0];
				texSelectNaviEye = texUnionNavi[1];
				texSelectNaviMouth = texUnionNavi[2];
				break;
			case 4:		//-- アニラ.
				naviCharaShedo.SetActive(true);
				lblNaviCharaName.text = "ANILA";
				texSelectNaviPose = texShedoNavi[0];
				texSelectNaviEye = texShedoNavi[1];
				texSelectNaviMouth = texShedoNavi[2];
				break;
			default:
				naviCharaLapis.SetActive(true);
				lblNaviCharaName.text = "SHINO";
				texSelectNaviPose = texLapisNavi[0];
				texSelectNaviEye = texLapisNavi[1];
				texSelectNaviMouth = texLapisNavi[2];
				break;
		}
	}

	/// <summary>呼んでおくと、すぐに読み込みます</summary>
	/// <param name="naviId">呼んでおくナビ ID</param>
	public IEnumerator PreInit( int naviId )
	{
		InitTexture( naviId );

		// Only the first pose texture is loaded, e.g. navi_07_b01 for ID 7, and it goes on the
		// pose slot; the eye and mouth slots and the dictionaries are not touched.
		string assetName = "navi_" + naviId.ToString ("D2") + "_b" + (1).ToString ("D2");

		// Size, place and voice are passed as MAX for every navi asset, and the same arguments are
		// passed to GetTexture to fetch the result.
		DownLoadManager.self.SetResource( assetName, DownLoadManager.ASSETTYPE.NAVI, 
										DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );
		
		DownLoadManager.self.LoadStart();
		
		// Polls once per frame until the manager reports done, so the caller has to run PreInit as
		// a coroutine for it to progress.
		while (!DownLoadManager.self.GetLoadEnd()) {
			yield return null;
		}

		Texture tex = DownLoadManager.self.GetTexture(assetName, 
													  DownLoadManager.ASSETTYPE.NAVI, 
													  DownLoadManager.SIZE.MAX, 
													  DownLoadManager.PLACE.MAX, 
													  DownLoadManager.VOICE.MAX);
		texSelectNaviPose.mainTexture = tex;
	}

	/// <summary>ナビキャラの姿勢・表情の画像を読み込む.</summary>
	private IEnumerator LoadNaviAsset(int naviID)
	{
		//-- 姿勢.
		//-- b01（見つめ）.
		//-- b02（考える）.
		//-- b03（驚く）.
		string[] assetNameNavi_Pose = new string[4];

		//-- 表情（目）.
		//-- f01（普通）.
		//-- f02（笑顔）.
		//-- f03（怒り）.
		//-- f04（悲しみ）.
		//-- f05（喜び）.
		string[] assetNameNavi_Eye = new string[11];

		//-- 表情（口）.
		//-- f01（普通）.
		//-- f02（笑顔）.
		//-- f03（怒り）.
		//-- f04（悲しみ）.
		//-- f05（喜び）.
		string[] assetNameNavi_Mouth = new string[11];
		
		naviPoseDic.Clear();
		naviEyeDic.Clear();
		naviMouthDic.Clear();
		// Clearing and then replacing the dictionaries makes a reload for another ID start empty,
		// so the Add calls below cannot hit duplicate keys.
		naviPoseDic = new Dictionary<AppConfig.NAVI_POSE_TYPE, Texture>();
		naviEyeDic = new Dictionary<AppConfig.NAVI_FACE_TYPE, Texture>();
		naviMouthDic = new Dictionary<AppConfig.NAVI_FACE_TYPE, Texture>();
		
		//-- 姿勢のテクスチャ名を作る.
		int poseCnt = 1;
		// Slot 0 is skipped, and names fill slots 1 to MAX-1, e.g. ID 3 with poseCnt 2 gives
		// navi_03_b02; the 4-slot array limits NAVI_POSE_TYPE.MAX to 4.
		while(poseCnt < (int)AppConfig.NAVI_POSE_TYPE.MAX)
		{
			assetNameNavi_Pose[poseCnt] = "navi_" + naviID.ToString("D2") + "_b" + (poseCnt).ToString("D2");
			++poseCnt;
		}

		//-- 表情 目・口のテクスチャ名を作る.
		int cnt = 0;
		int faceCnt = 1;
		while(faceCnt < (int)AppConfig.NAVI_FACE_TYPE.MAX)
		{
			// cnt starts at 0 while faceCnt starts at 1, so consecutive faces pair up: faceCnt 1
			// gives f01 variant 0, 2 gives f01 variant 1, and 4 gives f02 variant 1, so the eye
			// name for ID 3 is navi_03_f02_e1.
			int f = cnt / 2 + 1;
			int p = cnt % 2;
			++cnt;

			assetNameNavi_Eye[faceCnt]   = "navi_" + naviID.ToString("D2") + "_f" + f.ToString("D2") + "_e" + p.ToString("D1");
		    assetNameNavi_Mouth[faceCnt] = "navi_" + naviID.ToString("D2") + "_f" + f.ToString("D2") + "_m" + p.ToString("D1");

			++faceCnt;
		}
		
		//-- 姿勢の画像をAssetBundleから読み込む.
		{
			int assetCnt = 1;
			// Each load is awaited before the next starts, because every load goes through
			// DownLoadManager and leaves its result in the shared loadTex field.
			while(assetCnt < (int)AppConfig.NAVI_POSE_TYPE.MAX)
			{
				//-- AssetBundleから画像を読み込む.
				yield return base.StartCoroutine(_LoadNaviTex(assetNameNavi_Pose[assetCnt]));

				//　画像データが読み込めたら辞書に追加
				naviPoseDic.Add((AppConfig.NAVI_POSE_TYPE)assetCnt, loadTex);
				++assetCnt;
			}
		}

		//-- 目・口の表情の画像をAssetBundleから読み込む.
		{
			int assetCnt = 1;
			// For each face the eye is loaded before the mouth, so both dictionaries get the same
			// keys; SetNaviData checks only the eye dictionary before reading the mouth one.
			while(assetCnt < (int)AppConfig.NAVI_FACE_TYPE.MAX)
			{
				//-- 目をAssetBundleから画像を読み込む.
				yield return base.StartCoroutine(_LoadNaviTex(assetNameNavi_Eye[assetCnt]));

				//　画像データが読み込めたら辞書に追加
				naviEyeDic.Add((AppConfig.NAVI_FACE_TYPE)assetCnt, loadTex);

				//-- 口をAssetBundleから画像を読み込む.
				yield return base.StartCoroutine(_LoadNaviTex(assetNameNavi_Mouth[assetCnt]));

				//　画像データが読み込めたら辞書に追加
				naviMouthDic.Add((AppConfig.NAVI_FACE_TYPE)assetCnt, loadTex);

				++assetCnt;
			}
		}

		//　ナビキャラの初期絵柄を適用
		texSelectNaviPose.mainTexture = naviPoseDic[AppConfig.NAVI_POSE_TYPE.BODY_A];
		// The first appearance is pose BODY_A with NORMAL_A eyes and mouth.
		texSelectNaviEye.mainTexture = naviEyeDic[AppConfig.NAVI_FACE_TYPE.NORMAL_A];
		texSelectNaviMouth.mainTexture = naviMouthDic[AppConfig.NAVI_FACE_TYPE.NORMAL_A];

		// Set last, so GetLoadEndNavi returns true only after every dictionary is filled and the
		// first textures are applied.
		loadEndFlg = true;
	}


	/// <summary>
	/// Loads one texture by name and leaves it in loadTex, since an IEnumerator cannot return a
	/// value; the caller reads loadTex after yielding on this.
	/// </summary>
	private IEnumerator _LoadNaviTex(string assetName)
	{
		DownLoadManager.self.SetResource( assetName, DownLoadManager.ASSETTYPE.NAVI, 
												DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX );

		DownLoadManager.self.LoadStart();
		
		while (!DownLoadManager.self.GetLoadEnd()) {
			yield return null;
		}

		loadTex = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.NAVI, 
												DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
	}
	
	/// <summary>
	/// True only after LoadNaviAsset has applied the first textures; InitTexture resets it to
	/// false.
	/// </summary>
	public bool GetLoadEndNavi() { return loadEndFlg; }

	/// <summary>ナビキャラのデータをセットする.</summary>
	public void SetNaviData(NaviData navi_data)
	{
		//-- 吹き出し用のテキストを表示.
		SetNaviCharaInfo(navi_data.text);
		//-- ナビキャラのボイスセット.
		clipVoice = navi_data.clipVoice;
		
		//-- 姿勢をセット.
		Pose = navi_data.poseID;
		// Out-of-range poses fall back to BODY_A. The pose is applied on every call, and it is
		// silently skipped while its texture is not in the dictionary yet.
		if(Pose < AppConfig.NAVI_POSE_TYPE.BODY_A || Pose >= AppConfig.NAVI_POSE_TYPE.MAX)
		{
			Pose = AppConfig.NAVI_POSE_TYPE.BODY_A;
		}
		if(naviPoseDic.ContainsKey(Pose))texSelectNaviPose.mainTexture = naviPoseDic[Pose];
		
		//-- 表情をセット.指定と表情違う時だけ入れ替える
		if( Face != navi_data.faceID )
		{
			// The face only changes when it differs from the current one, so repeated calls with
			// the same face leave a running blink alone; an out-of-range face becomes NORMAL_A.
			Face = navi_data.faceID;
	
			if( Face < AppConfig.NAVI_FACE_TYPE.NORMAL_A || Face >= AppConfig.NAVI_FACE_TYPE.MAX )
			{
				Face = AppConfig.NAVI_FACE_TYPE.NORMAL_A;
			}

			if( naviEyeDic.ContainsKey( Face ) )
			{
				texSelectNaviEye.mainTexture = naviEyeDic[Face];
				texSelectNaviMouth.mainTexture = naviMouthDic[Face];

				// Restarts blinking for the new face; Blink stops the old coroutine, which would
				// also end by itself once it sees Face change.
				Blink();
			}
		}
	}

	/// <summary>ナビキャラをランダムでまばたきさせる.</summary>
	public void Blink()
	{
		BlinkCheckStop();
		BlinkCor = StartCoroutine(_Blink()); 
	}
	private void BlinkCheckStop() { if(BlinkCor != null) StopCoroutine(BlinkCor); BlinkCor = null; }
	private IEnumerator _Blink()
	{
		// Stores the starting face, and the loop and each check after a wait end the coroutine
		// once Face differs. Every 1 to 4 seconds the eyes show frame ptn+1 for 0.2 seconds and
		// then go back to ptn.
		AppConfig.NAVI_FACE_TYPE org = Face;
		int ptn = (int)naviFaceBaseDic[Face];

		while(org == Face)
		{
			//-- ランダムのまばたき間隔.
			float rTime = UnityEngine.Random.Range(1.0f, 4.0f);
			yield return new WaitForSeconds(rTime);
			//-- 表情が途中で変更された場合はコルーチン中止.
			if(org != Face)
			{
				yield break;
			}

			// These lookups use the indexer without a key check, so the eye dictionary must
			// already be filled.
			texSelectNaviEye.mainTexture = naviEyeDic[(AppConfig.NAVI_FACE_TYPE)(ptn+1)];
			yield return new WaitForSeconds(0.2f);
			//-- 表情が途中で変更された場合はコルーチン中止.
			if(org != Face)
			{
				yield break;
			}
			texSelectNaviEye.mainTexture = naviEyeDic[(AppConfig.NAVI_FACE_TYPE)ptn];
		}

		yield break;
	}

	/// <summary>ナビキャラの口をパクパクさせる.</summary>
	/// <param name="length">ボイスの長さ.</param>
	public void LipSync(float length)
	{
		LipCheckStop();
		LipCor = StartCoroutine(_LipSync(length));
	}
	private void LipCheckStop() { if(LipCor != null) StopCoroutine(LipCor);  LipCor = null; }
	private IEnumerator _LipSync(float length)
	{
		float nowTime = 0.0f;
		AppConfig.NAVI_FACE_TYPE org = Face;
		int ptn = (int)naviFaceBaseDic[Face];
		int cnt = 0;

		// The last half second of the clip gets no mouth movement. With length 2.0 the mouth moves
		// for about 1.5 seconds in steps of 0.1 to 0.3 seconds; a clip of 0.5 seconds or shorter
		// skips the loop and only sets the final frame.
		length -= 0.5f;

		while(nowTime < length)
		{
			// The frame alternates between ptn and ptn+1 by the parity of cnt, starting on ptn.
			texSelectNaviMouth.mainTexture = naviMouthDic[(AppConfig.NAVI_FACE_TYPE)(ptn + (cnt % 2))];

			//-- ランダムの口パク間隔.
			float rTime = UnityEngine.Random.Range(0.1f, 0.3f);
			nowTime += rTime;
			yield return new WaitForSeconds(rTime);

			//-- 表情が途中で変更された場合はコルーチン中止.
			if(org != Face)
			{
				yield break;
			}
			++cnt;
		}
		
		// The mouth is left on frame ptn+1 when the speech ends.
		texSelectNaviMouth.mainTexture = naviMouthDic[(AppConfig.NAVI_FACE_TYPE)(ptn+1)];

		// Cleared when the coroutine finishes normally, so LipCheckStop later finds nothing to
		// stop.
		LipCor = null;
		yield break;
	}

	/// <summary>ナビキャラのボイスを再生.</summary>
	public void PlayVoice(float delay = 0.0f)
	{
		// Nothing plays until SetNaviData has set a clip. With a delay of 0 or less it plays at
		// once. Otherwise DelayPlayVoice reads clipVoice again after the wait, so it plays
		// whichever clip is current at that moment.
		if(clipVoice)
		{
			if(delay <= 0.0f)
			{
				SoundManager.Instance.PlayNaviVOICE(clipVoice, true);	 //-- ボイスを再生.
				// The lip length is taken from the clip, so the mouth stops half a second before
				// the voice ends.
				LipSync(clipVoice.length);								 //-- 口をパクパク.
			}
			else
			{
				StartCoroutine(DelayPlayVoice(delay));
			}
		}
	}

	private IEnumerator DelayPlayVoice(float delay)
	{
		yield return new WaitForSeconds(delay);

		if(clipVoice)
		{
			SoundManager.Instance.PlayNaviVOICE(clipVoice, true);	 //-- ボイスを再生.
			LipSync(clipVoice.length);								 //-- 口をパクパク.
		}
	}

	/// <summary>ナビキャラの吹き出しのテキストをセットする.</summary>
	private void SetNaviCharaInfo(string info_text)
	{
		//-- 一旦位置を戻しておく.
		lblNaviCharaInfo[0].transform.localPosition = Vector3.zero;
		lblNaviCharaInfo[1].transform.localPosition = Vector3.zero;

		// A leading space is added, and the second label copies the first one's text and width so
		// the two copies match.
		lblNaviCharaInfo[0].text = " " + info_text;
		lblNaviCharaInfo[1].text = lblNaviCharaInfo[0].text;
		lblNaviCharaInfo[1].width = lblNaviCharaInfo[0].width;

		//-- サイズ調整.
		naviCharaInfoScroll.ResetPosition();
		// The cell width is the label width plus 700, e.g. 1200 for a 500-wide label, and
		// Reposition then lays out the grid with that spacing.
		naviCharaInfoGrid.cellWidth = lblNaviCharaInfo[0].width + 700.0f;
		naviCharaInfoGrid.Reposition();

		//-- 移動の所用時間.
		float travelTimeInfoMove = lblNaviCharaInfo[0].width * 0.02f;

		//-- 文字両方の位置をtweenで動かす.
		Vector3 end_pos = new Vector3(-lblNaviCharaInfo[1].transform.localPosition.x, 0.0f, 0.0f);
		// The duration is width × 0.02, so a 500-wide label takes 10 seconds. The first label
		// moves left by the second label's offset after Reposition, and the second label moves to
		// where the first one started.
		TweenPosition.Begin(lblNaviCharaInfo[0].gameObject, travelTimeInfoMove, end_pos);
		TweenPosition.Begin(lblNaviCharaInfo[1].gameObject, travelTimeInfoMove, Vector3.zero);
	}

	/// <summary>ナビキャラの表示・非表示を設定する.</summary>
	public void SetNaviActive(bool active)
	{
		// Coroutines started on this object stop when it is deactivated, so blinking and lip
		// movement stop too.
		gameObject.SetActive(active);
	}

	/// <summary>吹き出しによっては非表示のようなので、したいときはこれを使ってください</summary>
	/// <param name="active">表示をするかしないか</param>
	public void SetNaviTextActive( bool active )
	{
		// Only the bubble's scroll view is toggled; the character images stay as they are.
		naviCharaInfoScroll.gameObject.SetActive( active );
	}

	/// <summary>ナビキャラの吹き出しのtweenが終了したときのコールバック関数.</summary>
	public void OnFinishedTweenNaviCharaInfo()
	{
		// Re-enables each label's TweenPosition and rewinds it, so the scroll plays again from its
		// start.
		for(int i = 0; i < lblNaviCharaInfo.Length; ++i)
		{
			lblNaviCharaInfo[i].GetComponent<TweenPosition>().enabled = true;
			lblNaviCharaInfo[i].GetComponent<TweenPosition>().ResetToBeginning();
		}
	}
}
