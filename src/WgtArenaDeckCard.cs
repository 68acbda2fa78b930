/*
 * Shows one deck card with its texture and a count label. Init stores the card's id, version and
 * cost, starts the count at 1 and puts those values into the GameObject's name.
 * AddArenaDeckCardNum raises the count for each extra copy. A tap, guarded by the shared
 * BtnManager flag, passes the id and count to the parent deck editor.
 */
using UnityEngine;


/// <summary>
/// アリーナ、デッキウィジット
/// </summary>
public class WgtArenaDeckCard : MonoBehaviour
{
    [SerializeField]
    private UITexture	texCard;
	[SerializeField]
	private UILabel		lblcardNum;

	private string		cardID;
	private int			costNum;
	private int			cardNum;
	private string		verID;
	private BtnManager	btnManager;
	private AudioClip	seClip;

	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(PnlArenaControl control, string id, string ver, int cost_num, Texture tex)
	{
		this.btnManager = control.GetBtnManager();
		this.cardID		= id;
		this.verID		= ver;
		this.costNum	= cost_num;
		this.cardNum	= 1;
		this.lblcardNum.text = this.cardNum.ToString();

		// D2 pads to two digits, so cost 5 gives 05 and version "3" gives 03. int.Parse throws if
		// ver is not an integer string.
		string cost_name = this.costNum.ToString("D2");
		string ver_name = int.Parse(this.verID).ToString("D2");
		string i_cardid = this.cardID.ToString();
		// The three appends build a name such as WgtArenaDeckCard_cost05_ver03_cidABC.
		this.name = "WgtArenaDeckCard";
		this.gameObject.name += "_cost"+cost_name;
		this.gameObject.name += "_ver"+ver_name;
		this.gameObject.name += "_cid"+i_cardid;

		// With a null texture, texCard keeps whatever texture it already had.
		if(tex)
		{
			this.texCard.mainTexture = tex;
		}
	}

	/// <summary>
	/// デッキカード枚数追加
	/// </summary>
	public void AddArenaDeckCardNum()
	{
		this.cardNum++;

		this.lblcardNum.text = this.cardNum.ToString();
	}

	/// <summary>
	/// デッキカードタップ（長押し）
	/// </summary>
	public void OnClickArenaDeckCard()
	{
		if(!this.btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			this.btnManager.SetUsedBtn(true);
			// The editor panel is looked up among the ancestors on every tap, so the card must sit
			// under a PnlArenaEditDeck.
			PnlArenaEditDeck dialog = this.GetComponentInParent<PnlArenaEditDeck>();

			dialog.OpenCardDesc(this.cardID, this.cardNum);
		}
	}

	/// <summary>
	/// カードID取得
	/// </summary>
	public string GetArenaDeckCardID()
	{
		return this.cardID;
	}

	/// <summary>
	/// カードコスト取得
	/// </summary>
	public string GetArenaDeckCardCostNum()
	{
		// The cost and count getters return strings made from the stored ints.
		return this.costNum.ToString();
	}

	/// <summary>
	/// カード数取得
	/// </summary>
	public string GetArenaDeckCardNum()
	{
		return this.cardNum.ToString();
	}

	/// <summary>
	/// テクスチャ画像取得
	/// </summary>
	public Texture GetArenaDeckTexCard()
	{
		return this.texCard.mainTexture;
	}

	/// <summary>
	/// バージョンの取得
	/// </summary>
	public string GetArenaDeckCardVerID()
	{
		return this.verID;
	}
}
