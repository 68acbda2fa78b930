/*
 * Shows a dialog listing the items of a LoginDialogData. Init locks the shared BtnManager, plays
 * the open sound, fills both labels and sizes the background from the item count, then starts
 * LoadItemData. That coroutine downloads each item's icon between PnlLoadingShort's LoadStart and
 * LoadEnd calls. For each icon it adds a WgtPresentItem row to the grid, and only after all rows
 * exist does it show and restart the window's scale tween. The lock stays set until
 * OnFinshedTweenDialog clears it, so OnClickOk and OnClickClose do nothing before that call; each
 * of them destroys the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlLoginDialog : MonoBehaviour 
{
	[SerializeField]
	private UILabel 								lblText;
	[SerializeField]
	private UILabel 								lblMessage;
	[SerializeField]
	private TweenScale 								tweenWindowBg;
	[SerializeField]
	private UISprite								sprWindowBg;
	[SerializeField]
	private UIScrollView							scrollView;
	[SerializeField]
	private UIGrid 									gridItem;
	[SerializeField]
	private GameObject 								scrollBar;
	
	private LoginDialogData							dialogData;
	private BtnManager								btnManager;
	private SoundManager							soundManager;
	private AudioClip								seClip;
	
	public void Init( LoginDialogData data ,BtnManager btn_manager, SoundManager sound_manager )
	{
		btnManager = btn_manager;
		btnManager.SetUsedBtn( true );
		soundManager = sound_manager;
		
		tweenWindowBg.gameObject.SetActive( false );
		seClip = soundManager.GetSeCrip( SoundConfig.SE_Type.WINDOW_OPEN );
		soundManager.PlaySE( seClip, false, 1.0f, false );
		
		dialogData = new LoginDialogData();
		dialogData = data;
		lblText.text = dialogData.text;
		lblMessage.text = dialogData.message;
		
		// With fewer than four items the background grows by (count − 1) × 118 and the scroll bar
		// is hidden: 3 items add 236 and 1 item adds 0. With four or more items the height is
		// fixed at 620 and the scroll bar is shown.
		if( data.itemDataList.Count < 4 ){
			int height = data.itemDataList.Count*118 - 118;
			sprWindowBg.height += height;
			scrollBar.SetActive( false );
		}else{
			int height = 620;
			sprWindowBg.height = height;
			scrollBar.SetActive( true );
		}
		
		StartCoroutine("LoadItemData");
	}
	
	private IEnumerator LoadItemData()
	{
		PnlLoadingShort.self.LoadStart();
		
		int itemCnt = 0;
		while( itemCnt < dialogData.itemDataList.Count ){
			// The asset name is built from the three-digit category and item ids, e.g. category 2
			// and item 15 give "icon_c002_id015_m".
			string assetName = "icon_c"+dialogData.itemDataList[itemCnt].categoryID.ToString("D3");
			assetName += "_id"+dialogData.itemDataList[itemCnt].itemID.ToString("D3")+"_m";
			DownLoadManager.self.SetResource( assetName,
			                                 DownLoadManager.ASSETTYPE.ICON,
			                                 DownLoadManager.SIZE.MAX, 
			                                 DownLoadManager.PLACE.MAX, 
			                                 DownLoadManager.VOICE.MAX );
			DownLoadManager.self.LoadStart();
			// Polls once a frame until the download finishes, so icons load strictly one at a
			// time, in list order.
			while( !DownLoadManager.self.GetLoadEnd() )	{ yield return null; }
			Texture texIcon = DownLoadManager.self.GetTexture( assetName,
			                                                  DownLoadManager.ASSETTYPE.ICON,
			                                                  DownLoadManager.SIZE.MAX, 
			                                                  DownLoadManager.PLACE.MAX, 
			                                                  DownLoadManager.VOICE.MAX );
			dialogData.itemDataList[itemCnt].texIcon = texIcon;
			texIcon = null;
			
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PresentDialog/WgtPresentItem")) as GameObject;
			gridItem.AddChild( obj.transform );
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent< WgtPresentItem >().Init( dialogData.itemDataList[itemCnt] );
			obj = null;
			itemCnt++;
		}
		
		PnlLoadingShort.self.LoadEnd();
		
		yield return new WaitForSeconds( 0.5f );
		tweenWindowBg.gameObject.SetActive( true );
		tweenWindowBg.enabled = true;
		tweenWindowBg.ResetToBeginning();
		
		yield return null;
		scrollView.ResetPosition();
	}
	
	public void OnClickOk()
	{
		if( !btnManager.GetUsedBtn() ){
			seClip = soundManager.GetSeCrip( SoundConfig.SE_Type.OK );
			soundManager.PlaySE( seClip, false, 1.0f, false );
			// The lock is set before the callback runs and is not cleared here. The callback is
			// dropped afterwards, and the dialog is destroyed whether or not one was given.
			if( dialogData.okCallback != null ){
				btnManager.SetUsedBtn( true );
				dialogData.okCallback();
				dialogData.okCallback = null;
			}
			Destroy( gameObject );
		}
	}
	
	public void OnClickClose()
	{
		if( !btnManager.GetUsedBtn() ){
			seClip = soundManager.GetSeCrip( SoundConfig.SE_Type.WINDOW_CLOSE );
			soundManager.PlaySE( seClip, false, 1.0f, false );
			Destroy( gameObject );
		}
	}
	
	public void OnFinshedTweenDialog()
	{
		btnManager.SetUsedBtn( false );
	}
}
