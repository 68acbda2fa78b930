/*
 * Animates one piece of a pack as it breaks apart. It idles until disposeFlag is set, then waits
 * either a fixed delay or until the PnlBuyCard reports GetUpF, depending on halfType. Finally it
 * drifts, spins and fades out, then tells the panel and destroys itself. Drift speeds and starting
 * alpha are drawn at random once per run from the min/max fields. SetBuyCard must be called first,
 * because the HALF_AFTER wait and the end of every run use the panel.
 */
using UnityEngine;
using System.Collections;

public class EffectPackQuad : MonoBehaviour {
	[SerializeField]
	private MeshFilter somefilter;
	[SerializeField]
	private MeshRenderer somerenderer;
	[SerializeField]
	public bool moveflag;
	[SerializeField]
	public bool disposeFlag;
	[SerializeField]
	public TYPE halfType;
	public float wait;
	public float max;
	public float min;
	[SerializeField]
	private float color;
	[SerializeField]
	private float movexmax;
	[SerializeField]
	private float movexmin;
	[SerializeField]
	private float moveymax;
	[SerializeField]
	private float moveymin;
	[SerializeField]
	private float waittime;
	private PnlBuyCard pnlBuyCard;

	/// <summary>
	/// MAX matches neither branch in Moving, so such a piece starts moving as soon as disposeFlag
	/// is set.
	/// </summary>
	public enum TYPE {
		HALF_BEFORE,
		HALF_AFTER,
		MAX
	};

	void Start () {
	
	}

	public void StartMove() {
		StartCoroutine (Moving ());
	}
	
	private IEnumerator Moving() {
		float movex = Random.Range (movexmin, movexmax);
		float movey = Random.Range (moveymin, moveymax);
		// Starting alpha of the vertex colors; it falls by 0.4 per second, so a start of 0.8 fades
		// out in 2 seconds.
		float mata = Random.Range(min,max);
		Mesh m = somefilter.mesh;
		Vector3[] vertices = m.vertices;
		Color[] colors = new Color[vertices.Length];
		while (!disposeFlag) {
			yield return null;
		}
			somerenderer.material.SetFloat("_Lineflag",1f);
		float s = 0;
		float itera_ = 1;
		if (halfType == TYPE.HALF_BEFORE) {
		yield return new WaitForSeconds (wait);
		Vector2[] uv2 = new Vector2[4];
		uv2[0] = new Vector2(0, 0);
		uv2[1] = new Vector2(1, 1);
		uv2[2] = new Vector2(1, 0);
		uv2[3] = new Vector2(0, 1);
			m.uv2 = uv2;
			
		somefilter.mesh = m;		
			itera_ = 1;
		} else if (halfType == TYPE.HALF_AFTER) {
			while(!pnlBuyCard.GetUpF()) {
				yield return null;
			}

		}
		somerenderer.material.SetFloat ("_Lineflag", 4f);
		while (true) {
			// s grows by 0.01 per frame up to 10, which pushes _LineFloat toward 1000 and speeds
			// the upward drift, since that drift is movey times s.
			if (s < 10f) {
				s += 0.01f * itera_;
			}
			somerenderer.material.SetFloat("_LineFloat",s * 100);

			Vector3 pos = gameObject.transform.localPosition;
			pos.x -= movex * Time.deltaTime;
			pos.y += movey * s * Time.deltaTime;
			gameObject.transform.localPosition = pos;

			Quaternion rot = gameObject.transform.localRotation;
			rot.y += 2f * Time.deltaTime;
			gameObject.transform.localRotation = rot;

			mata -= 0.4f * Time.deltaTime;
			for (int i = 0; i < colors.Length; i++) {
				colors [i] = new Color (1, 1, 1, mata);
			}
			m.colors = colors;
			somefilter.mesh = m;

			// Runs once, right before the object is destroyed, so the panel counts each piece
			// exactly once.
			if (mata < 0.0f) {
				pnlBuyCard.AddDisposeCount();
				Destroy(gameObject);
				yield break;
			}

			yield return null;
		}
	}

	public void SetBuyCard(PnlBuyCard pnlBuyCard_) {
		pnlBuyCard = pnlBuyCard_;
	}
}
