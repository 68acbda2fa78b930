/*
 * Opens and closes the battle help window. Its entries are rebuilt from a text asset each time it
 * opens and destroyed when it fully closes. SwitchCor stores the requested direction in window and
 * starts In or Out; each coroutine reads window every frame and stops when the opposite direction
 * is requested. A close cut short by an open therefore leaves the items and the active object
 * alone. Entries are PnlBattleHelp_Item instances stacked downward by height, with yy as the
 * running offset used by both creation and ResizeHelpItems.
 */
using UnityEngine;
using System.Collections;

public class PnlBattleHelp_Dialog : MonoBehaviour
{
	// Pnlbase.
	private UIControl uiControl;
	private PnlTopUI topUI;

	[SerializeField]
	private	WINDOW window;

	[SerializeField]
	private	UIPanel pnl;

	//----------------------------------------------------------
	[SerializeField]
	private TextAsset _Help;
	[SerializeField]
	private UIScrollView scrollView;
	
	[SerializeField]
	private GameObject wgtRoot;
	
	[SerializeField]
	private PnlBattleHelp_Item pnlBattleHelp_Item;
	
	/// <summary>
	/// Y offset where the next entry goes. It starts at 0 and goes down by each entry's height.
	/// </summary>
	private float yy;

	//----------------------------------------------------------
	// enum.
	public enum SPR{
		MAIN_FRAME,
		BTN_CANCEL,
		MAX,
	}

	[SerializeField]
	private UISprite[] sprs			= new UISprite[(int)(SPR.MAX)];


	//----------------------------------------------------------
	// public.


	public enum WINDOW{
		IN,		// 開く.
		OUT,	// 閉じる.
		
		MAX,
	}

	//----------------------------------------------------------
	// public function.
	//----------------------------------------------------------
	// method.
	public void Init( UIControl uiControl_, PnlTopUI topUI_ )
	{
		uiControl = uiControl_;
		topUI = topUI_;

		// Collapses the frame and makes the panel transparent, so the first open starts from
		// nothing.
		InitPart();
		
		gameObject.SetActive(false);
	}

	private void OnDestroy ()
	{
		DeleteHeadLine();
	}

	// 初期化.
	private void InitPart()
	{
		// Only MAIN_FRAME is reset; the other sprites keep their scale.
		for(int i = 0; i < (int)SPR.MAX; ++i ){
			var k = (SPR)i;
			
			UISprite spr	= sprs[i];
			
			switch(k)
			{
			case SPR.MAIN_FRAME: // メインウィンドウ.
				spr.transform.localScale = Vector3.zero;
				break;
			}
		}
		pnl.alpha = 0;
	}

	public void SwitchCor(WINDOW window_)
	{
		// Stored before the coroutine starts, so a coroutine already running sees the new
		// direction on its next frame and stops.
		SetWindow(window_);
		switch( GetWindow() )
		{
		case WINDOW.IN:
			gameObject.SetActive(true);
			StartCoroutine(In());
			break;
		case WINDOW.OUT:
			StartCoroutine(Out());
			break;
		}
	}

	//---------------------------------------------------
	// 実体.

	private IEnumerator In()
	{
		// Registers OnClick_Cancel with the back-button manager; Out pops it, so each open must be
		// paired with one close.
		AndroidBackButtonMgr.self.Push(this,"OnClick_Cancel");

		float startTime = Time.realtimeSinceStartup;
		float limitTime = 0.2f;
		
		InitPart();
		// Read after SetWindow(IN), so this is the pair from collapsed (1,0,1) to full (1,1,1).
		Vector3[] winScale = GetScale();
		UISprite spr	= sprs[(int)SPR.MAIN_FRAME];

		//------------
		
		// A close cut short by this open leaves its items; they go before the new ones are made.
		DeleteHeadLine();
		CreateHeadLine();
		// Uses scaled time, unlike the realtimeSinceStartup timing in the loop.
		yield return new WaitForSeconds(0.2f);
		
		scrollView.ResetPosition();

		//----- WHILE START -----
		while(true)
		{
			float nowTime = Time.realtimeSinceStartup - startTime;
			float rate	= Mathf.Min(nowTime/limitTime, 1);
			float deg = 180 * rate;
			float sin = Mathf.Sin(deg * Mathf.Deg2Rad);

			scrollView.ResetPosition();
			Vector3 nowVec3	= Vector3.Lerp(winScale[0], winScale[1], rate);
			
			// The half sine adds up to 0.5 to the height midway, which gives an overshoot.
			nowVec3 += Vector3.up * sin * 0.5f;
			
			spr.transform.localScale	= nowVec3;
			
			pnl.alpha					= rate;

			if( rate >= 1 || GetWindow() == WINDOW.OUT )
			{ break; }
			
			yield return null;
		}
		//----- WHILE END -----	

		yield break;
	}

	private IEnumerator Out()
	{
		AndroidBackButtonMgr.self.Pop();

		float startTime = Time.realtimeSinceStartup;
		float limitTime = 0.2f;
		
		// With window set to OUT this is the reverse pair, from full to collapsed, without the
		// bulge used when opening.
		Vector3[] winScale = GetScale();
		UISprite spr	= sprs[(int)SPR.MAIN_FRAME];
		
		//----- WHILE START -----
		while(true)
		{
			float nowTime = Time.realtimeSinceStartup - startTime;
			float rate	= Mathf.Min(nowTime/limitTime, 1);
			
			Vector3 nowVec3	= Vector3.Lerp(winScale[0], winScale[1], rate);

			spr.transform.localScale	= nowVec3;
			
			pnl.alpha					= 1-rate;
			
			if( rate >= 1 || GetWindow() == WINDOW.IN )
			{ break; }

			yield return null;
		}
		//----- WHILE END -----
	
		//----------------------------------------------
		// 終了処理.
		if( GetWindow() == WINDOW.IN )
		{ yield break; }
		gameObject.SetActive(false);
		DeleteHeadLine();

		yield break;
	}

	// 関数.
	// ウィンドウセット.
	private void SetWindow( WINDOW window_ )
	{ window = window_; }

	// ウィンドウ判別.
	private WINDOW GetWindow()
	{ return window; }
	
	// スケール数値取得.
	private Vector3[] GetScale()
	{
		Vector3[] vec3 = new Vector3[2];
		switch( GetWindow() )
		{
		case WINDOW.IN:
			vec3[0] = new Vector3 ( 1, 0, 1);
			vec3[1] = new Vector3 ( 1, 1, 1);
			break;
		case WINDOW.OUT:
			vec3[0] = new Vector3 ( 1, 1, 1);
			vec3[1] = new Vector3 ( 1, 0, 1);
			break;
		}
		return vec3;
	}

	//---------------------------------------------------
	// ボタン用.

	public void OnClick_Cancel()
	{
		// Acts only while uiControl reports the help dialog UI flag; the close itself goes through
		// uiControl rather than directly through SwitchCor.
		if(uiControl.GetUI_F(UIControl.UI_F.HELP_DIALOG_UI, ConnectControl.STATUS.MAX))
		{ uiControl.SwitchUI(UIControl.UI_STATE.HELP_DIALOG_OUT, ConnectControl.STATUS.MAX);
			ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE, false); }
	}
	
	
	
	/// <summary>
	/// Restacks every child from the top. Each must carry PnlBattleHelp_Item. With two entries 56
	/// high, they land at y 0 and -56, and yy ends at -112.
	/// </summary>
	public void ResizeHelpItems()
	{
		yy = 0;
		foreach (Transform child in wgtRoot.transform)
		{
			float h = child.gameObject.GetComponent<PnlBattleHelp_Item>().RePosition(yy);
			yy -= h;
		}
	}
	



	// アイテム作成
	private void _addItem(GameObject _root, string _head, string _body = null, Texture texture = null )
	{

		// Clones the inspector template. It gets a back-reference to this dialog so its clicks can
		// trigger ResizeHelpItems.
		PnlBattleHelp_Item  s = PnlBattleHelp_Item.Instantiate(pnlBattleHelp_Item) as PnlBattleHelp_Item;

		s.pnlBattleHelp_Daialog = this;

		s.transform.parent =  _root.transform;
		// Lets dragging on the entry scroll the shared view.
		s.GetComponent<UIDragScrollView>().scrollView = scrollView;

		float h = s.Init(yy,_head, _body);
		yy -= h;
	}

	//まずは見出しを作り出す
	private void CreateHeadLine()
	{
		// Entries are separated by the letter 'z'. Inside an entry, text before the first comma is
		// the heading and text up to the next comma is the body. For "\nRules,Text" the heading is
		// "Rules" and the body is "Text".
		char[] splitKey = { 'z' };
		string[] lblSp = _Help.text.Split(splitKey);
		yy = 0;
		foreach (string sp in lblSp)
		{
			string[] tagAndBody = sp.Split(new char[]{","[0]});
			// Pieces with no comma, or whose heading is empty after newlines are removed, add no
			// entry.
			if (tagAndBody.Length < 2)
			{
				continue;
			}
			string tag = tagAndBody[0].Replace("\n",string.Empty);
			if (tag.Length <= 0 )
			{
				continue;
			}
			
			_addItem (wgtRoot ,tag , tagAndBody[1]);
		}
	}

	private void DeleteHeadLine()
	{
		// Destroys every child of wgtRoot; OnDestroy also calls this so entries go with the
		// dialog.
		foreach (Transform child in wgtRoot.transform)
		{
			Destroy(child.gameObject);
		}
	}
}
