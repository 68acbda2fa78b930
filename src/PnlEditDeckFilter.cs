/*
 * Runs the card-filter dialog of the deck editor: eight conditions (cost, rarity, card type,
 * country, subject, above or below ground, kind and Ver), each with a button row, a list of
 * selected IDs and saved copies of both. A button counts as selected when its sprite is
 * button_filter_02, and each click handler reads that sprite to toggle and keeps its ID list in
 * step. When a list empties, the handler falls back to the All button at index 0, so an empty list
 * means no restriction. OpenFilterDialog snapshots the lists. OK hands this panel to
 * PnlEditDeckControl and rebuilds the card view only if some condition was touched, and Cancel
 * restores sprites and lists from the saved copies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PnlEditDeckFilter : MonoBehaviour
{
	/// <summary>
	/// Index of the All button in every row; this slot is the no-restriction choice that marks an
	/// empty ID list.
	/// </summary>
	private const int ALL_BTN = 0;
	/// <summary>
	/// Sizes of the saved sprite-name arrays. The loops index those arrays by the length of the
	/// serialized button arrays, so each button row must be no longer than its constant here.
	/// </summary>
	private const int COST_BTN_NUM = 10;
	private const int RARE_BTN_NUM = 7;
	private const int TYPE_BTN_NUM = 4;
	private const int CON_BTN_NUM = 7;
	private const int SUB_BTN_NUM = 6;
	private const int US_BTN_NUM = 3;
	private const int KIND_BTN_NUM = 11;
	private const int VER_BTN_NUM = 4;
	
	/// <summary>
	/// The inspector values replace these initial arrays. The click handlers find the clicked
	/// button through the passed GameObject, and use these rows only to clear or mark whole rows.
	/// </summary>
	[SerializeField]
	private UIButton[] btnCost = new UIButton[10];
	[SerializeField]
	private UIButton[] btnRare = new UIButton[7];
	[SerializeField]
	private UIButton[] btnCardType = new UIButton[4];
	[SerializeField]
	private UIButton[] btnCountry = new UIButton[7];
	[SerializeField]
	private UIButton[] btnSubject = new UIButton[6];
	[SerializeField]
	private UIButton[] btnUnderSide = new UIButton[3];
	[SerializeField]
	private UIButton[] btnKind = new UIButton[11];
	[SerializeField]
	private UIButton[] btnVer = new UIButton[4];

	/// <summary>
	/// OpenFilterDialog activates this root and replays its tween; OK and Cancel deactivate it.
	/// </summary>
	[SerializeField]
	private TweenScale	filterDialog;
	
	// 選択されているコスト一覧
	private List<int> selectCostIDList = new List<int>();
	
	// 選択されているレア度一覧
	private List<int> selectRareIDList = new List<int>();
	
	// 選択されているカードタイプ一覧
	private List<int> selectCardTypeIDList = new List<int>();
	
	// 選択されている陣営一覧
	private List<int> selectCountryIDList = new List<int>();
	
	// 選択されている科目一覧
	private List<int> selectSubjectIDList = new List<int>();
	
	// 選択されている種族一覧
	private List<int> selectKindIDList = new List<int>();
	
	// 選択されている地上・地下一覧
	private List<int> selectUnderSideIDList = new List<int>();
	
	// 選択されているVer一覧
	private List<int> selectVerIDList = new List<int>();
	
	private PnlEditDeckControl			control;
	private BtnManager					btnManager;
	
	private AudioClip					seClip;

	[SerializeField]
	private UIScrollView	scrollFilterBtn;

	/// <summary>
	/// Set false when the dialog opens and true by any condition click or Init. OK applies the
	/// filter only while it is true, so opening and pressing OK with no click changes nothing.
	/// </summary>
	private bool					filterFlg;

	// 初期化時に選択されてるコストを一時保存するリスト
	private List<int> old_selectCostIDList = new List<int>();
	// 初期化時に選択されてるレア度を一時保存するリスト
	private List<int> old_selectRareIDList = new List<int>();
	// 初期化時に選択されてるカードタイプを一時保存するリスト
	private List<int> old_selectCardTypeIDList = new List<int>();
	// 初期化時に選択されて国を一時保存するリスト
	private List<int> old_selectCountryIDList = new List<int>();
	// 初期化時に選択されてる科目を一時保存するリスト
	private List<int> old_selectSubjectIDList = new List<int>();
	// 初期化時に選択されてる地上・地下を一時保存するリスト
	private List<int> old_selectUnderSideIDList = new List<int>();
	// 初期化時に選択されてる種族を一時保存するリスト
	private List<int> old_selectKindIDList = new List<int>();
	// 初期化時に選択されてるVerを一時保存するリスト
	private List<int> old_selectVerIDList = new List<int>();

	// 初期化時ボタンのスプライト名を保存する配列
	private string[] old_btnCost_sprName = new string[COST_BTN_NUM];
	/// <summary>
	/// These record each button's sprite at the last applied OK, at Start or at Init, and Cancel
	/// rebuilds the selection marks from them.
	/// </summary>
	private string[] old_btnRare_sprName = new string[RARE_BTN_NUM];
	private string[] old_btnCardType_sprName = new string[TYPE_BTN_NUM];
	private string[] old_btnCountry_sprName = new string[CON_BTN_NUM];
	private string[] old_btnSubject_sprName = new string[SUB_BTN_NUM];
	private string[] old_btnUnderSide_sprName = new string[US_BTN_NUM];
	private string[] old_btnKind_sprName = new string[KIND_BTN_NUM];
	private string[] old_btnVer_sprName = new string[VER_BTN_NUM];

	/// <summary>
	/// Lets other code decide whether the next OK applies the filter.
	/// </summary>
	public void SetFilterActive(bool active)
	{
		filterFlg = active;
	}

	/// <summary>
	/// Each getter returns the live list, not a copy, and an empty list stands for All. Cancel
	/// clears and refills the same list object, so a reference a caller holds stays current.
	/// </summary>
	public List<int> GetSelectCostIDList()
	{
		return selectCostIDList;
	}
	
	public List<int> GetSelectRareIDList()
	{
		return selectRareIDList;
	}

	public List<int> GetSelectCardTypeIDList()
	{
		return selectCardTypeIDList;
	}
	
	public List<int> GetSelectCountryIDList()
	{
		return selectCountryIDList;
	}
	
	public List<int> GetSelectSubjectIDList()
	{
		return selectSubjectIDList;
	}
	
	public List<int> GetSelectKindIDList()
	{
		return selectKindIDList;
	}
	
	public List<int> GetSelectUnderSideIDList()
	{
		return selectUnderSideIDList;
	}

	public List<int> GetSelectVerIDList()
	{
		return selectVerIDList;
	}

	// Use this for initialization
	void Start()
	{
		// OK, Cancel and every click handler read btnManager, so they depend on this lookup having
		// run.
		control			= GetComponentInParent<PnlEditDeckControl>();
		btnManager		= control.GetBtnManager();

		// Records every button's look from the scene first, so a Cancel before any OK can restore
		// it.
		for(int i = 0; i < btnCost.Length; i++)
		{
			old_btnCost_sprName[i] = btnCost[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnRare.Length; i++)
		{
			old_btnRare_sprName[i] = btnRare[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnCardType.Length; i++)
		{
			old_btnCardType_sprName[i] = btnCardType[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnCountry.Length; i++)
		{
			old_btnCountry_sprName[i] = btnCountry[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnSubject.Length; i++)
		{
			old_btnSubject_sprName[i] = btnSubject[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnUnderSide.Length; i++)
		{
			old_btnUnderSide_sprName[i] = btnUnderSide[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnKind.Length; i++)
		{
			old_btnKind_sprName[i] = btnKind[i].GetComponent<UISprite>().spriteName;
		}
		for(int i = 0; i < btnVer.Length; i++)
		{
			old_btnVer_sprName[i] = btnVer[i].GetComponent<UISprite>().spriteName;
		}

		// Allボタンを選択状態にする
		SetButtonActive( btnCost[0], true );
		SetButtonActive( btnRare[0], true );
		SetButtonActive( btnCardType[0], true );
		// Only the country row checks its length before marking All; the other rows assume at
		// least one button and use index 0 directly.
		if(ALL_BTN < btnCountry.Length)
		{
			SetButtonActive( btnCountry[ALL_BTN], true );
			old_btnCountry_sprName[ALL_BTN] = btnCountry[ALL_BTN].GetComponent<UISprite>().spriteName;
		}
		SetButtonActive( btnSubject[0], true );
		SetButtonActive( btnUnderSide[0], true );
		SetButtonActive( btnKind[0], true );
		SetButtonActive( btnVer[0], true );

		// Allボタンの初期状態のスプライト名を保存しておく
		old_btnCost_sprName[0] = btnCost[0].GetComponent<UISprite>().spriteName;
		// Re-saving index 0 after marking it means a Cancel before the first OK shows All selected
		// rather than the scene's original look.
		old_btnRare_sprName[0] = btnRare[0].GetComponent<UISprite>().spriteName;
		old_btnCardType_sprName[0] = btnCardType[0].GetComponent<UISprite>().spriteName;
		old_btnSubject_sprName[0] = btnSubject[0].GetComponent<UISprite>().spriteName;
		old_btnUnderSide_sprName[0] = btnUnderSide[0].GetComponent<UISprite>().spriteName;
		old_btnKind_sprName[0] = btnKind[0].GetComponent<UISprite>().spriteName;
		old_btnVer_sprName[0] = btnVer[0].GetComponent<UISprite>().spriteName;
	}
	
	/// <summary>
	/// Resets every condition to All, as the reset button does: the next OK applies it.
	/// </summary>
	public void Init()
	{
		// Resetting also overwrites the saved sprite names, so a later Cancel restores the All
		// look for the sprites. The ID lists come back from the snapshot taken by
		// OpenFilterDialog.
		ResetCondition( btnCost, selectCostIDList, old_btnCost_sprName );
		ResetCondition( btnRare, selectRareIDList, old_btnRare_sprName );
		ResetCondition( btnCardType, selectCardTypeIDList, old_btnCardType_sprName );
		ResetCondition( btnCountry, selectCountryIDList, old_btnCountry_sprName );
		ResetCondition( btnSubject, selectSubjectIDList, old_btnSubject_sprName );
		ResetCondition( btnUnderSide, selectUnderSideIDList, old_btnUnderSide_sprName );
		ResetCondition( btnKind, selectKindIDList, old_btnKind_sprName );
		ResetCondition( btnVer, selectVerIDList, old_btnVer_sprName );
		filterFlg = true;
	}

	/// <summary>
	/// Empties the ID list, marks only index ALL_BTN, and saves each new sprite name; a row of zero
	/// buttons just gets an empty list.
	/// </summary>
	private void ResetCondition( UIButton[] btns, List<int> selectIDList, string[] old_sprName )
	{
		selectIDList.Clear();
		for(int i = 0; i < btns.Length; i++)
		{
			SetButtonActive( btns[i], i == ALL_BTN );
			old_sprName[i] = btns[i].GetComponent<UISprite>().spriteName;
		}
	}

	/// <summary>
	/// 条件：コストによる検索フィルタをクリック
	/// </summary>
	public void OnClickFilterCost(GameObject obj)
	{
		// Clicks are ignored while the button manager reports a button in use. Otherwise the sound
		// plays and the flag is raised even if the click ends with no change.
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			int selectID = -1;
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			// オブジェクト名から番号だけを取得
			string objNum = obj.name.Replace("BtnCost_", string.Empty);
			if(objNum == "All")
			{
				// 全選択の場合は選択リストをクリアする
				selectCostIDList.Clear();
			}
			else
			{
				// The cost ID is the number after the BtnCost_ prefix, e.g. BtnCost_3 gives 3;
				// int.Parse throws if the rest is neither All nor a number. The current sprite
				// decides the toggle: button_filter_01 selects and adds the ID, any other name
				// deselects and removes one copy. Example: a first click on BtnCost_3 adds 3, and
				// a second removes it.
				selectID = int.Parse(objNum);
				
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectCostIDList.Add(selectID);
				}
				else
				{
					SetButtonActive( btn, false );
					selectCostIDList.Remove(selectID);
				}
				// Allボタンを非選択状態に
				SetButtonActive( btnCost[ALL_BTN], false );
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectCostIDList.Count == 0)
			{
				// The list ends empty either through All or through removing the last ID. Either
				// way, every button is cleared and All alone is marked, so the row never shows
				// nothing selected.
				for(int i = 0; i < btnCost.Length; i++)
				{
					SetButtonActive( btnCost[i], false );
				}
				
				SetButtonActive( btnCost[ALL_BTN], true );
				selectCostIDList.Clear();
			}
		}
	}
	
	/// <summary>
	/// 条件：レア度による検索フィルタをクリック
	/// </summary>
	public void OnClickFilterRare(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			int selectID = -1;
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			// Unlike cost, rarity IDs come from the button name through this switch. Any name not
			// listed empties the list and leaves selectID at -1, so no toggle happens.
			switch(obj.name)
			{
			case "BtnRare_C":			// C
			{
				selectID = (int)MasterDataDefineLabel.RarityType.C;
				// Only the C case clears All here; the else branch of the count check clears it
				// for every chosen rarity anyway.
				SetButtonActive( btnRare[0], false );
			}
				break;
				
			case "BtnRare_R":			// R
			{
				selectID = (int)MasterDataDefineLabel.RarityType.R;
			}
				break;
				
			case "BtnRare_SR":			// SR
			{
				selectID = (int)MasterDataDefineLabel.RarityType.SR;
			}
				break;
				
			case "BtnRare_GC":			// L
			{
				selectID = (int)MasterDataDefineLabel.RarityType.L;
			}
				break;
				
			case "BtnRare_Pro":			// プロモ
			{
				selectID = (int)MasterDataDefineLabel.RarityType.PROMO;
			}
				break;

			case "BtnRare_Basic":		// 基本
			{
				selectID = (int)MasterDataDefineLabel.RarityType.BASIC;
			}
				break;

			default:
			{
				selectRareIDList.Clear();
			}
			break;
			}

			// -1 marks a click that matched no rarity, so the toggle is skipped.
			if(selectID != -1)
			{
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectRareIDList.Add(selectID);
				}
				else
				{
					SetButtonActive( btn, false );
					selectRareIDList.Remove(selectID);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectRareIDList.Count == 0)
			{
				// An empty list restores All; otherwise All is cleared because at least one rarity
				// is chosen.
				for(int i = 0; i < btnRare.Length; i++)
				{
					SetButtonActive( btnRare[i], false );
				}


				SetButtonActive( btnRare[0], true );
				selectRareIDList.Clear();
			}
			else
			{
				// Allボタンを非選択状態に
				SetButtonActive( btnRare[0], false );
			}
		}
	}
	
	/// <summary>
	/// 条件：カードタイプによる検索フィルタをクリック
	/// </summary>
	public void OnClickFilterCardType(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			int selectID = -1;
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			// Only unit, spell and trap map to IDs; any other button name clears the list, which
			// the count check then shows as All.
			switch(obj.name)
			{
			case "BtnUnit":		// ユニット
			{
				selectID = (int)CardDetail.CardKind.me_unit;
			}
				break;
				
			case "BtnSpell":	// スペル
			{
				selectID = (int)CardDetail.CardKind.me_magic;
			}
				break;
				
			case "BtnTrap":		// トラップ
			{
				selectID = (int)CardDetail.CardKind.me_trap;
			}
				break;

			default:
			{
				selectCardTypeIDList.Clear();
			}
			break;
			}
			
			if(selectID != -1)
			{
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectCardTypeIDList.Add(selectID);
				}
				else
				{
					SetButtonActive( btn, false );
					selectCardTypeIDList.Remove(selectID);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectCardTypeIDList.Count == 0)
			{
				for(int i = 0; i < btnCardType.Length; i++)
				{
					SetButtonActive( btnCardType[i], false );
				}

				SetButtonActive( btnCardType[0], true );
				selectCardTypeIDList.Clear();
			}
			else
			{
				// Allボタンを非選択状態に
				SetButtonActive( btnCardType[0], false );
			}
		}
	}
	
	/// <summary>
	/// 条件：陣営による検索フィルタをクリック
	/// </summary>
	public void OnClickFilterCountry(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();

			int selectbtnNum = -1;
			
			// Each button name maps to a Nation value, Btn_Free to Nation1; any other name clears
			// the list.
			switch (obj.name) {
			case "Btn_Japan":	// ラピス
				selectbtnNum = (int)CardDetail.Nation.Nation2;
				break;
				
			case "Btn_China":	// タオシン
				selectbtnNum = (int)CardDetail.Nation.Nation3;
				break;
				
			case "Btn_Usa":		// EG
				selectbtnNum = (int)CardDetail.Nation.Nation6;
				break;
			case "Btn_Euro":		// マグナ
				selectbtnNum = (int)CardDetail.Nation.Nation5;
				break;
			case "Btn_India":		// シェド
				selectbtnNum = (int)CardDetail.Nation.Nation4;
				break;
			case "Btn_Free":		// フリー
				selectbtnNum = (int)CardDetail.Nation.Nation1;
				break;
			default:
			{
				selectCountryIDList.Clear();
			}
				break;
			}
			
			if(selectbtnNum != -1)
			{
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectCountryIDList.Add(selectbtnNum);
				}
				else
				{
					SetButtonActive( btn, false );
					selectCountryIDList.Remove(selectbtnNum);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectCountryIDList.Count == 0)
			{
				// ALL_BTN here and index 0 in the else branch name the same slot.
				for(int i = 0; i < btnCountry.Length; i++)
				{
					SetButtonActive( btnCountry[i], false );
				}
				
				SetButtonActive( btnCountry[ALL_BTN], true );
				selectCountryIDList.Clear();
			}
			else
			{
				// Allボタンを非選択状態に
				SetButtonActive( btnCountry[0], false );
			}
		}
	}

	/// <summary>
	/// 条件：科目による検索フィルタをクリック
	/// </summary>
	public void OnClickFilterSubject(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			int selectbtnNum = -1;
			
			// The five named subject buttons map to Subject values; an unmatched name clears the
			// list.
			switch (obj.name) {
			case "Btn_Biology":		// 生物
				selectbtnNum = (int)CardDetail.Subject.SUBJECT_BIOLOGY;
				break;
				
			case "Btn_Mechanical":	// 機械工学
				selectbtnNum = (int)CardDetail.Subject.SUBJECT_MECHANICAL;
				break;
				
			case "Btn_Culture":		// 文化交流
				selectbtnNum = (int)CardDetail.Subject.SUBJECT_CULTURE;
				break;
			case "Btn_Medical":		// 医療
				selectbtnNum = (int)CardDetail.Subject.SUBJECT_MEDICAL;
				break;
			case "Btn_Science":		// 科学
				selectbtnNum = (int)CardDetail.Subject.SUBJECT_SCIENCE;
				break;
			default:
			{
				selectSubjectIDList.Clear();
			}
				break;
			}
			
			if(selectbtnNum != -1)
			{
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectSubjectIDList.Add(selectbtnNum);
				}
				else
				{
					SetButtonActive( btn, false );
					selectSubjectIDList.Remove(selectbtnNum);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectSubjectIDList.Count == 0)
			{
				for(int i = 0; i < btnSubject.Length; i++)
				{
					SetButtonActive( btnSubject[i], false );
				}
				
				SetButtonActive( btnSubject[ALL_BTN], true );
				selectSubjectIDList.Clear();
			}
			else
			{
				// Allボタンを非選択状態に
				SetButtonActive( btnSubject[0], false );
			}
		}
	}

	/// <summary>
	/// 条件：地上・地下検索フィルタをクリック
	/// </summary>
	public void OnClickFilterUnderSide(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			int selectbtnNum = -1;
			
			// Btn_Normal maps to MapSetType.MAP and Btn_UnderSide to UNDERGROUND; with both chosen
			// the list holds both values.
			switch (obj.name) {
			case "Btn_Normal":				// 地上
				selectbtnNum = (int)CardDetail.MapSetType.MAP;
				break;
				
			case "Btn_UnderSide":			// 地下
				selectbtnNum = (int)CardDetail.MapSetType.UNDERGROUND;
				break;

			default:
			{
				selectUnderSideIDList.Clear();
			}
				break;
			}
			
			if(selectbtnNum != -1)
			{
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectUnderSideIDList.Add(selectbtnNum);
				}
				else
				{
					SetButtonActive( btn, false );
					selectUnderSideIDList.Remove(selectbtnNum);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectUnderSideIDList.Count == 0)
			{
				for(int i = 0; i < btnUnderSide.Length; i++)
				{
					SetButtonActive( btnUnderSide[i], false );
				}
				
				SetButtonActive( btnUnderSide[ALL_BTN], true );
				selectUnderSideIDList.Clear();
			}
			else
			{
				// Allボタンを非選択状態に
				SetButtonActive( btnUnderSide[0], false );
			}
		}
	}
	
	/// <summary>
	/// 条件：種族による検索フィルタをクリック
	/// </summary>
	public void OnClickFilterKind(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			int selectID = -1;
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			// Btn_None selects the KIND_NONE kind and is separate from All. Names outside the ten
			// cases clear the list.
			switch(obj.name)
			{
			case "Btn_None":		// 無し
			{
				selectID = (int)CardDetail.Kind.KIND_NONE;
			}
				break;
				
			case "Btn_Beast":		// 獣
			{
				selectID = (int)CardDetail.Kind.KIND_BEAST;
			}
				break;
				
			case "Btn_Chimera":		// 合成獣
			{
				selectID = (int)CardDetail.Kind.KIND_CHIMERA;
			}
				break;

			case "Btn_Machine":		// 機械
			{
				selectID = (int)CardDetail.Kind.KIND_MACHINE;
			}
				break;
				
			case "Btn_Scientist":		// 科学者
			{
				selectID = (int)CardDetail.Kind.KIND_SCIENTIST;
			}
				break;
				
			case "Btn_Doctor":		// 医者
			{
				selectID = (int)CardDetail.Kind.KIND_DOCTOR;
			}
				break;
				
			case "Btn_Dragon":		// 竜
			{
				selectID = (int)CardDetail.Kind.KIND_DRAGON;
			}
				break;
				
			case "Btn_Soldier":		// 兵士
			{
				selectID = (int)CardDetail.Kind.KIND_SOLGER;
			}
				break;
				
			case "Btn_Assassin":	// 超能力者
			{
				selectID = (int)CardDetail.Kind.KIND_ASSASIN;
			}
				break;

			case "Btn_Demon":		// 亜人
			{
				selectID = (int)CardDetail.Kind.KIND_DEMONS;
			}
				break;

			default:
			{
				selectKindIDList.Clear();
			}
				break;
			}
			
			if(selectID != -1)
			{
				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectKindIDList.Add(selectID);
				}
				else
				{
					SetButtonActive( btn, false );
					selectKindIDList.Remove(selectID);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectKindIDList.Count == 0)
			{
				for(int i = 0; i < btnKind.Length; i++)
				{
					SetButtonActive( btnKind[i], false );
				}
				
				SetButtonActive( btnKind[0], true );
				selectKindIDList.Clear();
			}
			else
			{
				// Allボタンを非選択状態に
				SetButtonActive( btnKind[0], false );
			}
		}
	}
	
	/// <summary>
	/// 条件：Verによる検索フィルタをクリック
	/// </summary>
	public void OnClickFilterVer(GameObject obj)
	{
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			
			filterFlg = true;
			
			// オブジェクトからButtonコンポーネント取る
			UIButton btn = obj.GetComponent<UIButton>();
			
			// オブジェクト名から番号だけを取得
			string objNum = obj.name.Replace("Btn_Ver", string.Empty);
			if(objNum == "All")
			{
				// 全選択の場合は選択リストをクリアする
				selectVerIDList.Clear();
			}
			else
			{
				int selectID = int.Parse(objNum);

				// Allボタンを非選択状態に
				SetButtonActive( btnVer[0], false );

				// クリックされたボタンがどのボタンか判別
				if(btn.GetComponent<UISprite>().spriteName == "button_filter_01")
				{
					SetButtonActive( btn, true );
					selectVerIDList.Add(selectID);
				}
				else
				{
					SetButtonActive( btn, false );
					selectVerIDList.Remove(selectID);
				}
			}
			
			// ボタン数チェック、0ならAll選択
			if(selectVerIDList.Count == 0)
			{
				// The list ends empty either through All or through removing the last Ver. Either
				// way, the whole row is cleared and All alone is marked.
				for(int i = 0; i < btnVer.Length; i++)
				{
					SetButtonActive( btnVer[i], false );
				}
				
				SetButtonActive( btnVer[0], true );
				selectVerIDList.Clear();
			}
		}
	}
	
	/// <summary>
	/// デッキ編集フィルターボタンクリック時処理
	/// </summary>
	public void OpenFilterDialog()
	{
		// Registers OnClickCloseFilterDialog for the Android back button, so back acts as Cancel;
		// OK and Cancel each pop this entry.
		AndroidBackButtonMgr.self.Push(this, "OnClickCloseFilterDialog");

		// Cleared on each open so only clicks made in this session cause OK to apply.
		filterFlg = false;

		// Sprite names are not saved here; Cancel uses those recorded at the last applied OK, at
		// Start or at Init.
		filterDialog.gameObject.SetActive(true);
		filterDialog.enabled = true;
		// Restarts the scale tween so the dialog animates in on every open.
		filterDialog.ResetToBeginning();

		// 今選択されてるボタンの情報を保持しておくリストを初期化する
		old_selectCostIDList.Clear();
		old_selectRareIDList.Clear();
		old_selectCardTypeIDList.Clear();
		old_selectCountryIDList.Clear();
		old_selectSubjectIDList.Clear();
		old_selectUnderSideIDList.Clear();
		old_selectKindIDList.Clear();
		old_selectVerIDList.Clear();
		
		// ボタンが選択状態だったら保持
		for(int i = 0; i < selectCostIDList.Count; i++)
		{
			// The snapshots are element copies. References would not work here, because the click
			// handlers edit the live lists in place and would change the snapshot too.
			old_selectCostIDList.Add(selectCostIDList[i]);
		}
		for(int i = 0; i < selectRareIDList.Count; i++)
		{
			old_selectRareIDList.Add(selectRareIDList[i]);
		}
		for(int i = 0; i < selectCardTypeIDList.Count; i++)
		{
			old_selectCardTypeIDList.Add(selectCardTypeIDList[i]);
		}
		for(int i = 0; i < selectCountryIDList.Count; i++)
		{
			old_selectCountryIDList.Add(selectCountryIDList[i]);
		}
		for(int i = 0; i < selectSubjectIDList.Count; i++)
		{
			old_selectSubjectIDList.Add(selectSubjectIDList[i]);
		}
		for(int i = 0; i < selectUnderSideIDList.Count; i++)
		{
			old_selectUnderSideIDList.Add(selectUnderSideIDList[i]);
		}
		for(int i = 0; i < selectKindIDList.Count; i++)
		{
			old_selectKindIDList.Add(selectKindIDList[i]);
		}
		for(int i = 0; i < selectVerIDList.Count; i++)
		{
			old_selectVerIDList.Add(selectVerIDList[i]);
		}
	}
	
	/// <summary>
	/// ボタンの状態変化用
	/// </summary>
	private void SetButtonActive(UIButton btn, bool active)
	{
		// 引数をtrueで選択状態
		if(active)
		{
			// Setting the shown, normal and disabled sprite together keeps the mark in those
			// states; the pressed sprite is not changed. This sprite name is the only record of
			// selection that the handlers and Cancel read.
			btn.GetComponent<UISprite>().spriteName = "button_filter_02";
			btn.disabledSprite				= "button_filter_02";
			btn.normalSprite				= "button_filter_02";
		}
		else
		{
			btn.GetComponent<UISprite>().spriteName = "button_filter_01";
			btn.disabledSprite				= "button_filter_01";
			btn.normalSprite				= "button_filter_01";
		}
	}
	
	/// <summary>
	/// フィルターのOKボタンクリック時
	/// </summary>
	public void OnClickOKFilterDialog()
	{
		// While the button manager reports a button in use, nothing happens: the back-button entry
		// and the dialog stay in place.
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			AndroidBackButtonMgr.self.Pop();
			filterDialog.gameObject.SetActive(false);

			// With no click since opening, the dialog just closes. No filter is sent, the view is
			// not rebuilt, and the saved sprite names stay as they were.
			if(filterFlg)
			{
				// SetFilterData receives this panel before either view is rebuilt.
				PnlEditDeckControl editControl = GetComponentInParent<PnlEditDeckControl>();
				editControl.SetFilterData(this);
				// The edit phase picks which view to rebuild: the card list in CARD_LIST_MODE, the
				// card-select panel in any other phase. Each view's surface is set before the
				// control reinitialises it.
				if(editControl.editPhase == PnlEditDeckControl.EDIT_DECK_PHASE.CARD_LIST_MODE)
				{
					PnlCardList cardList = GetComponentInParent<PnlCardList>();
					cardList.SetCardSurface();
					editControl.InitCardList();
				}
				else
				{
					PnlEditDeckCardSelect cardSelect = GetComponentInParent<PnlEditDeckCardSelect>();
					cardSelect.SetCardSurface();
					editControl.InitEditDeckCard(true, false);
				}

				// ボタンの状態を保存する
				for(int i = 0; i < btnCost.Length; i++)
				{
					// The applied state becomes the new baseline that a later Cancel restores.
					old_btnCost_sprName[i] = btnCost[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnRare.Length; i++)
				{
					old_btnRare_sprName[i] = btnRare[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnCardType.Length; i++)
				{
					old_btnCardType_sprName[i] = btnCardType[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnCountry.Length; i++)
				{
					old_btnCountry_sprName[i] = btnCountry[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnSubject.Length; i++)
				{
					old_btnSubject_sprName[i] = btnSubject[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnUnderSide.Length; i++)
				{
					old_btnUnderSide_sprName[i] = btnUnderSide[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnKind.Length; i++)
				{
					old_btnKind_sprName[i] = btnKind[i].GetComponent<UISprite>().spriteName;
				}
				for(int i = 0; i < btnVer.Length; i++)
				{
					old_btnVer_sprName[i] = btnVer[i].GetComponent<UISprite>().spriteName;
				}
			}
		}
	}
	
	/// <summary>
	/// フィルターのキャンセルボタンクリック時
	/// </summary>
	public void OnClickCloseFilterDialog()
	{		
		// This runs whether or not filterFlg is set. While a button is in use it does nothing, so
		// the back-button entry is not popped and the dialog stays open.
		if(!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			
			// 初期化時のボタン状態を反映する
			for(int i = 0; i < btnCost.Length; i++)
			{
				// Marks are rebuilt from the saved names: exactly button_filter_02 means selected,
				// and any other name means unselected.
				if(old_btnCost_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnCost[i], true);
				}
				else
				{
					SetButtonActive(btnCost[i], false);
				}
			}
			for(int i = 0; i < btnRare.Length; i++)
			{
				if(old_btnRare_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnRare[i], true);
				}
				else
				{
					SetButtonActive(btnRare[i], false);
				}
			}
			for(int i = 0; i < btnCardType.Length; i++)
			{
				if(old_btnCardType_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnCardType[i], true);
				}
				else
				{
					SetButtonActive(btnCardType[i], false);
				}
			}
			for(int i = 0; i < btnCountry.Length; i++)
			{
				if(old_btnCountry_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnCountry[i], true);
				}
				else
				{
					SetButtonActive(btnCountry[i], false);
				}
			}
			for(int i = 0; i < btnSubject.Length; i++)
			{
				if(old_btnSubject_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnSubject[i], true);
				}
				else
				{
					SetButtonActive(btnSubject[i], false);
				}
			}
			for(int i = 0; i < btnUnderSide.Length; i++)
			{
				if(old_btnUnderSide_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnUnderSide[i], true);
				}
				else
				{
					SetButtonActive(btnUnderSide[i], false);
				}
			}
			for(int i = 0; i < btnKind.Length; i++)
			{
				if(old_btnKind_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnKind[i], true);
				}
				else
				{
					SetButtonActive(btnKind[i], false);
				}
			}
			for(int i = 0; i < btnVer.Length; i++)
			{
				if(old_btnVer_sprName[i] == "button_filter_02")
				{
					SetButtonActive(btnVer[i], true);
				}
				else
				{
					SetButtonActive(btnVer[i], false);
				}
			}

			// 操作してた選択情報をクリアする
			selectCostIDList.Clear();
			// The live lists are cleared and refilled rather than replaced, so list references
			// given out by the getters keep working.
			selectRareIDList.Clear();
			selectCardTypeIDList.Clear();
			selectCountryIDList.Clear();
			selectSubjectIDList.Clear();
			selectUnderSideIDList.Clear();
			selectKindIDList.Clear();
			selectVerIDList.Clear();

			// 一時退避したリストから戻ってきた値をリストに再登録する
			for(int i = 0; i < old_selectCostIDList.Count; i++)
			{
				// Copies the values held when the dialog opened back into the live lists, dropping
				// every click made since.
				selectCostIDList.Add(old_selectCostIDList[i]);
			}
			for(int i = 0; i < old_selectRareIDList.Count; i++)
			{
				selectRareIDList.Add(old_selectRareIDList[i]);
			}
			for(int i = 0; i < old_selectCardTypeIDList.Count; i++)
			{
				selectCardTypeIDList.Add(old_selectCardTypeIDList[i]);
			}
			for(int i = 0; i < old_selectCountryIDList.Count; i++)
			{
				selectCountryIDList.Add(old_selectCountryIDList[i]);
			}
			for(int i = 0; i < old_selectSubjectIDList.Count; i++)
			{
				selectSubjectIDList.Add(old_selectSubjectIDList[i]);
			}
			for(int i = 0; i < old_selectUnderSideIDList.Count; i++)
			{
				selectUnderSideIDList.Add(old_selectUnderSideIDList[i]);
			}
			for(int i = 0; i < old_selectKindIDList.Count; i++)
			{
				selectKindIDList.Add(old_selectKindIDList[i]);
			}
			for(int i = 0; i < old_selectVerIDList.Count; i++)
			{
				selectVerIDList.Add(old_selectVerIDList[i]);
			}

			// Pops the back-button entry pushed by OpenFilterDialog, then hides the dialog.
			AndroidBackButtonMgr.self.Pop();
			filterDialog.gameObject.SetActive(false);
		}
	}
}
