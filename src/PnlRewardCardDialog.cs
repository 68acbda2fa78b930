/*
 * Shows a card reward dialog for the REWARD_CARD type. Init fills the title, blocks the buttons
 * and starts LoadCardData. The loader fetches the card textures, places a WgtRewardCard in the
 * grid, scales the window in and then initialises the widget. OK and Close are ignored while the
 * buttons are blocked; otherwise each runs its callback once, pops the back-button entry
 * registered in Init and destroys the dialog.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PnlRewardCardDialog : MonoBehaviour {

	[SerializeField] private UILabel lblTitle;
	[SerializeField] private UILabel lblText;
	[SerializeField] private TweenScale tweenWindowBg;
	[SerializeField] private UISprite sprTitleBg;
	[SerializeField] private UISprite sprWindowBg;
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

	public void Init(AppConfig.DIALOG_TYPE type,CommonDialogData data,BtnManager btn_manager,SoundManager sound_manager)
	{
		// OnClickClose is registered by name so a back press closes this dialog.
		AndroidBackButtonMgr.self.Push(this, "OnClickClose");
		this.btnManager = btn_manager;
		// The buttons stay blocked until OnFinshedTweenDialog runs at the end of the window tween.
		this.btnManager.SetUsedBtn(true);

		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

		this.commonDialogData = new CommonDialogData();
		this.commonDialogData = data;

		this.lblTitle.text = data.title;

		if (lblTitle.text.Length == 0) {
			lblTitle.text = "報酬獲得";
		}

		// The scroll bar shows only for three or more entries.
		if (2 < data.itemDataList.Count) {
			this.scrollBar.SetActive(true);
		}
		else
		{
			this.scrollBar.SetActive(false);
		}

		// Any other type starts no loader, so the window is never shown.
		switch(type)
		{
			case AppConfig.DIALOG_TYPE.REWARD_CARD:
				this.StartCoroutine("LoadCardData");
				break;
		}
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

		// The widget is created here, but its Init waits until the window tween starts after the
		// 0.5 s pause.
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Common/PresentDialog/WgtRewardCard"));
		this.gridItem.AddChild(obj.transform);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		PnlLoadingShort.self.LoadEnd();

		yield return new WaitForSeconds(0.5f);

		this.tweenWindowBg.gameObject.SetActive(true);
		this.tweenWindowBg.enabled = true;
		this.tweenWindowBg.ResetToBeginning();

		// Only entry 0 is used; any further entries in the list are not read here.
		obj.GetComponent<WgtRewardCard>().Init(this.commonDialogData.itemDataList[0], SoundManager.Instance);
		obj = null;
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
	/// Plays a refusal sound only.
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

		// Runs the close callback once and blocks the buttons while it runs; the dialog is
		// destroyed even without a callback.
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
