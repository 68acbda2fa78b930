/*
 * Displays one reward row (rank icon, item icon, rank name and item count), plus a highlight
 * object toggled for the player's current rank.
 */
using UnityEngine;

public class WgtRankReward : MonoBehaviour 
{
	[SerializeField]
	public UITexture	texRankIcon;
	[SerializeField]
	public UITexture	texItemIcon;
	[SerializeField]
	public UILabel		lblRankName;
	[SerializeField]
	public UILabel		lblItemNum;
	[SerializeField]
	public GameObject	brightObj;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// OnDestroy is called when the script is destroyed.
	void OnDestroy()
	{
		texRankIcon		= null;
		texItemIcon		= null;
		lblRankName		= null;
		lblItemNum		= null;
	}
	
	public void Init( Texture tex_rank, Texture tex_Item, string rank_name, string item_num )
	{
		// Unity objects test false when null or destroyed, so a missing texture keeps the one
		// already set. A string argument ignores the numeric format, so item_num appears
		// unchanged.
		if( tex_rank ){
			texRankIcon.mainTexture = tex_rank;
		}
		
		if( tex_Item ){
			texItemIcon.mainTexture = tex_Item;
		}
		
		lblRankName.text = rank_name;
		lblItemNum.text = string.Format( "{0:#,##0}", item_num );
	}
	
	public void SetUserNowRankActive( bool active )
	{
		brightObj.SetActive( active );
	}
}
