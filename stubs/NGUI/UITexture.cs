// Stands in for NGUI's UITexture: a widget showing a texture; texture, material, shader and uv rect are kept as values.
// The material and shader are serialized, as a prefab holds them, so a placeholder gets blank ones.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	[SerializeField] Material mMaterial;
	[SerializeField] Shader mShader;
	Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public Material material { get { return mMaterial; } set { mMaterial = value; } }
	public Shader shader { get { return mShader; } set { mShader = value; } }
}
