/*
 * Runs the animated pack-opening screen: a pack widget is swapped for a textured quad that grows
 * to the centre and pulses, is cut and torn apart on a tap, then card buttons slide in, are
 * flipped by the player and slide out again. WindowState is the dispatcher: each handled WINDOW
 * value starts one coroutine and keeps its handle in cor, which GetLoadEnd reads as idle when
 * null. Control runs Init, InstanteitPack, OPEN, WAIT, then OnClick_BG starts CARD, which leads to
 * CARDMOVE. Seven card taps through BackButtonActive bring up OK or Next, and OnRelease_End starts
 * CARD_CLOSE. CARD_CLOSE either rebuilds cards through CardCreat for the next pack or moves to
 * CLOSE. openCount and PackCountMax carry the multi-pack progress across these cycles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Start publishes the instance in the static self and OnDestroy clears it, so self is only valid
/// while a panel exists.
/// </summary>
public class PnlBuyCard : MonoBehaviour {
	/// <summary>
	/// WindowState handles only OPEN through CLOSE; BG, BG_STOP and MAX match no case and start
	/// nothing.
	/// </summary>
	public enum WINDOW{
		OPEN = 0,
		WAIT,
		CARD,
		CARDMOVE,
		CARD_CLOSE,
		CLOSE,
		BG,
		BG_STOP,
		MAX
	}
	/// <summary>
	/// Indexes quadPack: MAIN is the whole-pack prefab, CUT_LEFT and CUT_RIGHT are the two torn
	/// halves taken from its instance's children, and MAX sizes the array.
	/// </summary>
	public enum PACK{
		MAIN = 0,
		CUT_LEFT,
		CUT_RIGHT,
		MAX
	}
	public enum TEXTURE{
		BACK = 0,
		TOP,
		TOP_UD,
		MAX
	}
	public enum BTNEVENT{
		DECK = 0,
		DETIAL,
		MAX
	}
	/// <summary>
	/// Assigned in Init; OnDestroy calls CardDataClear on it, so Init must have run before the
	/// panel is destroyed.
	/// </summary>
	private PnlShopControl shopControl;
	public static PnlBuyCard self;
	[SerializeField] GameObject CardHoder;
	[SerializeField] GameObject CardDetialHolder;
	[SerializeField] GameObject TapScreen;
	[SerializeField] UISprite detialHolderBG;
	[SerializeField] public BoxCollider DetialEnd;
	[SerializeField] GameObject OkButton;
	[SerializeField] GameObject[] SkipButton;
	[SerializeField] UILabel NextLabel;
	[SerializeField] UILabel OKLabel;
	[SerializeField] ShopButton btnBase;
	[SerializeField] ShopButton[] btnCreate;
	[SerializeField] UISprite bg;
	[SerializeField] GameObject btnBack;
	[SerializeField] GameObject PackOpenEffect;
	[SerializeField] GameObject ButtonBg;
	[SerializeField] BoxCollider BgColl;
	[SerializeField] UILabel PackCountLabel;
	[SerializeField] List<Texture> PackTex;
	[SerializeField] List<Texture> PackLeft;
	[SerializeField] List<Texture> PackLeftEffect;
	[SerializeField] List<Texture> PackRight;
	/// <summary>
	/// Handle of the running state coroutine; null means idle to GetLoadEnd.
	/// </summary>
	private Coroutine cor = null;
	/// <summary>
	/// Packs finished so far; raised by BackButtonActive and used to pick each pack's slice of
	/// saved card data, seven entries per pack.
	/// </summary>
	private int openCount = 0;
	/// <summary>
	/// Card taps counted by BackButtonActive; reaching tapCountMax ends the pack and resets it to
	/// 0.
	/// </summary>
	private int tapCount = 0;
	private int tapCountMax = 7;
	private int cardTapCount = 0;
	private int detialObj = 0;
	/// <summary>
	/// Write-only; applies the layer to every non-null skip button, and OnClick_BG passes 5.
	/// </summary>
	public int SetSkipButtonLayer{
		set{
			for(int i = 0; i < SkipButton.Length;i++){
				if(SkipButton[i] != null)SkipButton[i].layer = value;
			}
		}
	}
	public int CardTapCount
	{
		get { return cardTapCount; }
		// Stores the value only while the current count is below tapCountMax, otherwise resets to
		// 0; e.g. at 6 assigning 7 gives 7, then any further assignment gives 0.
		set { cardTapCount = cardTapCount < tapCountMax? value : 0; }
	}
	public int DetialObj
	{
		get { return detialObj; }
		set { detialObj = value; }
	}
	private float bgmVol = 0.0f;
	/// <summary>
	/// Snapshot of the sound manager's BGM volume taken in Init.
	/// </summary>
	public float BgmVol{ get{ return bgmVol; } }
	/// <summary>
	/// Set by WindowCard to end the WindowWait pulse loop; WindowOpen clears it.
	/// </summary>
	private bool disposeF = false;
	private bool upF = false;
	/// <summary>
	/// True while the detail backdrop tween runs; the OnFinished callbacks clear it, so
	/// SelectCardDetialSet ignores calls made mid-tween.
	/// </summary>
	private bool detail = false;
	private bool detialNaw = false;
	public bool DetialNaw
	{
		get { return detialNaw; }
		set { detialNaw = value; }
	}
	public bool UseDetail
	{
		set
		{
			btnBack.SetActive(value);
			// Showing the back button through this path moves it to layer 23, while OKbutton uses
			// layer 5.
			if (value) btnBack.layer = 23;
		}
	}
	public bool OKbutton
	{
		set
		{
			OkButton.SetActive(value);
			btnBack.SetActive(value);
			if(value) btnBack.layer = 5;
		}
	}
	public bool PackCountLabelEnable
	{
		// Toggles the label's parent so the whole counter group hides, not just the text.
		set { PackCountLabel.transform.parent.gameObject.SetActive(value); }
	}
	public string PackCountLabelText
	{
		set { PackCountLabel.text = value; }
	}
	private UIPanel panel;
	private TweenAlpha pnl_tweenAlpha;
	private WINDOW state;
	private GameObject texPack;
	private GameObject MainPack;
	private ShopButton selectBtn;
	private ShopButton.BTNMOVE btn_move;
	[SerializeField] EffectShopCard card;
	/// <summary>
	/// Slot MAIN holds the prefab that is instantiated; InstanteitPack overwrites slots 1 and 2
	/// with the instance's children, so after that they point at live scene objects.
	/// </summary>
	[SerializeField] GameObject[] quadPack = new GameObject[(int)PACK.MAX]{null,null,null};
	private ShopButton backBtn;
	private AudioClip seClip;
	private int PackCountMax = 0;
	/// <summary>
	/// Set by Update when a held press ray hits BgColl; OnDragStart and OnClick_BG clear it, so a
	/// tap only counts if the press landed on the background.
	/// </summary>
	private bool BGHit = false;
	private bool activeCgEffect = false;

	private List<ShopData.CARDDATA> saveCardDatas = new List<ShopData.CARDDATA>();
	[HideInInspector]
	public bool isAcceler = true;
	/// <summary>
	/// Target slot for each card in WindowCardMove, indexed like btnCreate.
	/// </summary>
	public GameObject[] cardPos = new GameObject[7];
	[SerializeField]
	private GameObject quadObj;
	[SerializeField]
	private Material quadMat;
	[SerializeField]
	private Material quadMat_In;
	[SerializeField]
	int disposeCount = 0;
	[SerializeField]
	int halfCount = 0;
	/// <summary>
	/// CheckDisposeCount reports false while this list is empty.
	/// </summary>
	List<EffectPackQuad> packEffect_List = new List<EffectPackQuad>();

	/// <summary>
	/// Registers OnClickSkip with the back-button manager so Android back acts as skip; WindowClose
	/// and OnClickSkip pop it again. The background then fades in over half of baseDuration.
	/// </summary>
	private void Start() {
		self = this;
		AndroidBackButtonMgr.self.Push (this, "OnClickSkip");

		TweenAlpha _alpha = bg.GetComponent<TweenAlpha>();
		_alpha.enabled = true;
		_alpha.from = 0.0f;
		_alpha.to = 1.0f;
		_alpha.duration = btnBase.baseDuration/2.0f;
		_alpha.ResetToBeginning();
	}

	private void OnDestroy()
	{
		self = null;
		shopControl.CardDataClear ();
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Only the BgColl collider is tested, within 100 units of the camera, and only while the
	/// primary button is held.
	/// </summary>
	void Update(){
		if(Input.GetMouseButton(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit Hit;
			if (BgColl.Raycast(ray, out Hit, 100.0f)){
				BGHit = true;
			}
		}
	}

	/// <summary>
	/// Entry point after instantiation; texPack_ supplies the start position and size, so callers
	/// pass the source pack widget. Example: num 3 with openCount 0 shows the counter as "1/3
	/// Pack"; with num 1 the counter is hidden.
	/// </summary>
	public void Init(PnlShopControl shopControl_, BUYTYPE type, GameObject texPack_ = null, int num = 1){
		PnlShopControl.self.btnManager.SetUsedBtn (false);
		PnlShopControl.self.UpdataPayment ();

		PackCountMax = num;
		shopControl = shopControl_;
		shopControl.tapEffect.SetTapScreenEffectActive (false);
		bgmVol = SoundManager.Instance.bgmVol;
		panel = GetComponent<UIPanel>();
		pnl_tweenAlpha = GetComponent<TweenAlpha>();
		pnl_tweenAlpha.enabled = false;
		bg.width = (int)panel.GetWindowSize().x;
		bg.height = (int)panel.GetWindowSize().y;
		bg.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		bg.GetComponent<TweenPosition> ().enabled = false;
		bg.GetComponent<TweenAlpha> ().enabled = false;
		btnBase.gameObject.SetActive (false);
		texPack = texPack_;
		InstanteitPack (texPack_.transform.localPosition);
		PackCountLabelEnable = num != 1 ? true : false;
		PackCountLabelText = (openCount + 1).ToString () + "/" + num.ToString () + " Pack";
	}
	/// <summary>
	/// Takes size from a UITexture, else from a UISprite, and scales the quad to that size so it
	/// replaces the widget seamlessly; textures are chosen by the shop's SelectPack index.
	/// </summary>
	private void InstanteitPack(Vector3 pos){
		float width = 0.0f;
		float height = 0.0f;
		UITexture tex = texPack.GetComponent<UITexture>();
		if(tex == null){
			UISprite sp = texPack.GetComponent<UISprite>();
			width = sp.localSize.x;
			height = sp.localSize.y;
		}else{
			width = tex.localSize.x;
			height = tex.localSize.y;
		}
		GameObject quadPack_ = (GameObject)Instantiate(quadPack[(int)PACK.MAIN]);
		quadPack_.transform.parent = this.gameObject.transform;
		quadPack_.transform.localPosition = pos;
		quadPack_.transform.localRotation = Quaternion.identity;
		quadPack_.transform.localScale = Vector3.one;
		MainPack = quadPack_;
		MainPack.transform.localScale = new Vector3(width, height, 1.0f);
		MainPack.GetComponent<MeshRenderer>().material = quadMat;
		MainPack.GetComponent<MeshRenderer>().enabled = true;
		quadMat.mainTexture = PackTex[PnlShopControl.self.SelectPack];
		quadMat.SetFloat("_Lineflag", 0.0f);
		// GetComponentsInChildren returns the root first, so index 0 is skipped and indices 1 and
		// 2 are the halves (cnt 0 and 1). Each half gets its own material copy so _Flag and _Flip
		// animate independently. renderQueue is offset by cnt to fix their draw order, and the
		// halves stay hidden until WindowCard.
		Transform[] trans = MainPack.GetComponentsInChildren<Transform>();
		for(int i = 0; i < trans.Length; i++){
			if(i != (int)PACK.MAIN){
				int cnt = i - 1;
				Material mat = new Material(quadMat_In);
				mat.SetFloat("_Flag", cnt);
				mat.SetFloat("_Flip", ((cnt == (int)PACK.CUT_LEFT)? 1.0f : 1.0f));
				mat.SetTexture("_MainTex", PackRight[PnlShopControl.self.SelectPack]);
				mat.SetTexture("_BackTex", PackLeft[PnlShopControl.self.SelectPack]);
				mat.SetTexture("_texTex", PackLeftEffect[PnlShopControl.self.SelectPack]);
				mat.renderQueue = mat.renderQueue+cnt;
				trans[i].GetComponent<MeshRenderer>().material = mat;
				trans[i].GetComponent<MeshRenderer>().enabled = false;
				quadPack[i] = trans[i].gameObject;
			}
		}
		WindowState (PnlBuyCard.WINDOW.OPEN);
	}
	/// <summary>
	/// Tweens the quad from the source widget's position to the centre and scales it to 1.6 times;
	/// the wait for the scale only happens when a TweenScale exists. With openCount 0 it parks in
	/// WAIT; otherwise it waits baseDuration plus 0.5 s and starts CARD by itself. The closing cor
	/// = null runs after WindowState has stored the WAIT coroutine, so cor ends null while the
	/// pulse continues.
	/// </summary>
	private IEnumerator WindowOpen () {
		disposeF = false;
		upF = false;
		quadMat.SetFloat ("_LineFloat", 0.0f);
		TweenPosition tweenPos_ = MainPack.GetComponent<TweenPosition>();
		tweenPos_.enabled = true;
		tweenPos_.from = texPack.transform.localPosition;
		tweenPos_.to = new Vector3(0.0f, 0.0f, MainPack.transform.localPosition.z);
		tweenPos_.duration = isAcceler ? btnBase.baseDuration/2.0f : btnBase.baseDuration;
		tweenPos_.ResetToBeginning();
		if(MainPack.GetComponent<TweenScale>() != null){
			Vector3 baseScale = MainPack.transform.localScale;
			TweenScale ts = MainPack.GetComponent<TweenScale>();
			ts.from = baseScale;
			ts.to = baseScale*1.6f;
			ts.duration = isAcceler ? btnBase.baseDuration/2.0f : btnBase.baseDuration;
			ts.enabled = true;
			ts.ResetToBeginning();
			yield return new WaitForSeconds (ts.duration);
		}

		if(openCount != 0){
			WindowState(PnlBuyCard.WINDOW.WAIT);
			yield return new WaitForSeconds (btnBase.baseDuration + 0.5f);
			WindowState(PnlBuyCard.WINDOW.CARD);
		}else{
			WindowState(PnlBuyCard.WINDOW.WAIT);
		}

		TapScreen.SetActive (true);
		cor = null;
	}
	/// <summary>
	/// Pulses _LineFloat as a repeating half sine using real time, so it ignores timeScale. rate
	/// goes 0 to 1 over 2 s and sin(rate*180°)*8 peaks at 8 after 1 s, then the timer restarts. The
	/// loop only exits through disposeF.
	/// </summary>
	private IEnumerator WindowWait(){
		float time_ = Time.realtimeSinceStartup;
		float rate_ = Mathf.Min((Time.realtimeSinceStartup-time_)/2.0f, 1.0f);
		float sin_ = Mathf.Sin((rate_)*180*Mathf.Deg2Rad)*8.0f;
		quadMat.renderQueue = 3100;
		quadMat.SetFloat ("_Lineflag", 0.0f);
		while(true){
			rate_ = Mathf.Min((Time.realtimeSinceStartup-time_)/2.0f, 1.0f);
			if (disposeF){
				yield break;
			}
			sin_ = Mathf.Sin((rate_)*180*Mathf.Deg2Rad)*8.0f;
			if(rate_ >= 1.0f){
				time_ = Time.realtimeSinceStartup;
			}
			quadMat.SetFloat ("_LineFloat", sin_);

			yield return null;
		}
	}
	/// <summary>
	/// The layer is set on the source object before cloning so the clone inherits layer 5; the
	/// clone sits at the panel origin with identity rotation and unit scale.
	/// </summary>
	private GameObject CreatCard(GameObject Obj){
		Obj.layer = 5;
		GameObject card = (GameObject)Instantiate(Obj);
		card.transform.parent = this.gameObject.transform;
		card.transform.localPosition = Vector3.zero;
		card.transform.localRotation = Quaternion.identity;
		card.transform.localScale = Vector3.one;
		return card;
	}
	/// <summary>
	/// Requests the opened page from the shop, builds placeholder buttons, sweeps the cut line and
	/// tears the pack into two halves. It then slides the placeholders away, builds the real cards,
	/// destroys the pack quad and hands over to CARDMOVE.
	/// </summary>
	private IEnumerator WindowCard(){
		TapScreen.SetActive (false);
		btn_move = ShopButton.BTNMOVE.MAX;
		shopControl.Go (PnlShopControl.PAGETYPE.GUNGRIR_OPEN, PnlShopControl.BUTTONTYPE.MAX,null);
		disposeF = true;
		// DummyCardCreat never yields before filling btnCreate, so the placeholders exist as soon
		// as this call returns.
		StartCoroutine ("DummyCardCreat");
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false);
		quadMat.SetFloat ("_Lineflag", 5.0f);
		quadMat.SetFloat ("_LineFloat", 0.0f);
		for(int i = 1; i < quadPack.Length; i++){
			quadPack[i].GetComponent<MeshRenderer>().enabled = true;
		}
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.5f;
		float rate_ = 0;
		while (true) {
			// Over 0.5 s rate goes 0 to 1 and _LineFloat goes 0 to 2.
			rate_ = (Time.realtimeSinceStartup - startTime_)/limitTime_;
			quadMat.SetFloat ("_LineFloat", rate_*2.0f);
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds (0.25f);
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.PACK_OPEN, false);
		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = 0.3f;
		rate_ = 0;
		float float_ = 0.0f;
		MeshRenderer render_Left = quadPack[1].GetComponent<MeshRenderer>();
		MeshRenderer render_ = quadPack[2].GetComponent<MeshRenderer>();
		while (true) {
			rate_ = (Time.realtimeSinceStartup - startTime_)/limitTime_;
			// Over 0.3 s both halves' _Flip falls from 1 toward 2/3 (rate 1 gives 1 - 1/3).
			float_ = 1.0f-(rate_/3.0f);
			render_.material.SetFloat ("_Flip", float_);
			render_Left.material.SetFloat ("_Flip", float_);
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		startTime_ = Time.realtimeSinceStartup;
		Vector3 vec3LeftPos_ = quadPack[1].transform.localPosition;
		Vector3 vec3LeftEuler_ = quadPack[1].transform.localEulerAngles;
		Vector3 vec3RightPos_ = quadPack[2].transform.localPosition;
		Vector3 vec3RightEuler_ = quadPack[2].transform.localEulerAngles;
		while (true) {
			// Runs for limitTime_ - 0.1 = 0.2 s. vec3Float stays 0 until float_new drops below
			// 0.5, then reaches -0.5. The offsets accumulate per frame, so distance depends on
			// frame count. Example: float_new 0.3 gives -0.2, moving the left half -0.02 in x and
			// rotating it +0.2°. The same value moves the right half +0.01 x and -0.2 y and
			// rotates it +0.3°.
			rate_ = (Time.realtimeSinceStartup - startTime_)/(limitTime_-0.1f);
			float float_new = Mathf.Lerp(float_, 0.0f, rate_);
			float vec3Float = Mathf.Min(float_new-0.5f, 0.0f);
			vec3LeftPos_ += new Vector3 (1f * vec3Float/10.0f, 0.0f, 0.0f);
			vec3LeftEuler_ += new Vector3 (0.0f, 0.0f, -vec3Float);
			vec3RightPos_ += new Vector3 (-1f * vec3Float/20.0f, vec3Float, 0.0f);
			vec3RightEuler_ += new Vector3 (0.0f, 0.0f, -vec3Float*1.5f);
			render_.material.SetFloat ("_Flip", float_new);
			render_Left.material.SetFloat ("_Flip", float_new);
			quadPack[1].transform.localPosition = vec3LeftPos_;
			quadPack[1].transform.localEulerAngles = vec3LeftEuler_;
			quadPack[2].transform.localPosition = vec3RightPos_;
			quadPack[2].transform.localEulerAngles = vec3RightEuler_;
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = 0.2f;
		while (true) {
			rate_ = (Time.realtimeSinceStartup - startTime_)/limitTime_;
			// Left half's _Flip runs 0 to -1 over 0.2 s; the right half then drops 100 units out
			// of view.
			float float_new = Mathf.Lerp(0.0f, -1.0f, rate_);
			render_Left.material.SetFloat ("_Flip", float_new);
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}
		quadPack [2].transform.localPosition += Vector3.down * 100.0f;
		yield return new WaitForSeconds (0.2f);

		// Each placeholder slides 3000 units right, started 0.01 s apart.
		for(int i = 0; i < btnCreate.Length;i++){
			Vector3 base_ = btnCreate [i].transform.localPosition;
			Vector3 vec3_ = base_ + new Vector3 (3000.0f, 0.0f, 0.0f);
			btnCreate [i].SetTweenPos (ShopButton.BUTTONPOS.START, btnCreate [i].transform.localPosition);
			btnCreate [i].SetTweenPos (ShopButton.BUTTONPOS.END, vec3_);
			btnCreate[i].SetTween (ShopButton.BTNMOVE.PUCKBUY_CARD_SLIDE_2, 0.25f);
			yield return new WaitForSeconds (0.01f);
		}
		startTime_ = Time.realtimeSinceStartup;
		limitTime_ = 0.2f;
		rate_ = 0;
		vec3LeftPos_ = quadPack[1].transform.localPosition;
		render_ = quadPack[1].GetComponent<MeshRenderer>();
		while (true) {
			rate_ = (Time.realtimeSinceStartup - startTime_)/limitTime_;
			// Left half eases along (-5, -0.5) on a quarter-sine curve while its _Flip goes from 1
			// to 0 over 0.2 s.
			float sin_ = Mathf.Sin(rate_*90*Mathf.Deg2Rad);
			Vector3 vec3_ = new Vector3(-5.0f, -0.5f, 0.0f)*sin_;
			quadPack[1].transform.localPosition = vec3LeftPos_+vec3_;
			render_.material.SetFloat("_Flip", 1.0f-rate_);
			if (rate_ >= 1.0f) {
				break;
			}
			yield return null;
		}

		// The last button starts its slide last, so waiting on it covers all of them.
		while (!btnCreate [btnCreate.Length - 1].GetMoveEnd ()) {
			yield return null;
		}
		// Indexes 6 down to 0, so btnCreate must hold at least seven buttons here.
		for(int i = 6; i >= 0; i--){
			Destroy(btnCreate [i].gameObject);
		}
		// With openCount 0 CardCreat neither calls Go nor changes state, so this coroutine starts
		// CARDMOVE itself.
		StartCoroutine ("CardCreat");
		yield return new WaitForSeconds (0.3f);
		Destroy (MainPack);
		cor = null;
		WindowState (PnlBuyCard.WINDOW.CARDMOVE);
	}
	/// <summary>
	/// Waits for shop loading, then slides each card from its current x toward cardPos[i], 0.1 s
	/// apart. Even indices start at y +130 and odd ones at y -130; e.g. card 0 starts at 130 and
	/// card 1 at -130.
	/// </summary>
	private IEnumerator WindowCardMove(){
		while (!shopControl.GetLoadEnd ()) {
			yield return null;
		}
		float offsetY_ = 130.0f;
		Vector3 baseVec3_ = Vector3.zero;
		Vector3 nowPos_ = Vector3.zero;
		PnlLoadingShort.self.LoadEnd ();
		for(int i = 0; i < btnCreate.Length; i++){
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CARD_MOVE, false);
			float baseY_ = (i % 2 == 0) ? offsetY_ : -offsetY_;
			baseVec3_ = cardPos [i].transform.localPosition;
			nowPos_ = new Vector3 (btnCreate [i].transform.localPosition.x, baseY_, 0.0f);
			btnCreate [i].SetTweenPos (ShopButton.BUTTONPOS.START, nowPos_);
			btnCreate [i].SetTweenPos (ShopButton.BUTTONPOS.END, baseVec3_);
			btnCreate [i].SetTween (ShopButton.BTNMOVE.PUCKBUY_CARD_SLIDE, 0.25f);
			yield return new WaitForSeconds (0.1f);
		}
		while (!btnCreate [btnCreate.Length - 1].GetMoveEnd ()) {
			yield return null;
		}
		for(int i = 0; i < btnCreate.Length; i++){
			btnCreate [i].SetTween (ShopButton.BTNMOVE.PUCKBUY_CARD_WAIT, 0.2f);
		}
		shopControl.tapEffect.SetTapScreenEffectActive (true);
		// When not in cut mode, polls each frame and marks a card open once it has stopped moving,
		// reports GetIsColl and is not yet open. The card that completes the count becomes btn_,
		// and the coroutine ends after its movement finishes.
		if(!shopControl.GetCutF ()){
			ShopButton btn_ = null;
			int count_ = 0;
			while (count_ < btnCreate.Length) {
				for (int i = 0; i < btnCreate.Length; i++) {
					if (btnCreate [i].GetMoveEnd () && btnCreate [i].GetIsColl () && !btnCreate [i].GetIsOpen ()) {
						btnCreate [i].SetIsOpen ();
						count_++;
						if (count_ == btnCreate.Length) {
							btn_ = btnCreate [i];
						}
					}
				}
				yield return null;
			}
			while (!btn_.GetMoveEnd ()) {
				yield return null;
			}
		}
		cor = null;
	}
	/// <summary>
	/// Placeholders carry only the shop's back texture, one per GetPackCardMax.
	/// </summary>
	private IEnumerator DummyCardCreat(){
		btnCreate = new ShopButton[shopControl.GetPackCardMax()];
		ShopData.CARDDATA data = default(ShopData.CARDDATA);
		data.backTex_ = shopControl.backTex;
		PnlShopControl.BUTTONTYPE type_ = PnlShopControl.BUTTONTYPE.PACK_CARD;
		for (int i = 0; i < shopControl.GetPackCardMax (); i++) {
			btnCreate[i] = CreatButton(i, type_, data);
		}
		yield break;
	}

	/// <summary>
	/// For later packs it requests the page again and ends the short loader itself. Cards read
	/// saveCardDatas at i + openCount*7; e.g. openCount 2 and i 0 read entry 14. Vector3.left *
	/// -2000 places each card at x = +2000, off-screen.
	/// </summary>
	private IEnumerator CardCreat(){
		if(openCount != 0){
			shopControl.Go (PnlShopControl.PAGETYPE.GUNGRIR_OPEN, PnlShopControl.BUTTONTYPE.MAX,null);
		}
		while (!shopControl.GetLoadEnd ()) {
			yield return null;
		}
		if(openCount != 0){
			PnlLoadingShort.self.LoadEnd ();
		}
		btnCreate = new ShopButton[shopControl.GetPackCardMax()];
		saveCardDatas = shopControl.GetSaveCardData ();
		PnlShopControl.BUTTONTYPE type_ = PnlShopControl.BUTTONTYPE.PACK_CARD;

		for (int i = 0; i < shopControl.GetPackCardMax(); i++) {
			btnCreate[i] = CreatButton(i, type_, saveCardDatas[i + (openCount * 7)]);
			btnCreate [i].transform.localPosition = Vector3.left * -2000.0f;
			btnCreate [i].SetShopCardPos (btnCreate [i].gameObject, true);
		}
		if(openCount != 0){
			WindowState (PnlBuyCard.WINDOW.CARDMOVE);
		}
	}
	/// <summary>
	/// Clones btnBase under CardHoder through the shop, orders depth by num and names the object
	/// with its index. Releases route to shopControl.OnRelease_Button, and a fresh card effect
	/// object is attached.
	/// </summary>
	private ShopButton CreatButton(int num, PnlShopControl.BUTTONTYPE type_, ShopData.CARDDATA Data){
		GameObject btnObj = shopControl.AddButton (type_, CardHoder, btnBase.gameObject);
		ShopButton btn = btnObj.GetComponent<ShopButton> ();
		Vector3 vec3_ = new Vector3 (2000.0f, 0.0f, 0.0f);
		btn.gameObject.SetActive (true);
		btn.SetCardData (Data);

		btn.SetDepth (num);
		btn.Init (type_, new ShopButtonCallBack(shopControl.OnRelease_Button), vec3_, string.Empty, isAcceler ? btnBase.baseDuration/2.0f : btnBase.baseDuration, null, ShopButton.BUTTONTYPE.BUY_CARD, ShopButton.BTNMOVE.PUCKBUY_CARD_IN);
		btn.gameObject.name = num.ToString();
		btn.SetShopCard(CreatCard(card.gameObject), num);
		return btn;
	}
	public void SlideOpen(int num){
		btnCreate[num].SetTween(ShopButton.BTNMOVE.PUCKBUY_CARD_SLIDE_OPEN, 0.2f);
	}
	/// <summary>
	/// Called per card tap; on the seventh it resets the count, shows OK and back, and counts the
	/// pack done. Example with PackCountMax 2: after pack one openCount is 1, so Next shows. After
	/// pack two openCount is 2, so OK shows and skip buttons hide.
	/// </summary>
	public void BackButtonActive(){
		tapCount++;
		if(tapCount >= tapCountMax){
			tapCount = 0;
			OKbutton = true;
			AddPackCount ();
			if(GetPackCount ()){
				OKLabel.enabled = false;
				NextLabel.enabled = true;
			}else{
				OKLabel.enabled = true;
				NextLabel.enabled = false;
				for(int i = 0; i < SkipButton.Length; i++){
					if(SkipButton[i] != null)SkipButton[i].SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Slides cards 6 down to 0 to x 3000 keeping their y, one frame apart; index 0 starts last, so
	/// waiting on it covers all. Afterwards it either rebuilds cards for the next pack or closes.
	/// </summary>
	private IEnumerator WindowCard_Close(){
		OKbutton = false;
		float offsetX_Base = 3000.0f;
		for(int i = 6; i >= 0; i--){
			int aceces = i;
			Vector3 vec3_ = new Vector3 (offsetX_Base, btnCreate[aceces].transform.localPosition.y, 0.0f);
			btnCreate [aceces].SetTweenPos (ShopButton.BUTTONPOS.START, btnCreate[aceces].transform.localPosition);
			btnCreate [aceces].SetTweenPos (ShopButton.BUTTONPOS.END, vec3_);
			btnCreate[aceces].SetTween (ShopButton.BTNMOVE.PUCKBUY_CARD_SLIDE_OUT, 0.2f);
			yield return new WaitForSeconds (Time.deltaTime);
		}
		while (!btnCreate [0].GetMoveEnd ()) {
			yield return null;
		}
		PnlPack.self.UpdateSpecialObject (false);
		for(int i = 6; i >= 0; i--){
			Destroy(btnCreate [i].gameObject);
		}
		if(GetPackCount ()){
			// openCount was already raised, so after the first of three packs this reads "2/3
			// Pack".
			PackCountLabelText = (openCount + 1).ToString () + "/" + PackCountMax.ToString () + " Pack";
			// openCount is non-zero here, so CardCreat reloads data and starts CARDMOVE itself.
			StartCoroutine(CardCreat());
		}else{
			WindowState(PnlBuyCard.WINDOW.CLOSE);
		}
		cor = null;
	}
	/// <summary>
	/// Marks the shop AllOpen when no packs remain and fades the panel from 1 to 0. It waits for
	/// the tween to disable itself and for the shop's _remnantF to clear before destroying the
	/// panel.
	/// </summary>
	private IEnumerator WindowClose(){
		AndroidBackButtonMgr.self.Pop ();
		if(!GetPackCount ()){
			shopControl.AllOpen = true;
		}
		shopControl.Go (PnlShopControl.PAGETYPE.GUNGRIR_SKIP, PnlShopControl.BUTTONTYPE.MAX,null);
		pnl_tweenAlpha.enabled = true;
		pnl_tweenAlpha.from = 1.0f;
		pnl_tweenAlpha.to = 0.0f;
		pnl_tweenAlpha.duration = btnBase.baseDuration;
		pnl_tweenAlpha.ResetToBeginning ();

		while (pnl_tweenAlpha.enabled) {
			yield return null;
		}
		while(PnlShopControl.self._remnantF){
			yield return null;
		}
		PnlPack.self.UpdateSpecialObject (false);
		Destroy (this.gameObject);
		cor = null;
	}
	/// <summary>
	/// Does not stop the previous coroutine; WindowWait is ended through disposeF instead.
	/// </summary>
	public void WindowState(WINDOW window_){
		switch(window_){
		case WINDOW.OPEN:
			state = window_;
			cor = StartCoroutine(WindowOpen());
			break;
		case WINDOW.WAIT:
			state = window_;
			cor = StartCoroutine(WindowWait());
			break;
		case WINDOW.CARD:
			state = window_;
			cor = StartCoroutine(WindowCard());
			break;
		case WINDOW.CARDMOVE:
			state = window_;
			cor = StartCoroutine(WindowCardMove());
			break;
		case WINDOW.CARD_CLOSE:
			state = window_;
			cor = StartCoroutine(WindowCard_Close());
			break;
		case WINDOW.CLOSE:
			state = window_;
			cor = StartCoroutine(WindowClose());
			break;
		}
	}
	/// <summary>
	/// Despite the name, passes enabled straight to every card's collider.
	/// </summary>
	private void ButtonColliderFalse(bool enabled){
		for (int i = 0; i < btnCreate.Length; i++) {
			btnCreate[i].ColliderControl (enabled);
		}
	}
	/// <summary>
	/// Alternates between DETIAL_IN and DETIAL_OUT from the last btn_move, which WindowCard resets
	/// to MAX so the first call zooms in. In moves the card to the centre, blocks other cards and
	/// dims the backdrop to 0.5. Out reverses this at 1.1 times the duration.
	/// </summary>
	public void SelectCardDetialSet(ShopButton btn_){
		if (detail)
			return;
		detail = true;
		TweenAlpha tween = detialHolderBG.GetComponent<TweenAlpha> ();
		ShopButton.BTNMOVE btn_move_ = (btn_move == ShopButton.BTNMOVE.DETIAL_IN) ? ShopButton.BTNMOVE.DETIAL_OUT : ShopButton.BTNMOVE.DETIAL_IN;
		selectBtn = btn_;
		switch(btn_move_){
		case ShopButton.BTNMOVE.DETIAL_IN:
			DetialEnd.enabled = true;
			ButtonColliderFalse(false);
			selectBtn.SetTweenPos (ShopButton.BUTTONPOS.START, selectBtn.transform.localPosition);
			selectBtn.SetTweenPos (ShopButton.BUTTONPOS.END, Vector3.zero);
			tween.enabled = true;
			tween.from = 0.0f;
			tween.to = 0.5f;
			tween.duration = selectBtn.baseDuration;
			tween.ResetToBeginning ();
			EventDelegate.Set (tween.onFinished, OnFinished_DetialBg_Start);
			selectBtn.SetTween(btn_move_, 0.2f);
			break;
		case ShopButton.BTNMOVE.DETIAL_OUT:
			DetialEnd.enabled = false;
			ButtonColliderFalse(true);
			tween.enabled = true;
			tween.from = 0.5f;
			tween.to = 0.0f;
			tween.duration = selectBtn.baseDuration*1.1f;
			tween.ResetToBeginning ();
			EventDelegate.Set (tween.onFinished, OnFinished_DetialBg_End);
			selectBtn.SetTween(btn_move_, 0.2f);
			break;
		}
		btn_move = btn_move_;
	}
	public bool ActiveCgEffect
	{
		get { return activeCgEffect; }
		set { activeCgEffect = value; }
	}
	public void AddDisposeCount(){
		disposeCount++;
	}
	/// <summary>
	/// True once disposeCount has reached the given threshold and at least one pack effect is
	/// listed.
	/// </summary>
	private bool CheckDisposeCount(int disposeCount_){
		return ((disposeCount_ <= disposeCount) && packEffect_List.Count > 0);
	}
	public void OnFinished_DetialBg_Start(){
		detail = false;
	}
	public void OnFinished_DetialBg_End(){
		detail = false;
	}

	/// <summary>
	/// Ignored while the shop's button manager is busy. An open detail view is closed first using
	/// DetialObj as the index. All card colliders are disabled so no taps land during CARD_CLOSE.
	/// </summary>
	public void OnRelease_End(){
		if (!PnlShopControl.self.btnManager.GetUsedBtn ()) {
			DownLoadManager.ResetDic ();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);
			if (DetialNaw) {
				SelectCardDetialSet (btnCreate [DetialObj].GetComponent<ShopButton> ());
			}
			for (int i = 0; i < btnCreate.Length; i++) {
				btnCreate [i].GetComponent<BoxCollider> ().enabled = false;
			}
			WindowState (PnlBuyCard.WINDOW.CARD_CLOSE);
		}
	}
	/// <summary>
	/// Acts only when the backdrop tween is idle, so a tap cannot interrupt a zoom.
	/// </summary>
	public void OnClick_DetialBG(){
		TweenAlpha tween = detialHolderBG.GetComponent<TweenAlpha> ();
		if(!tween.enabled){
			SelectCardDetialSet (selectBtn);
		}
	}
	/// <summary>
	/// Clears BGHit so a drag is not later taken as a background tap.
	/// </summary>
	public void OnDragStart(){
		BGHit = false;
	}
	/// <summary>
	/// Only the first pack, in WAIT, after a press on the background, starts the tear.
	/// </summary>
	public void OnClick_BG(){
		if(state == WINDOW.WAIT && BGHit && openCount == 0){
			self.SetSkipButtonLayer = 5;
			WindowState (PnlBuyCard.WINDOW.CARD);
			ButtonBg.SetActive (false);
			BGHit = false;
		}
	}
	/// <summary>
	/// Requires an idle button manager and both loading panels finished. It then jumps straight to
	/// the skip page and destroys the panel without the closing fade.
	/// </summary>
	public void OnClickSkip(){
		if (!PnlShopControl.self.btnManager.GetUsedBtn () && PnlLoadingShort.self.GetLoadEnd () && PnlLoading.self.GetLoadEnd ()) {
			AndroidBackButtonMgr.self.Pop ();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false);
			shopControl.tapEffect.SetTapScreenEffectActive (true);
			shopControl.Go (PnlShopControl.PAGETYPE.GUNGRIR_SKIP, PnlShopControl.BUTTONTYPE.MAX, null);
			Destroy (this.gameObject);
		}
	}
	public ShopButton.BTNMOVE GetButtonMove(){
		return btn_move;
	}
	public bool GetLoadEnd(){
		return (cor == null);
	}
	public bool GetUpF(){
		return upF;
	}
	private void AddPackCount(){
		openCount++;
	}
	/// <summary>
	/// True while packs remain; e.g. PackCountMax 3 with openCount 1 gives true.
	/// </summary>
	private bool GetPackCount(){
		return (PackCountMax > openCount);
	}
}
