using UnityEngine;

/// <summary>
/// A shop window that opens by growing from nothing to its size and closes by shrinking back
/// (TweenScale). Callers hook the tween's onFinished, or poll GetMoveEnd.
/// </summary>
public class ShopWindow : MonoBehaviour
{
	public enum WINDOWTWEEN
	{
		OPEN,
		CLOSE
	}

	[SerializeField]
	private TweenScale tweenScale = null;

	private Vector3 openScale = Vector3.one;

	/// <summary>Opens the window to scale.</summary>
	public void Init(Vector3 scale)
	{
		openScale = scale;
		SetTween(WINDOWTWEEN.OPEN);
	}

	public void SetTween(WINDOWTWEEN type)
	{
		gameObject.SetActive(true);
		tweenScale.from = (type == WINDOWTWEEN.OPEN) ? Vector3.zero : openScale;
		tweenScale.to = (type == WINDOWTWEEN.OPEN) ? openScale : Vector3.zero;
		tweenScale.ResetToBeginning();
		tweenScale.enabled = true;
	}

	public bool GetMoveEnd()
	{
		return !tweenScale.enabled || tweenScale.tweenFactor >= 1f;
	}

	public TweenScale GetTweenScale()
	{
		return tweenScale;
	}
}
