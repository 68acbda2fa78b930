/*
 * Fills a card description dialog with a card image and its text fields, then closes it on a
 * screen tap. A tap locks the shared BtnManager, plays a close sound and runs the dialog's alpha
 * tween from 1 to 0. OnFinishedFadeScreen then unlocks the buttons and, because the tap set
 * deleteFlg, destroys the dialog.
 */
using UnityEngine;

public class PnlContinuLoginCardDesc : MonoBehaviour
{
    [SerializeField]
	private UITexture	texCard;
	[SerializeField]
	private UILabel		lblKeyWordText;
	[SerializeField]
	private UILabel		lblFlavorText;
	[SerializeField]
	private UILabel		lblVoiceName;
	[SerializeField]
	private UILabel		lblGraphicName;
	[SerializeField]
	private UILabel		lblBgmName;
	[SerializeField]
	private TweenAlpha 	wgtCardDescDialog;
	
	private BtnManager	btnManager				= null;
	private bool	deleteFlg			= false;

	void Start() {

	}
	
	void OnDestroy() {
		texCard = null;
	}
	
	public void Init(
		BtnManager btn,
		SoundManager sound,
		Texture tex_card,
		string key,
		string flavor,
		string voice,
		string graphic,
		string bgm
	) {
		btnManager			= btn;
		texCard.mainTexture	= tex_card;
		lblKeyWordText.text	= key;
		lblFlavorText.text	= flavor;
		lblVoiceName.text	= voice;
		lblGraphicName.text	= graphic;
		
		bool isActiveBgm	= false;
		// An empty bgm string hides the BGM label. bgm must not be null, since its Length is read.
		if(bgm.Length > 0) {
			isActiveBgm		= true;
			lblBgmName.text	= bgm;
		}
		lblBgmName.gameObject.SetActive(isActiveBgm);
		
		// The keyword frame is the nearest UISprite above the label. It is hidden when the keyword
		// is empty; otherwise it is shown and its scroll view is reset to the start.
		UISprite sprKeyWordTextFrame	= lblKeyWordText.GetComponentInParent<UISprite>();
		if(lblKeyWordText.text.Length == 0) {
			sprKeyWordTextFrame.gameObject.SetActive(false);
		} else {
			sprKeyWordTextFrame.gameObject.SetActive(true);
			lblKeyWordText.GetComponentInParent<UIScrollView>().ResetPosition();
		}
		
	}
	
	public void OnFinishedFadeScreen() {
		btnManager.SetUsedBtn(false);
		if(deleteFlg) {
			Destroy(this.gameObject);
		}
	}
	
	public void OnClickScreen() {
		if(!btnManager.GetUsedBtn()) {
			btnManager.SetUsedBtn(true);
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			
			// 終了する
			deleteFlg					= true;
			wgtCardDescDialog.from		= 1f;
			wgtCardDescDialog.to			= 0f;
			wgtCardDescDialog.enabled	= true;
			wgtCardDescDialog.ResetToBeginning();
		}
	}
}
