// Stands in for NGUI's UIBasicSprite: the flip and fill of sprites and textures, kept as values.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }

	public Flip flip = Flip.Nothing;

	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
