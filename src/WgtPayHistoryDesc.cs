/*
 * One row of the purchase history list; Init copies an item's name, price, date and already loaded
 * icon texture into the row's labels and texture.
 */
using UnityEngine;

/// <summary>
/// チップ購入履歴アイテムテキスト制御クラス
/// </summary>
public class WgtPayHistoryDesc : MonoBehaviour
{
    //各項目テキストValue
    [SerializeField]
    private UITexture texIcon;
    [SerializeField]
    private UILabel   lblTitle;
    [SerializeField]
    private UILabel   lblPrice;
    [SerializeField]
    private UILabel   lblDate;

	void Start()
	{

	}

    /// <summary>
    /// アイテム情報初期設定
    /// </summary>
    public void Init(PayHistoryItemData itemData)
    {
        lblTitle.text = itemData.name;
        lblPrice.text = itemData.price;
        lblDate.text  = itemData.date;
        texIcon.mainTexture = itemData.texIcon;
    }
}
