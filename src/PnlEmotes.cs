/*
 * Runs one side's emote menu. The selectable emote parts open and close as a group, and a single
 * action part shows the chosen emote. Each SwitchWindow call records its window type, and a
 * running coroutine stops once the type no longer matches, so the newest call wins. Closing the
 * menu with an emote chosen sends it when ConnectRpc returns 2, then plays it through EMOTE_IN.
 * Finishing EMOTE_OUT resets the emote to MAX, so it is sent only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlEmotes : MonoBehaviour
{
	public enum WIDNOWTYPE
	{
		IN,
		OUT,
		EMOTE_IN,
		EMOTE_OUT,
		MAX
	}

	private UIControl uiControl;

	private PnlTopUI pnlTopUI;

	[SerializeField]
	private UIPanel uiPanel;

	[SerializeField]
	private GameObject partsHolder;

	[SerializeField]
	private int emotesCount;

	/// <summary>
	/// Decides which edge the menu sits on; the default MAX leaves partsHolder where it is.
	/// </summary>
	[SerializeField]
	private ConnectControl.STATUS status = ConnectControl.STATUS.MAX;

	[SerializeField]
	private PnlEmotes.WIDNOWTYPE windowType = PnlEmotes.WIDNOWTYPE.MAX;

	[SerializeField]
	private TCGCommon.EMOTES emotes = TCGCommon.EMOTES.MAX;

	[SerializeField]
	private WgtEmotesParts[] emotesParts_ = new WgtEmotesParts[5];

	[SerializeField]
	private WgtEmotesParts[] actionEmotesParts_ = new WgtEmotesParts[1];

	public void Init(UIControl uiContol_, PnlTopUI pnlTopUI_, ConnectControl.STATUS status_)
	{
		this.uiControl = uiContol_;
		this.pnlTopUI = pnlTopUI_;
		this.status = status_;
		this.SetEmotesCount(0);
		this.PartsInit();
	}

	private void PartsInit()
	{
		PnlEmotes component = base.GetComponent<PnlEmotes>();
		switch (this.status)
		{
		case ConnectControl.STATUS.PLAYER:
			// Sets the holder 40 units in from the panel's bottom edge for the player and from the
			// top edge for the enemy. For example, a window height of 1280 gives y = -(640 - 40) =
			// -600 for the player.
			this.partsHolder.transform.localPosition = new Vector3(0f, -1f * (this.uiPanel.GetWindowSize().y / 2f - 40f), 0f);
			break;
		case ConnectControl.STATUS.ENEMY:
			this.partsHolder.transform.localPosition = new Vector3(0f, 1f * (this.uiPanel.GetWindowSize().y / 2f - 40f), 0f);
			break;
		}
		for (int i = 0; i < this.emotesParts_.Length; i++)
		{
			// The array index doubles as the emote each part stands for; the single action part
			// receives index 0.
			this.emotesParts_[i].Init(this.pnlTopUI, component, (TCGCommon.EMOTES)i, this.status);
		}
		for (int j = 0; j < this.actionEmotesParts_.Length; j++)
		{
			this.actionEmotesParts_[j].Init(this.pnlTopUI, component, (TCGCommon.EMOTES)j, this.status);
		}
	}

	public void SwitchWindowType(PnlEmotes.WIDNOWTYPE window_)
	{
		this.windowType = window_;
	}

	public void SwitchEmotes(TCGCommon.EMOTES emotes_)
	{
		this.emotes = emotes_;
	}

	public void SwitchWindow(PnlEmotes.WIDNOWTYPE window_, TCGCommon.EMOTES emotes_)
	{
		TCGCommon.BattleDebugLog("PnlEmotes::SwitchWindow::WIDNOWTYPE::" + window_.ToString() + "::EMOTES::" + this.emotes.ToString());
		// IN, OUT and EMOTE_OUT are skipped when already current, but EMOTE_IN always restarts, so
		// repeated emotes replay.
		switch (window_)
		{
		case PnlEmotes.WIDNOWTYPE.IN:
			if (window_ != this.GetWindowType())
			{
				base.StartCoroutine(this.Window_IN(window_, emotes_));
			}
			break;
		case PnlEmotes.WIDNOWTYPE.OUT:
			if (window_ != this.GetWindowType())
			{
				base.StartCoroutine(this.Window_OUT(window_, this.GetEmotes()));
			}
			break;
		case PnlEmotes.WIDNOWTYPE.EMOTE_IN:
			base.StartCoroutine(this.Window_Emote_In(window_, emotes_));
			break;
		case PnlEmotes.WIDNOWTYPE.EMOTE_OUT:
			if (window_ != this.GetWindowType())
			{
				base.StartCoroutine(this.Window_Emote_Out(window_, emotes_));
			}
			break;
		}
	}

	private IEnumerator Window_IN(PnlEmotes.WIDNOWTYPE window_, TCGCommon.EMOTES emotes_)
	{
		this.SwitchWindowType(window_);
		this.SwitchEmotes(emotes_);
		WgtEmotesParts wgtEmotesParts_ = null;
		for (int i = 0; i < this.emotesParts_.Length; i++)
		{
			wgtEmotesParts_ = this.emotesParts_[i];
			wgtEmotesParts_.SwitchWindow(WgtEmotesParts.WIDNOWTYPE.IN);
		}
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		while (true)
		{
			if (window_ != this.GetWindowType())
			{
				yield break;
			}
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			// Only the last part's coroutine is checked, as the loop above leaves wgtEmotesParts_
			// on the final element; the wait also lasts at least 0.2 s.
			bool isCorEnd_ = wgtEmotesParts_.GetCorEnd();
			if (isCorEnd_ && rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	private IEnumerator Window_OUT(PnlEmotes.WIDNOWTYPE window_, TCGCommon.EMOTES emotes_)
	{
		this.SwitchWindowType(window_);
		this.SwitchEmotes(emotes_);
		WgtEmotesParts wgtEmotesParts_ = null;
		for (int i = 0; i < this.emotesParts_.Length; i++)
		{
			wgtEmotesParts_ = this.emotesParts_[i];
			wgtEmotesParts_.SwitchWindow(WgtEmotesParts.WIDNOWTYPE.OUT);
		}
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.1f;
		while (true)
		{
			if (window_ != this.GetWindowType())
			{
				yield break;
			}
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			bool isCorEnd_ = wgtEmotesParts_.GetCorEnd();
			if (isCorEnd_ && rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		// Only sends when an emote was chosen; MAX means the menu was closed without one.
		if (this.emotes != TCGCommon.EMOTES.MAX)
		{
			int num = this.uiControl.ConnectRpc();
			if (num == 2)
			{
				ConnectControl.self.EmotesRpc(0, this.GetEmotes());
			}
			ConnectControl.self.SetEmotesCount(0);
			this.SwitchWindow(PnlEmotes.WIDNOWTYPE.EMOTE_IN, this.GetEmotes());
		}
		yield break;
	}

	private IEnumerator Window_Emote_In(PnlEmotes.WIDNOWTYPE window_, TCGCommon.EMOTES emotes_)
	{
		this.SwitchWindowType(window_);
		this.SwitchEmotes(emotes_);
		WgtEmotesParts wgtEmotesParts_ = this.actionEmotesParts_[0];
		// Counts emotes shown since the last EMOTE_OUT, which resets it to 0.
		this.SetEmotesCount(this.GetEmotesCount() + 1);
		wgtEmotesParts_.SwitchEmotes(emotes_);
		wgtEmotesParts_.SwitchWindow(WgtEmotesParts.WIDNOWTYPE.EMOTE_IN);
		for (int i = 0; i < this.emotesParts_.Length; i++)
		{
			this.emotesParts_[i].SwitchWindow(WgtEmotesParts.WIDNOWTYPE.OUT);
		}
		yield break;
	}

	private IEnumerator Window_Emote_Out(PnlEmotes.WIDNOWTYPE window_, TCGCommon.EMOTES emotes_)
	{
		this.SwitchWindowType(window_);
		this.SwitchEmotes(emotes_);
		WgtEmotesParts wgtEmotesParts_ = this.actionEmotesParts_[0];
		// Starts the closing animation only when the action part has finished its current one, so
		// an emote still animating is not cut off.
		if (wgtEmotesParts_.GetCorEnd())
		{
			this.SetEmotesCount(0);
			wgtEmotesParts_.SwitchWindow(WgtEmotesParts.WIDNOWTYPE.EMOTE_OUT);
		}
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		while (true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			bool isCorEnd_ = wgtEmotesParts_.GetCorEnd();
			if (window_ != this.GetWindowType())
			{
				yield break;
			}
			if (isCorEnd_ && rate_ >= 1f)
			{
				break;
			}
			yield return null;
		}
		// Clearing the emote keeps a later OUT from resending it.
		this.SwitchEmotes(TCGCommon.EMOTES.MAX);
		yield break;
	}

	public TCGCommon.EMOTES GetEmotes()
	{
		return this.emotes;
	}

	public PnlEmotes.WIDNOWTYPE GetWindowType()
	{
		return this.windowType;
	}

	public void SetEmotesCount(int emotesCount_)
	{
		this.emotesCount = emotesCount_;
	}

	public int GetEmotesCount()
	{
		return this.emotesCount;
	}
}
