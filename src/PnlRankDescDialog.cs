/*
 * Builds the scrollable rank table from a list of point bands, one instantiated row per band, then
 * highlights and scrolls to the band containing the player's points and hides itself until opened.
 * The list comes either directly or from a response's borderList array via the static converters;
 * open and close toggle the tween window and the Android back-button stack.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PnlRankDescDialog : MonoBehaviour {

	[SerializeField] private TweenScale tweenRankDescDialog;
	[SerializeField] private UISprite sprTitle;
	[SerializeField] private UISprite sprClose;
	[SerializeField] private GameObject wgtRankObj;
	[SerializeField] private UIGrid gridRank;
	[SerializeField] private UIScrollBar scrollBar;
	//------------------------------------------------
	//初期化
	//------------------------------------------------
	private void Awake()
	{
		gridRank.Reposition();
	}

	public void Init(List<RankingInitDataPack.RankBorderData> data, int point)
	{
		List<GameObject> ranks = new List<GameObject>();
		UICenterOnChild centerChild = gridRank.GetComponent<UICenterOnChild>();
		GameObject objRank = null;

		gridRank.GetComponentInParent<UIScrollView>().ResetPosition();
		// When the page being navigated to is BattleSetting, the title, window and close sprites
		// are swapped for another set.
		if(AppConfig.gotoPageName == "BattleSetting"){
			sprTitle.spriteName = "commondialog_r_04";
			tweenRankDescDialog.GetComponent<UISprite>().spriteName = "commondialog_r_01";
			sprClose.spriteName = "commondialog_r_05";
		}
		objRank = Resources.Load("Prefabs/SceneMenu/Common/RankList/WgtRank") as GameObject;
		
		int num = data.Count;
		
		// If the row prefab fails to load, no rows are built and the dialog is only hidden.
		if(objRank){
			// instantiate
			for(int i = 0; i < num; i ++)
			{
				RankingInitDataPack.RankBorderData rankData = data[i];

				int rank = rankData.rankId;
				string rank_id = rankData.rankId.ToString("D3");
				string rank_name = AppConfig.RankTypeToName(rank);
				string rank_point = string.Format("{0:#,##0}", rankData.fromPoint);

				GameObject objWgtRank = GameObject.Instantiate(objRank) as GameObject;
				gridRank.AddChild(objWgtRank.transform);
				
				objWgtRank.transform.localScale = Vector3.one;
				objWgtRank.GetComponent<wgtProfileRank>().Init(rank, rank_id, rank_name, rank_point);
				// Rows are named with a two-digit, 1-based index, e.g. WgtRank_01.
				objWgtRank.name = "WgtRank_"+(i+1).ToString("D2");
				ranks.Add(objWgtRank);
			}
			
			gridRank.Reposition();
			gridRank.GetComponentInParent<UIScrollView>().ResetPosition();
			
			// 現在位置ランク表記
			int NowRank = -1;
			for(int i = 0; i < num; i ++)
			{
				RankingInitDataPack.RankBorderData rankData = data[i];
				// Bands are half-open, so a point equal to toPoint belongs to the next band. The
				// matching row is marked, centred once and centring disabled so it stays put; the
				// bar goes to (i + 1.5) / num, e.g. i = 5, num = 20 gives 0.325.
				if(rankData.fromPoint <= point && point < rankData.toPoint)
				{
					ranks[i].GetComponent<wgtProfileRank>().SetUserNowRankActive(true);
					GameObject objCenterR = ranks[i];
					centerChild.CenterOn(objCenterR.transform);

					centerChild.enabled = false;

					NowRank = rankData.rankId;

					// スクロールバーの設定
					scrollBar.value = ((float)i + 1.5f) / (float)num;
				}
			}
			
			// Overrides that position at the ends: rank id 19 or higher pins the bar to 0, below 4
			// pins it to 1, which also covers -1 when no band matched.
			if(NowRank >= 19)
			{
				scrollBar.value = 0.0f;
			}
			else if(NowRank < 4)
			{
				scrollBar.value = 1.0f;
			}
		}
		
		tweenRankDescDialog.gameObject.SetActive(false);
	}

	public void Init(JsonData json, int point)
	{
		Init(JsonToRankBorderDataList(json), point);
	}

	//------------------------------------------------
	//dialog
	//------------------------------------------------
	public void OpenRankDescDialog() {
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		AndroidBackButtonMgr.self.Push(this, "OnClickCloseRankDescDialog");
		tweenRankDescDialog.gameObject.SetActive(true);
		tweenRankDescDialog.enabled = true;
		tweenRankDescDialog.ResetToBeginning();
	}
	
	public void OnClickCloseRankDescDialog() {
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		AndroidBackButtonMgr.self.Pop();
		tweenRankDescDialog.gameObject.SetActive(false);
	}
	
	public void OnFinishedTweenDialog() {

	}
	
	// Convert from JSON to RankBordData
	public static RankingInitDataPack.RankBorderData JsonToRankBorderData(JsonData json)
	{
		RankingInitDataPack.RankBorderData data = new RankingInitDataPack.RankBorderData();
		
		data.rankId 	= (int)  json["rankId"];
		data.fromPoint 	= (int)  json["fromPoint"];
		data.toPoint 	= (int)  json["toPoint"];

		return data;
	}
	
	public static List<RankingInitDataPack.RankBorderData> JsonToRankBorderDataList(JsonData json)
	{
		List<RankingInitDataPack.RankBorderData> list = new List<RankingInitDataPack.RankBorderData>();
		
		// Expects a borderList array whose entries hold integer rankId, fromPoint and toPoint,
		// each read through LitJson's int conversion.
		int num = json["borderList"].Count;
		for(int i = 0; i < num; i ++)
		{
			RankingInitDataPack.RankBorderData data = JsonToRankBorderData(json["borderList"][i]);
			list.Add(data);
		}

		return list;
	}
}
