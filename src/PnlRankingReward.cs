/*
 * Fills a grid with WgtRankReward rows for a reward table and shows or hides the table through a
 * scale tween. The parameterless Init builds 21 rows from fixed rank names, waiting on
 * DownLoadManager for each rank icon and item icon in turn. The JSON and list Init overloads build
 * one row per reward and load icons through AssetBundleManager. Every row is appended to gridRank
 * and rankList, and nothing here clears them, so each further Init adds rows after the existing
 * ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class BattleSettingRankingData
{
	public int rankID;
	public int point;
	public int ranking;
	
	public string rankName;
}

/// <summary>
/// The monthly ranking's reward table: a row (WgtRankReward) for each band of places, with the
/// reward's icon and count. It stays hidden until OpenRewardDialog.
/// </summary>
public class PnlRankingReward : MonoBehaviour 
{
	[SerializeField]
	private TweenScale					tweenDialog;
	
	//ランキングデータ
	[SerializeField]
	private UIGrid						gridRank;
	[SerializeField]
	private UIScrollBar					scrollBar;
	
	private Texture[]					texRankIconArray	= new Texture[21];
	
	private List< GameObject >			rankList			= new List< GameObject >();
	
	/// <summary>
	/// Indexed by LoadTexIcon's loop counter, so it must hold at least 21 names; index 0 names the
	/// first row.
	/// </summary>
	private string[]					rankNameArray		= new string[]{"Brain Emperor","Brain Master","Brain",
																			"First General","Second General","Third General",
																			"First Colonel","Second Colonel","Third Colonel",
																			"First Captain","Second Captain","Third Captain",
																			"First Regular","Second Regular","Third Regular",
																			"Challenger","Challenger","Challenger",
																			"Beginner","Beginner","Beginner"};
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void Init()
	{
		StartCoroutine( "LoadTexIcon" );
	}
	
	private IEnumerator LoadTexIcon()
	{
		int rankCnt = 0;
		while( rankCnt < 21 ){
			//画像の読み込み開始
			string assetName = (rankCnt+1).ToString("D3");
			DownLoadManager.self.SetResource( assetName,
			                                 DownLoadManager.ASSETTYPE.RANK,
			                                 DownLoadManager.SIZE.S, 
			                                 DownLoadManager.PLACE.MAX, 
			                                 DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();
			// Each download is awaited frame by frame before its texture is read, so the two
			// requests of a row never overlap.
			while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
			Texture texRank = DownLoadManager.self.GetTexture( assetName,
			                                                  DownLoadManager.ASSETTYPE.RANK,
			                                                  DownLoadManager.SIZE.S, 
			                                                  DownLoadManager.PLACE.MAX, 
			                                                  DownLoadManager.VOICE.MAX );
			//アイテム画像の読み込み開始
			assetName = 1.ToString("D3");
			DownLoadManager.self.SetResource( assetName,
			                                 DownLoadManager.ASSETTYPE.ICON,
			                                 DownLoadManager.SIZE.S, 
			                                 DownLoadManager.PLACE.MAX, 
			                                 DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();
			while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
			Texture texItem = DownLoadManager.self.GetTexture( assetName,
			                                                  DownLoadManager.ASSETTYPE.ICON,
			                                                  DownLoadManager.SIZE.S, 
			                                                  DownLoadManager.PLACE.MAX, 
			                                                  DownLoadManager.VOICE.MAX );
			//ランク用のデータ分だけ作成
			GameObject obj = Instantiate( Resources.Load("Prefabs/SceneMenu/BattleSetting/WgtBattleSettingRank") ) as GameObject;
			gridRank.AddChild( obj.transform );
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<WgtRankReward>().Init( texRank, texItem, (rankNameArray[rankCnt]), "0" );
			rankList.Add( obj );
			
			obj = null;
			texRank = null;
			texItem = null;
			rankCnt++;
		}
	}
	
	/// <summary>The rewards of the GET_RP_REWARD_LIST reply, data being their list.</summary>
	public void Init( JsonData json )
	{
		List< RankingInitDataPack.RewardData > rewards = new List< RankingInitDataPack.RewardData >();
		JsonData data = json["data"];
		// Each element of data is re-serialized and mapped onto RewardData. An empty array gives
		// an empty list, which only repositions the empty grid.
		for( int i = 0; i < data.Count; i++ ){
			rewards.Add( JsonMapper.ToObject< RankingInitDataPack.RewardData >( data[i].ToJson() ) );
		}
		Init( rewards );
	}

	public void Init( List< RankingInitDataPack.RewardData > rewards )
	{
		tweenDialog.gameObject.SetActive( false );
		StartCoroutine( LoadRewardList( rewards ) );
	}

	/// <summary>One row a reward, in the list's order; each icon is loaded before its row is made.</summary>
	private IEnumerator LoadRewardList( List< RankingInitDataPack.RewardData > rewards )
	{
		foreach( RankingInitDataPack.RewardData reward in rewards ){
			string assetName = AssetNameManager.GetIconAssetName( reward.itemCategory, reward.itemId, AssetNameManager.Size.S );
			Texture texItem = null;
			// Yielding the loader's coroutine suspends this loop until that coroutine ends. If the
			// callback never fires, texItem stays null and the row keeps its prefab's item
			// texture.
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>( AssetBundleNameConverter.GetAssetName( assetName, AssetBundleNameConverter.ASSETTYPE.ICON ), ( texture ) => { texItem = texture; } );
			// A band of one place reads like "3位"; a wider band reads like "4位～10位".
			string rankName = ( reward.fromRank == reward.toRank ) ? reward.fromRank + "位" : reward.fromRank + "位～" + reward.toRank + "位";
			GameObject obj = Instantiate( Resources.Load("Prefabs/SceneMenu/BattleSetting/WgtBattleSettingRank") ) as GameObject;
			gridRank.AddChild( obj.transform );
			obj.transform.localScale = Vector3.one;
			// A null rank texture leaves the row's rank icon as it is in the prefab.
			obj.GetComponent<WgtRankReward>().Init( null, texItem, rankName, reward.num.ToString() );
			rankList.Add( obj );
		}
		// Layout runs once, after every row has been added.
		gridRank.Reposition();
	}

	public void OpenRewardDialog()
	{
		tweenDialog.gameObject.SetActive( true );
		// Resetting before enabling replays the scale tween from its start on every open.
		tweenDialog.ResetToBeginning();
		tweenDialog.enabled = true;
	}

	//どこかをクリックした際の処理
	public void OnClickCloseDialog()
	{
		SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE );
		// Closing hides the dialog at once, with no closing tween.
		tweenDialog.gameObject.SetActive( false );
	}
}
