/*
 * Shows a speech window whose lines and avatar come from the enemy player's data, during battles
 * and tutorials. A caller asks StartCor for a NAVITEXT line. Window_In then fills the label from
 * the enemy country's text table, starts a voice and pops the window open. After a hold time it
 * hands off to Window_Out, which squashes and hides the window. SetParts maps each NAVITEXT to one
 * index used by both the text tables and the voice call. naviCheckF makes each line set its text
 * and voice only once until SetReste clears the flags, and Init must run before anything else
 * because it stores the UIControl and primes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static TCGCommon;

public class PnlBattleNaviWindow : MonoBehaviour
{
	//--[ プライベート変数 ]------------------------//
	//==[ オブジェクト類 ]==//
    private UIControl uiControl;
	//==[ 変数 ]==//
	[SerializeField] private TYPE type;
	//==[ UI]==//
	[SerializeField] private UIPanel        pnl_;			// パネル(自分)
	/// <summary>
	/// The line currently shown, with MAX meaning none; StartCor compares against it to ignore a
	/// repeated IN request for the same line.
	/// </summary>
	[SerializeField] private NAVITEXT       naviText = NAVITEXT.MAX;
	/// <summary>
	/// Each array's length comes from the matching enum's MAX and is indexed by that enum; as
	/// serialized fields, their inspector contents replace these initial arrays.
	/// </summary>
	[SerializeField] private UISprite[]		spr_      = new UISprite[(int)UISPRITE.MAX];
	[SerializeField] private UILabel[]		lbl_      = new UILabel[(int)UILABEL.MAX];
	[SerializeField] private UITexture[]	tex_      = new UITexture[(int)UITEXTURE.MAX];

    //--[ 列挙子 ]----------------------------------//
    public enum NAVITEXT
    {
        BATTLE_START,
        ATTACK,
        DAMAGE,
        TURN_CHANGE,
        LOSE,
        WIN,
        /// <summary>
        /// Tutorial values begin at enum value 6, which GetTextShowtime relies on when it adds 7 to
        /// reach lapisText index 13.
        /// </summary>
        TUTORIAL_04_TEXT_01,
        TUTORIAL_04_TEXT_02,
        TUTORIAL_04_TEXT_03,
        TUTORIAL_04_TEXT_04,
        TUTORIAL_04_TEXT_05,
        TUTORIAL_04_TEXT_05_2,
        TUTORIAL_04_TEXT_06,
        TUTORIAL_04_TEXT_06_2,
        TUTORIAL_04_TEXT_07,
        TUTORIAL_04_TEXT_08,
        TUTORIAL_04_TEXT_09,
        TUTORIAL_04_TEXT_10,
        TUTORIAL_04_TEXT_11,
        TUTORIAL_04_TEXT_12,
        TUTORIAL_04_TEXT_13,
        TUTORIAL_04_TEXT_14,
        TUTORIAL_04_TEXT_15,
        TUTORIAL_04_TEXT_15_2,
        TUTORIAL_04_TEXT_16,
        TUTORIAL_04_TEXT_16_2,
        TUTORIAL_04_TEXT_17,
        TUTORIAL_04_TEXT_17_2,
        TUTORIAL_04_TEXT_18,
        TUTORIAL_04_TEXT_19,
        TUTORIAL_05_TEXT_01,
        TUTORIAL_05_TEXT_02,
        TUTORIAL_05_TEXT_03,
        TUTORIAL_05_TEXT_04,
        TUTORIAL_05_TEXT_05,
        TUTORIAL_05_TEXT_06,
        TUTORIAL_05_TEXT_07,
        TUTORIAL_05_TEXT_08,
        TUTORIAL_05_TEXT_09,
        TUTORIAL_05_TEXT_10,
        TUTORIAL_05_TEXT_11,
        TUTORIAL_05_TEXT_12,
        TUTORIAL_05_TEXT_13,
        TUTORIAL_05_TEXT_14,
        TUTORIAL_05_TEXT_15,
        TUTORIAL_05_TEXT_16,
        /// <summary>
        /// MAX is both the size of naviCheckF and the marker for "no line": GetNaviCheckF reports
        /// it as already shown, so SetParts never writes text or plays voice for it.
        /// </summary>
        MAX,
    }

    public enum TYPE
    {
        IN,
        OUT,

        MAX,
    }

    //--[ 列挙子 類 ]--------------------------------//

    public enum UILABEL		// ラベル
    {
        MAINTEXT,
        
        MAX,
    }
    
    public enum UISPRITE	// スプライト
    {
        WINDOW,

        MAX,
    }

    public enum UITEXTURE	// テクスチャ
    {
        ICON,
        
        MAX,
    }

    /// <summary>
    /// One flag per NAVITEXT value (46 entries), set true once SetParts has set that line's text
    /// and voice.
    /// </summary>
    private bool[] naviCheckF = new bool[(int)NAVITEXT.MAX];    // 全ナビのチェック用bool

    /// <summary>
    /// Index layout shared by all five tables: 0–1 battle start, 2–3 attack, 4–5 damage, 6–8 turn
    /// change (8 is the low-HP line), 9–10 lose, 11–12 win. Only this table goes on, with tutorial
    /// lines at 13–50, the last five (46–50) being the _2 variants.
    /// </summary>
    private string[] lapisText = new string[]
    {
        "お手柔らかにお願いします", // NAVITEXT.BATTLE_START
        "私がお相手させていただきます", // BattleInit // NAVITEXT.BATTLE_START
        "いきます！", // NAVITEXT.ATTACK
        "それっ！", // NAVITEXT.ATTACK
        "お強いです", // NAVITEXT.DAMAGE
        "きゃっ！", // NAVITEXT.DAMAGE
        "あなたのターンです", // NAVITEXT.TURN_CHANGE
        "うふふ♪", // NAVITEXT.TURN_CHANGE
        "ピンチです・・・", // NAVITEXT.TURN_CHANGE
        "やられちゃいました・・・", // NAVITEXT.LOSE
        "お見事です！", // NAVITEXT.LOSE
        "私の勝ち、ですね！", // NAVITEXT.WIN
        "お疲れ様でした", // NAVITEXT.WIN

        // チュートリアル
        "ここでは「ＷＯＢ」の１つ目の切り札『オーバーヒート』についてご説明します",

        "まずはユニットを場に出しましょう！",
        "『メモリー』がなくなってしまったので、通常はこれ以上ユニットを出せません",
        "でも大丈夫です！",
        "バトル中に１度しか使えない特別な機能『オーバーヒート』を使って",
        "『メモリー』の隣にある、",
        "『メモリー』が黄色く光っていますね",
        "これが『オーバーヒート』の状態です",
        "この状態でユニットを場に出してみましょう",

        "『メモリー』の最大値分までのユニットを『オーバーヒート』で出すことができます",
        "ですので「ミッドナイト・ジャガー」は『オーバーヒート』で出すことができません",
        "ここは、コスト３の「血爪のロスト・メイ」を場に出しましょう",

        "それでは『メモリー』を見てください",
        "『オーバーヒート』を使用したことで、『メモリー』の最大値が２に減っています！",
        "『オーバーヒート』でユニットを出すと、",
        "『メモリー』の最大値が減った状態ですが、より多くのユニットを場に出したので",
        "このようにデメリットもありますが、『オーバーヒート』の使いどころによって、",
        "これで『オーバーヒート』の説明は終了です",

        "この後は『ソウルバースト』をご説明します",

        "続いて「ＷＯＢ」のもう１つの切り札『ソウルバースト』についてご説明します",
        "左下の数字を見てください,これが『ソウル』の値です",
        "この『ソウル』が貯まると、強力な効果を発動できるようになります！",

        "『ソウル』はあなたの場にいるユニットが破壊された時に１つ増えます　　",
        "『ソウルバースト』のＬｖは３段階で、『ソウル』の値によって変化します",

        "あなたの場にいるユニットが破壊されたのであなたの『ソウル』が１つ増えました",
        "これで『ソウル』が増えたので、Ｌｖ３の『ソウルバースト』を発動できます！",
        "ＬＡＰＩＳの『ソウルバースト』は、全ての味方ユニットを強化します！　　",
        "『ソウル』を押して、発動画面を展開してみてください！",

        "中央の『ソウルバーストボタン』を押して、『ソウルバースト』を発動させましょう！　　",
        "場に出ている味方ユニットのパワーとＨＰが２ずつ増えました！",
        "『ソウルバースト』は強力な機能なので、バトル中に１度しか使えません",
        "ここぞという時に発動させてくださいね！",
        "これで相手を攻撃すればあなたの勝ちです！",

        "さらにユニットを出すことができます！",
        "『オーバーヒート』のボタンを下にスライドしてみましょう！",
        "そのユニットのコストの値と同じ分の『メモリー』が破壊されてしまいます",
        "相手より有利な状況を作れました！",
        "戦局を大きく変えることができます",
    };
    /// <summary>
    /// Same 13-entry battle layout as lapisText, indices 0–12, used when the enemy country is
    /// TAOSIN.
    /// </summary>
    private string[] taosinText = new string[]
    {
        "いってみよ～！", // NAVITEXT.BATTLE_START
        "バトル、スタート！", // BattleInit // NAVITEXT.BATTLE_START
        "あちょー！", // NAVITEXT.ATTACK
        "はいっ！", // NAVITEXT.ATTACK
        "いたっ！", // NAVITEXT.DAMAGE
        "ひゃあっ", // NAVITEXT.DAMAGE
        "調子上がってきたかなぁ？", // NAVITEXT.TURN_CHANGE
        "ふーん", // NAVITEXT.TURN_CHANGE
        "ちょ、ちょっと休憩・・・", // NAVITEXT.TURN_CHANGE
        "さっすが、やるじゃん！", // NAVITEXT.LOSE
        "あれれ・・・？", // NAVITEXT.LOSE
        "アタシの勝ち～やったね！", // NAVITEXT.WIN
        "もっと全力で来てよォ", // NAVITEXT.WIN
    };
    /// <summary>
    /// Same 13-entry battle layout, used when the enemy country is UNION.
    /// </summary>
    private string[] eg_UnionText = new string[]
    {
        "さ、始めるわよ！", // NAVITEXT.BATTLE_START
        "戦いの始まりね！", // BattleInit // NAVITEXT.BATTLE_START
        "これはどうかしら", // NAVITEXT.ATTACK
        "たたき込むわよ", // NAVITEXT.ATTACK
        "ぐっ・・・！", // NAVITEXT.DAMAGE
        "あっ・・・", // NAVITEXT.DAMAGE
        "次はどう来るのかしら？", // NAVITEXT.TURN_CHANGE
        "まだまだこれからよ！", // NAVITEXT.TURN_CHANGE
        "ここまで追い込まれるなんて・・・", // NAVITEXT.TURN_CHANGE
        "いい試合だったわね", // NAVITEXT.LOSE
        "流石ね！", // NAVITEXT.LOSE
        "あら、勝っちゃったわ", // NAVITEXT.WIN
        "もう少し楽しみたかったわ", // NAVITEXT.WIN
    };
    /// <summary>
    /// Same 13-entry battle layout, used when the enemy country is MAGNA.
    /// </summary>
    private string[] magnaText = new string[]
    {
        "では、参ります",
        // NAVITEXT.BATTLE_START
        "今回のお相手は私めでございます",
        // NAVITEXT.BATTLE_START

        "如何でしょう",
        // NAVITEXT.ATTACK
        "攻撃させて頂きます",
        // NAVITEXT.ATTACK
        "くっ！",
        // NAVITEXT.DAMAGE
        "きゃっ！",
        // NAVITEXT.DAMAGE
        "あなた様のターンです",
        // NAVITEXT.TURN_CHANGE
        "さあ、どうぞ",
        // NAVITEXT.TURN_CHANGE
        "この窮地をどう覆しましょう・・・",
        // NAVITEXT.TURN_CHANGE
        "鮮やかな戦いぶりでした",
        // NAVITEXT.LOSE
        "その強さ、本物ですね",
        // NAVITEXT.LOSE
        "この戦いは、私の勝利です",
        // NAVITEXT.WIN
        "・・・あなた様はもっとお強いはずです",
        // NAVITEXT.WIN
    };
    /// <summary>
    /// Same 13-entry battle layout, used when the enemy country is SHEDO.
    /// </summary>
    private string[] shedoText = new string[]
    {
        "ねえねえ、遊ぼっ！", // NAVITEXT.BATTLE_START
        "負けないよ！", // BattleInit // NAVITEXT.BATTLE_START
        "えい！", // NAVITEXT.ATTACK
        "やっ！", // NAVITEXT.ATTACK
        "きゃっ", // NAVITEXT.DAMAGE
        "いやっ！", // NAVITEXT.DAMAGE
        "ANILAのターン、おしまい！", // NAVITEXT.TURN_CHANGE
        "楽しくなってきたね！", // NAVITEXT.TURN_CHANGE
        "あわわ・・・", // NAVITEXT.TURN_CHANGE
        "強かったぁ～！", // NAVITEXT.LOSE
        "ま、負けちゃった・・・", // NAVITEXT.LOSE
        "ANILA、勝っちゃった！", // NAVITEXT.WIN
        "調子、悪かったの？", // NAVITEXT.WIN
    };

    //--[ メソッド ]--------------------------------//
    
    // 初期化
    public void Init(UIControl uiControl_)
    {
        // Kept for the tutorial check in Window_In and for OnClickNext, so both fail until Init
        // has run.
        uiControl = uiControl_;

        // With naviText at MAX, SetParts skips text and voice, so this call only zeroes alpha,
        // flattens the window sprite and loads the avatar icon.
        naviText = NAVITEXT.MAX;

        SetParts();

        // Clears every shown flag so each line can set text and voice again.
        SetReste(false);
        
        // 非アクティブ
        this.gameObject.SetActive(false);
    }

    // 開始
    public void StartCor(NAVITEXT naviText_, TYPE type_)
    {
        SwitchType(type_);

        switch (type_)
        {
            // An IN request for the line already in naviText does nothing, so repeated triggers
            // don't restart the animation. Any other line stops running coroutines and restarts
            // Window_In, which calls SetParts for the new line.
            case TYPE.IN:
                { if (naviText != naviText_)
                  {
                      // アクティブ
                      this.gameObject.SetActive(true);

                      SwitchNaviType(naviText_);

                      StopAllCoroutines();
                      StartCoroutine(Window_In());
                  }
                }
                break;

            case TYPE.OUT:
                { // コルーチン再生
                    // OUT starts Window_Out without stopping other coroutines. If Window_In is
                    // still running, both write alpha and scale until Window_Out deactivates the
                    // object, which in Unity ends every coroutine on it.
                    SwitchNaviType(naviText_);
                    StartCoroutine(Window_Out());
                }
                break;
        }
    }

    private void SwitchType(TYPE type_)
    {
        type = type_;
    }

    private void SwitchNaviType(NAVITEXT naviText_)
    {
        naviText = naviText_;
    }

    // パーツ設定
    private void SetParts()
    {
        // The text table, the low-HP check and the icon all read the ENEMY player's data.
        BattleData.PCDATA p_pc = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);

        int voiceNum_ = 0;
        // True only when this line hasn't been shown since the last reset; MAX always gives false.
        bool textSetF_ = !GetNaviCheckF(naviText);
        // The integer Random.Range excludes 100, so values 0–49 out of 0–99 give randFlag_ a 50%
        // chance.
        int rand_ = UnityEngine.Random.Range(0, 100);
        bool randFlag_ = rand_ < 50 ? true:false;
        switch (naviText)
        {
            // Each battle case starts at the first index of its pair and adds 1 when randFlag_ is
            // set; for example, ATTACK gives 2 or 3.
            case NAVITEXT.BATTLE_START:
                voiceNum_ = 0;
                // 0% or 50%
                voiceNum_ = randFlag_? voiceNum_ + 1 : voiceNum_;
                break;

            case NAVITEXT.ATTACK:
                voiceNum_ = 2;
                // 0% or 50%
                voiceNum_ = randFlag_ ? voiceNum_ + 1 : voiceNum_;
                break;

            case NAVITEXT.DAMAGE:
                voiceNum_ = 4;
                // 0% or 50%
                voiceNum_ = randFlag_ ? voiceNum_ + 1 : voiceNum_;
                break;

            case NAVITEXT.TURN_CHANGE:
                voiceNum_ = 6;
                // When enemy HP is 5 or less, the low-HP index 8 replaces the random 6/7: HP 5
                // gives 8, while HP 6 gives 6 or 7.
                bool hpBorderFlag_ = p_pc.GetInt(BattleData.PCDATA.INTGER.HP) <= 5 ? true : false;
                if(hpBorderFlag_)
                {
                    voiceNum_ += 2; // fixed(8)
                }
                else
                {
                    voiceNum_ = randFlag_ ? voiceNum_ + 1 : voiceNum_;
                }
                break;

            case NAVITEXT.LOSE:
                voiceNum_ = 9;
                // 0% or 50%
                voiceNum_ = randFlag_ ? voiceNum_ + 1 : voiceNum_;
                break;

            case NAVITEXT.WIN:
                voiceNum_ = 11;
                // 0% or 50%
                voiceNum_ = randFlag_ ? voiceNum_ + 1 : voiceNum_;
                break;

            // Tutorial cases map to text indices 13–45 in enum order, and the _2 variants jump to
            // 46–50 at the end of lapisText.
            case NAVITEXT.TUTORIAL_04_TEXT_01:
                voiceNum_ = 13;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_02:
                voiceNum_ = 14;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_03:
                voiceNum_ = 15;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_04:
                voiceNum_ = 16;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_05:
                voiceNum_ = 17;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_05_2:
                voiceNum_ = 46;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_06:
                voiceNum_ = 18;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_06_2:
                voiceNum_ = 47;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_07:
                voiceNum_ = 19;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_08:
                voiceNum_ = 20;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_09:
                voiceNum_ = 21;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_10:
                voiceNum_ = 22;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_11:
                voiceNum_ = 23;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_12:
                voiceNum_ = 24;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_13:
                voiceNum_ = 25;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_14:
                voiceNum_ = 26;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_15:
                voiceNum_ = 27;
                break;
            
            case NAVITEXT.TUTORIAL_04_TEXT_15_2:
                voiceNum_ = 48;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_16:
                voiceNum_ = 28;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_16_2:
                voiceNum_ = 49;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_17:
                voiceNum_ = 29;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_17_2:
                voiceNum_ = 50;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_18:
                voiceNum_ = 30;
                break;

            case NAVITEXT.TUTORIAL_04_TEXT_19:
                voiceNum_ = 31;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_01:
                voiceNum_ = 32;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_02:
                voiceNum_ = 33;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_03:
                voiceNum_ = 34;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_04:
                voiceNum_ = 35;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_05:
                voiceNum_ = 36;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_06:
                voiceNum_ = 37;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_07:
                voiceNum_ = 38;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_08:
                voiceNum_ = 39;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_09:
                voiceNum_ = 40;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_10:
                voiceNum_ = 41;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_11:
                voiceNum_ = 42;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_12:
                voiceNum_ = 43;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_13:
                voiceNum_ = 44;
                break;

            case NAVITEXT.TUTORIAL_05_TEXT_14:
                voiceNum_ = 45;
                break;

            // MAX and tutorial values without a case (TUTORIAL_05_TEXT_15 and _16) fall to index
            // 0.
            default:
                voiceNum_ = 0;
                break;
        }
        // テキストセットの場合
        if (textSetF_)
        {
            // voiceNum_ 12以下はチュートリアル以外。それ以上はチュートリアル
            if(voiceNum_ > 12)
            {
                // NAVITEXT.TUTORIAL_04_TEXT_05_2や06_2、ソウルバースト前は除外
                if(
                    naviText != NAVITEXT.TUTORIAL_04_TEXT_05_2 
                    && naviText != NAVITEXT.TUTORIAL_04_TEXT_06_2
                    && naviText != NAVITEXT.TUTORIAL_04_TEXT_15_2
                    && naviText != NAVITEXT.TUTORIAL_04_TEXT_16_2  
                    && naviText != NAVITEXT.TUTORIAL_04_TEXT_17_2 
                )
                    ConnectControl.self.StartNaviVoice(voiceNum_ + 7);
            }
            else
            {
                // Battle lines play the voice numbered like their text index. Tutorial indices
                // above 12 play voiceNum_ + 7 instead (TUTORIAL_04_TEXT_01: text 13, voice 20),
                // and the five _2 variants play no voice.
                ConnectControl.self.StartNaviVoice(voiceNum_);
            }

        }

        // Resets to a hidden, zero-height state so Window_In grows the window from nothing.
        pnl_.alpha = 0f;

        spr_[(int)UISPRITE.WINDOW].transform.localScale
            = new Vector3(1f, 0f, 1f);

        // 国家ID検査
        COUNTRY contry_ = (COUNTRY)(int)p_pc.GetLong(BattleData.PCDATA.LONG.CONTRY_ID);
        string[] naviStr_ = null;
        // The country ID is read as a long and cast to COUNTRY; any unlisted country uses
        // lapisText.
        switch (contry_)
        {
            case COUNTRY.LAPIS:
                naviStr_ = lapisText;
                break;
            case COUNTRY.TAOSIN:
                naviStr_ = taosinText;
                break;
            case COUNTRY.UNION:
                naviStr_ = eg_UnionText;
                break;
            case COUNTRY.MAGNA:
                naviStr_ = magnaText;
                break;
            case COUNTRY.SHEDO:  
                naviStr_ = shedoText;
                break;
            default:
                naviStr_ = lapisText;
                break;
        }

        // テキストのセットに関する検査
        if (textSetF_)
        {
            Debug.Log("##### voiceNum_" + voiceNum_ + "naviText_" + naviStr_[voiceNum_]);
            // The label changes only on a line's first showing. A line already flagged keeps the
            // label's previous text, even though the window still opens.
            lbl_[(int)UILABEL.MAINTEXT].text = naviStr_[voiceNum_];
        }

        // The avatar texture is loaded only while the icon is empty, so the first one assigned
        // stays for later lines.
        if (tex_[(int)UITEXTURE.ICON].mainTexture == null)
        {
            tex_[(int)UITEXTURE.ICON].mainTexture = p_pc.GetTexture(BattleData.PCDATA.TEXTURE.AVATER);
        }

        if (textSetF_)
        {
            // Marking after setup means the next request for this line skips text and voice until
            // SetReste(false) runs.
            SetNaviCheckF(naviText, true);
        }

    }

    // コルーチン
    private IEnumerator Window_In()
    { 
        // Works from the naviText that StartCor has just stored.
        SetParts();
        NAVITEXT checkText_ = naviText;

        // realtimeSinceStartup keeps the timing on wall-clock time, unaffected by Time.timeScale.
        float startTime_ = Time.realtimeSinceStartup;
        // How long the window stays before closing: 1 s in battle; in a tutorial, the line's show
        // time minus 0.4 s, so TUTORIAL_04_TEXT_02 gives 3 − 0.4 = 2.6 s.
        float endLimitTime_ = 1f;
        // Duration of the pop-in alpha and scale animation.
        float limitTime_ = 0.2f;
        if(uiControl.isTutorial() == true)
        {
            endLimitTime_ = GetTextShowtime(naviText) - 0.4f;
        }
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;

            float rate_ = EffectControl.self.GetEasing
            (
                EffectControl.EASING.Quadratic_OUT,
                0f,
                1f,
                nowTime_,
                limitTime_
            );

            // Sin波
            float sin_ = Mathf.Sin(180f * rate_ * 0.017453292f);

            pnl_.alpha = rate_;

            // Scale is rate plus half of sin(π·rate), using 180° times rate converted to radians.
            // This overshoots: rate 0.5 gives 1.0, around rate 0.72 about 1.1, then back to 1.0 at
            // rate 1 where the sine is 0, giving a bounce.
            spr_[(int)UISPRITE.WINDOW].transform.localScale
                = Vector3.one * rate_ + Vector3.one * sin_ * 0.5f;

            // This second easing runs over endLimitTime_ and serves only as the timer that ends
            // the loop.
            rate_ = EffectControl.self.GetEasing
            (
                EffectControl.EASING.Quadratic_OUT,
                0f,
                1f,
                nowTime_,
                endLimitTime_
            );

            // テキストが切り替わっていたら再設定
            if (checkText_ != naviText)
            {
                // If naviText changes while the window is open, the timer restarts and SetParts
                // reloads the line, so the new line gets its full display time.
                startTime_ = Time.realtimeSinceStartup;
                checkText_ = naviText;
                SetParts();
            }

            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }
        // Passing MAX clears naviText, so the same line can be requested again, and starts the
        // close animation.
        StartCor(NAVITEXT.MAX, TYPE.OUT);
    }

    // コルーチン
    private IEnumerator Window_Out()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;

            float rate_ = EffectControl.self.GetEasing
            (
                EffectControl.EASING.Quadratic_OUT,
                0f,
                1f,
                nowTime_,
                limitTime_
            );

            // Over 0.2 s, alpha falls from 1 to 0.
            pnl_.alpha = 1f - rate_;

            // Height shrinks from 1 to 0 while width stays at 1, mirroring the flattened state
            // SetParts starts from.
            spr_[(int)UISPRITE.WINDOW].transform.localScale
                = Vector3.one - Vector3.up * rate_;

            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }

        // 非アクティブ
        this.gameObject.SetActive(false);       
    }
    /// <summary>
    /// MAX is ignored because it lies outside naviCheckF's range.
    /// </summary>
    public void SetNaviCheckF(NAVITEXT naviText_,bool f_)
    {
        if (naviText_ != NAVITEXT.MAX)
            naviCheckF[(int)naviText_] = f_;
    }
    public bool GetNaviCheckF(NAVITEXT naviText_)
    {
        // MAX reports true, which SetParts reads as "already shown" and so sets nothing.
        return naviText_ != NAVITEXT.MAX ? naviCheckF[(int)naviText_] : true; 
    }
    // テキストリセット コンテニューボタンで使用
    public void SetReste(bool f_)
    {
        // Covers all 46 lines; false lets every line set text and voice again, true would silence
        // them all.
        for (int i = 0; i < naviCheckF.Length; i++)
        {
            NAVITEXT Navi = (NAVITEXT)i;
            SetNaviCheckF(Navi,f_);
        }
    }

    /// <summary>
    /// Gives the seconds a tutorial line stays up, read by Window_In when UIControl reports
    /// tutorial mode. Listed cases return fixed values; others fall back to the length-based value.
    /// </summary>
    public float GetTextShowtime(NAVITEXT naviText)
    {
        //  7個の挨拶を飛ばすため
        int size = lapisText[(int)naviText + 7].Length;
        // 0.18 s per character of the lapisText entry, so a 20-character line gives 3.6 s.
        float showtime = (float)(size * 0.18);    // 1文字単位の表示速度
        switch (naviText)
        {
            case NAVITEXT.TUTORIAL_04_TEXT_01:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_02:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_03:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_04:
                showtime = 2f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_05:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_05_2:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_06:
                showtime = 1.5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_06_2:
                showtime = 4.5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_07:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_08:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_10:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_11:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_12:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_13:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_14:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_15:
                showtime = 2f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_15_2:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_16:
                showtime = 5.5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_16_2:
                showtime = 3.5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_17:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_17_2:
                showtime = 4f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_18:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_04_TEXT_19:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_01:
                showtime = 8f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_02:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_03:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_04:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_05:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_06:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_07:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_08:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_09:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_10:
                showtime = 5f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_11:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_12:
                showtime = 6f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_13:
                showtime = 3f;
                break;
            case NAVITEXT.TUTORIAL_05_TEXT_14:
                showtime = 3f;
                break;
            default:
                break;
        }
        return showtime;
    }
    //ナビクリック
    public void OnClickNext()
    {
        // Passes a tap on the window to the UIControl given to Init.
        uiControl.tappedWaitForSecondsOrTap();
    }

    /// <summary>
    /// Hides at once without animation: alpha goes to 0, deactivation ends any running coroutine,
    /// and the voice stops. naviText is left unchanged, so a later IN request for that same line is
    /// skipped by StartCor's check.
    /// </summary>
    public void OutText()
    {
        pnl_.alpha = 0f;
        this.gameObject.SetActive(false);
        SoundManager.Instance.StopNaviVoice();
    }
}
