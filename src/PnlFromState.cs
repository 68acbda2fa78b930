/*
 * Shows a "from" widget for each card, pooled separately for the player and the enemy.
 * SwicthWindow stores the card and, for IN, builds or reuses a widget for the card's owner. Each
 * list keeps its most recently used widget at index 0. GetWgtFromNum reports where a card's widget
 * sits in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlFromState : MonoBehaviour
{
	public enum WINDOW
	{
		IN,
		MAX
	}

	private UIControl uiControl;

	private PnlTopUI pnlTopUI;

	/// <summary>
	/// Template for the player's widgets, hidden in Init and cloned on demand; enemyfromState plays
	/// the same role for the enemy.
	/// </summary>
	[SerializeField]
	private WgtFromState playerfromState;

	[SerializeField]
	private WgtFromState enemyfromState;

	/// <summary>
	/// Parent under which new player widgets are placed; wgtEnemy holds the enemy's.
	/// </summary>
	[SerializeField]
	private UIWidget wgtPlayer;

	[SerializeField]
	private UIWidget wgtEnemy;

	private PnlFromState.WINDOW window;

	private BattleData.CARDDATA cardData;

	/// <summary>
	/// Pool of player widgets, most recently used first.
	/// </summary>
	private List<WgtFromState> playerStates = new List<WgtFromState>();

	private List<WgtFromState> enemyStates = new List<WgtFromState>();

	private void OnDestroy()
	{
		this.playerStates.Clear();
		this.enemyStates.Clear();
	}

	public void Init(UIControl uiControl_, PnlTopUI pnlTopUI_)
	{
		this.uiControl = uiControl_;
		this.pnlTopUI = pnlTopUI_;
		this.playerfromState.gameObject.SetActive(false);
		this.enemyfromState.gameObject.SetActive(false);
		this.SetWindow(PnlFromState.WINDOW.MAX);
	}

	/// <summary>
	/// Stores the card before starting the coroutine, which reads cardData; any window other than
	/// IN only records the state.
	/// </summary>
	public void SwicthWindow(PnlFromState.WINDOW window_, BattleData.CARDDATA cData_)
	{
		this.SetWindow(window_);
		this.cardData = cData_;
		PnlFromState.WINDOW window2 = this.GetWindow();
		if (window2 != PnlFromState.WINDOW.IN)
		{
			return;
		}
		base.StartCoroutine(this.Window_In());
	}

	private IEnumerator Window_In()
	{
		this.CreateFromState();
		yield break;
	}

	private WgtFromState CreateFromState()
	{
		long userID = this.cardData.GetBattleCardData().GetUserID();
		// The owner is decided by comparing the card's user ID with ConnectControl's ID, so status
		// is always PLAYER or ENEMY.
		ConnectControl.STATUS status = (userID != ConnectControl.self.GetMiD()) ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
		List<WgtFromState> list = null;
		UIWidget parts = null;
		switch (status)
		{
		case ConnectControl.STATUS.PLAYER:
			list = this.playerStates;
			parts = this.wgtPlayer;
			break;
		case ConnectControl.STATUS.ENEMY:
			list = this.enemyStates;
			parts = this.wgtEnemy;
			break;
		}
		WgtFromState wgtFromState = null;
		if (list.Count != 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				WgtFromState wgtFromState2 = list[i];
				// Reuses the first widget whose coroutine has finished; if every widget is still
				// busy, a new one is cloned.
				if (wgtFromState2.GetCorEnd())
				{
					wgtFromState = wgtFromState2;
				}
				if (wgtFromState != null)
				{
					break;
				}
			}
		}
		if (wgtFromState == null)
		{
			switch (status)
			{
			case ConnectControl.STATUS.PLAYER:
				wgtFromState = UnityEngine.Object.Instantiate<GameObject>(this.playerfromState.gameObject).GetComponent<WgtFromState>();
				break;
			case ConnectControl.STATUS.ENEMY:
				wgtFromState = UnityEngine.Object.Instantiate<GameObject>(this.enemyfromState.gameObject).GetComponent<WgtFromState>();
				break;
			}
			// New clones are parented to the side's widget and reset to an identity local
			// transform, so they sit exactly at that anchor.
			wgtFromState.transform.parent = parts.transform;
			wgtFromState.transform.localPosition = Vector3.zero;
			wgtFromState.transform.localRotation = Quaternion.identity;
			wgtFromState.transform.localScale = Vector3.one;
		}
		// Moves the widget to index 0; Remove does nothing for a fresh clone.
		list.Remove(wgtFromState);
		list.Insert(0, wgtFromState);
		wgtFromState.Init(this.uiControl, base.GetComponent<PnlFromState>(), this.cardData);
		return wgtFromState;
	}

	private void SetWindow(PnlFromState.WINDOW window_)
	{
		this.window = window_;
	}

	/// <summary>
	/// Returns the index of the first widget showing this card. 0 means either the front widget or
	/// no match at all.
	/// </summary>
	public int GetWgtFromNum(BattleData.CARDDATA cData_)
	{
		int result = 0;
		ConnectControl.STATUS status = (cData_.GetBattleCardData().GetUserID() != ConnectControl.self.GetMiD()) ? ConnectControl.STATUS.ENEMY : ConnectControl.STATUS.PLAYER;
		List<WgtFromState> list = null;
		switch (status)
		{
		case ConnectControl.STATUS.PLAYER:
			list = this.playerStates;
			break;
		case ConnectControl.STATUS.ENEMY:
			list = this.enemyStates;
			break;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (cData_.Equals(list[i].GetCardData()))
			{
				result = i;
				break;
			}
		}
		return result;
	}

	private PnlFromState.WINDOW GetWindow()
	{
		return this.window;
	}
}
