using UnityEngine;

/// <summary>What the shop's Gungnir page shows of one pack: its art, its text and the player's tickets for it.</summary>
public class GungnirData
{
	public Texture PackTex;
	public Texture TitleTex;
	public Texture PackIllust;
	public Texture PackTicketTex;
	public Texture BoxTicketTex;
	public string PackDescription;
	public int PackTicketNum;
	public BoxTicketData BoxData;
}
