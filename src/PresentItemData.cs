/*
 * One reward entry; ids default to -1 and the textures are filled in by the dialog loaders.
 */
using UnityEngine;

public class PresentItemData
{
    public string itemName = null;
    public int itemNum = 0;
    public int itemID = -1;
    public int categoryID = -1;
    public int cardID = -1; //参照で取ってくるカードはこっち参照
	public Texture texIcon = null;
    public Texture texUnderSideCard = null;
}
