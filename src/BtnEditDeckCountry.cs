/*
 * Drives one faction button on the deck editor's country screen and declares a plain record of
 * per-country values. Init stores the country and unlock IDs, picks the name and button sprites
 * for the country, and shows a cover unless the unlock value is FLAG_ON. SetBrightActive later
 * switches a highlight and sets the cover to its opposite. A click plays a sound and passes both
 * stored IDs to the PnlEditDeckCountrySelect found among the parents, unless the button manager
 * reports a button in use.
 */
using UnityEngine;

public class BtnEditDeckCountry : MonoBehaviour
{
	[SerializeField]
	private UIButton 					btnCountry;
	[SerializeField]
	private UISprite					sprCountryName;
	[SerializeField]
	private GameObject					btnCover;
	[SerializeField]
	private GameObject					sprBright;

	private int							countryID;
	private int							unlockID;
	
	private PnlEditDeckControl			control;
	private BtnManager					btnManager;

	private AudioClip					seClip;
	// Use this for initialization
	void Start()
	{
		// OnClickCountry reads btnManager, so clicks depend on this lookup having run.
		control		= GetComponentInParent<PnlEditDeckControl>();
		btnManager	= control.GetBtnManager();
	}

	void OnDestroy()
	{
		control = null;
		btnManager = null;
	}

	/// <summary>
	/// Normal, pressed and shown sprite are set to the same name, so pressing shows no change. An
	/// ID matching no case, Nation1 included, keeps the sprites already on the objects.
	/// </summary>
	public void Init(int coutry_id, int unLock_id)
	{
		countryID = coutry_id;
		unlockID = unLock_id;

		switch(countryID)
		{
		case (int)CardDetail.Nation.Nation2:		// ラピス
			{
				sprCountryName.spriteName = "name_lapis_02";
				btnCountry.normalSprite = "lapis_03";
				btnCountry.pressedSprite = "lapis_03";
				btnCountry.GetComponent<UISprite>().spriteName = "lapis_03";
				break;
			}
		case (int)CardDetail.Nation.Nation3:		// タオシン
			{
				sprCountryName.spriteName = "name_taosin_02";
				btnCountry.normalSprite = "taosin_03";
				btnCountry.pressedSprite = "taosin_03";
				btnCountry.GetComponent<UISprite>().spriteName = "taosin_03";
				break;
			}
		case (int)CardDetail.Nation.Nation6:		// EG
			{
				sprCountryName.spriteName = "name_eg_02";
				btnCountry.normalSprite = "eg_03";
				btnCountry.pressedSprite = "eg_03";
				btnCountry.GetComponent<UISprite>().spriteName = "eg_03";
				break;
			}
		case (int)CardDetail.Nation.Nation5:		// マグナ
			{
				sprCountryName.spriteName = "name_magna_02";
				btnCountry.normalSprite = "magna_03";
				btnCountry.pressedSprite = "magna_03";
				btnCountry.GetComponent<UISprite>().spriteName = "magna_03";
				break;
			}
		case (int)CardDetail.Nation.Nation4:		// シェド
			{
				sprCountryName.spriteName = "name_shedo_02";
				btnCountry.normalSprite = "shedo_03";
				btnCountry.pressedSprite = "shedo_03";
				btnCountry.GetComponent<UISprite>().spriteName = "shedo_03";
				break;
			}
		}

		// Only FLAG_ON hides the cover; any other value shows it.
		if(unLock_id == (int)MasterDataDefineLabel.BoolType.FLAG_ON)
		{
			btnCover.SetActive(false);
		}
		else
		{
			btnCover.SetActive(true);
		}
	}

	public void SetBrightActive(bool active)
	{
		// The cover always takes the opposite of the highlight, replacing what Init chose from the
		// unlock value.
		sprBright.SetActive(active);

		if(active)
		{
			btnCover.SetActive(false);
		}
		else
		{
			btnCover.SetActive(true);
		}
	}

	public void OnClickCountry()
	{
		// The selection panel is looked up at click time, not cached like control.
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			// 陣営ステータス画面ヘ行く
			GetComponentInParent<PnlEditDeckCountrySelect>().SetCountryData(countryID, unlockID);
		}
	}
}

/// <summary>
/// Plain holder of one country's display values; nothing in this file fills or reads it.
/// </summary>
public class EditDeckCountryData
{
	public int id;					// 国ID
	public string level;			// 国レベル
	public float expNow;			// 国経験値(今の経験値)
	public float expFrom;			// 国経験値(レベルMIN)
	public float expNext;			// 国経験値(レベルMAX)
	public string[] ponDesc;		// ポン追加説明
	public int unLock;				// 陣営解放
}
