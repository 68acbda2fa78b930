/*
 * Shows one ranking row for either the BP or the RP list. Init starts async loads for the rank and
 * degree icons, writes the name, position and points, and picks the frame and highlight sprites by
 * ranking type and position. Whether the highlight shows is left to SetBrightActive, which the
 * list widgets call only for the player's own row. OnDestroy clears the icon and label references.
 */
using UnityEngine;

/// <summary>
/// BPとRPランキングのリストの要素
/// </summary>
public class WgtRanking : MonoBehaviour {
	//要素の背景の画像
	//RPとBPで分けられている
	[SerializeField] private UISprite sprFrame;
	//段位の画像
	[SerializeField] private UITexture texDegreeIcon;
	//ランク画像
	[SerializeField] private UITexture texRankIcon;
	//順位
	[SerializeField] private UILabel lblRankNum;
	//名前
	[SerializeField] private UILabel lblUserName;
	//BP or RP
	[SerializeField] private UILabel lblRankPoint;
	//もしプレイヤーと同じなら光らせる
	[SerializeField] private UISprite sprBright;
	
	/// <summary>
	/// 破棄時に参照を外す
	/// </summary>
	private void OnDestroy() {
		texDegreeIcon = null;
		texRankIcon = null;
		
		lblRankNum = null;
		lblUserName = null;
		lblRankPoint = null;
	}

	/// <summary>
	/// ランキング部分にいれ込む値を変換しここでだけ使う
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="rank_num">Rank number.</param>
	/// <param name="user_name">User name.</param>
	/// <param name="rank_point">Rank point.</param>
	public void Init(AppConfig.RANKING_TYPE type, string rankAssetName, string degreeAssetName, int rank_num, string user_name, int rank_point) {
		// Rank icons load at size M, and degree icons load with the converter's default size.
		AssetBundleManager.Instance.LoadAssetAsync<Texture> (
			AssetBundleNameConverter.GetAssetName (rankAssetName, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M),
			(Texture texture) => {
				texRankIcon.mainTexture = texture;
			},false);

		AssetBundleManager.Instance.LoadAssetAsync<Texture> (
			AssetBundleNameConverter.GetAssetName (degreeAssetName, AssetBundleNameConverter.ASSETTYPE.DEGREE),
			(Texture texture) => {
				texDegreeIcon.mainTexture = texture;
			},false);

		lblUserName.text = user_name;
		// Position is printed without separators while points are grouped, so 1234 shows as "1234"
		// and as "1,234".
		lblRankNum.text = rank_num.ToString();
		lblRankPoint.text = string.Format("{0:#,##0}", rank_point);
		
		//BPならBP用　RPならRP用の画像に切り替え
		if (type == AppConfig.RANKING_TYPE.BP) {
			// Only picks the highlight's look; Init neither shows nor hides it.
			sprBright.spriteName = "rank_light_01";
			switch (rank_num) {
			case 1:
				sprFrame.spriteName = "rank_frame_a_01";
				break;
			case 2:
				sprFrame.spriteName = "rank_frame_a_02";
				break;
			case 3:
				sprFrame.spriteName = "rank_frame_a_03";
				break;
			default:
				sprFrame.spriteName = "rank_frame_a_04";
				break;
			}
		} else {
			sprBright.spriteName = "rank_light_02";
			switch (rank_num) {
			case 1:
				sprFrame.spriteName = "rank_frame_a_05";
				break;
			case 2:
				sprFrame.spriteName = "rank_frame_a_06";
				break;
			case 3:
				sprFrame.spriteName = "rank_frame_a_07";
				break;
			default:
				sprFrame.spriteName = "rank_frame_a_08";
				break;
			}
		}
	}

	//プレイヤーの光を表示消しできるように
	public void SetBrightActive(bool active) {
		sprBright.gameObject.SetActive(active);
	}
}
