/*
 * Scrolls the background material horizontally by lowering its texture X offset by 0.001 each
 * frame from 1 and setting it back to 1 at zero; on destroy, child renderers are removed
 * immediately.
 */
using UnityEngine;

/// <summary>
/// ワールドマップのUVスクロール
/// </summary>
public class WorldMapBg : MonoBehaviour
{
	[SerializeField] private Material MatBg;	// 背景材

	void Start()
	{
		MatBg.mainTextureOffset = new Vector2(1f, 0f);
	}
	
	void OnDestroy()
	{
		Renderer[] rs = this.GetComponentsInChildren<Renderer>();
		foreach ( Renderer r in rs )
		{
			DestroyImmediate( r );
		}
	}

	void Update()
	{
		MatBg.mainTextureOffset -= new Vector2(0.001f, 0.0f);

		if (0.0f >= MatBg.mainTextureOffset.x)
		{
			MatBg.mainTextureOffset = new Vector2(1f, 0f);
		}
	}
}
