/*
 * Turns battle enum values into the textures, colors and panel notifications the battle UI needs.
 * Skill selection goes from a hand card object through SetSkillData into a SKILLCHECKDATA that is
 * handed to SetSkillCheckData. ResetSelectList clears that data along with the selection list and
 * its start and last markers. Texture getters index serialized arrays either directly by enum
 * value or through a country switch. Player and enemy tints are chosen with
 * ConnectControl.self.GetTurnMID, and the debug methods set the phase field and drive the center
 * and top panels directly.
 */
using UnityEngine;

/// <summary>
/// データ→UI表示の制御を行うクラス
/// </summary>
public partial class UIControl : MonoBehaviour
{
	//--------------------------------------------
	//public Methods.
	//--------------------------------------------
	//選択リストをクリア*戻る、状態戻る
	public void ResetSelectList()
	{
		TCGCommon.BattleDebugLog("ResetSelectList::");
		// An empty SKILLCHECKDATA is sent here, and SetSkillData(null) then takes its null branch
		// and sends another empty one, so the notified state ends up empty either way.
		SetSkillCheckData (new BattleData.SKILLCHECKDATA ());
		SetSkillData (null);

		// The list and both markers are cleared together, so the next selection starts with no
		// previous start or end.
		selectList.Clear();
		selectStart = null;
		selectLast = null;
	}

	//スキルデータの取得*オブジェクトからアタッチしてデータ生成
	public void SetSkillData(GameObject obj_)
	{
		// A non-null object without a BattleHandCard sends nothing, so the previous skill check
		// data stays in place. Only a null object resets it.
		if(obj_ != null)
		{
			BattleHandCard hand = obj_.GetComponent<BattleHandCard>();

			if(hand != null)
			{
				// Built from skill targets 0 and 1, cast to int, plus the card's id.
				BattleData.SKILLCHECKDATA skillCheckData = 
					new BattleData.SKILLCHECKDATA((int)hand.GetSkillTarget(0), (int)hand.GetSkillTarget(1), hand.GetCdid());
				//チョイススキル
				BattleData.SKILLCHECKDATA.CHOICE choice = (hand.GetKeyWord(TCGCommon.CARDKEYWORD.CHOICE) ? BattleData.SKILLCHECKDATA.CHOICE.FIRST : BattleData.SKILLCHECKDATA.CHOICE.MAX);
				// Cards with the CHOICE keyword start at FIRST, and all other cards get MAX.
				skillCheckData.SetChoiceID(choice);

				//外部に通知
				SetSkillCheckData(skillCheckData);
			}
		}

		// This is separate from the check above, so a null object always ends in an empty
		// notification.
		if(obj_ == null)
		{
			SetSkillCheckData(new BattleData.SKILLCHECKDATA());
		}
	}

	public void SetCardDetial(UIControl.TOP_STATE state_, BattleData.CARDDATA detialCardData_)
	{
		//外部に通知
		GetPnlTopUI ().SwitchDetialCor (state_, detialCardData_);
	}

	public void SetCautionDialog(PnlBattleCaution_Dialog.STATE state_, PnlBattleCaution_Dialog.MAINSTATUS status_)
	{
		//外部に通知
		PnlTopUI pnlTopUI = GetPnlTopUI ();
		// The caution dialog is always switched with a zero position.
		Vector3 pos = Vector3.zero;
		pnlTopUI.SwitchCautionCor (state_, status_ , pos);
	}

	//--------------------------------------------
	//カードマテリアルゲット
	//--------------------------------------------
	public Material GetBaseFrameMaterial(UIControl.MATERIAL_STATE state_)
	{
		//戻す
		return new Material(baseFrameMaterial[(int)state_]);
	}

	//カードフレームゲット
	public Texture GetBaseFrameTex(UIControl.TEX_STATE state_)
	{
		//戻す
		return baseFrameTex[(int)state_];
	}

	//フィールドフレームゲット
	public Texture GetFieldFrameTex(TCGCommon.COUNTRY country_, bool isGcF_)
    {
        // Any country not listed below leaves this null, and null is returned.
        Texture tex = null;
        //基礎プラス*具象化フラグ
        int count = 0;
        // The field frames sit in two blocks of seven, and the flag selects the second block. For
        // example, MAGNA with the flag set reads 4 + 7 = 11.
        if (isGcF_) { count += 7; }

        //比較
        switch (country_)
        {
            // NONE takes slot 0 of its block. This switch never reads indexes 6 and 13.
            case TCGCommon.COUNTRY.NONE: tex = baseFieldFrameTex[0 + count]; break;
            case TCGCommon.COUNTRY.LAPIS: tex = baseFieldFrameTex[1 + count]; break;
            case TCGCommon.COUNTRY.TAOSIN: tex = baseFieldFrameTex[2 + count]; break;
            case TCGCommon.COUNTRY.SHEDO: tex = baseFieldFrameTex[3 + count]; break;
            case TCGCommon.COUNTRY.MAGNA: tex = baseFieldFrameTex[4 + count]; break;
            case TCGCommon.COUNTRY.UNION: tex = baseFieldFrameTex[5 + count]; break;
        }

		//戻す
		return tex;
	}

	//ソウルバーストフラッグゲット
	public Texture GetSoulBurstFlagTex(TCGCommon.COUNTRY country_)
	{
		// This array has no NONE slot, so LAPIS is index 0. NONE and any unlisted country return
		// null.
		Texture tex = null;

		//比較
		switch (country_) 
		{
		case TCGCommon.COUNTRY.LAPIS		: tex = baseSoulBurstFlagTex[0]; break;
		case TCGCommon.COUNTRY.TAOSIN		: tex = baseSoulBurstFlagTex[1]; break;
		case TCGCommon.COUNTRY.SHEDO		: tex = baseSoulBurstFlagTex[2]; break;
		case TCGCommon.COUNTRY.MAGNA		: tex = baseSoulBurstFlagTex[3]; break;
		case TCGCommon.COUNTRY.UNION		: tex = baseSoulBurstFlagTex[4]; break;
		}

		//戻す
		return tex;
	}

	//スリーブ情報
	public Texture GetSleev(TCGCommon.CARDTYPE type_, bool user_ = true, long mid_ = 0)
	{
		// For the user (the default), this block is empty and backSleevTex is returned.
		if(user_)
		{
			//通常
		}
		else
		{
			//情報を取得*データから生成
			BattleData.TEXDATA texData;

			// Only VIRUS returns a texture built from ConnectControl's texture data for mid_.
			// Every other type falls back to backSleevTex.
			switch (type_) 
			{
			case TCGCommon.CARDTYPE.VIRUS	:
				texData = ConnectControl.self.GetTexData(mid_);
				//テクスチャをスリーブに
				return texData.GetTexture(BattleData.TEXDATA.TEX.HAND_BACK);
			}
		}

		//戻り
		return backSleevTex;
	}

	//--------------------------------------------
	//パネルゲット
	//--------------------------------------------
	//メインパネル取得
	public GameObject GetPnlObj(UIControl.UI ui_)
	{
		// This is a direct enum-to-index lookup, so the order of the UI enum must match the order
		// of objPnl.
		return objPnl[(int)ui_];
	}

	//カラーゲット
	public Color GetColorState(COLORSTATE state_, long mid_ = -1)
	{
		// With the default of -1, ConnectControl.self.GetMiD() supplies the id that is checked.
		Color col = Color.white;

        //midを取って来る
        long _mid = (mid_ == -1 ? ConnectControl.self.GetMiD() : mid_);

        //こっちのパラメーターと比較してみる
        bool isMe = ConnectControl.self.GetTurnMID(_mid);

		//ベース色
		Color playerCol = new Color(105.0f / 255.0f, 255.0f / 255.0f, 157.0f / 255.0f);
		Color enemyCol = new Color(104.0f / 255.0f, 139.0f / 255.0f, 255.0f / 255.0f);

		//色セット
		switch (state_) 
		{
		//フェーズ
		case UIControl.COLORSTATE.PLAYER			: col = (isMe ? playerCol :enemyCol); break;
		// PLAYER and ENEMY swap the same two tints on isMe. When isMe is false, PLAYER gets
		// enemyCol.
		case UIControl.COLORSTATE.ENEMY				: col = (isMe ? enemyCol : playerCol); break;

		//ステータス
		case UIControl.COLORSTATE.DAMAGE:
		// DAMAGE falls through and shares the red of STATUS_DOWN.
		case UIControl.COLORSTATE.STATUS_DOWN		: col = Color.red; break;
		case UIControl.COLORSTATE.STATUS_UP			: col = Color.green; break;

		//恩寵ゲージ*ベース
		case UIControl.COLORSTATE.TIME_0_3_BASE		: col = new Color(11.0f / 255.0f, 133.0f / 255.0f, 20.0f / 255.0f, 1.0f); break;
		// Each channel is divided by 255 into the 0 to 1 range. For example, 193 / 255 ≈ 0.757.
		case UIControl.COLORSTATE.TIME_1_3_BASE		: col = new Color(193.0f / 255.0f, 182.0f / 255.0f, 14.0f / 255.0f, 1.0f); break;
		case UIControl.COLORSTATE.TIME_2_3_BASE		: col = new Color(191.0f / 255.0f, 44.0f / 255.0f, 10.0f / 255.0f, 1.0f); break;
		//恩寵ゲージ
		case UIControl.COLORSTATE.TIME_0_3			: col = new Color(0.0f / 255.0f, 255.0f / 255.0f, 90.0f / 255.0f, 1.0f); break;
		case UIControl.COLORSTATE.TIME_1_3			: col = new Color(255.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f, 1.0f); break;
		case UIControl.COLORSTATE.TIME_2_3			: col = new Color(255.0f / 255.0f, 0.0f / 255.0f, 36.0f / 255.0f, 1.0f); break;

		//チョイスインターフェイス
		case UIControl.COLORSTATE.CHOICE_MAIN_FRAME	: col = new Color(0.0f / 255.0f, 255.0f / 255.0f, 223.0f / 255.0f, 255.0f / 255.0f); break;
		case UIControl.COLORSTATE.CHOICE_MAIN_FOG	: col = new Color(0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f); break;
		case UIControl.COLORSTATE.CHOICE_LBL_FRAME	: col = new Color(0.0f / 255.0f, 57.0f / 255.0f, 114.0f / 255.0f, 255.0f / 255.0f); break;
		case UIControl.COLORSTATE.CHOICE_NOT_SELECT	: col = new Color(117.0f / 255.0f, 122.0f / 255.0f, 90.0f / 255.0f, 255.0f / 255.0f); break;

		//その他フレーム
		case UIControl.COLORSTATE.OVERHEAT_FRAME	: col = Color.yellow; break;

		//デッキ情報
		case UIControl.COLORSTATE.DECK_FRAME_CAUTION: col = Color.yellow; break;
		case UIControl.COLORSTATE.DECK_FRAME_DANGER	: col = Color.red; break;
		case UIControl.COLORSTATE.DECK_FRAME_NONE	: col = new Color(0.5f, 0.5f, 0.5f, 1.0f); break;

		//エクストラスキル*ベース
		case UIControl.COLORSTATE.SOUL_LV_01_BASE	: col = Color.blue; break;
		//エクストラスキル
		case UIControl.COLORSTATE.SOUL_LV_01		: col = new Color(0.0f, 0.5f, 1.0f); break;
		//エクストラスキル*ベース
		case UIControl.COLORSTATE.SOUL_LV_02_BASE	: col = new Color(1.0f, 0.5f, 0.0f); break;
		//エクストラスキル
		case UIControl.COLORSTATE.SOUL_LV_02		: col = new Color(1.0f, 1.0f, 0.0f); break;
		//エクストラスキル*ベース
		case UIControl.COLORSTATE.SOUL_LV_03_BASE	: col = Color.red; break;
		//エクストラスキル
		case UIControl.COLORSTATE.SOUL_LV_03		: col = new Color(1.0f, 0.5f, 0.0f); break;

		//使用するコスト*生命
		case UIControl.COLORSTATE.PAYMENT_METHOD_OF_COST_HP: col = new Color(1.0f, 0.0f, 0.0f); break;

		// Any state not listed gets white, the same as the starting value.
		default										: col = Color.white; break;
		}

		//通常
		return col; 
	}
		
	//--------------------------------------------
	//Debug.
	//--------------------------------------------
	public void DEBUGMulligunTime()
	{
		// Each debug call passes STATUS.MAX as the status.
		phase = TCGCommon.PHASE.MULLIGUN;
		GetPnlCenterUI().SwitchUI (UIControl.UI_STATE.TURN_TIME_START, ConnectControl.STATUS.MAX);
	}

	public void DEBUGRebootTime()
	{
		phase = TCGCommon.PHASE.REBOOT;
		GetPnlCenterUI().SwitchUI (UIControl.UI_STATE.TURN_TIME_START, ConnectControl.STATUS.MAX);
	}

	public void DEBUGMainTime()
	{
		phase = TCGCommon.PHASE.MAIN;
		GetPnlCenterUI().SwitchUI (UIControl.UI_STATE.TURN_TIME_START, ConnectControl.STATUS.MAX);
		// The main phase also brings the turn button in after starting the timer.
		GetPnlCenterUI().SwitchUI (UIControl.UI_STATE.TURN_BUTTON_IN, ConnectControl.STATUS.MAX);
	}

	public void DEBUGTimeEnd()
	{
		//戻す
		GetPnlCenterUI().SwitchUI (UIControl.UI_STATE.TURN_TIME_END, ConnectControl.STATUS.MAX);
		// This reverses DEBUGMainTime by ending the timer and moving the button out.
		GetPnlCenterUI().SwitchUI (UIControl.UI_STATE.TURN_BUTTON_OUT, ConnectControl.STATUS.MAX);
	}

	/// <summary>
	/// The coin toss starts only when GetCorEnd returns true, and it is given an empty CARDDATA.
	/// Otherwise the call does nothing.
	/// </summary>
	public void DEBUGCoinTossIn()
	{
		//上部UIへ
		PnlTopUI pnlTopUi = GetPnlTopUI();

		//終了可能なら
		if(pnlTopUi.GetCorEnd())
		{
			//入る
			pnlTopUi.SwitchCor(PnlTopUI.Top_UI.COINTOSS, new BattleData.CARDDATA());
		}
	}
}
