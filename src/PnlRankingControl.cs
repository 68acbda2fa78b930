/*
 * Runs the ranking page: Start shows the loader and requests the rank list as MessagePack, and the
 * success callback builds the rank-table dialog, fills the BP list and, when the player has RP
 * points, the RP list and reward dialog. A single toggle switches between the BP and RP lists and
 * swings their two tab buttons along circular paths in opposite directions. A request failure
 * sends the app to the error scene.
 */
using UnityEngine;
using System.Collections;

public class PnlRankingControl : PageBaseControl {
	
	[SerializeField] private WgtBpRankingList wgtBpRankingList;
	[SerializeField] private WgtRpRankingList wgtRpRankingList;
	
	[SerializeField] private GameObject btnBpList;
	[SerializeField] private GameObject btnWpList;
	[SerializeField] private GameObject RPObject;
	
	private RANKING_TYPE rankingType;
	private UISprite sprBpBtn;
	private UISprite sprWpBtn;
	
	//-----------------------------------------------
	//初期化
	//-----------------------------------------------
	public override void Awake(){
		base.Awake();
	}
	
	// Use this for initialization
	private void Start () {
		init();

		PnlLoading.self.LoadStart();

		sprBpBtn = btnBpList.GetComponent<UISprite>();
		sprWpBtn = btnWpList.GetComponent<UISprite>();

		AndroidBackButtonMgr.self.Push(this, "OnClickReturn");
		
		// Activating the RP list once lets Unity run its Awake before it is hidden; the BP list is
		// the one shown first.
		wgtRpRankingList.gameObject.SetActive(true);
		wgtRpRankingList.gameObject.SetActive(false);

		// The loader is hidden only in the success callback; on failure the error scene takes over
		// instead.
		LoadRankingInit(data => {
			PnlLoading.self.LoadEnd();
		});

	}

	private void LoadRankingInit(System.Action<RankingInitDataPack> onLoadEnd = null)
	{
		HttpClient.Get(
			UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.GET_RANK_LIST] + "?msgpack=1",
			(www) => {
				// The whole response body is deserialized into RankingInitDataPack, which carries
				// both ranking sets, the border list, the reward list and the period times.
				RankingInitDataPack data = (RankingInitDataPack)GameDevWare.Serialization.MsgPack.Deserialize(typeof(RankingInitDataPack), new System.IO.MemoryStream(www.bytes));
			
				int BpRankPoint = data.bpRankingData.player.rankPoint;
					
				GameObject objRankDescDialog = Instantiate(Resources.Load("Prefabs/SceneMenu/Common/RankList/PnlRankDescDialog")) as GameObject;
				objRankDescDialog.transform.parent = this.gameObject.transform;
				objRankDescDialog.transform.localPosition = Vector3.zero;
				objRankDescDialog.transform.localScale = Vector3.one;
				
				PnlRankDescDialog pnlRankDescDialog = objRankDescDialog.GetComponent<PnlRankDescDialog>();
				
				// List初期化
				wgtBpRankingList.LoadBpList(data.bpRankingData, pnlRankDescDialog, this);
				
				// ランク表初期化
				pnlRankDescDialog.Init( data.borderList, BpRankPoint);
	
				// A negative RP rank point hides the RP block and skips creating the reward dialog
				// and filling the RP list.
				bool isRPEnable = data.rpRankingData.player.rankPoint >= 0;
				
				RPObject.SetActive(isRPEnable);
				
				if(isRPEnable == true){
					objRankDescDialog = Instantiate(Resources.Load("Prefabs/SceneMenu/Common/RankingReward/PnlRankingReward")) as GameObject;
					objRankDescDialog.transform.parent = this.gameObject.transform;
					objRankDescDialog.transform.localPosition = Vector3.zero;
					objRankDescDialog.transform.localScale = Vector3.one;
					
					PnlRankingReward pnlRankingRewardDialog = objRankDescDialog.GetComponent<PnlRankingReward>();
					
					// List初期化
					wgtRpRankingList.LoadRpList(data.rpRankingData, data.fromTime, data.toTime, pnlRankingRewardDialog, this);
					
					// 報酬Bonus取得
					pnlRankingRewardDialog.Init(data.rpRewardList);
					
				}

				if(onLoadEnd != null){
					onLoadEnd(data);
				}
			},
			(www) => {
				ErrorSceneManager.GotoErrorScene();
			}
		);
	}
	
	private void OnDestroy() {
		destroy();
	}
	
	//---------------------------------------------------
	//ButtonCallback
	//---------------------------------------------------
	public void OnClickChangeRankingList(){
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		// rankingType starts at BP, the enum default, so the first click switches to RP.
		if(rankingType == RANKING_TYPE.RP){
			//BP
			rankingType = RANKING_TYPE.BP;
			
			StartCoroutine(UpDeckChangeBtn(btnBpList, sprBpBtn));
			StartCoroutine(DownDeckChangeBtn(btnWpList, sprWpBtn));
			wgtBpRankingList.gameObject.SetActive(true);
			wgtRpRankingList.gameObject.SetActive(false);		
			
		}else{
			//RP
			rankingType = RANKING_TYPE.RP;
			
			StartCoroutine(DownDeckChangeBtn(btnBpList, sprBpBtn));
			StartCoroutine(UpDeckChangeBtn(btnWpList, sprWpBtn));
			
			wgtBpRankingList.gameObject.SetActive(false);
			wgtRpRankingList.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Moves the button along a circle of radius 30 in 20-degree steps, one per frame, from -30 to
	/// 150 degrees, ten frames in all, ending near (-26, 15). Depth 7 is set while the angle is at
	/// most 90, raising this tab above the other, whose depth drops to 6.
	/// </summary>
	private IEnumerator UpDeckChangeBtn(GameObject obj, UISprite sprBtn){
		System.Single posY = 0;
		System.Single posX = 0;
		System.Single vol = -30;
		
		sprBtn.color = Color.white;
		
		while(vol < 160){
			
			if(vol <= 90){
				sprBtn.depth = 7;
			}
			
			var radian = Mathf.PI/180.0f * vol;
			posY = Mathf.Sin(radian) * 30;
			posX = Mathf.Cos(radian) * 30;
			
			vol += 20;
			
			obj.transform.localPosition = new Vector3(posX, posY, 0);
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Mirror of UpDeckChangeBtn: greys the button and runs from 150 to 330 degrees in ten frames,
	/// ending near (26, -15), setting depth 6 up to 180 degrees.
	/// </summary>
	private IEnumerator DownDeckChangeBtn(GameObject obj, UISprite sprBtn){
		System.Single posY = 0;
		System.Single posX = 0;
		System.Single vol = 150;
		
		sprBtn.color = Color.gray;
		
		while(vol < 340){
			
			if(vol <= 180){
				sprBtn.depth = 6;
			}
			
			var radian = Mathf.PI/180.0f * vol;
			posY = Mathf.Sin(radian) * 30;
			posX = Mathf.Cos(radian) * 30;
			
			vol += 20;
			
			obj.transform.localPosition = new Vector3(posX, posY, 0);
			
			yield return null;
		}
	}
	
	public void OnClickReturn() {	
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
	}

	//---------------------------------------------------
	//other
	//---------------------------------------------------
	private enum RANKING_TYPE {
		BP,
		RP,
	}
	
}
