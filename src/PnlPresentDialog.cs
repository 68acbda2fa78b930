/*
 * Shows a reward dialog whose content depends on the dialog type: PRESENT and SP_LOGIN list item
 * icons in a grid, DEGREE shows one degree image, and CARD shows one card widget that may play a
 * flip effect. Init fills the title and text, blocks the buttons through BtnManager and starts the
 * matching loader coroutine. The loader fetches textures from asset bundles behind the short
 * loading panel, waits 0.5 s and plays the window scale tween. The buttons stay blocked until
 * OnFinshedTweenDialog, and again from StartChangeLogo to OnFinishedTweenTurnLogo. OK and Close
 * each run their callback once, pop the back-button entry and destroy the dialog.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PnlPresentDialog : MonoBehaviour {

	[SerializeField] private UILabel lblTitle;
    [SerializeField] private UILabel lblText;
	[SerializeField] private TweenScale tweenWindowBg;
	[SerializeField] private UISprite sprTitleBg;
	[SerializeField] private UISprite sprWindowBg;
	[SerializeField] private UISprite sprLogo;
	[SerializeField] private GameObject btnOk;
	[SerializeField] private GameObject btnNotOk;
	[SerializeField] private UISprite btnClose;
	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private UIGrid gridItem;
    [SerializeField] private GameObject scrollBar;
	[SerializeField] private GameObject bottonBtnBg;

	private CommonDialogData commonDialogData;
	private BtnManager btnManager;
	private AudioClip seClip;
	private int itemNum;

	/// <summary>
	/// OnClickClose is registered by name so a back press closes this dialog; both close paths pop
	/// this entry. The used flag set here makes OnClickOk and OnClickClose ignore taps until the
	/// window tween ends.
	/// </summary>
	public void Init(AppConfig.DIALOG_TYPE type,CommonDialogData data,BtnManager btn_manager,SoundManager sound_manager)
	{
        AndroidBackButtonMgr.self.Push(this, "OnClickClose");
        this.btnManager = btn_manager;
		this.btnManager.SetUsedBtn(true);

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

        this.commonDialogData = new CommonDialogData();
		this.commonDialogData = data;

		this.lblTitle.text = data.title;

		if (lblTitle.text.Length == 0) {
			lblTitle.text = "報酬獲得";
		}

        this.lblText.text = data.text;
		this.itemNum = data.itemDataList.Count;

		// The scroll bar shows only for three or more entries: 3 shows it, 2 hides it.
		if (2 < data.itemDataList.Count) {
			this.scrollBar.SetActive(true);
		}
		else
		{
			this.scrollBar.SetActive(false);
		}

		// A type not listed here starts no loader, so the window background is never activated.
		switch(type)
		{
			case AppConfig.DIALOG_TYPE.PRESENT:
				this.StartCoroutine("LoadItemData");
				break;
			case AppConfig.DIALOG_TYPE.DEGREE:
				this.StartCoroutine("LoadDegreeData");
				break;
			case AppConfig.DIALOG_TYPE.CARD:
				this.StartCoroutine("LoadCardData");
				break;
			case AppConfig.DIALOG_TYPE.SP_LOGIN:
				this.StartCoroutine("LoadItemData");
				break;
		}
	}

	/// <summary>
	/// 通常のプレゼントウィンドウの処理
	/// </summary>
	IEnumerator LoadItemData()
	{
		PnlLoadingShort.self.LoadStart();

		int itemCnt = 0; //付与アイテム数

		while(itemCnt < this.commonDialogData.itemDataList.Count)
		{
			//アイテムの情報収集
			PresentItemData itemData = this.commonDialogData.itemDataList[itemCnt];
			string itemAssetName = AssetNameManager.GetIconAssetName(itemData.categoryID, itemData.itemID, AssetNameManager.Size.M);
            // The callback reads itemCnt when it runs, so the texture reaches the right entry only
            // if it is delivered before itemCnt is incremented below.
            yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(itemAssetName, AssetBundleNameConverter.ASSETTYPE.ICON), 
                (Texture texture) => { this.commonDialogData.itemDataList[itemCnt].texIcon = texture; }, false);

			//アイテム表示ウィンドウ
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Common/PresentDialog/WgtPresentItem"));
			this.gridItem.AddChild(obj.transform);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<WgtPresentItem>().Init(this.commonDialogData.itemDataList[itemCnt]);
			obj = null;

			itemCnt++;
		}

		PnlLoadingShort.self.LoadEnd();

		yield return new WaitForSeconds(0.5f);

		this.tweenWindowBg.gameObject.SetActive(true);
		this.tweenWindowBg.enabled = true;
		this.tweenWindowBg.ResetToBeginning();

        // ResetPosition runs one frame after the tween restarts, and only for two or more items.
        yield return null;

        if (2 <= this.itemNum)
        {
            this.scrollView.ResetPosition();
        }
	}

	/// <summary>
	/// 知徳度獲得ウィンドウ
	/// </summary>
	IEnumerator LoadDegreeData()
	{
		PnlLoadingShort.self.LoadStart();

		//受け取った知徳度の画像収集
		string chitokuAssetName = this.commonDialogData.degreeID.ToString("D3");
		Texture chitokuAssetTex = null;
        yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(chitokuAssetName, AssetBundleNameConverter.ASSETTYPE.DEGREE),
            (Texture texture) => { chitokuAssetTex = texture; }, false);

		// If no texture arrives, no degree widget is made and the window opens with only the title
		// and text.
		if(chitokuAssetTex != null)
		{
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Common/PresentDialog/WgtGetDegree"));
			obj.transform.parent = this.sprWindowBg.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<WgtGetDegree>().Init(chitokuAssetTex,this.commonDialogData.degreeGetText);
		}

		PnlLoadingShort.self.LoadEnd();

        yield return new WaitForSeconds(0.5f);

		this.tweenWindowBg.gameObject.SetActive(true);
		this.tweenWindowBg.enabled = true;
		this.tweenWindowBg.ResetToBeginning();

		yield return null;
	}

	/// <summary>
	/// カードウィンドウの処理
	/// </summary>
	IEnumerator LoadCardData()
	{
		PnlLoadingShort.self.LoadStart();

		//カードが偶数だったらアセットとるときに1つ引き下げないといけない
		if (this.commonDialogData.itemDataList[0].cardID % 2 == 0)
        {
			this.SetBtnActive(false);

			string cardAssetName = (this.commonDialogData.itemDataList[0].cardID - 1).ToString();
            yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(cardAssetName, AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.S, AssetBundleNameConverter.PLACE.DECK), 
                (Texture texture) => { this.commonDialogData.itemDataList[0].texIcon = texture; }, false);

			cardAssetName = this.commonDialogData.itemDataList[0].cardID.ToString();
            yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(cardAssetName, AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.S, AssetBundleNameConverter.PLACE.DECK), 
                (Texture texture) => { this.commonDialogData.itemDataList[0].texUnderSideCard = texture; }, false);
		}
		else
        {
			string cardAssetName = this.commonDialogData.itemDataList[0].cardID.ToString();
            yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(cardAssetName, AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.S, AssetBundleNameConverter.PLACE.DECK), 
                (Texture texture) => { this.commonDialogData.itemDataList[0].texIcon = texture; }, false);
		}

		// Init runs only after the window tween restarts; for an even id it spawns the bird
		// effect, which later reaches StartChangeLogo here through WgtGetCard.
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Common/PresentDialog/WgtGetCard"));
		this.gridItem.AddChild(obj.transform);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		PnlLoadingShort.self.LoadEnd();

		yield return new WaitForSeconds(0.5f);

		this.tweenWindowBg.gameObject.SetActive(true);
		this.tweenWindowBg.enabled = true;
		this.tweenWindowBg.ResetToBeginning();

		obj.GetComponent<WgtGetCard>().Init(this.commonDialogData.itemDataList[0],SoundManager.Instance);
		obj = null;
	}

	/// <summary>
	/// Called from WgtGetCard once the bird returns: turns the logo, blocks the buttons and starts
	/// UpdateLogo to swap its sprite mid-turn; OnFinishedTweenTurnLogo undoes all three.
	/// </summary>
	public void StartChangeLogo()
	{
		TweenRotation logoturn = this.sprLogo.GetComponent<TweenRotation>();
		logoturn.enabled = true;
		logoturn.ResetToBeginning();
		this.btnManager.SetUsedBtn(true);
		this.StartCoroutine("UpdateLogo");
	}

	IEnumerator UpdateLogo()
	{
		// The next angle at which the sprite swaps steps 90 → 270 → 360. 360 is a parking value,
		// reset to 90 once the angle falls back below 270, e.g. after wrapping to 0.
		float changeTexRot_Y = 90.0f;
		while(true) {
			//ロゴの角度が変わったら裏面のスプライトに変えていく
			if(changeTexRot_Y <= this.sprLogo.gameObject.transform.localEulerAngles.y) {

				// Only an unflipped logo gets the second sprite; nothing in this class changes the
				// flip.
				if(sprLogo.flip == UIBasicSprite.Flip.Nothing) {
					this.sprLogo.spriteName = "logo_02";
				}

				if(changeTexRot_Y == 90.0f) {
					changeTexRot_Y = 270.0f;
				} else {
					changeTexRot_Y = 360.0f;
				}
			}

			if(changeTexRot_Y == 360.0f) {
				if(this.sprLogo.gameObject.transform.localEulerAngles.y < 270.0f) {
					changeTexRot_Y = 90.0f;
				}
			}

			yield return null;
		}
	}

	public void OnFinishedTweenTurnLogo()
	{
		// Shows OK again and unblocks the buttons once the logo turn ends.
		this.SetBtnActive(true);
		this.btnManager.SetUsedBtn(false);
		this.StopCoroutine("UpdateLogo");
	}

   //ボタンをOKにするか戻るボタンにするか
	public void SetBtnActive(bool active)
	{
		if(active)
		{
			this.btnOk.SetActive(true);
            this.btnNotOk.SetActive(false);
		}
		else
		{
			this.btnOk.SetActive(false);
            this.btnNotOk.SetActive(true);
		}
	}

	public void OnClickOk()
    {
        // Ignored while the dialog is animating or a callback is running.
        if (this.btnManager.GetUsedBtn()) {
            return;
        }
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

		if (this.commonDialogData.okCallback != null)
        {
			this.btnManager.SetUsedBtn(true);
			this.commonDialogData.okCallback();
			this.commonDialogData.okCallback = null;
		}
        AndroidBackButtonMgr.self.Pop();
        Destroy(this.gameObject);
    }

	/// <summary>
	/// Only plays a refusal sound; the not-OK button never closes the dialog.
	/// </summary>
	public void OnClickNotOk()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.NOT_PUSH);
    }

 	public void OnClickClose()
    {
        if (this.btnManager.GetUsedBtn()) {
            return;
        }
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);

		if (this.commonDialogData.closeCallback != null)
        {
			this.btnManager.SetUsedBtn(true);
			this.commonDialogData.closeCallback();
			this.commonDialogData.closeCallback = null;
		}
        AndroidBackButtonMgr.self.Pop();
        Destroy(this.gameObject);
	}

	public void OnFinshedTweenDialog()
	{
		this.btnManager.SetUsedBtn(false);
	}
}
