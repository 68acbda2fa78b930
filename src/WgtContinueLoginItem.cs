/*
 * One day's cell in the continuous-login bonus display. Init takes the controlling
 * PnlContinueLogin and its button manager, then sets the icons, the ordinal day label, the frame
 * and the quantity. StartGetEffect and StartNextEffect spawn effect prefabs that later call
 * FinishGetEffect or FinishNextEffect. Those two pass the item type, frame-derived get type and
 * textures on to the panel. For cards, SetCardID makes the icon tappable and SetCardDate stores
 * the texts, so a tap loads the large card texture and opens a description panel while holding the
 * shared button lock.
 */
using UnityEngine;
using System.Collections;

public class WgtContinueLoginItem : MonoBehaviour
{
	/// <summary>
	/// These are the frame_type values Init handles: 1 gives the gold frame, 2 the silver frame,
	/// and any other value hides the frame and uses NOMAL.
	/// </summary>
	private const int		DISP_GOLD		= 1;
	private const int		DISP_SILVER		= 2;

	[SerializeField]
	private UITexture		texItemIcon;
	[SerializeField]
	private UITexture		texCardIcon;
	[SerializeField]
	private UISprite		sprCount;
	[SerializeField]
	private UILabel			lblItemNum;
	[SerializeField]
	private UILabel			lblCount;
	[SerializeField]
	private UISprite		sprFrame;
	[SerializeField]
	private GameObject		sprBright;
	[SerializeField]
	private GameObject		sprGotItemIcon;

	private PnlContinueLogin	pnlContinueLogin;

	private AppConfig.CON_LOG_ITEM_TYPE			itemType;
	private AppConfig.CON_LOG_ITEM_GET_TYPE		getType;
	private string								itemNum;
	private BtnManager							btnManager;
	private string								cardID;

	private string								keyWord			= string.Empty;
	private string								flavorTxt		= string.Empty;
	private string								voiceTxt		= string.Empty;
	private string								graphicTxt		= string.Empty;
	private string								bgmName			= string.Empty;


	void Awake()
	{
		// The icon cannot be tapped until SetCardID turns this collider on.
		texItemIcon.GetComponent<BoxCollider>().enabled	= false;
		texCardIcon.gameObject.SetActive(false);
	}

	void Start()
	{
	}

	void OnDestroy()
	{
		texItemIcon	= null;
		lblItemNum	= null;
		btnManager	= null;
	}


	public void Init(PnlContinueLogin control, AppConfig.CON_LOG_ITEM_TYPE item_type, int count, int frame_type, string item_num, Texture tex_icon, Texture tex_card = null)
	{
		pnlContinueLogin	= control;
		btnManager			= control.GetLoginBonusBtnManager();

		itemType		= item_type;
		// For cards, both textures and the bright sprite are set only when tex_card is non-null. A
		// null tex_card leaves even the item icon unchanged.
		if (itemType == AppConfig.CON_LOG_ITEM_TYPE.CARD){
			if (tex_card != null){
				texCardIcon.gameObject.SetActive(true);
				texCardIcon.mainTexture	= tex_card;
				texItemIcon.mainTexture	= tex_icon;
				sprBright.SetActive(true);
			}
		}else{
			if (tex_icon != null){
				texItemIcon.mainTexture	= tex_icon;
				sprBright.SetActive(false);
			}
		}

		// Only 1 to 3 get st, nd and rd. Any other value, including 0 or a negative, gets th, so 4
		// shows as 4th.
		if (count == 1){
			lblCount.text	= count.ToString() + "st";
		}else if (count == 2){
			lblCount.text	= count.ToString() + "nd";
		}else if (count == 3){
			lblCount.text	= count.ToString() + "rd";
		}else{
			lblCount.text	= count.ToString() + "th";
		}

		sprFrame.gameObject.SetActive(true);
		switch (frame_type){
		case DISP_GOLD:
			sprFrame.spriteName	= "gold_frame";
			getType				= AppConfig.CON_LOG_ITEM_GET_TYPE.GOLD;
			break;

		case DISP_SILVER:
			sprFrame.spriteName	= "silver_frame";
			getType				= AppConfig.CON_LOG_ITEM_GET_TYPE.SILVER;
			break;

		default:
			sprFrame.gameObject.SetActive(false);
			getType				= AppConfig.CON_LOG_ITEM_GET_TYPE.NOMAL;
			break;
		}

		itemNum			= item_num;
		// The quantity string is shown after a multiplication sign, so "5" becomes ×5.
		lblItemNum.text	= "×" + itemNum;
	}

	public void StartGetEffect()
	{
		GameObject getEffect =  Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/ContinueLoginBonus/WgtConLoginItemGetEffect")) as GameObject;
		getEffect.transform.parent			= gameObject.transform;
		getEffect.transform.localPosition	= Vector3.zero;
		getEffect.transform.localScale		= Vector3.one;
		getEffect.GetComponent<WgtConLoginItemGetEffect>().Init(SoundManager.Instance);
	}

	public void FinishGetEffect()
	{
		// The card texture is forwarded only for card items, and the others pass null.
		if (itemType == AppConfig.CON_LOG_ITEM_TYPE.CARD){
			pnlContinueLogin.DispTodayItemDesc(itemType, getType, texItemIcon.mainTexture, texCardIcon.mainTexture);
		}else{
			pnlContinueLogin.DispTodayItemDesc(itemType, getType, texItemIcon.mainTexture, null);
		}
	}

	public void StartNextEffect()
	{
		GameObject nextEffect =  Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/ContinueLoginBonus/WgtConLoginItemNextEffect")) as GameObject;
		nextEffect.transform.parent				= gameObject.transform;
		nextEffect.transform.localPosition		= Vector3.zero;
		nextEffect.transform.localScale			= Vector3.one;
		nextEffect.GetComponent<WgtConLoginItemNextEffect>();
	}

	public void FinishNextEffect()
	{
		if (itemType == AppConfig.CON_LOG_ITEM_TYPE.CARD){
			pnlContinueLogin.DispNextItemDesc(itemType, getType, texItemIcon.mainTexture, texCardIcon.mainTexture);
		}else{
			pnlContinueLogin.DispNextItemDesc(itemType, getType, texItemIcon.mainTexture, null);
		}
	}

	public void SetActiveGotIcon(bool active)
	{
		sprGotItemIcon.SetActive(active);
		// Whatever the argument, this disables the button and collider, hides the bright sprite
		// and greys the icons, count sprite and quantity. Only the got marker follows active.
		texItemIcon.GetComponent<UIButton>().enabled		= false;
		texItemIcon.GetComponent<BoxCollider>().enabled	= false;

		sprBright.SetActive(false);

		texItemIcon.color	= Color.gray;
		texCardIcon.color	= Color.gray;

		sprCount.color	= Color.gray;
		lblItemNum.color	= Color.gray;
	}

	public void SetCardID(string card_id)
	{
		cardID								= card_id;
		texItemIcon.GetComponent<BoxCollider>().enabled	= true;
	}

	public void OnClickItemIcon()
	{
		// The shared lock blocks repeat taps. This method never releases it and instead passes
		// btnManager to the description panel.
		if (!btnManager.GetUsedBtn()){
			btnManager.SetUsedBtn(true);
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			StartCoroutine("LoadCardTex");
		}
	}

	public void SetCardDate(string key, string flavor, string voice, string graphic, string bgm)
	{
		keyWord		= key;
		flavorTxt	= flavor;
		voiceTxt	= voice;
		graphicTxt	= graphic;
		bgmName		= bgm;
	}

	IEnumerator LoadCardTex()
	{
		string			assetName		= cardID;

		// This requests the card at size L and polls every frame until the download manager
		// reports that loading has ended.
		DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
		DownLoadManager.self.LoadStart();
		while (!DownLoadManager.self.GetLoadEnd()){
			yield return null;
		}

		Texture			texCard			= DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
		yield return null;

		GameObject		obj				= Instantiate(Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/PnlContinuLoginCardDesc")) as GameObject;
		// The description panel is parented to PnlContinueLogin, not to this item.
		obj.transform.parent			= pnlContinueLogin.gameObject.transform;
		obj.transform.localPosition		= Vector3.zero;
		obj.transform.localScale		= Vector3.one;

		obj.GetComponent<PnlContinuLoginCardDesc>().Init(btnManager, SoundManager.Instance, texCard, keyWord, flavorTxt, voiceTxt, graphicTxt, bgmName);
	}
}
