/*
 * Draws one battle log entry: a card or player icon, a coloured frame, three action sprites and
 * two labels, all derived from one BattleData.LogData. Init stores the UI owner and log data,
 * hides the object and computes a slide from x 300 to an indent-based x on a fixed row.
 * SwitchWindow shows the object and starts an appear or disappear coroutine. The appear routine
 * fills every sprite, label and texture through UpdateParts before it fades in. Each Get method
 * reads the log entry again, and a BATTLE log with battle count 1 takes its player and card from
 * the value array instead of the log's own ids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WgtLogParts : MonoBehaviour {
	/// <summary>
	/// The fade coroutines poll this state every frame and stop as soon as the opposite state is
	/// requested.
	/// </summary>
	public enum LOGPARTS
	{
		IN,
		OUT,

		MAX
	}
	public enum SPR
	{
		MAIN_FRAME,
		ACTION_TYPE,
		PARAM_TYPE,
		SUB_TYPE,

		MAX
	}
	public enum LBL
	{
		NAME,
		ACTIONICON,

		MAX
	}
	public enum TEX
	{
		ICON,

		MAX
	}
	public enum PLAY
	{
		MAX,
	}
	
	private UIControl uiControl;
	private BattleData.LogData logData;
	private LOGPARTS state;
	private Coroutine cor = null;
	[SerializeField]
	private UIDragScrollView dragScrollView = null;
	[SerializeField]
	private UISprite[] spr = new UISprite[(int)SPR.MAX];
	[SerializeField]
	private UILabel[] lbl = new UILabel[(int)LBL.MAX];
	[SerializeField]
	private UITexture[] tex = new UITexture[(int)TEX.MAX];
	
	/// <summary>
	/// Index 0 is the start position to the right, and index 1 is the resting position that the
	/// appear fade ends on.
	/// </summary>
	private Vector3[] moveVec = new Vector3[2];
	
	/// <summary>
	/// Clears the texture and material this widget was given, so the destroyed UITexture keeps no
	/// reference to them.
	/// </summary>
	private void OnDestroy() {
		for (int i = 0; i < tex.Length; i++)
		{
			tex[i].material = null;
			tex[i].mainTexture = null;
		}
	}
	public void Init(UIControl uiControl_, BattleData.LogData logData_, UIScrollView scrollView_, float moveY_)
	{
		uiControl = uiControl_;
		logData = logData_;
		dragScrollView.scrollView = scrollView_;

		this.gameObject.SetActive(false);

		// Each indent level moves the rest position 50 units; with moveY_ -120 and indent 2 the
		// entry slides from (300,-120) to (100,-120).
		moveVec[0] = new Vector3(300, moveY_, 0);
		moveVec[1] = new Vector3(logData_.GetIndent() * 50f, moveVec[0].y, 0);
	}
//******************************************************************************
// ウィンドウ状態変更
//******************************************************************************
	private void SwitchState(LOGPARTS state_)
	{
		state = state_;
	}
	public void SwitchWindow(LOGPARTS state_)
	{
		SwitchState(state_);
		// The object is activated first because Unity cannot start a coroutine on an inactive
		// GameObject.
		this.gameObject.SetActive(true);
		
		// A running coroutine is not stopped here; it ends itself on its next frame when it sees
		// the new state.
		switch(state_)
		{
		case LOGPARTS.IN:
			cor = StartCoroutine(IN());
			break;
		case LOGPARTS.OUT:
			cor = StartCoroutine(OUT());
			break;
		}
	}
//******************************************************************************
// ウィンドウ状態別処理
//******************************************************************************
	// 出現
	private IEnumerator IN()
	{
		// Real time is used, so the fade runs at the same speed whatever Time.timeScale is.
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0f;
		UpdateParts();
		while(true)
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			// Breaking here leaves alpha and position partway through; the OUT routine then owns
			// the frame alpha.
			if (GetLogParts () == LOGPARTS.OUT) {break;}
			// Each frame the label text is set to empty and back to its own value; the visible
			// text ends the same.
			string dummyText_ = lbl [(int)LBL.NAME].text;
			lbl [(int)LBL.NAME].text = string.Empty;
			lbl [(int)LBL.NAME].text = dummyText_;
			dummyText_ = lbl [(int)LBL.ACTIONICON].text;
			lbl [(int)LBL.ACTIONICON].text = string.Empty;
			lbl [(int)LBL.ACTIONICON].text = dummyText_;
			// Clamped at 1: after 0.1 s rate is 0.5, so alpha is 0.5 and x is 200 on a 300-to-100
			// slide, and late frames land exactly on moveVec[1].
			rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
			spr[(int)SPR.MAIN_FRAME].alpha = rate_;
			this.transform.localPosition = Vector3.Lerp(moveVec[0], moveVec[1], rate_);
			if(rate_ >= 1f)
			{
				cor = null;
				break;
			}
			yield return null;
		}
		yield break;
	}
	// 退場
	private IEnumerator OUT()
	{
		float startTime_ = Time.realtimeSinceStartup;
		// Disappearing takes 0.1 s, half the appear time, and changes only the main frame's alpha;
		// the position and active state stay as they are.
		float limitTime_ = 0.1f;
		float rate_ = 0f;
		while(true)
		{	
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			if (GetLogParts () == LOGPARTS.IN) {break;}
			rate_ = Mathf.Min (1f, nowTime_ / limitTime_);
			spr [(int)SPR.MAIN_FRAME].alpha = 1f - rate_;
			if (rate_ >= 1f) {
				cor = null;
				break;
			}
			yield return null;
		}
		yield break;
	}
	// パーツ反映
	private void UpdateParts()
	{
		// Walks the enum in order so each array slot gets its own data; the frame alpha starts at
		// 0 so the IN fade begins from invisible.
		for (int i = 0; i < (int)SPR.MAX; i++) {
			switch ((SPR)i) {
			case SPR.MAIN_FRAME:
				spr [i].alpha = 0;
				spr [i].spriteName = GetSprMainFrame ();
				break;
			case SPR.ACTION_TYPE:
				spr [i].spriteName = GetSprActIcon ();
				break;
			case SPR.PARAM_TYPE:
				spr [i].spriteName = GetSprParamIcon ();
				break;
			case SPR.SUB_TYPE:
				spr [i].spriteName = GetSprSubIcon ();
				break;
			}
		}
		for(int i = 0; i < (int)LBL.MAX; i++)
		{
			switch ((LBL)i) {
			case LBL.NAME:
				lbl [i].text = GetLblActName ();
				break;
			case LBL.ACTIONICON:
				lbl [i].text = GetLblActIcon ();
				break;
			}
		}

		for(int i = 0; i < (int)TEX.MAX; i++)
		{
			switch((TEX)i)
			{
			case TEX.ICON:
				tex[i].mainTexture = GetTexIconTex();
				break;
			// TEX holds only ICON, so this branch is reached by no index of the current enum.
			default:
				continue;
			}
		}
	}
	// ログ状態取得
	public LOGPARTS GetLogParts()
	{
		return state;
	}
	// テクスチャ取得
	public Texture GetTexIconTex()
	{
		Texture tex_ = null;
		long[] vals_ = logData.GetValue();
		bool isIconF_ = GetIsIconF ();
		bool isSoulF_ = false;
		long CDID_ = 0;
		long MID_ = 0;

		// Battle count 0 uses the log's own card and player; count 1 takes the player id from
		// values[0] and the card id from values[1], using 0 when the array is too short. Any other
		// count leaves both at 0.
		switch (logData.GetACT()) {
		case BattleData.LogData.ACT.BATTLE:
			switch (logData.GetBattleCount ()) {
			case 0:
				CDID_ = logData.GetCDID ();
				MID_ = logData.GetMID ();
				break;
			case 1:
				CDID_ = vals_.Length > 1 ? (int)vals_ [1] : 0;
				MID_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
				break;
			}
			break;
		case BattleData.LogData.ACT.DRAW:
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			break;
		case BattleData.LogData.ACT.SOULBURST:
			isSoulF_ = true;
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			break;
		default:
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			break;
		}

		// A hidden entry gets the question mark icon. A nonzero card id gets the card's icon.
		// Otherwise the player icon is used, choosing PLAYER when MID_ equals our own id and ENEMY
		// when it does not.
		if (isIconF_) {
			if (CDID_ != 0) {
				BattleData.CARDDATA cardData_ = ConnectControl.self.GetBaseCardData (CDID_);
				// The texture is looked up by the MID stored on the base card data, not by MID_.
				BattleData.TEXDATA texData_ = ConnectControl.self.GetTexData (cardData_.GetMID ());
				tex_ = texData_.GetTexture (BattleData.TEXDATA.TEX.ICON);
			} else {
				ConnectControl.STATUS sIndex_ = (ConnectControl.self.GetMiD () == MID_ ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY);
				BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData (sIndex_);
				if (isSoulF_) {
					// A soul burst with no card shows the avatar frame for the player's country; a
					// country outside these five leaves tex_ null.
					switch((TCGCommon.COUNTRY)((int)pcData_.GetLong (BattleData.PCDATA.LONG.CONTRY_ID))){
					case TCGCommon.COUNTRY.LAPIS:
						tex_ = uiControl.GetBaseFrameTex (UIControl.TEX_STATE.AVATER_LAPIS);
						break;
					case TCGCommon.COUNTRY.TAOSIN:
						tex_ = uiControl.GetBaseFrameTex (UIControl.TEX_STATE.AVATER_TAOSIN);
						break;
					case TCGCommon.COUNTRY.SHEDO:
						tex_ = uiControl.GetBaseFrameTex (UIControl.TEX_STATE.AVATER_SHEDO);
						break;
					case TCGCommon.COUNTRY.MAGNA:
						tex_ = uiControl.GetBaseFrameTex (UIControl.TEX_STATE.AVATER_MAGNA);
						break;
					case TCGCommon.COUNTRY.UNION:
						tex_ = uiControl.GetBaseFrameTex (UIControl.TEX_STATE.AVATER_UNION);
						break;
					}
				} else {
					tex_ = pcData_.GetTexture (BattleData.PCDATA.TEXTURE.AVATER);	
				}
			}
		} else {
			// Reached only when GetIsIconF is false, which is an opponent's draw whose values[0]
			// is 0.
			tex_ = uiControl.GetBaseFrameTex(UIControl.TEX_STATE.AVATAR_ICON_QUESTION);
		}

		return tex_;
	}
	// スプライト取得
	public string GetSprMainFrame()
	{
		string spr_ = string.Empty;
		// Picks the card and player ids exactly as GetTexIconTex does, without the soul and icon
		// checks, and passes them to GetSpraMainFrame.
		long[] vals_ = logData.GetValue();
		long CDID_ = 0;
		long MID_ = 0;
		
		switch (logData.GetACT()) {
		case BattleData.LogData.ACT.BATTLE:
			switch (logData.GetBattleCount ()) {
			case 0:
				CDID_ = logData.GetCDID ();
				MID_ = logData.GetMID ();
				break;
			case 1:
				CDID_ = vals_.Length > 1 ? (int)vals_ [1] : 0;
				MID_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
				break;
			}
			break;
		default:
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			break;
		}
		
		spr_ = GetSpraMainFrame (MID_, CDID_);
		return spr_;
	}
	public string GetSpraMainFrame(long mid_, long cdid_)
	{
		// The name is "log_", then a colour, then a two-digit type code; GetTurnMID true with a
		// type value of 3 gives "log_Green_03".
		string spr_ = "log_";
		BattleData.CARDDATA cardData_ = ConnectControl.self.GetBaseCardData (cdid_);

		if (ConnectControl.self.GetTurnMID (mid_, true, false)) {
			spr_ += "Green_";
		}
		else {
			spr_ += "Blue_";
		}

		// SPELL and VIRUS share one frame, and every unlisted card type uses the ALL frame.
		switch ((TCGCommon.CARDTYPE)((int)cardData_.GetTypeID ())) {
		case TCGCommon.CARDTYPE.UNIT:
			spr_ += ((int)TCGCommon.LOGCARDTYPE.UNIT).ToString("D2");
			break;
		case TCGCommon.CARDTYPE.SPELL:
		case TCGCommon.CARDTYPE.VIRUS:
			spr_ += ((int)TCGCommon.LOGCARDTYPE.SPELL).ToString("D2");
			break;
		case TCGCommon.CARDTYPE.TRAP:
			spr_ += ((int)TCGCommon.LOGCARDTYPE.TRAP).ToString("D2");
			break;
		default:
			spr_ += ((int)TCGCommon.LOGCARDTYPE.ALL).ToString("D2");
			break;
		}
		return spr_;
	}
	public string GetSprActIcon()
	{
		// An action with no case below keeps index 0 and returns "log_Icon_000".
		int outIndex_ = 0;
		long[] vals_ = logData.GetValue();

		switch (logData.GetACT ()) {
		case BattleData.LogData.ACT.PLAY:
			outIndex_ = (int)LOGACTION.PLAY;
			break;
		case BattleData.LogData.ACT.DAMAGE_UNIT:
		case BattleData.LogData.ACT.DAMAGE_PLAYER:
			outIndex_ = (int)LOGACTION.DAMAGE;
			break;
		case BattleData.LogData.ACT.DUST_CARD:
			outIndex_ = (int)LOGACTION.DUST;
			break;
		case BattleData.LogData.ACT.STATUS_UP:
		case BattleData.LogData.ACT.STATUS_DOWN:
		case BattleData.LogData.ACT.STATUS_CHANGE:
			outIndex_ = (int)LOGACTION.STATUS;
			break;
		case BattleData.LogData.ACT.BOOST:
			outIndex_ = (int)LOGACTION.BOOST;
			break;
		case BattleData.LogData.ACT.OVER_HEAT:
			outIndex_ = (int)LOGACTION.MAXSPEED;
			break;
		case BattleData.LogData.ACT.PLAY_TOKEN:
			outIndex_ = (int)LOGACTION.UNIT;
			break;
		case BattleData.LogData.ACT.DRAW:
			outIndex_ = (int)LOGACTION.DRAW;
			break;
		case BattleData.LogData.ACT.BATTLE:
			// Battle count 0 reads values[2] and values[3], and count 1 reads values[4] and
			// values[5]. A nonzero B gives COMBAT_DIES, and when B is 0 a nonzero A gives DAMAGE
			// and a zero A gives COMBAT_AVOID. Values {m,c,3,0} at count 0 give DAMAGE here and
			// "-3" in GetLblActIcon.
			int val_A_ = 0; int val_B = 0;
			switch(logData.GetBattleCount())
			{
			case 0:
				val_A_ = vals_.Length > 2 ? (int)vals_ [2] : 0;
				val_B = vals_.Length > 3 ? (int)vals_ [3] : 0;
				break;
			case 1:
				val_A_ = vals_.Length > 4 ? (int)vals_ [4] : 0;
				val_B = vals_.Length > 5 ? (int)vals_ [5] : 0;
				break;
			}

			if (val_B == 0)
			{
				if (val_A_ == 0)
				{
					outIndex_ = (int)LOGACTION.COMBAT_AVOID;
				}
				else
				{
					outIndex_ = (int)LOGACTION.DAMAGE;
				}
			}
			else
			{
				outIndex_ = (int)LOGACTION.COMBAT_DIES;
			}
			break;
		case BattleData.LogData.ACT.RECOVER:
			outIndex_ = (int)LOGACTION.RECOVER;
			break;
		case BattleData.LogData.ACT.REVIVE:
			outIndex_ = (int)LOGACTION.REVIVE;
			break;
		case BattleData.LogData.ACT.ROB:
			outIndex_ = (int)LOGACTION.ROB;
			break;
		case BattleData.LogData.ACT.BACK_HAND:
			outIndex_ = (int)LOGACTION.RETURN;
			break;
		case BattleData.LogData.ACT.KEY_ADD:
			// The keyword id comes from values[0]; a keyword with no case below leaves index 0.
			int key_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			TCGCommon.CARDKEYWORD cKey_ = (TCGCommon.CARDKEYWORD)key_;
			switch(cKey_)
			{
			case TCGCommon.CARDKEYWORD.VIRUS:
				outIndex_ = (int)LOGACTION.VIRUS;
				break;
			case TCGCommon.CARDKEYWORD.FAST:
				outIndex_ = (int)LOGACTION.RAPID;
				break;
			case TCGCommon.CARDKEYWORD.IMPACT:
				outIndex_ = (int)LOGACTION.IMPRESS;
				break;
			case TCGCommon.CARDKEYWORD.GUARDIAN:
				outIndex_ = (int)LOGACTION.GUARDIAN;
				break;
			case TCGCommon.CARDKEYWORD.HIDDEN:
				outIndex_ = (int)LOGACTION.STEALTH;
				break;
			case TCGCommon.CARDKEYWORD.REWORD:
				outIndex_ = (int)LOGACTION.REWORD;
				break;
			case TCGCommon.CARDKEYWORD.CHARGE:
				outIndex_ = (int)LOGACTION.CHARGE;
				break;
			case TCGCommon.CARDKEYWORD.BOOST:
				outIndex_ = (int)LOGACTION.BOOST;
				break;
			case TCGCommon.CARDKEYWORD.OVER:
				outIndex_ = (int)LOGACTION.MAXSPEED;
				break;
			case TCGCommon.CARDKEYWORD.CHOICE:
				outIndex_ = (int)LOGACTION.SELECT;
				break;
			case TCGCommon.CARDKEYWORD.ATTACK_IMPROPER:
				outIndex_ = (int)LOGACTION.RESTRICTATTACK;
				break;
			case TCGCommon.CARDKEYWORD.ATTACK_INVALID:
				outIndex_ = (int)LOGACTION.INVALID;
				break;
			case TCGCommon.CARDKEYWORD.ATTACK_BEHAVIOR_DUST:
				outIndex_ = (int)LOGACTION.ATTACKBLOCKBYEFF;
				break;
			case TCGCommon.CARDKEYWORD.SILENT:
				outIndex_ = (int)LOGACTION.SILENCE;
				break;
			case TCGCommon.CARDKEYWORD.SPELL_SKILL_INVALID:
				outIndex_ = (int)LOGACTION.SPELL_INVALID;
				break;
			case TCGCommon.CARDKEYWORD.TURN_END_DUST:
				outIndex_ = (int)LOGACTION.TURNENDDUST;
				break;
			}
			break;
		case BattleData.LogData.ACT.BOOT_TRAP:
			outIndex_ = (int)LOGACTION.TRAP_START;
			break;
		case BattleData.LogData.ACT.MEMORY_ADD_SUB:
			outIndex_ = (int)LOGACTION.MEMORY_COUNT;
			break;
		case BattleData.LogData.ACT.SOULBURST:
			outIndex_ = (int)LOGACTION.SOULBURST;
			break;
		case BattleData.LogData.ACT.BOOT_TRRIGER:
			outIndex_ = (int)LOGACTION.TRIGGER;
			break;
		case BattleData.LogData.ACT.TRANS_BEFORE:
			outIndex_ = (int)LOGACTION.TRANSCEND;
			break;
		case BattleData.LogData.ACT.TRANS_AFTER:
			outIndex_ = (int)LOGACTION.TRANSCEND;
			break;
		case BattleData.LogData.ACT.SOUL_ADD_SUB:
			outIndex_ = (int)LOGACTION.SOUL_COUNT;
			break;
		case BattleData.LogData.ACT.SOUL_CHANGE:
			outIndex_ = (int)LOGACTION.SOUL_COUNT;
			break;
		case BattleData.LogData.ACT.MEMORY_CHANGE:
			outIndex_ = (int)LOGACTION.MEMORY_COUNT;
			break;
		case BattleData.LogData.ACT.CHARGE_RESET:
			outIndex_ = (int)LOGACTION.CHARGE_RESET;
			break;
		case BattleData.LogData.ACT.COPY:
			outIndex_ = (int)LOGACTION.COPY;
			break;
		case BattleData.LogData.ACT.SOUL_REVIVE:
			outIndex_ = (int)LOGACTION.SOUL_REVIVE;
			break;
		case BattleData.LogData.ACT.RECOVER_REVERSE:
			outIndex_ = (int)LOGACTION.RECOVER_REVERSE;
			break;
		case BattleData.LogData.ACT.ABILITY:
			outIndex_ = (int)LOGACTION.ABILITY;
			break;
		}
		// D3 pads to three digits, so index 7 gives "log_Icon_007".
		return "log_Icon_" + outIndex_.ToString ("D3");
	}
	public string GetSprParamIcon()
	{
		int outIndex_ = 0;
		long[] vals_ = logData.GetValue();

		// KEY_ADD always shows the field key icon. REVIVE, PLAY and TRANS_BEFORE show the BGM icon
		// only when the card has a special BGM, which GetBgm_Special signals by returning anything
		// but MAX; every other case gives index 0.
		switch (logData.GetACT ()) {
		case BattleData.LogData.ACT.KEY_ADD:
			outIndex_ = (int)LOGACTION.FILD_KEY;
			break;
		case BattleData.LogData.ACT.REVIVE:
		case BattleData.LogData.ACT.PLAY:
		case BattleData.LogData.ACT.TRANS_BEFORE:
			SoundConfig.BGM_Type outSpecialBGM_ = ConnectControl.self.GetBgm_Special (logData.GetCDID (), true, true, false);
			if (outSpecialBGM_ != SoundConfig.BGM_Type.MAX) {
				outIndex_ = (int)LOGACTION.FILD_BGM;
			}
			break;
		}
	
		return "log_Icon_" + outIndex_.ToString ("D3"); 
	}
	public string GetSprSubIcon()
	{
		// Only a BATTLE entry with battle count 0 gets a sub icon; every other entry gets index 0.
		int outIndex_ = 0;
		BattleData.LogData.ACT act = logData.GetACT ();
		switch (act) {
		case BattleData.LogData.ACT.BATTLE:
			int count_ = logData.GetBattleCount ();
			switch (count_) {
			case 0:
				outIndex_ = (int)LOGACTION.COMBAT_BACK;
				break;
			}
			break;
		}

		return "log_Icon_" + outIndex_.ToString ("D3");
	}
	// ラベル取得
	public string GetLblActName()
	{
		// Chooses ids the same way as GetTexIconTex. A soul burst also builds "NAME -LvN-" from
		// the country and values[0], so LAPIS with level 2 gives "RAGE -Lv2-".
		string outStr_ = string.Empty;
		long[] vals_ = logData.GetValue();
		bool isIconF_ = GetIsIconF ();
		bool isSoulF_ = false;
		long CDID_ = 0;
		long MID_ = 0;
		
		switch (logData.GetACT()) {
		case BattleData.LogData.ACT.BATTLE:
			switch (logData.GetBattleCount ()) {
			case 0:
				CDID_ = logData.GetCDID ();
				MID_ = logData.GetMID ();
				break;
			case 1:
				CDID_ = vals_.Length > 1 ? (int)vals_ [1] : 0;
				MID_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
				break;
			}
			break;
		case BattleData.LogData.ACT.DRAW:
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			break;
		case BattleData.LogData.ACT.SOULBURST:
			isSoulF_ = true;
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			ConnectControl.STATUS sIndex_ = (ConnectControl.self.GetMiD () == MID_ ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY);
			BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData (sIndex_);
			int soulLv_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			string soulSkillName_ = string.Empty;
			string soulSkillLv_ = "Lv" + soulLv_.ToString ();
			switch((TCGCommon.COUNTRY)((int)pcData_.GetLong (BattleData.PCDATA.LONG.CONTRY_ID))){
			case TCGCommon.COUNTRY.LAPIS:
				soulSkillName_ = "RAGE";
				break;
			case TCGCommon.COUNTRY.TAOSIN:
				soulSkillName_ = "SALVAGE";
				break;
			case TCGCommon.COUNTRY.SHEDO:
				soulSkillName_ = "SUMMON";
				break;
			case TCGCommon.COUNTRY.MAGNA:
				soulSkillName_ = "HEAL";
				break;
			case TCGCommon.COUNTRY.UNION:
				soulSkillName_ = "DOWN";
				break;
			}
			outStr_ = soulSkillName_ + " -" + soulSkillLv_ + "-";
			break;
		default:
			CDID_ = logData.GetCDID ();
			MID_ = logData.GetMID ();
			break;
		}
		
		// A nonzero card id replaces even the soul burst text with the card name. A soul burst
		// with no card keeps its built text because its branch is empty, and other entries with no
		// card show the player name.
		if (isIconF_) {
			if (CDID_ != 0) {
				BattleData.CARDDATA cardData_ = ConnectControl.self.GetBaseCardData (CDID_);
				outStr_ = cardData_.GetName ();
			} else {
				if(isSoulF_){}
				else
				{
					ConnectControl.STATUS sIndex_ = (ConnectControl.self.GetMiD () == MID_ ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY);
					BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData (sIndex_);
					outStr_ = pcData_.GetString (BattleData.PCDATA.STRING.NAME);	
				}
			}
		} else {
			// Hidden entries show question marks, matching the question mark icon.
			outStr_ = "??????????";
		}
		
		return outStr_;
	}
	public string GetLblActIcon()
	{
		string outStr_ = string.Empty;
		long[] vals_ = logData.GetValue();

		switch (logData.GetACT ()) {
		case BattleData.LogData.ACT.DAMAGE_UNIT:
			int damageType_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			// A damage of 0 shows "0" and any other value gets a minus prefix, so 5 becomes "-5";
			// the player case below works the same way.
			outStr_ = damageType_ == 0 ? "0" : "-" + damageType_.ToString();
			break;
		case BattleData.LogData.ACT.DAMAGE_PLAYER:
			int paDamageType_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			outStr_ = paDamageType_ == 0 ? "0" : "-" + paDamageType_.ToString();
			break;
		case BattleData.LogData.ACT.STATUS_UP:
		case BattleData.LogData.ACT.STATUS_DOWN:
		case BattleData.LogData.ACT.STATUS_CHANGE:
			int offence_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			int defence_ = vals_.Length > 1 ? (int)vals_ [1] : 0;
			// Shows attack and defence joined by a slash, so 2 and 3 give "2/3".
			outStr_ = offence_.ToString () + "/" + defence_.ToString ();
			break;
		case BattleData.LogData.ACT.BATTLE:
			int val_A_ = 0; int val_B = 0;
			switch(logData.GetBattleCount())
			{
			case 0:
				val_A_ = vals_.Length > 2 ? (int)vals_ [2] : 0;
				val_B = vals_.Length > 3 ? (int)vals_ [3] : 0;
				break;
			case 1:
				val_A_ = vals_.Length > 4 ? (int)vals_ [4] : 0;
				val_B = vals_.Length > 5 ? (int)vals_ [5] : 0;
				break;
			}

			// Uses the same A and B values as GetSprActIcon. Text appears only when B is 0 and A
			// is not, so the COMBAT_DIES and COMBAT_AVOID icons get an empty label.
			if (val_B == 0) {
				if(val_A_ == 0)
				{
					outStr_ = string.Empty;
				}
				else
				{
					outStr_ = "-" + val_A_.ToString();
				}
			}
			break;
		case BattleData.LogData.ACT.RECOVER:
			int recoverVal_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			outStr_ = "+" + recoverVal_.ToString ();
			break;
		case BattleData.LogData.ACT.MEMORY_ADD_SUB:
			int memoryVal_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			// The custom format signs nonzero values, so 3 gives "+3", -2 gives "-2" and 0 gives
			// "0".
			outStr_ = memoryVal_.ToString("+#;-#;0");
			break;
		case BattleData.LogData.ACT.SOULBURST:
			break;
		case BattleData.LogData.ACT.SOUL_ADD_SUB:
			int soulVal_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			outStr_ = soulVal_.ToString("+#;-#;0");
			break;
		case BattleData.LogData.ACT.SOUL_CHANGE:
			int soulOrgVal_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			// The change actions show the raw value with no sign, unlike the add-and-subtract
			// actions.
			outStr_ = soulOrgVal_.ToString();
			break;
		case BattleData.LogData.ACT.MEMORY_CHANGE:
			int memoryOrgVal_ = vals_.Length > 0 ? (int)vals_ [0] : 0;
			outStr_ = memoryOrgVal_.ToString ();
			break;
		default:
			outStr_ = string.Empty;
			break;
		}
		return outStr_;
	}

	/// <summary>
	/// MAIN_FRAME returns the negative frame height, and the default MAX returns 1.2 times that, so
	/// a height of 50 gives -60; any other SPR value returns 0.
	/// </summary>
	public float GetOffsetY(SPR spr_ = SPR.MAX)
	{
		float offsetY_ = 0;
		switch (spr_) {
		case SPR.MAIN_FRAME:
			offsetY_ = (-1f * spr[(int)SPR.MAIN_FRAME].height);
			break;
		case SPR.MAX:
			offsetY_ = GetOffsetY (SPR.MAIN_FRAME) * 1.2f;
			break;
		}
		return offsetY_;
	}
	public int GetCount()
	{
		return logData.GetCount ();
	}
	public bool GetIsIconF()
	{
		// False only for a DRAW by a member other than us whose values[0] is 0; every other entry
		// shows its icon and name.
		bool outF_ = true;
		switch (logData.GetACT ()) {
		case BattleData.LogData.ACT.DRAW:
			if (ConnectControl.self.GetMiD () != logData.GetMID ()) {
				long[] vals_ = logData.GetValue ();
				if (vals_.Length > 0 && vals_[0] == 0) {
					outF_ = false;
				}
			}
			break;
		}
		return outF_;
	}
	public void OnPushBaseCard()
	{
		bool isIconF_ = GetIsIconF ();
		long cDID_ = logData.GetCDID ();
		switch (logData.GetACT ()) {
		case BattleData.LogData.ACT.BATTLE:
			if(logData.GetBattleCount() == 1)
			{
				long[] vals_ = logData.GetValue();
				cDID_ = vals_ [1];
			}
			break;
		}

		// A hidden entry is handled as if it had no card.
		if (!isIconF_) {cDID_ = 0;}
		if (cDID_ != 0) {
			uiControl.SetCardDetial (UIControl.TOP_STATE.DETIAL_OUT, new BattleData.CARDDATA ());
		} else {
			uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_OUT, new BattleData.CARDDATA());
		}
	}
	public void OnClickBaseCard()
	{
		bool isIconF_ = GetIsIconF ();
		long cDID_ = logData.GetCDID ();
		// The member id comes from GetActMid, but a count-1 battle entry takes both the member and
		// card ids from values[0] and values[1].
		long mID_ = logData.GetActMid ();
		switch (logData.GetACT ()) {
		case BattleData.LogData.ACT.BATTLE:
			if(logData.GetBattleCount() == 1)
			{
				long[] vals_ = logData.GetValue();
				mID_ = vals_ [0];
				cDID_ = vals_ [1];
			}
			break;
		}

		if (!isIconF_) {cDID_ = 0;}
		if (cDID_ != 0) {
			// The card is marked as shown from the LOG place with its owning member, and the
			// changed battle data is written back before the detail panel opens.
			BattleData.CARDDATA cardData_ = ConnectControl.self.GetCardData (cDID_);
			BattleData.BATTLECARDDATA bCardData = cardData_.GetBattleCardData ();
            bCardData.SetPlace(BattleData.BATTLECARDDATA.PLACESTATE.LOG);
			bCardData.SetUserID (mID_);
			cardData_.SetBattleCardData (bCardData);
			
			uiControl.SetCardDetial (UIControl.TOP_STATE.DETIAL_IN, cardData_);
		} else {
			uiControl.SetCardDetial(UIControl.TOP_STATE.DETIAL_OUT, new BattleData.CARDDATA());
		}
	}
}
