// Stands in for NGUI's UITexture: a widget showing a texture; texture, material, shader and uv rect are kept as values.
// No prefab gives it a material or shader, so until one is set it holds a blank one, as a placeholder would.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	[SerializeField] Texture mTexture;
	[SerializeField] Material mMaterial;
	[SerializeField] Shader mShader;
	[SerializeField] bool mMaterialSet, mShaderSet;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public Material material
	{
		get { if (!mMaterialSet) material = new Material(shader) { name = "material" }; return mMaterial; }
		set { mMaterialSet = true; mMaterial = value; }
	}

	public Shader shader
	{
		get { if (!mShaderSet) shader = Shader.Find("shader"); return mShader; }
		set { mShaderSet = true; mShader = value; }
	}
}
