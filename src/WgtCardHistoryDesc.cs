/*
 * Fills one card history row. Init copies the item's title and date into labels, then starts an
 * asynchronous load of a fixed small icon asset and sets it as the texture when the callback runs.
 */
using UnityEngine;

public class WgtCardHistoryDesc : MonoBehaviour
{
    private readonly string ICON_ASSET_NAME = AssetNameManager.GetIconAssetName(1, 0, AssetNameManager.Size.S);

    [SerializeField] private UILabel lblTitle;
    [SerializeField] private UILabel lblDate;
    [SerializeField] private UITexture texIcon;
    
    public void Init(CardHistoryItemData itemData)
    {
        this.lblTitle.text = itemData.title;
        this.lblDate.text = itemData.date;
        
        AssetBundleManager.Instance.LoadAssetAsync<Texture>(ICON_ASSET_NAME, (texture) => {
            this.texIcon.mainTexture = texture;
        }, false);
    }
}
