/*
 * Fills one row of the rank table: loads the rank icon asynchronously, shows the band's lower
 * point followed by a tilde, and picks a two-label or one-label name layout.
 */
using UnityEngine;

public class wgtProfileRank : MonoBehaviour {

	[SerializeField] public UITexture texRankIcon;
	[SerializeField] public UILabel lblRankPoint;
	[SerializeField] public GameObject userRankNow;
	[SerializeField] public GameObject[] rankType = new GameObject[2];

	public void Init(int rank_id, string assetName, string rank_name, string rank_point){
		
		AssetBundleManager.Instance.LoadAssetAsync<Texture>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.RANK, AssetBundleNameConverter.SIZE.M),
		                                                    (texture) => {
																texRankIcon.mainTexture = texture;
                                                            },
                                                            false
		                                                    );

		lblRankPoint.text = rank_point + " 〜";

		// UI調整
		if(rank_id < 19){
			rankType[0].SetActive(true);
			rankType[1].SetActive(false);
			
			string[] name = rank_name.Split(' ');
			UILabel[] label = rankType[0].GetComponentsInChildren<UILabel>();
			label[0].text = name[0];
			label[1].text = name[1];
		}else{
			rankType[0].SetActive(false);
			rankType[1].SetActive(true);
			
			UILabel label = rankType[1].GetComponentInChildren<UILabel>();
			label.text = rank_name;
		}
	}

	public void SetUserNowRankActive(bool active){
		userRankNow.SetActive(active);
	}
}
