/*
 * Avatar selection dialog on the profile screen that pages through the player's avatars and
 * confirms one as the new avatar. Opening resets to page 1 and requests the avatar list; its
 * callback fills data and sets the page size and total, and the coroutine then loads textures and
 * initializes one BtnProfileAvatarIcon per slot. Page buttons and horizontal drags both start
 * LoadAvatarIcon, and cor stops a second page load from starting while one runs. Icon clicks
 * report back through AllFrameReset, setSelectId and OpenAvatarCheckDialog, and OK passes the
 * chosen id and texture to PnlProfileControl.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PnlProfileAvatarSeletct : MonoBehaviour
{
	/// <summary>
	/// Minimum horizontal pointer travel, in screen pixels, that FrickPage counts as a flick.
	/// </summary>
	private const int FrickLength = 30;

	[SerializeField]
	private TweenScale tweenAvatarSelectDialog;
	[SerializeField]
	private UILabel lblPageNum;
	[SerializeField]
	private UIButton btnPaginateNext;
	[SerializeField]
	private UIButton btnPaginatePrev;
	[SerializeField]
	private UITexture texSelectavatar;
	[SerializeField]
	private UILabel lblSelectavatarName;
	
	[SerializeField]
	private GameObject[] avatarObj = new GameObject[12];
	/// <summary>
	/// Page size taken from the server's limit; it stays 0 if the reply has no avatar list.
	/// </summary>
	private int objMax = 0;
	private ProfileAvatarData avatarData = new ProfileAvatarData();
	private List<ProfileAvatarData> data = new List<ProfileAvatarData>();
	/// <summary>
	/// One-based page index.
	/// </summary>
	private int pageNum = 1;

	/* 親クラス */
	private PnlProfileControl control;
	private BtnManager btnManager;

	private JsonData jsonData = null;
	private Connect.WaitForPost post = null;
	/// <summary>
	/// Pointer x at drag start and end, written either by this panel or by an icon button through
	/// Start_ and End_.
	/// </summary>
	private float start_, end_;
	/* 所持アバターリストページング */
	private int AllCount;
	private int pageMax;
	private Coroutine cor;

	private string selectAvatarID;

	public float Start_{
		set{start_ = value;}
	}
	
	public float End_{
		set{end_ = value;}
	}

	public string setSelectId{
		set{selectAvatarID = value;}
	}

	private bool SetAvatarActive{
		set{
			for (int i = 0; i < avatarObj.Length; i++) {
				avatarObj[i].SetActive(value);
			}
		}
	}

	void Start()
	{
		control = GetComponentInParent<PnlProfileControl>();
		btnManager = control.GetBtnManager();
		// Slots stay hidden until a page is loaded into them.
		SetAvatarActive = false;
	}

	void OnDestroy()
	{
		data.Clear ();
		btnManager = null;
	}

	public void OpenAvatarSelectDialog()
	{
		pageNum = 1;
		data.Clear ();
		for (int i = 0; i < avatarObj.Length; i++) {
			avatarObj[i].GetComponent<BtnProfileAvatarIcon>().SetNormalFrame(false);
		}
		// The current avatar from the user data starts out as the selection, so its slot is framed
		// when drawn.
		selectAvatarID = control.userData.avatarID;
		avatarData.id = selectAvatarID;
		StartCoroutine("LoadInitAvatarIcon");
	}

	private IEnumerator LoadInitAvatarIcon()
	{
		PnlLoadingShort.self.LoadStart();
		
		//所持ニャーンリストを取得
		post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_AVATAR, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_AVATAR));
		yield return post;
		
		// Ceiling division: 25 avatars at 12 per page give (25+12-1)/12 = 3 pages; with no page
		// size it falls back to 1.
		pageMax = objMax > 0 ? ((data.Count + objMax) - 1) / objMax : 1;
		Debug.Log(data.Count);
		Debug.Log(pageMax);
		lblPageNum.text = "Page " + pageNum + "/" + pageMax;

		int pageRank = pageNum-1;
		int avatarCnt = pageRank * objMax;
		// Walks the slice for the current page. Because opening sets pageNum to 1, avatarCnt also
		// serves as the slot index here.
		while(avatarCnt < pageRank * objMax + objMax){
			if(avatarCnt < data.Count){
			
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>
					(AssetBundleNameConverter.GetAssetName(data[avatarCnt].id , AssetBundleNameConverter.ASSETTYPE.AVATAR), 
					(texture)=>
					{data[avatarCnt].texAvatar = texture;}
					);
			avatarObj[avatarCnt].SetActive(true);
			avatarObj[avatarCnt].GetComponent<BtnProfileAvatarIcon>().Init(this, btnManager, SoundManager.Instance, data[avatarCnt]);
				if(selectAvatarID == data[avatarCnt].id){
					avatarObj[avatarCnt].GetComponent<BtnProfileAvatarIcon>().SetNormalFrame(true);
				}
			}
			avatarCnt++;
		}


		// Finds the selected avatar among the loaded entries to fill the preview label and
		// texture.
		for (int i = 0; i < data.Count; i++) {
			if(selectAvatarID == data[i].id){
				lblSelectavatarName.text = "選択中："+ data[i].avatarName;
				yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>
						(AssetBundleNameConverter.GetAssetName(data[i].id , AssetBundleNameConverter.ASSETTYPE.AVATAR), 
						(texture)=>
						{avatarData.texAvatar = texture; texSelectavatar.mainTexture = texture;}
						);
			}
		}

		tweenAvatarSelectDialog.gameObject.SetActive(true);
		tweenAvatarSelectDialog.enabled = true;
		tweenAvatarSelectDialog.ResetToBeginning();
		
		// With a single page both pager buttons are disabled, and FrickPage ignores drags as well.
		if (pageMax == 1) {
			SetPagiNateBtnActive (btnPaginateNext, false);
			SetPagiNateBtnActive (btnPaginatePrev, false);
		} else {
			SetPagiNateBtnActive (btnPaginateNext, true);
			SetPagiNateBtnActive (btnPaginatePrev, true);
		}
		
		PnlLoadingShort.self.LoadEnd();
		cor = null;
		yield break;
	}
	
	private IEnumerator LoadAvatarIcon()
	{
		PnlLoadingShort.self.LoadStart();

		int pageRank = pageNum-1;

		// Hides every slot first, so slots past the end of a short last page stay hidden.
		SetAvatarActive = false;
		int avatarCnt = pageRank * objMax;
		while(avatarCnt < pageRank * objMax + objMax){
			// Filling stops at the server's total count.
			if(avatarCnt < AllCount){
				// Textures are cached on the data entries, so revisiting a page loads only the
				// icons not fetched before.
				if(null == data[avatarCnt].texAvatar)
				{
					yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(data[avatarCnt].id , AssetBundleNameConverter.ASSETTYPE.AVATAR), (texture)=>{data[avatarCnt].texAvatar = texture;});

				}
				// The slot index is the position within the page: on page 3 with 12 per page,
				// entry 26 maps to slot 26-24 = 2.
				avatarObj[pageRank==0 ? avatarCnt : avatarCnt-(pageRank*objMax)].SetActive(true);
				avatarObj[pageRank==0 ? avatarCnt : avatarCnt-(pageRank*objMax)].GetComponent<BtnProfileAvatarIcon>().Init(this, btnManager, SoundManager.Instance, data[avatarCnt]);
				if(selectAvatarID == data[avatarCnt].id){
					avatarObj[pageRank==0 ? avatarCnt : avatarCnt-(pageRank*objMax)].GetComponent<BtnProfileAvatarIcon>().SetNormalFrame(true);
				}else{
					avatarObj[pageRank==0 ? avatarCnt : avatarCnt-(pageRank*objMax)].GetComponent<BtnProfileAvatarIcon>().SetNormalFrame();
				}
				// Waits one frame after each filled slot.
				yield return null;
			}

			avatarCnt++;
		}

		PnlLoadingShort.self.LoadEnd();
		cor = null;

		yield break;
	}
	
	public void CloseAvatarCheckDialog()
	{
		DownLoadManager.ResetDic ();
		tweenAvatarSelectDialog.gameObject.SetActive(false);
	}

	/// <summary>
	/// NEXTページへ
	/// </summary>
	public void OnClickNextPage()
	{
		// cor is non-null while LoadAvatarIcon runs, so clicks during a load are ignored.
		if(cor == null){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			// Paging wraps: next from the last page goes to page 1, and previous from page 1 goes
			// to the last page.
			if(pageNum < pageMax){
				pageNum++;
			}else{
				pageNum = 1;
			}
			lblPageNum.text = "Page " + pageNum + "/" + pageMax;
			cor = StartCoroutine(LoadAvatarIcon());
		}
	}
	
	/// <summary>
	/// BACKページへ
	/// </summary>
	public void OnClickPrevPage()
	{
		if(cor == null){
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			if(pageNum > 1){
				pageNum--;
			}else{
				pageNum = pageMax;
			}
			lblPageNum.text = "Page " + pageNum + "/" + pageMax;
			cor = StartCoroutine(LoadAvatarIcon());
		}
	}

	public void OpenAvatarCheckDialog(ProfileAvatarData data){
		// Keeps the clicked button's data object itself; OK later reads its id and texture.
		avatarData = new ProfileAvatarData ();
		avatarData = data;
		texSelectavatar.mainTexture = data.texAvatar;
		lblSelectavatarName.text = "選択中："+ data.avatarName;
	}

	public void AllFrameReset(){
		for (int i = 0; i < avatarObj.Length; i++) {
			avatarObj[i].GetComponent<BtnProfileAvatarIcon>().SetNormalFrame();
		}
	}
	
	public void OnClickCheckDialogOK(){
		// Acts once: marking the shared BtnManager as used also blocks later icon clicks and the
		// cancel sound.
		if(btnManager && !btnManager.GetUsedBtn()){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			btnManager.SetUsedBtn(true);
			if(control)
				control.SetAvatarIcon(avatarData.id , avatarData.texAvatar);	//アバター更新
		}
	}
	
	public void OnClickCheckDialogCancel(){
		if (!btnManager.GetUsedBtn()) {
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CANCEL);
		}
	}

	public void DragStart(){
		start_ = Input.mousePosition.x;
	}
	
	public void DragEnd(){
		end_ = Input.mousePosition.x;
		FrickPage ();
	}

	/// <summary>
	/// ドラッグorフリックでページング
	/// </summary>
	public void FrickPage(){
		if (pageMax != 1) {
			// Positive when the pointer moved left. Start 400 and end 350 give 50 > 30, so the
			// next page loads; a move of 30 pixels or less in either direction does nothing.
			float temp = start_ - end_;
			if (temp > FrickLength) {
				OnClickNextPage ();
			} else if (-FrickLength > temp) {
				OnClickPrevPage ();
			}		
		}
	}
	
	private void SetPagiNateBtnActive(UIButton btn, bool active)
	{
		if(active){
			btn.GetComponent<UIButton>().enabled = true;
			btn.GetComponent<UIButton>().defaultColor = Color.white;
			btn.GetComponent<UIButton>().disabledColor = Color.white;
		}else{
			btn.GetComponent<UIButton>().enabled = false;
			btn.GetComponent<UIButton>().defaultColor = Color.gray;
			btn.GetComponent<UIButton>().disabledColor = Color.gray;
		}
	}
	
	#region GET_AVATAR
	private void GET_AVATAR(ConnectStatus stat, ref ConnectContainer container)
	{
		switch (stat)
		{
		case ConnectStatus.INIT:
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string text = container.text;
			Debug.Log(text);
			jsonData = JsonMapper.ToObject(text);
			
			// Checks that data is present and that both it and its list are non-empty before
			// reading limit, the list entries and all_count.
			if (((IDictionary)jsonData).Contains ("data") && jsonData ["data"] != null && ((ICollection)jsonData ["data"]).Count != 0 && ((ICollection)jsonData ["data"] ["list"]).Count != 0) {
				objMax = int.Parse(jsonData["data"]["limit"].ToString());
				for (int i = 0; i < ((ICollection)jsonData ["data"] ["list"]).Count; i++) {
					ProfileAvatarData avatarData = new ProfileAvatarData ();
					avatarData.id = jsonData ["data"] ["list"] [i] ["avatar_id"].ToString ();
					avatarData.avatarName = jsonData ["data"] ["list"] [i] ["name"].ToString ();
					// Entries are appended, so callers clear data before each request.
					data.Add (avatarData);

				}
				AllCount = int.Parse(jsonData["data"]["all_count"].ToString());
			}
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}
	#endregion
}
