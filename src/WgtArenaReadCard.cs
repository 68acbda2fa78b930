/*
 * Displays a card already read into a deck, taking its texture, count, cost, version and id from
 * ReadCardData. It names its GameObject the same way as the deck card widget. Tapping asks the
 * owning PnlArenaReadDeck to show the enlarged card.
 */
using UnityEngine;


/// <summary>
/// アリーナ、読み込み済みカードウィジット
/// </summary>
public class WgtArenaReadCard : MonoBehaviour
{
    [SerializeField]
    private UITexture	texCard;
    [SerializeField]
    private UILabel		lblCardNum;

	/// <summary>
	/// Starts as an empty ReadCardData, which Init replaces with the caller's object.
	/// </summary>
	public ReadCardData	cardData = new ReadCardData();
	private PnlArenaReadDeck pnlReadDeck;
	private BtnManager	btnManager;

	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// 破棄
	/// </summary>
	private void OnDestroy()
	{
		cardData	= null;
		texCard		= null;
		lblCardNum	= null;
		btnManager	= null;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(PnlArenaReadDeck read_deck, ReadCardData data, BtnManager btn, SoundManager sound)
	{
		this.pnlReadDeck	= read_deck;
		this.cardData		= data;
		this.btnManager		= btn;

		this.texCard.mainTexture = this.cardData.tex;
		this.lblCardNum.text = this.cardData.num;

		// Cost and version arrive as strings and are parsed, then padded, so "7" gives 07.
		// Non-numeric text throws.
		string cost_name	= int.Parse(this.cardData.cost).ToString("D2");
		string ver_name		= int.Parse(this.cardData.ver).ToString("D2");
		string i_cardid		= this.cardData.id.ToString();
		this.name = "WgtArenaDeckCard";
		this.gameObject.name += "_cost"+cost_name;
		this.gameObject.name += "_ver"+ver_name;
		this.gameObject.name += "_cid"+i_cardid;
	}

	/// <summary>
	/// カードタップ
	/// </summary>
	public void OnClickCard()
	{
		// Unlike the deck card, this tap checks the button flag but never sets it.
		if(!this.btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			// Nothing is shown when no read-deck panel was passed to Init.
			if(this.pnlReadDeck)
			{
				this.pnlReadDeck.DispExpandCard(this.cardData.id);
			}
		}
	}
}
