/*
 * Fills the RP ranking panel. LoadRpList writes the collection period, the player's own row and
 * its top-three frame, starts InitPanel on the given root behaviour, and then sets the player's
 * position label. InitPanel adds one WgtRanking row per list entry, one per frame, lights the
 * player's row by memberId, then lays out the grid and scrolls to the top. The reward dialog is
 * kept for OnClickOpenRewardDialog.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// RPランキングのリストに使用されるWidget
/// カスタマイズしやすいようにしている
/// </summary>
public class WgtRpRankingList : MonoBehaviour {
	//期間表示
	[SerializeField] public UILabel LblTimePeriod;
	[SerializeField] public UISprite sprMyRankBg;
	[SerializeField] public UITexture texRankIcon;
	[SerializeField] public UILabel lblUserName;
	[SerializeField] public UILabel lblRankName;
	[SerializeField] public UILabel lblRankPoint;
	[SerializeField] public UILabel lblRankingNum;
	[SerializeField] public UIGrid gridRanking;
	
	private PnlRankingReward pnlRankingRewardDialog;

	/// <summary>
	/// リストを表示
	/// </summary>
	/// <param name="data">Data.</param>
	public void LoadRpList(RankingInitDataPack.RankingData data, string fromTime, string toTime, PnlRankingReward reward, MonoBehaviour root) {
		pnlRankingRewardDialog = reward;
		//期間表示
		string fromDate = fromTime;
		string toDate = toTime;
		// The period strings are shown exactly as given, between a fixed prefix and a separator.
		LblTimePeriod.text = "集計期間：" + fromDate + " 〜 " + toDate;

		
		RankingInitDataPack.UserData player = data.player;
		var rankId = player.rankId;
		int playerUserRank = player.rank;
		//個人データ
		var rankAsset = rankId.ToString("D3");
		AssetBundleManager.Instance.LoadAssetAsync<Texture> (
			AssetBundleNameConverter.GetAssetName (rankAsset, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M),
			(Texture texture) => {
				texRankIcon.mainTexture = texture;
			},false);

		lblUserName.text = player.nickname;
		lblRankName.text = AppConfig.RankTypeToName(player.rankId);
		var rpPoint = player.rankPoint;
		lblRankPoint.text = string.Format("{0:#,##0}", rpPoint);
		
		// Only positions 1 to 3 change the frame; any other position keeps the prefab's sprite.
		switch (playerUserRank) {
		case 1:
			sprMyRankBg.spriteName = "rank_frame_b_05";
			break;
		case 2:
			sprMyRankBg.spriteName = "rank_frame_b_06";
			break;
		case 3:
			sprMyRankBg.spriteName = "rank_frame_b_07";
			break;
		default: break;
		}

		//リスト初期化
		root.StartCoroutine(InitPanel(data));

		// Zero counts as unranked here, and positive ranks up to 500 are printed, while 501 and
		// above show the over-limit text. The list coroutine started just before never reads this
		// label, so setting it afterwards is harmless.
		if (playerUserRank > 0) {
			if (playerUserRank <= 500) {
				lblRankingNum.text = string.Format("{0:#,##0}", playerUserRank);
			} else {
				lblRankingNum.text = AppConfig.RP_RANKING_MAX_OVER;
			}
		} else {
			lblRankingNum.text = "-     ";
		}
	}

	/// <summary>
	/// リストの作成
	/// </summary>
	/// <param name="data">動的に表示するデータ</param>
	private IEnumerator InitPanel(RankingInitDataPack.RankingData data) {
		//ユーザーデータ
		int playerUserId = data.player.memberId;

		var rankListCount = data.list.Count;
		var rankList = data.list;
		// Rows are created one per frame; with an empty list only the layout step runs.
		for(int i = 0;i < rankListCount;i++) {
			RankingInitDataPack.UserData user = rankList[i];
			var rankAsset = user.rankId.ToString("D3");
			var degreeAsset = user.titleId.ToString("D3");

			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Ranking/WgtRanking"));
			//各要素にデータを渡す
			obj.GetComponent<WgtRanking>().Init (AppConfig.RANKING_TYPE.RP, rankAsset, degreeAsset,user.rank, user.nickname, user.rankPoint);
			gridRanking.AddChild(obj.transform);
			//AddChildの仕様がNGUIのバグか分からないが要素の位置とサイズをいじっています。
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			
			if (playerUserId == user.memberId) {
				//プレイヤーと同じなら光を表示
				obj.GetComponent<WgtRanking>().SetBrightActive(true);
			}
			//ここでコルーチン
			yield return null;
		}
		// Rows start at local zero, so Reposition lays them out before ResetPosition scrolls to
		// the top. The UIScrollView must sit on the grid's direct parent, or GetComponent returns
		// null and the call throws.
		gridRanking.Reposition();
		//ResetPositionで上から映るように（↓地味に苦戦した部分）
		gridRanking.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// 報酬ダイアログを開く
	/// </summary>
	public void OnClickOpenRewardDialog() {
		// LoadRpList must run first, because it sets the dialog reference.
		pnlRankingRewardDialog.OpenRewardDialog();
	}
}
