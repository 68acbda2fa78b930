/*
 * Loads a card's large card texture, using the card id as a string, and shows it in the RawImage
 * when the load calls back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ストーリー会話に出すカードのキャラクターの絵。
/// </summary>
public class CardCharaControl : MonoBehaviour
{
	public RawImage image;

	public void LoadCardChara(long cardId)
	{
		DownLoadManager.self.LoadAssetTexture((tex) =>
		{
			image.texture = tex;
		}, cardId.ToString(), DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L);
	}
}
