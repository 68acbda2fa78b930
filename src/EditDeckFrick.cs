/*
 * Detects horizontal swipes for paging. StartFrick records the world-space start point and runs
 * FrickUpdate. FrickUpdate calls the next-page callback on a leftward move and the previous-page
 * callback on a rightward one, each at most once, then stops. StopFrick cancels the loop and
 * clears both callbacks. Awake stores the instance in the static self so card widgets can reach
 * it.
 */
using System.Collections;
using UnityEngine;

public class EditDeckFrick : MonoBehaviour
{
	public delegate void OnFrickNext();

	public delegate void OnFrickPrev();

	public static EditDeckFrick self;

	private Vector3 startTapPosition;

	private Vector3 tapPosition;

	private bool onFrickFlg;

	public OnFrickNext onFrickNextPageCallback;

	public OnFrickPrev onFrickPrevPageCallback;

	private PnlEditDeckControl control;

	private void Awake()
	{
		EditDeckFrick.self = this;
	}

	public void StartFrick(OnFrickNext cb_next, OnFrickPrev cb_prev)
	{
		this.control = base.GetComponent<PnlEditDeckControl>();
		this.onFrickFlg = false;
		this.onFrickNextPageCallback = cb_next;
		this.onFrickPrevPageCallback = cb_prev;
		// The start point is used only for the vertical check; horizontal movement is measured
		// frame to frame.
		this.startTapPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		base.StartCoroutine("FrickUpdate");
	}

	public void StopFrick()
	{
		this.onFrickFlg = false;
		this.onFrickNextPageCallback = null;
		this.onFrickPrevPageCallback = null;
		base.StopCoroutine("FrickUpdate");
	}

	private IEnumerator FrickUpdate()
	{
		while (true)
		{
			this.tapPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			yield return null;
			Vector3 frickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// X is compared with the position one frame earlier, so only a quick move counts. For
			// example, going from x 1.0 to 0.75 in one frame gives -0.25, which turns to the next
			// page.
			float length_X = frickPos.x - this.tapPosition.x;
			float length_Y = frickPos.y - this.startTapPosition.y;
			// In card selection mode, dragging down more than 0.1 from the start ends tracking
			// with no page change.
			if (this.control.editPhase == PnlEditDeckControl.EDIT_DECK_PHASE.SELECT_CARD_MODE && length_Y < -0.1f)
			{
				yield break;
			}
			if (length_X < -0.2f)
			{
				this.onFrickFlg = true;
				if (this.onFrickNextPageCallback != null)
				{
					this.onFrickNextPageCallback();
					this.onFrickNextPageCallback = null;
				}
				break;
			}
			if (0.2f < length_X)
			{
				this.onFrickFlg = true;
				if (this.onFrickPrevPageCallback != null)
				{
					this.onFrickPrevPageCallback();
					this.onFrickPrevPageCallback = null;
				}
				break;
			}
			// This second yield means a new sample pair starts every other frame.
			yield return null;
		}
	}

	/// <summary>
	/// True once a swipe has fired, until the next StartFrick or StopFrick resets it.
	/// </summary>
	public bool GetOnFrick()
	{
		return this.onFrickFlg;
	}
}
