using UnityEngine;

/// <summary>
/// One card of the bought cards' list (PnlBuyCardSkipDialog): its picture, how many came, a mark
/// for a new card and its rarity's background effect. It turns face up with StartTweenRot; a tap
/// shows it large in the dialog.
/// </summary>
public class SkipDialogCardBase : MonoBehaviour
{
	[SerializeField]
	private UITexture texCard = null;
	[SerializeField]
	private UILabel lblCount = null;
	[SerializeField]
	private GameObject newMark = null;
	[SerializeField]
	private TweenRotation tweenRot = null;

	private BuyCardData data;
	private PnlBuyCardSkipDialog dialog;
	private GameObject effectObj = null;

	public void Init(BuyCardData data_, PnlBuyCardSkipDialog dialog_)
	{
		data = data_;
		dialog = dialog_;
		texCard.mainTexture = data.mainTex;
		lblCount.text = "×" + data.Count.ToString();
		newMark.SetActive(data.NewCard == 1);
		EffectObjectDestroy();
		if (data.EffectBg != null)
		{
			effectObj = NGUITools.AddChild(gameObject, data.EffectBg);
		}
	}

	/// <summary>Turns the card face up; returns how long that takes.</summary>
	public float StartTweenRot()
	{
		tweenRot.from = new Vector3(0f, 90f, 0f);
		tweenRot.to = Vector3.zero;
		tweenRot.ResetToBeginning();
		tweenRot.enabled = true;
		return tweenRot.duration;
	}

	/// <summary>Shows the card blank until its page's data comes.</summary>
	public void InitTex()
	{
		texCard.mainTexture = null;
		lblCount.text = string.Empty;
		newMark.SetActive(false);
		EffectObjectDestroy();
	}

	public void EffectObjectDestroy()
	{
		if (effectObj != null)
		{
			Destroy(effectObj);
			effectObj = null;
		}
	}

	public void OnClickCard()
	{
		if (data == null || texCard.mainTexture == null) return;
		dialog.SetDetailTex(texCard.mainTexture, transform.localPosition);
	}
}
