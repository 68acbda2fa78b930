// Stands in for NGUI's UIWidget: a drawn element's colour, alpha, depth and size, kept as values (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth = 0;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>What the widget was drawn with: nothing is drawn, so none.</summary>
	public UIDrawCall drawCall { get { return null; } }

	/// <summary>Puts the widget on whole pixels.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}

	/// <summary>Places the centred widget so that its lower left corner is at (x, y), with the given size.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		this.width = Mathf.RoundToInt(width);
		this.height = Mathf.RoundToInt(height);
		transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
	}
}
