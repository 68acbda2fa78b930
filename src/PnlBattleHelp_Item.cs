/*
 * One collapsible entry of the help list: a header label and a body container scaled vertically
 * between 0 (hidden) and 1 (shown). A click toggles the target scale and tweens toward it. While
 * the tween runs, the entry asks the owning dialog to restack all entries every frame, so entries
 * below slide as this one grows or shrinks.
 */
using UnityEngine;
using System.Collections;

public class PnlBattleHelp_Item : MonoBehaviour
{

	//====================================================
	// const.
	//====================================================
	private const int ELEMENT_SPACE = 12;
	/// <summary>
	/// Header height used by GetHeight; ELEMENT_SPACE is added after the header and again after the
	/// body.
	/// </summary>
	private const int ELEMENT_SIZE = 44;

	//====================================================
	// public.
	//====================================================

	public PnlBattleHelp_Dialog pnlBattleHelp_Daialog;

	//====================================================
	// unity onspector value.
	//====================================================
	[SerializeField]
	private	UILabel			lblHead;
	
	[SerializeField]
	private GameObject wgtInfo;

	[SerializeField]
	private GameObject lblText;
	
	//====================================================
	// local.
	//====================================================
	
	private string strHead;
	
	private string strBody;
	
	private float infoScale;
	
	/// <summary>
	/// Target body scale, 0 or 1. OnClick flips it and _InfoTweenEnd snaps to it.
	/// </summary>
	private float headerSize = ELEMENT_SIZE;

	//====================================================
	// interface
	//====================================================
	public float Init(float yy,string _strHead, string _strBody)
	{
		strHead = _strHead;
		strBody = _strBody;
		
		lblHead.text = _strHead;
		
		infoScale = 0;
		
		lblText.GetComponent<UILabel>().text = _strBody;
		
		wgtInfo.transform.localScale = new Vector3(1,infoScale,1);
		
		transform.localScale = Vector3.one;
		transform.localPosition = new Vector3(0,yy,0);
		
		// Starts collapsed, so the returned height is 44+12 = 56 whatever the body.
		return GetHeight ();
	}

	private float GetHeight()
	{
		float height = headerSize + ELEMENT_SPACE;
		
		if (strBody != null)
		{
			// Uses the live y scale, so the height follows the tween. With a label 100 high, scale
			// 0.5 gives 56+56 = 112 and scale 1 gives 168.
			height += wgtInfo.transform.localScale.y * (lblText.GetComponent<UILabel>().height + ELEMENT_SPACE);		
		}

		return height;
	}
	
	public float RePosition(float yy)
	{
		transform.localPosition = new Vector3(0,yy,0);
		
		return GetHeight ();		
	}
	
	public void InfoScaleChange(float scale)
	{
		wgtInfo.gameObject.SetActive(true);
		var tween = wgtInfo.GetComponent<TweenScale>();
		tween.enabled = true;
		// Starts from the current scale, so reversing mid-tween continues from where it is rather
		// than jumping.
		tween.from = wgtInfo.transform.localScale;
		tween.to = new Vector3(1, scale, 1);
		
		tween.ResetToBeginning();
		
		// Set replaces any earlier finish handler, so repeated clicks leave one callback.
		EventDelegate.Set(tween.onFinished, _InfoTweenEnd);
		StartCoroutine( _ResizeItems());

	}
	
	//scale終了後にarea部分を再計算してアイテムたちの位置を調整する
	private void _InfoTweenEnd()
	{
		// Snaps to the exact target, then restacks once more so final positions match final
		// heights.
		wgtInfo.transform.localScale = new Vector3(1,infoScale,1);

		pnlBattleHelp_Daialog.ResizeHelpItems();
	}
	

	private IEnumerator _ResizeItems()
	{
		var scale = wgtInfo.GetComponent<TweenScale>();
		// Restacks every frame while the tween component stays enabled.
		while(scale.enabled)
		{
			pnlBattleHelp_Daialog.ResizeHelpItems();
			yield return null;
		}
	}
	//====================================================
	// callback.
	//====================================================
	public void OnClick()
	{
		// Both branches play the same OK sound; only the target scale differs.
		if(infoScale == 1)
		{
			infoScale = 0;
			ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
		}
		else
		{
			infoScale = 1;
			ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
		}
		
		InfoScaleChange(infoScale);
	}
}
