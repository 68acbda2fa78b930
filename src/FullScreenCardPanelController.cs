using UnityEngine;

/// <summary>
/// A card shown over the whole screen (a UIPanel with the card's large texture); a tap on it
/// closes it. CreateGameObject builds one for a card; the caller puts it under its own panel.
/// </summary>
public class FullScreenCardPanelController : MonoBehaviour
{
	private const string PREFAB_PATH = "Prefabs/Common/FullScreenCardPanel";

	[SerializeField]
	private UITexture cardTexture = null;

	public static GameObject CreateGameObject(int cardId)
	{
		GameObject obj = Instantiate(Resources.Load(PREFAB_PATH)) as GameObject;
		FullScreenCardPanelController controller = obj.GetComponent<FullScreenCardPanelController>();
		DownLoadManager.self.LoadAssetTexture(controller.OnLoadTexture, cardId.ToString(), DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L);
		return obj;
	}

	private void OnLoadTexture(Texture tex)
	{
		if (this == null || cardTexture == null) return;
		cardTexture.mainTexture = tex;
	}

	public void OnClickClose()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CANCEL);
		Destroy(gameObject);
	}
}
