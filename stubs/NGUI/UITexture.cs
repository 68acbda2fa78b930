// Stands in for NGUI's UITexture: a widget showing a texture; texture, material, shader and uv rect are kept as values.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
