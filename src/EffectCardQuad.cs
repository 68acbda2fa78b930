/*
 * Fades a card quad in. After a delay it sets the mesh's second UV set and clears the vertex
 * colors' alpha, then switches a shader mode. It then raises the material's brightness each frame
 * and reports to its EffectShopCard when done. SetEffectShop must be called before the fade ends.
 */
using UnityEngine;
using System.Collections;

public class EffectCardQuad : MonoBehaviour {
	[SerializeField]
	private MeshFilter somefilter;
	[SerializeField]
	private MeshRenderer somerenderer;
	public bool moveflag = false;
	public float wait = 0;
	[SerializeField]
	private float waittime = 0;
	private EffectShopCard effectShopCard;

	public void StartMove() {
		StartCoroutine (Moving ());
	}

	private IEnumerator Moving() {
		Mesh m = somefilter.mesh;
		Vector3[] vertices = m.vertices;
		Color[] colors = new Color[vertices.Length];
		yield return new WaitForSeconds (wait);
		// Unity requires uv2 to have one entry per vertex, so the mesh must be a four-vertex quad.
		Vector2[] uv2 = new Vector2[4];
		uv2[0] = new Vector2(0, 0);
		uv2[1] = new Vector2(1, 1);
		uv2[2] = new Vector2(1, 0);
		uv2[3] = new Vector2(0, 1);
		
		m.uv2 = uv2;

		somerenderer.material.SetInt ("_Lineflag", 2);

		for (int i = 0; i < colors.Length; i++) {
			colors [i] = new Color (1, 1, 1, 0);
		}
		m.colors = colors;
		somefilter.mesh = m;
		float s = 0;
		yield return new WaitForSeconds (waittime);
		while (true) {
			// Brightness climbs by 0.1 per frame, so it passes 1 after about ten frames, and then
			// the card is reported once.
			if (s <= 1f) {
			s += 0.1f;
				somerenderer.material.SetFloat("_Brightness",s);
			} else {
				effectShopCard.AddDisposeCount();
				yield break;
			}
			yield return null;
		}
	}

	public void SetEffectShop(EffectShopCard effectShopCard_) {
		effectShopCard = effectShopCard_;
	}
}
