using UnityEngine;

/// <summary>
/// 読み込みデッキのカードリストの表示部分
/// </summary>
public class WgtReadCard : MonoBehaviour
{
	//-- カード画像.
	[SerializeField]
	private UITexture   texCard;

	//-- カードの番号表示.
	[SerializeField]
	private UILabel		lblCardNum;

	//--読み込みデッキ.
	private PnlReadDeck pnlReadDeck;

	//-- カードデータ.
	public ReadCardData		cardData = new ReadCardData();

	/// <summary>
	/// Drops references to the card data and widgets when destroyed.
	/// </summary>
	void OnDestroy()
	{
		//-- データの解放.
		cardData = null;
		texCard = null;
		lblCardNum = null;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="read_deck">Read deck.</param>
	/// <param name="data">Data.</param>
	public void Init(PnlReadDeck read_deck, ReadCardData data)
	{
		//-- 読み込みデッキのセット.
		if(read_deck) pnlReadDeck = read_deck;

		//-- カードデータのセット.
		cardData = data;

		//-- カード画像のセット.
		texCard.mainTexture = cardData.tex;

		//-- カードの番号.
		lblCardNum.text = cardData.num;
	}

	/// <summary>カードをクリック.</summary>
	public void OnClickCard()
	{
		//-- SE鳴らす.
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false);

		//-- カードの拡大を行う.
		if(pnlReadDeck && cardData.isVisible)
		{
			pnlReadDeck.DispExpandCard(cardData.id);
		}
	}
}
