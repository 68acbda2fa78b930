/*
 * Holds one banner's texture with an integer id and string kind and link ids.
 */
using UnityEngine;

public class MyPageBannerData
{
	public int				createID;
	public Texture			tex;
	public string			kindID;
	public string			linkID;
}
