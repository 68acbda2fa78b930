/*
 * Fills the BP ranking panel. LoadBpList writes the player's own row (rank icon, name, rank name,
 * points, position and a top-three frame), then starts InitPanel on the given root behaviour.
 * InitPanel creates one WgtRanking row per list entry, one per frame, and lights the row whose
 * memberId matches the player. At the end it lays out the grid and scrolls back to the top. The
 * rank description dialog passed in is kept for the click handler.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// BPランキングのリストに使用されるWidget
/// カスタマイズしやすいようにしている
/// </summary>
public class WgtBpRankingList : MonoBehaviour {
	[SerializeField] public UISprite sprMyRankBg;
	[SerializeField] public UITexture texRankIcon;
	[SerializeField] public UILabel lblUserName;
	[SerializeField] public UILabel lblRankName;
	[SerializeField] public UILabel lblRankNum;
	[SerializeField] public UILabel lblRankPoint;
	[SerializeField] public UIGrid gridRanking;

	//ランク説明ダイヤログ
	private PnlRankDescDialog pnlRankDescDialog;

	/// <summary>
	/// リストを表示
	/// </summary>
	/// <param name="data">Data.</param>
	public void LoadBpList(RankingInitDataPack.RankingData data, PnlRankDescDialog rank_Dialog, MonoBehaviour root) {
		//ランク説明ダイヤログのセット
		pnlRankDescDialog = rank_Dialog;

		RankingInitDataPack.UserData player = data.player;

		//個人データ
		string rankAsset = player.rankId.ToString("D3");
		
		// The icon loads asynchronously, and the callback assigns it whenever loading finishes.
		AssetBundleManager.Instance.LoadAssetAsync<Texture> (
			AssetBundleNameConverter.GetAssetName (rankAsset, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M),
			(Texture texture) => {
				texRankIcon.mainTexture = texture;
			},false);

		lblUserName.text = player.nickname;
		lblRankName.text = AppConfig.RankTypeToName(player.rankId);
		// Groups thousands; for example, 12345 shows as "12,345".
		lblRankPoint.text = string.Format("{0:#,##0}", player.rankPoint);

		int playerUserRank = player.rank;

		// Ranks 0 to 100 are printed as they are, higher ranks show the over-limit text, and
		// negative ranks show a dash.
		if (playerUserRank >= 0) {
			if (playerUserRank <= 100) {
				lblRankNum.text = playerUserRank.ToString();
			}else {
				lblRankNum.text = AppConfig.BP_RANKING_MAX_OVER;
			}
		} else {
			lblRankNum.text = "-     ";
		}

		//1位、2位、3位なら背景用の画像に切り替え
		//手書きで実装
		switch (playerUserRank) {
		case 1:
			sprMyRankBg.spriteName = "rank_frame_b_01";
			break;
		case 2:
			sprMyRankBg.spriteName = "rank_frame_b_02";
			break;
		case 3:
			sprMyRankBg.spriteName = "rank_frame_b_03";
			break;
		// Any other rank keeps the frame sprite the prefab already has.
		default: break;
		}


		//リスト表示
		root.StartCoroutine(InitPanel(data));
	}

	/// <summary>
	/// リストの作成
	/// </summary>
	/// <param name="data">Data.</param>
	private IEnumerator InitPanel(RankingInitDataPack.RankingData data) {
		//ユーザーデータ
		int playerUserId = data.player.memberId;

		var rankListCount = data.list.Count;
		var rankList = data.list;
		// Yields after each row, so creating the rows takes rankListCount frames; an empty list
		// goes straight to the layout.
		for(int i = 0;i < rankListCount;i++) {
			RankingInitDataPack.UserData user = rankList[i];
			var rankAsset = user.rankId.ToString("D3");
			var degreeAsset = user.titleId.ToString("D3");
			
			// Each row loads the prefab through Resources and creates a copy of it.
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Ranking/WgtRanking"));
			//各要素にデータを渡す
			obj.GetComponent<WgtRanking>().Init (AppConfig.RANKING_TYPE.BP, rankAsset, degreeAsset, user.rank, user.nickname, user.rankPoint);
			gridRanking.AddChild(obj.transform);
			//AddChildの仕様がNGUIのバグか分からないが要素の位置とサイズをいじっています。
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			
			// Only the player's own row is lit, matched by memberId rather than by rank.
			if (playerUserId == user.memberId) {
				//プレイヤーと同じなら光を表示
				obj.GetComponent<WgtRanking>().SetBrightActive(true);
			}
			//ここでコルーチン
			yield return null;
		}
		// Rows were added at local zero, so Reposition lays them out before ResetPosition scrolls
		// to the top; GetComponentInParent also checks the grid's own object.
		gridRanking.Reposition();
		//ResetPositionで上から映るように（↓地味に苦戦した部分）
		gridRanking.GetComponentInParent<UIScrollView>().ResetPosition();
	}


	/// <summary>
	/// ランク説明ダイアログを開く
	/// </summary>
	public void OnClickOpenRankDialog() {
		// LoadBpList must run first, because it sets the dialog reference.
		pnlRankDescDialog.OpenRankDescDialog();
	}
}
