/*
 * Shows the contents and probability table for the pack selected in the shop. Start registers the
 * panel with the Android back-button manager, and OnClickBackButton pops it, plays the close sound
 * and destroys the panel.
 */
using UnityEngine;
using System;

/// <summary>
/// パックに入っている内容・確率表
/// </summary>
public class PnlPackProvides : MonoBehaviour {
	[SerializeField] UILabel[] LblProbability;
	[SerializeField] UITexture[] TexTitle;
	private enum LabelType
	{
		Pack		,
		BoxPack		,
		GCPack		,
		GCHit		,
	};
	AudioClip	seClip;

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start ()
	{
		AndroidBackButtonMgr.self.Push(this, "OnClickBackButton");
		// Every title texture shows the title of the currently selected pack.
		for (int i = 0; i < TexTitle.Length; i++) {
			TexTitle [i].mainTexture = PnlShopControl.self.TitleTex [PnlShopControl.self.SelectPack];
		}
	}

	/// <summary>
	/// Each label reads the element at its LabelType index, so Probability must hold at least four
	/// entries.
	/// </summary>
	public void Init (String[] Probability = null) {
		LblProbability [(int)LabelType.Pack]		.text = Probability [(int)LabelType.Pack];
		LblProbability [(int)LabelType.BoxPack]		.text = Probability [(int)LabelType.BoxPack];
		LblProbability [(int)LabelType.GCPack]		.text = Probability [(int)LabelType.GCPack];
		LblProbability [(int)LabelType.GCHit]		.text = Probability [(int)LabelType.GCHit];
	}	
	/// <summary>
	/// ダイアログを消
	/// </summary>
	public void OnClickBackButton ()
	{
		// This Pop pairs with the Push in Start and must come before Destroy.
		AndroidBackButtonMgr.self.Pop();
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		Destroy(this.gameObject);
	}
}
