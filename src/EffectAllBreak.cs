/*
 * Flies an object along a quadratic Bezier curve for about one second of frame time, then tells
 * the dialog to start the add-bit effect for the stored rarity and destroys itself; Init must run
 * before Update reaches the end.
 */
using UnityEngine;

/// <summary>
/// 同一カード破壊サービスのビット移動演出
/// </summary>
public class EffectAllBreak : MonoBehaviour
{
	private PnlCraftAllBreakDialog		craftDialog;		//-- 同一カード破壊ダイアログ.

	//-- レアリティID.
	private int							rareID;
	private Vector3						startPos;
	private Vector3						endPos;
	private	Vector3						controlPos;
	private	float						t;

	void Start()
	{
	}

	void OnDestroy()
	{
		//-- 同一カード破壊ダイアログの解放.
		craftDialog = null;
	}

	public void Init(PnlCraftAllBreakDialog dialog, int rare_id, Vector3 pos_s, Vector3 pos_e)
	{
		craftDialog = dialog;
		rareID = rare_id;
		startPos = pos_s;
		endPos = pos_e;
		endPos.x -= 130.0f;
		// The end X is shifted left by 130 first, and the control point is built from coordinate
		// differences: start (100,50) and end (330,-50) give end (200,-50) and control (100,100).
		controlPos = new Vector3(
			endPos.x - startPos.x,
			startPos.y - endPos.y,
			0);
	}

	void Update()
	{
		if(t < 1.0f)
		{
			t += Time.deltaTime;

			Vector3 pos = new Vector3(
							(1 - t)*(1-t) * startPos.x + 2*(1-t) * t * controlPos.x + t*t*endPos.x,
							(1 - t)*(1-t) * startPos.y + 2*(1-t) * t * controlPos.y + t*t*endPos.y, 
							0
							);

			transform.localPosition = pos;
		}
		else
		{
			craftDialog.StartAddBitEffect(rareID);

			gameObject.SetActive(false);
			Destroy (gameObject);
		}
	}

}
