using UnityEngine;

/// <summary>
/// One panel of the loading scene's slide show: a country's art, its name, its voice actor's
/// banner and a line of flavour text. StartSlide(true) brings it in, StartSlide(false) takes it out.
/// </summary>
public class PnlDownLoadChara : MonoBehaviour
{
	[SerializeField]
	private UITexture texCountry = null;
	[SerializeField]
	private UITexture texName = null;
	[SerializeField]
	private UITexture texVoice = null;
	[SerializeField]
	private UILabel lblFlaverText = null;
	[SerializeField]
	private TweenAlpha tweenAlpha = null;

	public void Init(Texture country, Texture name, Texture voice, string flaverText)
	{
		texCountry.mainTexture = country;
		texName.mainTexture = name;
		texVoice.mainTexture = voice;
		lblFlaverText.text = flaverText;
		gameObject.SetActive(false);
	}

	public void StartSlide(bool slideIn)
	{
		gameObject.SetActive(true);
		tweenAlpha.from = slideIn ? 0f : 1f;
		tweenAlpha.to = slideIn ? 1f : 0f;
		tweenAlpha.ResetToBeginning();
		tweenAlpha.enabled = true;
	}
}
