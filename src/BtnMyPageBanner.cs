/*
 * Shows a banner texture on a UITexture, keeping the previous one when given null.
 */
using UnityEngine;

public class BtnMyPageBanner : MonoBehaviour {

	[SerializeField] UITexture texBanner;
	

	public void Init(Texture2D texture) {
        if (texture != null) {
            texBanner.mainTexture = texture;
        }

	}
	
	public void OnClickBanner() {
	}

	void OnDrag() {
	}
}
