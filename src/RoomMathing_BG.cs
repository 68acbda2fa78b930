/*
 * Fades a 3D background's line, map and grid meshes between white, blue and red. Init resets both
 * states to MAX and gives the meshes per-instance material copies, so color changes should follow
 * Init. SwitchCor then starts a ChangeColor coroutine that lerps each mesh's _Color from its
 * current value to a per-mesh target over 0.2 seconds of real time. A later request for another
 * color changes colorState and ends the earlier run. cor tracks the latest run so that GetCorEnd
 * can report when it has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomMathing_BG : MonoBehaviour {
	[SerializeField]
	private RoomMathing_BG.MAINSTATE mainState;
	[SerializeField]
	private RoomMathing_BG.COLORSTATE colorState;
	private Coroutine cor;
	public enum MAINSTATE :int {
		CHANGE_COLOR = 0,
		MAX,
	}
	public enum COLORSTATE :int {
		WHITE = 0,
		BLUE,
		RED,
		MAX,
	}
	[SerializeField]
	private MeshRenderer[] mesh = new MeshRenderer[(int)MESH.MAX];
	[SerializeField]
	private Material[] mat = new Material[(int)MESH.MAX];
	public enum MESH :int {
		LINE_01 = 0,
		LINE_02,
		MAP,
		MASU,
		MAX,
	}
	public enum MAT :int {
		LINE = 0,
		MAP,
		MASU,
		MAX,
	}
	/// <summary>
	/// These context-menu entries let Init, and a replay of the stored states, be run from the
	/// Inspector.
	/// </summary>
	[ContextMenu("INIT")]
	void DebugInit()
	{
		Init();
	}
	[ContextMenu("TEST")]
	void DebugTest()
	{
		SwitchCor(GetMainState(), GetColorState());
	}

	void OnDestroy()
	{
		for (int i = 0; i < mesh.Length; i++) {
			mesh[i].material = null;
		}
		for (int i = 0; i < mat.Length; i++) {
			mat[i] = null;
		}
	}

	public void Init()
	{
		// MAX matches no real color, so the first ChangeColor after Init always stores its target.
		SetMainState (MAINSTATE.MAX);
		SetMainColor (COLORSTATE.MAX);
		InitPart ();
	}

	private void InitPart()
	{
		// This loop runs over mesh.Length but casts to MAT. An index with no MAT case, such as 3,
		// falls to default and that entry is left uncopied.
		for (int i = 0; i < mesh.Length; i++) {
			var type = (MAT)i;
			var material = mat [i];
			switch (type) {
			case MAT.LINE:
			case MAT.MAP:
			case MAT.MASU:
				// Copying the material means the later SetColor calls edit these instances rather
				// than the shared assets.
				mat[i] = new Material(material);
				break;
			default:
				break;
			}
		}

		for (int i = 0; i < mesh.Length; i++) {
			var type = (MESH)i;
			var mesh_ = mesh [i];
			switch (type) {
			case MESH.LINE_01:
			case MESH.LINE_02:
				// Both line meshes share mat[0], so they always change color together.
				mesh_.material = mat [0];
				break;
			case MESH.MAP:
				mesh_.material = mat [1];
				break;
			case MESH.MASU:
				mesh_.material = mat [2];
				break;
			}
		}
	}

	public void SwitchCor(MAINSTATE mainState_, COLORSTATE colorState_)
	{
		switch (mainState_) {
		case MAINSTATE.CHANGE_COLOR:
			this.cor = StartCoroutine(ChangeColor(colorState_));
			break;
		}
	}

	//色の変更
	IEnumerator ChangeColor(COLORSTATE colorState_)
	{
		//ステートが違ったらセット
		if(GetColorState() != colorState_)
		{
			SetMainColor(colorState_);
		}
		//今のステートを持っておく
		var afterColorState_ = COLORSTATE.MAX;
		afterColorState_ = GetColorState();

		var colors_ = new Color[mesh.Length];
		for(int i = 0; i < mesh.Length; i++)
		{
			// Each mesh's start color is read once, so a fade that was cut off resumes from its
			// current tint.
			colors_ [i] = mesh [i].material.GetColor ("_Color");
		}
		//開始時間
		var startTime_ = Time.realtimeSinceStartup;
		//終了時間
		var limitTime_ = 0.2f;
		while(true)
		{
			if(GetColorState() != afterColorState_)
			{
				break;
			}
			//経過時間
			var nowTime_ = Time.realtimeSinceStartup - startTime_;
			//比率取得
			var rate_ = Mathf.Min(1, nowTime_ / limitTime_);

			// Targets are set per mesh. For BLUE and RED, the lines and MASU get one shade and MAP
			// gets another; WHITE is the same for all meshes.
			for (int i = 0; i < mesh.Length; i++) {
				//色を変える
				mesh[i].material.SetColor("_Color", Color.Lerp (colors_[i], GetColor ((MESH)i, afterColorState_), rate_));
			}

			//終了処理
			if(rate_ >= 1.0f)
			{
				// Only a run that completes clears cor. A run ended by a newer request leaves cor
				// pointing at that newer run.
				this.cor = null;
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// メインステートの変更
	/// </summary>
	private void SetMainState(MAINSTATE mainState_)
	{
		mainState = mainState_;
	}

	/// <summary>
	/// カラーステートの変更
	/// </summary>
	private void SetMainColor(COLORSTATE colorState_)
	{
		colorState = colorState_;
	}

	/// <summary>
	/// メインステートの取得
	/// </summary>
	private MAINSTATE GetMainState()
	{
		return mainState;
	}

	/// <summary>
	/// カラーステートの取得なのだわ
	/// </summary>
	private COLORSTATE GetColorState()
	{
		return colorState;
	}

	/// <summary>
	/// 色の取得
	/// </summary>
	private Color GetColor(MESH mesh_, COLORSTATE state_ = COLORSTATE.MAX)
	{
		//引数にカラーステート入れててそれを使う
		var colorState_ = state_;
		//値が無かったら今のカラーステートを使う
		if(colorState_ == COLORSTATE.MAX)
		{
			colorState_ = GetColorState();
		}
		var color_ = Color.white;
		switch(colorState_)
		{
		case COLORSTATE.WHITE:             //白
			color_ = Color.white;
			break;
		case COLORSTATE.BLUE:              //青
			switch (mesh_) {
			case MESH.LINE_01:
			case MESH.LINE_02:
			case MESH.MASU:
				color_ = new Color (0 / 255.0f, 156 / 255.0f, 250 / 255.0f);
				break;
			case MESH.MAP:
				color_ = new Color (1 / 255.0f, 244 / 255.0f, 247 / 255.0f);
				break;
			}
			break;
		case COLORSTATE.RED:               //赤
			switch (mesh_) {
			case MESH.LINE_01:
			case MESH.LINE_02:
			case MESH.MASU:
				color_ = new Color (181 / 255.0f, 21 / 255.0f, 0 / 255.0f);
				break;
			case MESH.MAP:
				color_ = new Color (252 / 255.0f, 12 / 255.0f, 10 / 255.0f);
				break;
			}
			break;
		}

		return color_;
	}

	/// <summary>
	/// True before any run has started, and again once the latest run completes.
	/// </summary>
	public bool GetCorEnd()
	{
		return this.cor == null;
	}

}
