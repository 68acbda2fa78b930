/*
 * Plays an animated banner for the player data selected by status. InitParts parks every sprite,
 * texture and line object off-screen or collapsed, and picks sprite names and a flag texture for
 * the player's country. Window_In then runs timed stages of fades, slides and scales and hands off
 * to Window_Out, which fades the panel and deactivates the object. Both coroutines step through
 * stages held in the shared actionCount, which the Get* helpers map to start/end pairs; LineMove
 * scrolls the line textures until actionCount becomes -1. Init must run first, and all timing uses
 * Time.realtimeSinceStartup, so Time.timeScale has no effect on the animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlSoulBurst : MonoBehaviour {
	/// <summary>
	/// Supplies the country flag texture that InitParts assigns to both flag textures.
	/// </summary>
	private UIControl			uiControl;
	private PnlTopUI			topUI;

	[SerializeField]
	private UIPanel				uiPanel;

	//------------------------
	// SP.
	//------------------------
	public enum SPR {

		TEXT_01,
		TEXT_02,
		BANNER,
		EFFECT,

		MAX,
	
	};
	/// <summary>
	/// Filled in the Inspector: slot i belongs to SPR value i. InitParts dereferences every slot,
	/// so none may be left empty.
	/// </summary>
	[SerializeField]
	private UISprite[]			spr = new UISprite[(int)SPR.MAX];

	//------------------------
	// Tex.
	//------------------------
	public enum TEX {

		FLAG,
		FLAG_BLUR,

		/// <summary>
		/// LineMove addresses tex slots 2 to 7 by raw index, so these six entries must stay right
		/// after the two flag entries and in this order.
		/// </summary>
		LEFT_LINE_01,
		LEFT_LINE_02,
		LEFT_LINE_03,

		RIGHT_LINE_01,
		RIGHT_LINE_02,
		RIGHT_LINE_03,

		MAX,
	
	};
	/// <summary>
	/// OnDestroy and InitParts walk every slot, so all TEX.MAX entries must be assigned.
	/// </summary>
	[SerializeField]
	private UITexture[]			tex = new UITexture[(int)TEX.MAX];

	//------------------------
	// Obj.
	//------------------------
	public enum OBJ {
	
		LINE_LEFT,
		LINE_RIGHT,

		MAX,
		
	};
	[SerializeField]
	private GameObject[]		obj = new GameObject[(int)OBJ.MAX];

	public enum WINDOW {
	
		IN,
		OUT,

		MAX,
	
	};
	/// <summary>
	/// Only SetWindow changes this. While it stays MAX, every IN or OUT request passed to
	/// SwitchWidnow starts a coroutine.
	/// </summary>
	[SerializeField]
	private WINDOW				window = WINDOW.MAX;

	[SerializeField]
	private ConnectControl.STATUS	status = ConnectControl.STATUS.MAX;

	/// <summary>
	/// Handle of the running Window_In or Window_Out; it is null when neither runs, which GetCor
	/// reports. LineMove is not tracked here.
	/// </summary>
	private Coroutine			cor;

	/// <summary>
	/// Stage counter shared by the coroutines: 0 to 3 in Window_In, 10 to 11 in Window_Out, and -1
	/// to stop LineMove. The Get* helpers receive it as count_.
	/// </summary>
	private int					actionCount	= 0;

	//=========================================================================
	private void OnDestroy() {

		// Drops the texture reference held by each UITexture, including the flag textures taken
		// from uiControl.
		for( int i = 0; i < tex.Length; i++ ) {

			tex[i].mainTexture	= null;
		}
	}
	//=========================================================================
	public void Init( UIControl uiControl_, PnlTopUI topUI_, ConnectControl.STATUS status_ ) {
	
		this.uiControl		= uiControl_;
		this.topUI			= topUI_;

		// Must be stored before InitParts, which looks up the player data with it.
		this.status			= status_;

		this.InitParts();

		// Stays hidden until SwitchWidnow(IN) activates it.
		this.gameObject.SetActive( false );
	}
	//=========================================================================
	public void InitParts() {

		// Resets to stage 0, where Window_In begins.
		this.actionCount	= 0;

		//------------------------
		// Panel.
		//------------------------
		uiPanel.alpha	= 0.0f;
		Vector2 windowSize = uiPanel.GetWindowSize();

		BattleData.PCDATA pcData = ConnectControl.self.GetPcData( status );

		// The country id is stored as a long in the player data and narrowed to int before
		// becoming the enum.
		TCGCommon.COUNTRY country = (TCGCommon.COUNTRY)(int)pcData.GetLong( BattleData.PCDATA.LONG.CONTRY_ID );

		//------------------------
		// Sprite.
		//------------------------
		for( int i = 0; i < spr.Length; i++ ) {

			UISprite cSprite = spr[i];

			switch( (SPR)i ) {

			case SPR.TEXT_01:
			case SPR.TEXT_02:

				// Parks the texts ten window-widths to the right, out of view until stage 1 slides
				// them in.
				cSprite.transform.localPosition	= Vector3.right * windowSize.x * 10.0f;
				cSprite.transform.localScale	= Vector3.one * 1.0f;

				break;

			case SPR.BANNER:

				cSprite.transform.localPosition	= Vector3.right * windowSize.x * 10.0f;
				cSprite.transform.localScale	= Vector3.one * 3.0f;

				long cCountry = (int)country;

				// D2 pads the id to two digits, e.g. country 3 gives "SoulBurst_Symbol_03".
				cSprite.spriteName	= "SoulBurst_Symbol_" + cCountry.ToString( "D2" );

				break;

			case SPR.EFFECT:

				long cCountry2 = (int)country;

				cSprite.spriteName	= "SoulBurst_Type_" + cCountry2.ToString( "D2" );

				break;
			}
		}

		//------------------------
		// Texture.
		//------------------------
		for( int i = 0; i < tex.Length; i++ ) {

			UITexture cTexture = tex[i];

			switch( (TEX)i ) {

			case TEX.FLAG:
			case TEX.FLAG_BLUR:

				// A zero x scale makes the flags invisible until stage 1 widens them.
				cTexture.transform.localScale	= new Vector3( 0.0f, 1.0f, 0.0f );
				cTexture.mainTexture			= uiControl.GetSoulBurstFlagTex( country );

				break;
			}
		}

		//------------------------
		// Obj.
		//------------------------
		for( int i = 0; i < obj.Length; i++ ) {

			GameObject cObj = obj[i];

			switch( (OBJ)i ) {

			case OBJ.LINE_LEFT:
			case OBJ.LINE_RIGHT:

				cObj.transform.localPosition = Vector3.right * windowSize.x * 10.0f;

				break;
			}
		}
	}
	//=========================================================================
	#region Window
	//=========================================================================
	public void SwitchWidnow( WINDOW window_ ) {

		switch( window_ ) {

		case WINDOW.IN:

			if( window_ != this.GetWindow() ) {

				this.gameObject.SetActive( true );

				// The object is activated before the coroutine starts, because Unity refuses
				// StartCoroutine on an inactive object.
				this.cor = StartCoroutine( this.Window_In( window_ ) );
			}

			break;

		case WINDOW.OUT:

			if( window_ != this.GetWindow() ) {
	
				// Window_In reaches this branch itself when its stages end.
				this.cor = StartCoroutine( this.Window_Out( window_ ) );
			}

			break;
		}
	}
	#endregion
	//=========================================================================
	#region Coroutine
	//=========================================================================
	private IEnumerator Window_In( WINDOW window_ ) {

		float	cStartTime		= Time.realtimeSinceStartup;
		float	cNowTime		= 0.0f;

		float	cRate			= 0.0f;

		bool	cInitF			= false;


		// Called again here so each replay starts from stage 0 with everything parked, even after
		// an earlier run moved it.
		this.InitParts();

		Vector3[] pos_   = new Vector3[2];
		Vector3[] scale_ = new Vector3[2];

		Vector3[] rot_   = new Vector3[2];

		bool	effectF			= false;

		//------------------------
		// Se.
		//------------------------
		ConnectControl.self.StartSe( SoundConfig.SE_Type.SOUL_BURST_START, false );

		// Runs one stage per pass. A pass that changes the stage does not yield, so the new stage
		// runs in the same frame with its clock reset to zero.
		while( true ) {

			int checkCount_ = this.actionCount;

			cNowTime	= Time.realtimeSinceStartup - cStartTime;

			switch( this.actionCount ) {

			case 0:

				if( cInitF == false ) {
				
					cInitF		= true;
				}

				// Fades the panel in over the 0.2 duration and moves to stage 1 once fully opaque.
				cRate	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, cNowTime, 0.2f );

				uiPanel.alpha	= cRate;

				if( cRate >= 1.0f ) {
	
					this.actionCount = 1;
				}

				break;

			case 1:

				if( cInitF == false ) {
				
					cInitF		= true;

					// cInitF is false only on a stage's first pass, so LineMove starts exactly
					// once per run.
					StartCoroutine( LineMove() );
				}

				//------------------------
				cRate	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_IN, 0.0f, 1.0f, cNowTime - 0.1f, 0.3f );

				tex[(int)TEX.FLAG].gameObject.SetActive( false );

				// The flag eases from zero width and 1.2 height, tilted -15 degrees, to unit scale
				// and upright, using the rate offset 0.1 into the stage.
				scale_		= GetTexScale( TEX.FLAG, this.actionCount );
				rot_		= GetTexRot  ( TEX.FLAG, this.actionCount );
				tex[(int)TEX.FLAG].transform.localScale		= Vector3.Lerp( scale_[0], scale_[1], cRate );
				tex[(int)TEX.FLAG].transform.localRotation	= Quaternion.Euler( Vector3.Lerp( rot_[0], rot_[1], cRate ) );

				scale_		= GetTexScale( TEX.FLAG_BLUR, this.actionCount );
				rot_		= GetTexRot  ( TEX.FLAG_BLUR, this.actionCount );
				tex[(int)TEX.FLAG_BLUR].transform.localScale	= Vector3.Lerp( scale_[0], scale_[1], cRate );
				tex[(int)TEX.FLAG_BLUR].transform.localRotation	= Quaternion.Euler( Vector3.Lerp( rot_[0], rot_[1], cRate ) );
				// The blurred copy fades out as the flag settles.
				tex[(int)TEX.FLAG_BLUR].alpha					= 1.0f - cRate;

				// effectF keeps the flash to a single trigger, even though the rate stays at 1 on
				// later passes.
				if( cRate >= 1.0f && effectF == false ) {
				
					effectF		= true;
					EffectControl.self.StartClientEffect( EffectControl.EFFECT_CLIENT.SOUL_FLASH_MAIN, Vector3.zero );
				}

				//------------------------
				cRate	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, cNowTime, 0.9f );

				// Lines ease from the stage start over the 0.9 duration, coming in from opposite
				// sides.
				pos_		= GetObjPos( OBJ.LINE_LEFT, this.actionCount );
				obj[(int)OBJ.LINE_LEFT].transform.localPosition  = Vector3.Lerp( pos_[0], pos_[1], cRate );

				pos_		= GetObjPos( OBJ.LINE_RIGHT, this.actionCount );
				obj[(int)OBJ.LINE_RIGHT].transform.localPosition = Vector3.Lerp( pos_[0], pos_[1], cRate );

				//------------------------
				cRate	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, cNowTime - 0.3f, 0.6f );

				// Texts and banner ease with a 0.3 offset and a 0.6 duration.
				pos_	= GetSprPos( SPR.TEXT_01, this.actionCount );
				spr[(int)SPR.TEXT_01].transform.localPosition = Vector3.Lerp( pos_[0], pos_[1], cRate );

				pos_	= GetSprPos( SPR.TEXT_02, this.actionCount );
				spr[(int)SPR.TEXT_02].transform.localPosition = Vector3.Lerp( pos_[0], pos_[1], cRate );

				pos_	= GetSprPos( SPR.BANNER, this.actionCount );
				spr[(int)SPR.BANNER].transform.localPosition  = Vector3.Lerp( pos_[0], pos_[1], cRate );

				cRate	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, cNowTime - 0.3f, 0.3f );

				tex[(int)TEX.FLAG].gameObject.SetActive( true );

				// The stage ends on this shorter 0.3/0.3 timing rather than on the line or text
				// easings. Stage 2 then moves those parts on from wherever they are.
				if( cRate >= 1.0f ) {

					this.actionCount = 2;
				}

				break;

			case 2:

				if( cInitF == false ) {
	
					cInitF		= true;
				}

				// Linear ramp over exactly one second of real time.
				cRate	= Mathf.Min( 1.0f, cNowTime / 1.0f );

				// This is a per-pass nudge, not an interpolation. The step starts at 1.005 units
				// and shrinks to 1.0 at rate 1, so the distance covered depends on the frame rate.
				obj[(int)OBJ.LINE_LEFT].transform.localPosition  += Vector3.left  * 1.0f * ( 1.005f - 0.005f * cRate );
				obj[(int)OBJ.LINE_RIGHT].transform.localPosition += Vector3.right * 1.0f * ( 1.005f - 0.005f * cRate );

				spr[(int)SPR.TEXT_01].transform.localPosition	 += Vector3.left  * 1.0f * ( 1.005f - 0.005f * cRate );
				spr[(int)SPR.TEXT_02].transform.localPosition	 += Vector3.right * 1.0f * ( 1.005f - 0.005f * cRate );
				spr[(int)SPR.BANNER].transform.localPosition     += Vector3.left  * 1.0f * ( 1.005f - 0.005f * cRate );

				if( cRate >= 1.0f ) {

					this.actionCount = 3;
				}

				break;
			}

			// Stage 3 exits before the yield, so no further frame is spent in Window_In.
			if( this.actionCount == 3 ) {
	
				break;
			}

			if( checkCount_ == this.actionCount ) {

				yield return null;
			}
			else {

				// Clears the first-pass flag and restarts the stage clock for the new stage.
				cInitF		= false;
				cStartTime	= Time.realtimeSinceStartup;
			}
		}

		// cor is cleared first, and SwitchWidnow immediately stores the Window_Out handle, so
		// GetCor stays false across the hand-off.
		this.cor	= null;

		this.SwitchWidnow( WINDOW.OUT );

		yield break;
	}
	//=========================================================================
	private IEnumerator Window_Out( WINDOW window_ ) {

		float	cStartTime		= Time.realtimeSinceStartup;
		float	cNowTime		= 0.0f;

		float	cRate			= 0.0f;

		bool	cInitF			= false;

		// Out stages are numbered from 10, which is the count_ value GetSprScale answers for.
		this.actionCount	= 10;

		Vector3[] scale_  = new Vector3[2];
		Vector3[] rot_	  = new Vector3[2];

		while( true ) {

			int checkCount_ = actionCount;

			cNowTime	= Time.realtimeSinceStartup - cStartTime;

			switch( this.actionCount ) {

			case 10:

				if( cInitF == false ) {
	
					cInitF		= true;
				}

				// Both the exit and the panel fade use one Exponential_IN rate with a 0.3
				// duration.
				cRate	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_IN, 0.0f, 1.0f, cNowTime, 0.3f );

				// Texts grow from 1 to 3 times their size while fading.
				scale_ = GetSprScale( SPR.TEXT_01, this.actionCount );
				spr[(int)SPR.TEXT_01].transform.localScale = Vector3.Lerp( scale_[0], scale_[1], cRate );

				scale_ = GetSprScale( SPR.TEXT_02, this.actionCount );
				spr[(int)SPR.TEXT_02].transform.localScale = Vector3.Lerp( scale_[0], scale_[1], cRate );

				// Lines and banner move outward about 3 units per pass. The factor rises from 1.0
				// at rate 0 to 1.005 at rate 1.
				obj[(int)OBJ.LINE_LEFT].transform.localPosition  += Vector3.left  * 3.0f * ( 1.005f - 0.005f * ( 1.0f - cRate ) );
				obj[(int)OBJ.LINE_RIGHT].transform.localPosition += Vector3.right * 3.0f * ( 1.005f - 0.005f * ( 1.0f - cRate ) );

				spr[(int)SPR.BANNER].transform.localPosition     += Vector3.left  * 3.0f * ( 1.005f - 0.005f * ( 1.0f - cRate ) );

				// The panel fades out as the rate reaches 1.
				uiPanel.alpha	= 1.0f - cRate;

				if( cRate >= 1.0f ) {
	
					this.actionCount = 11;
				}

				break;
			}

			if( this.actionCount == 11 ) {
	
				break;
			}

			if( checkCount_ == this.actionCount ) {

				yield return null;
			}
			else {

				cInitF		= false;
				cStartTime	= Time.realtimeSinceStartup;
			}

			// This second yield follows the one above, so an unchanged stage waits two frames per
			// pass.
			yield return null;
		}

		this.cor			= null;
		// -1 is the value LineMove checks to leave its loop.
		this.actionCount	= -1;

		// Hides the object again until the next SwitchWidnow(IN).
		this.gameObject.SetActive( false );

		yield break;
	}
	//=========================================================================
	private IEnumerator LineMove() {

		float	cStartTime		= Time.realtimeSinceStartup;
		float	cNowTime		= 0.0f;

		// One accumulated horizontal UV offset per line texture, slots 0 to 5 for tex 2 to 7.
		float[]	rate_	= new float[6];

		float[] baseRate_ = new float[3] { 0.001f, 0.002f, 0.003f };

		while( true ) {

			cNowTime	= Time.realtimeSinceStartup - cStartTime;

			float itera_ = 1.0f;
			int	  num_	 = 0;
			// The increment is proportional to total elapsed time, so the scrolling accelerates:
			// at 0.5 s add_ is 4, and tex 2 gains 0.002 × 4 = 0.008 that frame.
			float add_	 = cNowTime * 8.0f;

			// num_ starts at 0 each frame and runs 0 to 5 across both loops. Base rates are: tex 2
			// gets 0.002, tex 3 and 5 get 0.001, tex 4 and 6 get 0.003, and tex 7 gets 0.002.
			for( int i = 2; i <= 4; i++ ) {
				// Even indices scroll in the positive UV direction and odd ones in the negative,
				// so neighbouring lines run opposite ways.
				itera_ = i % 2 == 0 ? 1.0f : -1.0f;
				switch( num_ ) {
				case 0:
					rate_[num_] = rate_[num_] + baseRate_[1] * add_;
					tex[i].uvRect = new Rect( rate_[num_] * itera_, 0.0f, 1.0f, 1.0f );
					num_++;
					break;
				case 1:
					rate_[num_] = rate_[num_] + baseRate_[0] * add_;
					tex[i].uvRect = new Rect( rate_[num_] * itera_, 0.0f, 1.0f, 1.0f );
					num_++;
					break;
				case 2:
					rate_[num_] = rate_[num_] + baseRate_[2] * add_;
					tex[i].uvRect = new Rect( rate_[num_] * itera_, 0.0f, 1.0f, 1.0f );
					num_++;
					break;
				default:
					break;
				}
			}

			for( int i = 5; i <= 7; i++ ) {
				itera_ = i % 2 == 0 ? 1.0f : -1.0f;
				switch( num_ ) {
				case 3:
					rate_[num_] = rate_[num_] + baseRate_[0] * add_;
					tex[i].uvRect = new Rect( rate_[num_] * itera_, 0.0f, 1.0f, 1.0f );
					num_++;
					break;
				case 4:
					rate_[num_] = rate_[num_] + baseRate_[2] * add_;
					tex[i].uvRect = new Rect( rate_[num_] * itera_, 0.0f, 1.0f, 1.0f );
					num_++;
					break;
				case 5:
					rate_[num_] = rate_[num_] + baseRate_[1] * add_;
					tex[i].uvRect = new Rect( rate_[num_] * itera_, 0.0f, 1.0f, 1.0f );
					num_++;
					break;
				default:
					break;
				}
			}

			// Checked after the UV update, so the loop ends on the first frame it sees -1.
			if( this.actionCount == -1 ) {
				break;
			}

			yield return null;
		}

		yield break;
	}
	#endregion
	//=========================================================================
	#region Utility
	//=========================================================================
	public Vector3[] GetSprPos( SPR spr_, int count_ ) {

		// Returns {start, end} for a slide. Only stage 1 is defined; any other stage or the EFFECT
		// sprite gets two zero vectors.
		Vector3[] pos_ = new Vector3[2] { Vector3.zero, Vector3.zero };

		switch( count_ ) {
		case 1:

			Vector2 windowSize = this.uiPanel.GetWindowSize();

			switch( spr_ ) {

			case SPR.TEXT_01:

				// For a 1280×720 window, TEXT_01 slides from (1280, 180) to (25, 180), and BANNER
				// slides from (2560, -240) to (0, -240).
				pos_[0] = new Vector3(  windowSize.x,  windowSize.y / 4.0f, 0.0f );
				pos_[1] = new Vector3( 25.0f, windowSize.y / 4.0f, 0.0f );

				break;

			case SPR.TEXT_02:

				pos_[0] = new Vector3( -windowSize.x, 0.0f, 0.0f );
				pos_[1] = new Vector3( -25.0f, 0.0f, 0.0f );

				break;

			case SPR.BANNER:

				pos_[0] = new Vector3(  windowSize.x * 2.0f, -windowSize.y / 3.0f, 0.0f );
				pos_[1] = new Vector3(  0.0f, -windowSize.y / 3.0f, 0.0f );

				break;

			case SPR.EFFECT:

				break;
			}

			break;
		}

		return pos_;
	}
	//=========================================================================
	public Vector3[] GetSprScale( SPR spr_, int count_ ) {

		// Only stage 10 with TEXT_01 or TEXT_02 gives a real pair (1 to 3). All other cases return
		// zero vectors.
		Vector3[] scale_ = new Vector3[2] { Vector3.zero, Vector3.zero };

		switch( count_ ) {
		case 10:

			switch( spr_ ) {

			case SPR.TEXT_01:

				scale_[0] = Vector3.one;
				scale_[1] = Vector3.one * 3.0f;

				break;

			case SPR.TEXT_02:

				scale_[0] = Vector3.one;
				scale_[1] = Vector3.one * 3.0f;

				break;
			}

			break;
		}

		return scale_;
	}
	//=========================================================================
	public Vector3[] GetObjPos( OBJ obj_, int count_ ) {

		// Returns zero vectors for any stage other than 1.
		Vector3[] pos_ = new Vector3[2] { Vector3.zero, Vector3.zero };

		switch( count_ ) {
		case 1:

			Vector2 windowSize = this.uiPanel.GetWindowSize();

			switch( obj_ ) {

			case OBJ.LINE_LEFT:

				// For a width of 1280, LINE_LEFT moves from x = 1280 to about -365.7, and
				// LINE_RIGHT mirrors it.
				pos_[0] = new Vector3(  windowSize.x, 0.0f, 0.0f );
				pos_[1] = new Vector3( -windowSize.x / 3.5f, 0.0f, 0.0f );

				break;

			case OBJ.LINE_RIGHT:

				pos_[0] = new Vector3( -windowSize.x, 0.0f, 0.0f );
				pos_[1] = new Vector3(  windowSize.x / 3.5f, 0.0f, 0.0f );

				break;
			}

			break;
		}

		return pos_;
	}
	//=========================================================================
	public Vector3[] GetTexScale( TEX tex_, int count_ ) {

		// Stage 1 flag scale: from zero width and 1.2 height to unit scale. Other cases return
		// zero vectors.
		Vector3[]	scale_		= new Vector3[2] { Vector3.zero, Vector3.zero };

		
		switch( count_ ) {

			case 1:

				switch( tex_ ) {

				case TEX.FLAG:
				case TEX.FLAG_BLUR:
				
					scale_[0] = new Vector3( 0.0f, 1.2f, 1.0f );
					scale_[1] = new Vector3( 1.0f, 1.0f, 1.0f );

					break;
				}

				break;
		}

		return scale_;
	}
	//=========================================================================
	public Vector3[] GetTexRot( TEX tex_, int count_ ) {

		// Stage 1 flag rotation, as Euler angles: from -15 degrees about z to 0.
		Vector3[]	rot_		= new Vector3[2] { Vector3.zero, Vector3.zero };

		switch( count_ ) {

		case 1:

			switch( tex_ ) {

			case TEX.FLAG:
			case TEX.FLAG_BLUR:
				
				rot_[0] = new Vector3(  0.0f,  0.0f, -15.0f );
				rot_[1] = new Vector3(  0.0f,  0.0f, 0.0f );

				break;
			}

			break;
		}

		return rot_;
	}
	//=========================================================================
	public bool GetCor() {
	
		// True when no window coroutine is tracked, i.e. before the first show or after Window_Out
		// has finished.
		return this.cor == null;
	}
	//=========================================================================
	// Window
	//=========================================================================
	public void SetWindow( WINDOW window_ ) {
	
		// The only writer of window, which SwitchWidnow compares against.
		this.window = window_;
	}
	//=========================================================================
	public WINDOW GetWindow() {
	
		return this.window;
	}
	#endregion
	//=========================================================================
}
