/*
 * Loads an NPC's avatar texture by id through DownLoadManager and shows the whole texture as a
 * sprite pivoted at its centre. onLoaded still runs when no Texture2D arrives; the image is then
 * left as it was.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ストーリー会話に出すNPCの絵。絵を読み込んでから呼び出し元に知らせる。
/// </summary>
public class NpcControl : MonoBehaviour
{
	public Image image;

	public void LoadNpc(long npcId, Action onLoaded)
	{
		DownLoadManager.self.LoadAssetTexture((tex) =>
		{
			Texture2D tex2D = tex as Texture2D;
			if (tex2D != null)
			{
				image.sprite = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(0.5f, 0.5f));
			}
			if (onLoaded != null)
			{
				onLoaded();
			}
		}, npcId.ToString(), DownLoadManager.ASSETTYPE.AVATAR);
	}
}
