/*
 * Draws the attack selection line: one texture stretched from a start point to the current point,
 * and a spinning target marker at the current point. The Init taking UIControl and PnlTopUI must
 * run first, because it sets the materials and the references that UpdatePos and RotTarget read,
 * and it leaves the object hidden. The Init taking a position shows the line and starts the spin.
 * UpdatePos then follows the moving point.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 攻撃選択ライン
/// </summary>
public class BattleEffectLine : MonoBehaviour {

    // 選択ライン
    public enum POS {
        START,
        END,
        MAX
    }
    // 状態
    public enum STATE {
        OK,
        NOW,
        END,
        MAX
    }
    // テクスチャ
    public enum TEXPARTS {
        LINE,
        TARGET,
        MAX
    }

    UIControl uiControl;                                                    // コントロール
    PnlTopUI topUI;                                                         // 戦闘UI

    [SerializeField]
    UITexture[] uiTex = new UITexture[(int)TEXPARTS.MAX];                   // tex

    [SerializeField]
    Vector3[] pos = new Vector3[(int)POS.MAX];                              // テクスチャ位置

    /// <summary>
    /// Starts at MAX, which SwitchState treats as a no-op, until the first Init sets OK.
    /// </summary>
    [SerializeField]
    STATE state = STATE.MAX;                                                // ステート

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="uiControl_"></param>
    /// <param name="topUI_"></param>
    public void Init(UIControl uiControl_, PnlTopUI topUI_) {

        uiControl = uiControl_;
        topUI = topUI_;

        uiTex[(int)TEXPARTS.LINE].material = topUI.GetBaseMat(UIControl.TEX_STATE.SELECT_LINE);
        uiTex[(int)TEXPARTS.TARGET].material = topUI.GetBaseMat(UIControl.TEX_STATE.SELECT_TARGET);

        SwitchState(STATE.OK);

    }

    /// <summary>
    /// 始動
    /// </summary>
    /// <param name="startPos">初期位置</param>
    public void Init(Vector3 startPos) {

        // Both ends start at the same point, so the first UpdatePos gives the line zero height.
        pos[(int)POS.START] = startPos;
        pos[(int)POS.END] = startPos;

        SwitchState(STATE.NOW);

        uiTex[(int)TEXPARTS.LINE].transform.position = startPos;
        uiTex[(int)TEXPARTS.TARGET].transform.position = startPos;

        UpdatePos(pos[(int)POS.END], pos[(int)POS.START]);

    }

    void Start() {

    }

    void Update() {

        if (gameObject.activeSelf == true) {

            for (int i = 0; i < uiTex.Length; i++) {

                if (uiTex[i].drawCall != null) {

                }

            }

        }

    }

    /// <summary>
    /// ステート処理
    /// </summary>
    /// <param name="state_"></param>
    public void SwitchState(STATE state_) {

        state = state_;

        switch (state) {
            case STATE.OK:
                // Deactivating the GameObject also stops coroutines running on it, RotTarget
                // included.
                gameObject.SetActive(false);
                break;
            case STATE.NOW:
                gameObject.SetActive(true);
                StartCoroutine(RotTarget());
                break;
            // END is never kept: it recurses straight into OK, so the state reads OK afterwards
            // and GetOK returns true.
            case STATE.END:
                SwitchState(STATE.OK);
                break;
            case STATE.MAX:
                break;
        }

    }

    /// <summary>
    /// ターゲット回転
    /// </summary>
    /// <returns></returns>
    IEnumerator RotTarget() {

        while (true) {

            float deg_ = (360.0f * topUI.GetFrameRate());

            uiTex[(int)TEXPARTS.TARGET].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, deg_));

            // Checked after rotating, so the marker gets one last rotation on the frame the state
            // becomes OK.
            if (GetOK() == true) {
                break;
            }

            yield return null;

        }

    }

    /// <summary>
    /// 位置更新
    /// </summary>
    /// <param name="nowPos_"></param>
    /// <param name="startPos_"></param>
    public void UpdatePos(Vector3 nowPos_, Vector3 startPos_) {
        pos[(int)POS.START] = startPos_;
        pos[(int)POS.END] = nowPos_;

        // For start (0,0) and end (0,10), Atan2 gives 90 degrees and minus 90 gives 0, so the line
        // stays upright. For end (10,0) it gives -90, a quarter turn clockwise.
        float x1 = pos[(int)POS.END].x - pos[(int)POS.START].x;
        float y1 = pos[(int)POS.END].y - pos[(int)POS.START].y;
        float s =  Vector3.Distance(pos[(int)POS.END], pos[(int)POS.START]);
        float r = Mathf.Atan2(y1, x1) * Mathf.Rad2Deg - 90;

        // Distance is in world units and height in the layer's local units, so it is divided by
        // the layer's X scale. Distance 2 with scale 0.0025 gives 800, and the int cast truncates
        // any fraction.
        s /= uiControl.GetLayer2D(UIControl.LAYER.TOP).localScale.x;
        uiTex[(int)TEXPARTS.LINE].transform.position = pos[(int)POS.START];
        uiTex[(int)TEXPARTS.LINE].height = (int)s;
        uiTex[(int)TEXPARTS.LINE].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, r));

        uiTex[(int)TEXPARTS.TARGET].transform.position = nowPos_;

    }

    /// <summary>
    /// ステート
    /// </summary>
    public bool GetOK() {
        return state == STATE.OK;
    }

}
