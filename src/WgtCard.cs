/*
 * Fills one card slot of the three-card reward window with a texture and two labels.
 */
using UnityEngine;

public class WgtCard : MonoBehaviour {
	
	[SerializeField]
	private UITexture texReward;
	[SerializeField]
	private UILabel   lblVoice;
	[SerializeField]
	private UILabel   lblGraphic;

	public void set(Texture tex, string voice, string graphic) {
		texReward.mainTexture = tex;
		lblVoice.text		  = voice;
		lblGraphic.text		  = graphic;
	}
}
