/*
 * Plays a panel's entry, looping frame and exit animations, driven by SwitchVirusCor. IN resets
 * the parts, shows the object, starts the looping FrameStart coroutine and then the timed IN
 * coroutine. After 0.7 seconds, or once state is OUT, IN clears cor and switches to OUT. Switching
 * to OUT ends the FrameStart loop, because FrameStart checks the shared state field each frame.
 * OUT then fades the panel out and deactivates it. GetEndCor reports whether the IN coroutine has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlVirus : MonoBehaviour {
	public enum OBJPARTS {
		VIRUS_HOLDER,
		MAX,
	}
	public enum SPRPARTS {
		MARK,
		MARK_PLATE,
		MAX,
	}
	public enum TEXPARTS {
		LINE_LEFT,
		LINE_RIGHT,
		LINE_BLUR,
		MARK_PLATE_BLUR,
		MAX
	}
	public enum VIRUSSTATE {
		FRAME_START,
		IN,
		OUT,
		MAX,
	}

	private PnlCenterUI						centerUI;
	[SerializeField] private UIPanel		pnl;
	/// <summary>
	/// The arrays are indexed by enum order. texParts runs 0 LINE_LEFT, 1 LINE_RIGHT, 2 LINE_BLUR,
	/// 3 MARK_PLATE_BLUR, and sprParts runs 0 MARK, 1 MARK_PLATE.
	/// </summary>
	[SerializeField] private GameObject[]	objParts	= new GameObject[(int)OBJPARTS.MAX];
	[SerializeField] private UITexture[]	texParts	= new UITexture[(int)TEXPARTS.MAX];
	[SerializeField] private UISprite[]		sprParts	= new UISprite[(int)SPRPARTS.MAX];
	[SerializeField] private VIRUSSTATE		state;
	private	Coroutine						cor;
	private ConnectControl.STATUS			status		= ConnectControl.STATUS.MAX;

	/// <summary>
	/// Clears the mainTexture reference of every assigned texture when the panel is destroyed.
	/// </summary>
	private void OnDestroy () {
		for( int i = 0; i < texParts.Length; ++i ) {
			texParts[i].mainTexture	= null;
		}
		return;
	}
	public void Init( PnlCenterUI centerUI_ ) {
		centerUI = centerUI_;
		PartInit();
		this.gameObject.SetActive( false );
		return;
	}
	private void PartInit() {
		pnl.alpha = 0.0f;
		for( int i = 0; i < (int)OBJPARTS.MAX; ++i ) {
			GameObject obj		= objParts[i];
			OBJPARTS oParts	= (OBJPARTS)i;
			switch( oParts ) {
			case OBJPARTS.VIRUS_HOLDER:
				Vector2		win_		= pnl.GetWindowSize();
				// The holder sits a quarter of the window height from center. PLAYER flips it
				// below center, and ENEMY instead flips the 5 degree x tilt. For a window 720
				// high, PLAYER puts it at y = -180.
				Vector3		vec3Posi_	= new Vector3( 0.0f, win_.y/4.0f, 0.0f );
				Vector3		vec3Rot_	= new Vector3( 5.0f, 0.0f, 0.0f );
				switch( status ) {
				case ConnectControl.STATUS.PLAYER:
					vec3Posi_ = -1.0f * vec3Posi_;
					break;
				case ConnectControl.STATUS.ENEMY:
					vec3Rot_	= -1.0f * vec3Rot_;
					break;
				}
				obj.transform.localRotation	= Quaternion.Euler( vec3Rot_ );
				obj.transform.localPosition	= vec3Posi_;
				// The y scale starts at zero, so the holder stays collapsed until IN's scale
				// pulse.
				obj.transform.localScale	= new Vector3( 1.0f, 0.0f, 1.0f );
				break;
			}
			continue;
		}
		for( int i = 0; i < (int)TEXPARTS.MAX; ++i ) {
			UITexture tex	= texParts[i];
			TEXPARTS tParts	= (TEXPARTS)i;
			switch( tParts ) {
			// Resets the scroll offsets of the two line textures, so FrameStart's scroll starts
			// from zero.
			case TEXPARTS.LINE_LEFT:	texParts[0].uvRect	= new Rect( 0.0f, 0.0f, 1.0f, 1.0f );	break;
			case TEXPARTS.LINE_RIGHT:	texParts[1].uvRect	= new Rect( 0.0f, 0.0f, 1.0f, 1.0f );	break;
			}
		}
		for( int i = 0; i < (int)SPRPARTS.MAX; ++i ) {
			UISprite spr	= sprParts[i];
			SPRPARTS sParts	= (SPRPARTS)i;
			switch( sParts ) {
			case SPRPARTS.MARK:			spr.alpha = 0.0f;						break;
			case SPRPARTS.MARK_PLATE:	
				Vector3 rot_ = new Vector3( 0.0f, 0.0f, 90.0f );
				spr.transform.localRotation = Quaternion.Euler( rot_ );
				break;
			}
		}
		return;
	}
	private void SwitchVirusState( VIRUSSTATE state_ ) {
		state = state_;
		return;
	}
	public void SwitchVirusCor( VIRUSSTATE state_, ConnectControl.STATUS status_ = ConnectControl.STATUS.MAX ) {
		status = status_;
		switch( state_ ) {
		case VIRUSSTATE.FRAME_START:
			StartCoroutine( FrameStart() );
			break;
		case VIRUSSTATE.IN:
			// PartInit must run before the nested FRAME_START call, because that call resets
			// status to MAX.
			PartInit();
			SwitchVirusState( state_ );
			this.gameObject.SetActive( true );
			SwitchVirusCor( VIRUSSTATE.FRAME_START );
			cor = StartCoroutine( IN() );
			break;
		case VIRUSSTATE.OUT:
			SwitchVirusState( state_ );
			StartCoroutine( OUT() );
			break;
		}
		return;
	}
	public bool GetEndCor() {
		return cor == null;
	}
	/********************
	*	枠
	********************/
	private IEnumerator FrameStart() {
		float	startTime_ = Time.realtimeSinceStartup;
		float	centerRate_= 0.0f;
		float	rate_ = 0.0f;
		float	limitTime_ = 1.0f;
		while( true ) {
			/****************
			* ループアニメーション計算
			****************/
			float		nowTime_	= Time.realtimeSinceStartup-startTime_;
			// The rate climbs from 0 to 1 over one second, then the start time is reset below, so
			// the line textures scroll in a one-second loop.
			rate_					= Mathf.Min( 1.0f, nowTime_/limitTime_ );
			centerRate_				= centerUI.GetFrameRate( true );
			// The blur alpha is sin(180 × centerRate). It is 0 at rates 0 and 1 and peaks at 1
			// when the rate is 0.5. A rate of 0.25 gives about 0.71.
			float deg_				= 180.0f * centerRate_;
			float sin_				= Mathf.Sin( deg_*Mathf.Deg2Rad );
			/****************
			* テクスチャ切り替え
			****************/
			{
				Rect leftRect_ = texParts[0].uvRect;
				leftRect_.x = rate_;
				texParts[0].uvRect = leftRect_;
			}
			{
				Rect rightRect_ = texParts[1].uvRect;
				rightRect_.x = rate_;
				texParts[1].uvRect = rightRect_;
			}
			{
				texParts[2].alpha = sin_;
				texParts[3].alpha = sin_;
			}
			if ( rate_ >= 1.0f ) {
				startTime_ = Time.realtimeSinceStartup;
			}
			if ( state == VIRUSSTATE.OUT ) { break; }
			yield return null;
		}
		yield break;
	}
	/********************
	*	イン
	********************/
	private IEnumerator IN() {
		float	startTime_ = Time.realtimeSinceStartup;
		// The timings are: alpha fades in over 0 to 0.2 s, the plate turns over 0.2 to 0.5 s, the
		// mark is revealed starting at 0.1 s, and the sequence finishes at 0.7 s.
		float	alphalimitTime_ = 0.2f;
		float	rotlimitTime_	= 0.3f;
		float	maxlimitTime_	= 0.7f;
		float	rate_ = 0.0f;
		while( true ) {
			float nowTime_ = Time.realtimeSinceStartup-startTime_;
			rate_ = Mathf.Min( 1.0f, nowTime_/alphalimitTime_ );
			/****************
			* alpha
			****************/
			pnl.alpha = rate_;
			/****************
			* 太さ
			****************/
			float deg_	= rate_ * 180.0f;
			float sin_	= Mathf.Sin( deg_*Mathf.Deg2Rad );
			{
				// The holder's y scale is 1 + sin(rate × 180). It reaches 2 at 0.1 s and settles
				// back near 1 from 0.2 s onward.
				Vector3 newVec3_ = Vector3.one + Vector3.up * sin_;
				objParts[0].transform.localScale = newVec3_;
			}
			/****************
			* バーの回転
			****************/
			{
				float calcTime_ = Mathf.Max( 0.0f, nowTime_-alphalimitTime_ );
				rate_ = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_IN_OUT, 0.0f, 1.0f, calcTime_, rotlimitTime_ );
			}
			Vector3 	oldVec3		= new Vector3(0.0f, 0.0f, 90.0f);
			Vector3		newVec3		= new Vector3(0.0f, 0.0f, 0.0f);
			Quaternion	oldQua_		= Quaternion.Euler( oldVec3 );
			Quaternion	newQua_		= Quaternion.Euler( newVec3 );
			// The plate rotates from 90 degrees on z to 0 as the eased rate goes from 0 to 1.
			sprParts[1].transform.localRotation	= Quaternion.Lerp( oldQua_, newQua_, rate_ );
			/****************
			* ウィルス表示
			****************/
			{
				// The offset here is nowTime − 0.1. At 0.25 s it gives 0.15 s into the 0.3 s
				// reveal.
				float calcTime_ = Mathf.Max( 0.0f, nowTime_-rotlimitTime_+alphalimitTime_ );
				rate_ = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_IN, 0.0f, 1.0f, calcTime_, rotlimitTime_ );
			}
			float markDeg_ = rate_ * 90.0f;
			float markSin_ = Mathf.Sin( markDeg_*Mathf.Deg2Rad );
			{
				// The mark's x scale grows as sin(rate × 90), from 0 to 1, while its alpha follows
				// the rate.
				Vector3 newVec3_ = new Vector3(0.0f, 1.0f, 1.0f) + markSin_ * Vector3.right;
				sprParts[0].alpha = rate_;
				sprParts[0].transform.localScale = newVec3_;
			}
			/****************
			* ベース調整
			****************/
			{
				rate_ = Mathf.Min( 1.0f, nowTime_/maxlimitTime_ );
				// Calling SwitchVirusCor(OUT) sets state to OUT, which also stops FrameStart. cor
				// is nulled first so GetEndCor turns true.
				if ( rate_ >= 1.0f || state == VIRUSSTATE.OUT  )	{ cor = null; SwitchVirusCor( VIRUSSTATE.OUT ); break; }
			}
			yield return null;
		}
		yield break;
	}
	private IEnumerator OUT() {
		float	startTime_	= Time.realtimeSinceStartup;
		float	limitTime_	= 0.1f;
		float	rate_		= 0.0f;
		while( true ) {
			float nowTime_	= Time.realtimeSinceStartup-startTime_;
			rate_			= Mathf.Min( 1.0f, nowTime_/limitTime_ );
			// The panel goes from fully visible to invisible in 0.1 s, and only then is the object
			// deactivated.
			pnl.alpha		= 1.0f-rate_;
			if ( rate_ >= 1.0f ) { break; }
			yield return null;
		}
		this.gameObject.SetActive( false );
		yield break;
	}
}
