/*
 * Shows one present entry in the dialog grid: Init copies the name, the count and the loaded icon
 * from the entry.
 */
using UnityEngine;

public class WgtPresentItem : MonoBehaviour {

	[SerializeField] private UILabel lblItemName;
	[SerializeField] private UILabel lblItemNum;
	[SerializeField] private UITexture texItemIcon;

	void Start()
	{}

	void OnDestroy()
	{
		this.texItemIcon = null;
	}

    public void Init(PresentItemData item_data)
    {
        //テキスト類初期化
        this.lblItemName.text = item_data.itemName;
        // The count is grouped by thousands, e.g. 1500 gives ×  1,500.
        this.lblItemNum.text = "×  " + string.Format("{0:#,##0}",item_data.itemNum);

		this.texItemIcon.mainTexture = item_data.texIcon;
    }
}
