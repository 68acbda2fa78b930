/*
 * Builds the ranking screen from one JSON reply in the LoadWpList coroutine: the player's own
 * entry, an optional list of ranked players, and a table of rewards for each of the 21 ranks.
 * Every image is fetched through DownLoadManager by setting a resource, starting the load and
 * polling each frame, so downloads run strictly one after another. Start takes the shared
 * BtnManager and SoundManager from the parent PnlRankingControl. Both click handlers do nothing
 * while the button lock is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class WgtWpRankingList : MonoBehaviour 
{
	[SerializeField]
	private TweenScale tweenWindow;
	
	[SerializeField]
	public UILabel LblTimePeriod;
	
	[SerializeField]
	public UISprite		sprMyRankBg;
	
	[SerializeField]
	public UITexture	texRankIcon;
	
	[SerializeField]
	public UILabel		lblUserName;
	[SerializeField]
	public UILabel		lblRankName;
	[SerializeField]
	public UILabel		lblRankPoint;
	[SerializeField]
	public UILabel		lblRankingNum;
	[SerializeField]
	public UIGrid 		gridRanking;
	
	private UICenterOnChild centerOnChild;
	
	private JsonData 	jsonData;
	
	private BtnManager							btnManager;
	private SoundManager						soundManager;
	private AudioClip							seClip;
	
	//ランキングデータ
	[SerializeField]
	private UIGrid						gridRewardRank;
	[SerializeField]
	private UIScrollBar					scrollBar;
	
	private Texture[]					texRankIconArray	= new Texture[21];
	
	private List< GameObject >			rankList			= new List< GameObject >();
	
	/// <summary>
	/// Ordered from the highest rank down. LoadWpList pairs index i with rank icon 21 − i and
	/// matches these names against the player's rank_name to find the row to highlight.
	/// </summary>
	internal static readonly string[]	rankNameArray		= new string[]{"Brain Emperor","Brain Master","Brain",
																			"First General","Second General","Third General",
																			"First Colonel","Second Colonel","Third Colonel",
																			"First Captain","Second Captain","Third Captain",
																			"First Regular","Second Regular","Third Regular",
																			"Gold Challenger","Silver Challenger","Bronze Challenger",
																			"Gold Beginner","Silver Beginner","Bronze Beginner"};
	// Use this for initialization
	void Start () 
	{
		// Both managers come from the parent PnlRankingControl, so this widget must sit under one;
		// the click handlers depend on them.
		btnManager = GetComponentInParent<PnlRankingControl>().GetBtnManager();
		soundManager = GetComponentInParent<PnlRankingControl>().GetSoundManager();
	}
	
	// OnDestroy is called when the script is destroyed.
	void OnDestroy()
	{
		btnManager = null;
		soundManager = null;
		seClip = null;
	}
	
	//初期化
	public void Init( JsonData jsonData )
	{
		// All work happens in the coroutine, so this returns before any image has loaded.
		StartCoroutine( LoadWpList( jsonData ) );
	}
	
	//初期化
	public IEnumerator LoadWpList( JsonData jsonData )
	{
		// rank_time is optional; without it the period label keeps its previous text.
		if( ((IDictionary)jsonData["data"]).Contains("rank_time") ){
			string timeFrom = jsonData["data"]["rank_time"]["from"].ToString();
			string timeTo = jsonData["data"]["rank_time"]["to"].ToString();
			LblTimePeriod.text = "集計期間：" + timeFrom + " 〜 " + timeTo;
		}
		
		int rankID = int.Parse( jsonData["data"]["player"]["rank_id"].ToString() );
		// Rank ids become three-digit asset names, e.g. 7 gives "007".
		string assetName = rankID.ToString("D3");
		DownLoadManager.self.SetResource( assetName,
		                                 DownLoadManager.ASSETTYPE.RANK,
		                                 DownLoadManager.SIZE.M, 
		                                 DownLoadManager.PLACE.MAX, 
		                                 DownLoadManager.VOICE.MAX );
		DownLoadManager.self.LoadStart();
		while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
		Texture texRank = DownLoadManager.self.GetTexture( assetName,
		                                                  DownLoadManager.ASSETTYPE.RANK,
		                                                  DownLoadManager.SIZE.M, 
		                                                  DownLoadManager.PLACE.MAX, 
		                                                  DownLoadManager.VOICE.MAX );
		
		lblUserName.text = jsonData["data"]["player"]["nickname"].ToString();
		lblRankName.text = jsonData["data"]["player"]["rank_name"].ToString();
		
		int rankPoint_own = int.Parse( jsonData["data"]["player"]["rank_point"].ToString() );
		lblRankPoint.text = string.Format( "{0:#,##0}", rankPoint_own  ) + "pt"; 
		
		// The ranking is either "-" for no place, shown as is, or a number shown with thousands
		// separators, e.g. 1234 shows "1,234". int.Parse throws on anything else.
		if( jsonData["data"]["player"]["ranking"].ToString() == "-" ){
			lblRankingNum.text = "-";
		}else{
			int rankingNum = int.Parse( jsonData["data"]["player"]["ranking"].ToString() );
			lblRankingNum.text = string.Format( "{0:#,##0}", rankingNum ) ;
		}
		
		texRankIcon.mainTexture = texRank;
		texRank=null;

		// The frame sprite is chosen from the formatted label text, so only places 1 to 3 change
		// it; other places keep the prefab's frame.
		if( lblRankingNum.text == "1" ){
			sprMyRankBg.spriteName = "rank_frame_b_01";
		}else if( lblRankingNum.text == "2" ){
			sprMyRankBg.spriteName = "rank_frame_b_02";
		}else if( lblRankingNum.text == "3" ){
			sprMyRankBg.spriteName = "rank_frame_b_03";
		}
		//ランキングスクロールビューの作成
		if( ((IDictionary)jsonData["data"]).Contains("rank_list") ){
			int rankCnt = 0;
			while( rankCnt < jsonData["data"]["rank_list"].Count ){
				string rankNum = string.Empty;
				string nickName = string.Empty;
				string rankPoint = string.Empty;
				rankNum = jsonData["data"]["rank_list"][rankCnt]["ranking"].ToString();
				if( jsonData["data"]["rank_list"][rankCnt]["nickname"] != null ){
					nickName = jsonData["data"]["rank_list"][rankCnt]["nickname"].ToString();
				}
				rankPoint = jsonData["data"]["rank_list"][rankCnt]["rank_point"].ToString();
				
				//ランクの画像取得
				rankID = int.Parse( jsonData["data"]["rank_list"][rankCnt]["rank_id"].ToString() );
				assetName = rankID.ToString("D3");
				DownLoadManager.self.SetResource( assetName,
				                                 DownLoadManager.ASSETTYPE.RANK,
				                                 DownLoadManager.SIZE.M, 
				                                 DownLoadManager.PLACE.MAX, 
				                                 DownLoadManager.VOICE.MAX );
				DownLoadManager.self.LoadStart();
				while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
				texRank = DownLoadManager.self.GetTexture( assetName,
				                                                  DownLoadManager.ASSETTYPE.RANK,
				                                                  DownLoadManager.SIZE.M, 
				                                                  DownLoadManager.PLACE.MAX, 
				                                                  DownLoadManager.VOICE.MAX );
				
				//称号の画像取得
				int degreeID = int.Parse( jsonData["data"]["rank_list"][rankCnt]["title_id"].ToString() );
				assetName = degreeID.ToString("D3");
				DownLoadManager.self.SetResource( assetName,
				                                 DownLoadManager.ASSETTYPE.DEGREE,
				                                 DownLoadManager.SIZE.MAX, 
				                                 DownLoadManager.PLACE.MAX, 
				                                 DownLoadManager.VOICE.MAX );
				DownLoadManager.self.LoadStart();
				while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
				Texture texDegree = DownLoadManager.self.GetTexture( assetName,
				                                                  DownLoadManager.ASSETTYPE.DEGREE,
				                                                  DownLoadManager.SIZE.MAX, 
				                                                  DownLoadManager.PLACE.MAX, 
				                                                  DownLoadManager.VOICE.MAX );
				
				//ランキングの各行作成
				GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Ranking/WgtRanking")) as GameObject;
				// The row gets the type BP, both ids as three-digit strings, and the parsed place
				// and points. A non-numeric ranking or rank_point throws here.
				obj.GetComponent< WgtRanking >().Init( AppConfig.RANKING_TYPE.BP, rankID.ToString("D3"), degreeID.ToString("D3"), int.Parse( rankNum ), nickName, int.Parse( rankPoint ) );
				gridRanking.AddChild( obj.transform );
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				
				// A row is highlighted when its raw ranking text equals the player's ranking
				// label.
				if( lblRankingNum.text == rankNum ){
					obj.GetComponent<WgtRanking>().SetBrightActive( true );
				}
				
				obj = null;
				texRank = null;
				texDegree = null;
				rankCnt++;
			}
			// Layout and the scroll reset run once, after all rows exist.
			gridRanking.Reposition();
			gridRanking.GetComponentInParent<UIScrollView>().ResetPosition();
		}
		/////////////////////////
		////報酬ランキング表示↓////
		/////////////////////////
		int roopMax = rankNameArray.Length;
		// The window is made active before the rows are added and centered, and it is hidden again
		// at the end of the coroutine.
		tweenWindow.gameObject.SetActive( true );
		
		centerOnChild = gridRewardRank.GetComponent<UICenterOnChild>();
		
		int rankCnt2 = 0;
		while( rankCnt2 < roopMax ){
			//画像の読み込み開始
			assetName = (roopMax-rankCnt2).ToString("D3");
			DownLoadManager.self.SetResource( assetName,
			                                 DownLoadManager.ASSETTYPE.RANK,
			                                 DownLoadManager.SIZE.M, 
			                                 DownLoadManager.PLACE.MAX, 
			                                 DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();
			while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
			texRank = DownLoadManager.self.GetTexture( assetName,
			                                                  DownLoadManager.ASSETTYPE.RANK,
			                                                  DownLoadManager.SIZE.M, 
			                                                  DownLoadManager.PLACE.MAX, 
			                                                  DownLoadManager.VOICE.MAX );
			//報酬の数求めておく
			int itemMax = jsonData["data"]["rank_reward"][rankCnt2]["reward"].Count;
			Texture texItem = null;
			string itemNum = null;
			int itemCnt = 0;
			// texItem and itemNum are overwritten on each pass, so the row shows only the last
			// reward's icon and count, e.g. item_num 5000 shows "5,000". A rank with no rewards
			// passes null for both.
			while( itemCnt < itemMax ){
				//アイテム画像の読み込み開始
				int categotyID = int.Parse( jsonData["data"]["rank_reward"][rankCnt2]["reward"][itemCnt]["item_category"].ToString() );
				int itemID = int.Parse( jsonData["data"]["rank_reward"][rankCnt2]["reward"][itemCnt]["item_id"].ToString() );
				itemNum = string.Format( "{0:#,##0}", int.Parse( jsonData["data"]["rank_reward"][rankCnt2]["reward"][itemCnt]["item_num"].ToString() ) ); 
				assetName = "icon_c"+categotyID.ToString("D3");
				// Small icon names end in "_s", e.g. category 1 and item 2 give
				// "icon_c001_id002_s".
				assetName = assetName+"_id"+itemID.ToString("D3")+"_s";
				DownLoadManager.self.SetResource( assetName,
				                                 DownLoadManager.ASSETTYPE.ICON,
				                                 DownLoadManager.SIZE.S, 
				                                 DownLoadManager.PLACE.MAX, 
				                                 DownLoadManager.VOICE.MAX );
				DownLoadManager.self.LoadStart();
				while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
				texItem = DownLoadManager.self.GetTexture( assetName, DownLoadManager.ASSETTYPE.ICON,
				                                                  DownLoadManager.SIZE.S, 
				                                                  DownLoadManager.PLACE.MAX, 
				                                                  DownLoadManager.VOICE.MAX );
				itemCnt++;
			}
			//ランク用のデータ分だけ作成
			GameObject obj = Instantiate( Resources.Load("Prefabs/SceneMenu/Ranking/WgtRankReward") ) as GameObject;
			gridRewardRank.AddChild( obj.transform );
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<WgtRankReward>().Init( texRank, texItem, (rankNameArray[rankCnt2]), itemNum );
			rankList.Add( obj );
			
			// The row whose name equals the player's rank_name is highlighted and the scroll view
			// is reset; one frame later the view is centered on that row. The centering component
			// is then disabled so it stays off after this one move.
			if( (rankNameArray[rankCnt2]) == lblRankName.text ){
				obj.GetComponent<WgtRankReward>().SetUserNowRankActive( true );
				gridRewardRank.GetComponentInParent<UIScrollView>().ResetPosition();
				yield return null;
				centerOnChild.CenterOn( obj.transform );
				centerOnChild.enabled = false;
				// The Beginner names are the last three rows, so the scroll bar is set to its end,
				// 1.0.
				if( rankNameArray[rankCnt2].Contains("Beginner") ){
					scrollBar.value = 1.0f;
				}
			}
			
			obj = null;
			texRank = null;
			rankCnt2++;
		}
		
		//一応ちょっと待っとく１秒
		yield return new WaitForSeconds( 1.0f );
		//関係ない画像を消す
		this.gameObject.SetActive( false );
		// The reward window ends hidden; OnClickOpenRewardDialog shows it again.
		tweenWindow.gameObject.SetActive( false );
		// The reward grid is laid out once, after all 21 rows exist.
		gridRewardRank.Reposition();
	}
	
	public void OnClickOpenRewardDialog()
	{
		// Ignored while the shared button lock is set; otherwise it plays the open sound and
		// replays the scale tween from its start.
		if( !btnManager.GetUsedBtn() ){
			seClip = soundManager.GetSeCrip( SoundConfig.SE_Type.WINDOW_OPEN );
			soundManager.PlaySE( seClip, false, 1.0f, false );
			tweenWindow.gameObject.SetActive( true );
			tweenWindow.enabled = true;
			tweenWindow.ResetToBeginning();
		}
	}
	
	public void OnClickCloseRewardDialog()
	{
		// Closing hides the window at once, without a tween.
		if( !btnManager.GetUsedBtn() ){
			seClip = soundManager.GetSeCrip( SoundConfig.SE_Type.WINDOW_CLOSE );
			soundManager.PlaySE( seClip, false, 1.0f, false );
			tweenWindow.gameObject.SetActive( false );
		}
	}
}
