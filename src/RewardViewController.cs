/*
 * Shows one reward as either a card image or an item icon, with an "x{num}" count, on an object
 * instantiated from a Resources prefab. The CreateObject overloads instantiate the prefab; the
 * second also calls SetView, which records the card id, starts an async texture load and sets the
 * label. Only category 1 counts as a card. OnClickCard opens a full-screen card panel only for a
 * card, and only after EnableFullScreenCardView has supplied a parent transform.
 */
using UnityEngine;

/// <summary>
/// 報酬表示係
/// </summary>
public class RewardViewController : MonoBehaviour
{
    /// <summary>
    /// PREFAB_PATH
    /// </summary>
    private const string PREFAB_PATH = "Prefabs/Common/RewardView";
    /// <summary>
    /// NUM_FORMAT
    /// </summary>
    private const string NUM_FORMAT = "x{0}";
    /// <summary>
    /// ItemTexture
    /// </summary>
    [SerializeField]
    private UITexture ItemTexture;
    /// <summary>
    /// CardTexture
    /// </summary>
    [SerializeField]
    private UITexture CardTexture;
    /// <summary>
    /// NumLabel
    /// </summary>
    [SerializeField]
    private UILabel NumLabel;

    /// <summary>
    /// cardID
    /// </summary>
    private int CardId = -1;
    /// <summary>
    /// 詳細ダイアログ用オブジェクト
    /// </summary>
    private Transform FullScreenCardRoot;

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    /// <returns>生成したGameObject</returns>
    public static GameObject CreateObject()
    {
        GameObject res = Resources.Load<GameObject>(PREFAB_PATH);

        GameObject obj = GameObject.Instantiate<GameObject>(res);

        return obj;
    }

    /// <summary>
    /// オブジェクト生成
    /// </summary>
    /// <param name="itemId">itemID</param>
    /// <param name="category">categoryID</param>
    /// <param name="num">アイテム数</param>
    /// <returns>生成したGameObject</returns>
    public static GameObject CreateObject(int itemId, int category, int num)
    {
        GameObject obj = RewardViewController.CreateObject();
        // GetComponent searches only the root object, so the prefab needs this component on its
        // root.
        RewardViewController reward = obj.GetComponent<RewardViewController>();

        reward.SetView(itemId, category, num);

        return obj;
    }

    /// <summary>
    /// ビュー設定
    /// </summary>
    /// <param name="itemId">itemID</param>
    /// <param name="category">categoryID</param>
    /// <param name="num">アイテム数</param>
    public void SetView(int itemId, int category, int num)
    {
        // Non-card categories store -1, which blocks OnClickCard; e.g. category 1 with itemId 1234
        // stores 1234, while category 2 with the same id stores -1.
        this.CardId = this.CategoryIsCard(category) ? itemId : -1;

        this.LoadTexture(itemId, category);

        this.SetNum(num);
    }

    /// <summary>
    /// 詳細ダイアログ表示
    /// </summary>
    /// <param name="root">操作を無効化するパネル</param>
    public void EnableFullScreenCardView(Transform root)
    {
        // Only stores the parent; nothing is shown until OnClickCard runs.
        this.FullScreenCardRoot = root;
    }

    /// <summary>
    /// クリア
    /// </summary>
    public void Clear()
    {
        // CardId and FullScreenCardRoot are left unchanged by Clear.
        this.CardTexture.gameObject.SetActive(false);
        this.ItemTexture.gameObject.SetActive(false);
        this.CardTexture.mainTexture = null;
        this.ItemTexture.mainTexture = null;
        this.NumLabel.text = string.Empty;
    }

    /// <summary>
    /// カードクリック
    /// </summary>
    public void OnClickCard()
    {
        // Both conditions hold only after SetView with category 1 and an earlier
        // EnableFullScreenCardView call.
        if (this.CardId >= 0 && this.FullScreenCardRoot != null)
        {
            var obj = FullScreenCardPanelController.CreateGameObject(this.CardId);
            obj.transform.parent = this.FullScreenCardRoot;
            obj.transform.Reset();
        }
    }

    /// <summary>
    /// 報酬カードアイテム画像読み込み
    /// </summary>
    /// <param name="itemId">itemID</param>
    /// <param name="category">categoryID</param>
    public void LoadTexture(int itemId, int category)
    {
        string assetName = string.Empty;

        // どっちも一旦非表示に
        this.CardTexture.mainTexture = null;
        // Nulling both textures first means an image from an earlier SetView is not left showing
        // while the new asset loads.
        this.ItemTexture.mainTexture = null;

        if(this.CategoryIsCard(category))
        {
            assetName = itemId.ToString();
            assetName = AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.S, AssetBundleNameConverter.PLACE.DECK);
            // The texture is assigned and its object activated only inside this callback, once the
            // asset has arrived.
            AssetBundleManager.Instance.LoadAssetAsync<Texture>(assetName, (texture) =>{
                this.CardTexture.mainTexture = texture;
                this.CardTexture.gameObject.SetActive(true);
            }, false);
        }
        else
        {
            // Icon names go through two steps: AssetNameManager builds an M-size icon name from
            // category and id, then the converter turns it into an icon asset name.
            assetName = AssetNameManager.GetIconAssetName(category, itemId, AssetNameManager.Size.M);
            assetName = AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.ICON);
            AssetBundleManager.Instance.LoadAssetAsync<Texture>(assetName, (texture) =>{
                this.ItemTexture.mainTexture = texture;
				this.ItemTexture.gameObject.SetActive(true);
            }, false);
        }
    }

    /// <summary>
    /// アイテム数設定
    /// </summary>
    /// <param name="num">アイテム数</param>
    public void SetNum(int num)
    {
        // e.g. num 3 shows "x3".
        this.NumLabel.text = string.Format( NUM_FORMAT, num);
    }

    /// <summary>
    /// カードかどうか
    /// </summary>
    /// <param name="category">category</param>
    /// <returns>カードかどうか</returns>
    private bool CategoryIsCard(int category)
    {
        // 1:デッキカード
        return category == 1;
    }
}
