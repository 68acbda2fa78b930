/*
 * Plays a pack-opening animation; LoginDialogData is only a holder for texts, items and an OK
 * callback. PnlGetPack.Init sets the card and pack textures and starts OpenPack. That coroutine
 * slides the pack in, peels and drops its right piece through the material's _Flip value, slides
 * and fades the left piece out, scales the card in, fades the panel and destroys its own
 * GameObject. The peel is timed in real time, but the slide-out and fades use fixed per-frame
 * amounts, so they run faster at higher frame rates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginDialogData
{
    public string title;
    public string text;
    public string message;
    public List<PresentItemData> itemDataList = new List<PresentItemData>();

    public OkCallBack okCallback;
    public delegate void OkCallBack();
}

public class PnlGetPack : MonoBehaviour
{
    enum PACK
    {
        CUT_LEFT,
        CUT_RIGHT,
        MAX,
    }

    [SerializeField]
    private TweenPosition tweenPosWgtPack;
    [SerializeField]
    private GameObject[] quadPack = new GameObject[(int)PACK.MAX];
    [SerializeField]
    private Material packPartMat;
    [SerializeField]
    private UITexture texCard;

	// Use this for initialization
	void Awake ()
    {
        tweenPosWgtPack.gameObject.SetActive(false);
	}
	
	void Start () {
	
    }

    void OnDestroy()
    {
        texCard = null;
    }

    public void Init(SoundManager sound, Texture tex_card, Texture tex_pack_body = null, Texture tex_pack_part = null)
    {
        if (tex_card != null) {
            texCard.mainTexture = tex_card;
        }

        // The body texture goes only to the left piece's UITexture. The part texture is written
        // straight into the serialized packPartMat material.
        if (tex_pack_body)
        {
            UITexture texPackCut = quadPack[(int)PACK.CUT_LEFT].GetComponent<UITexture>();

            texPackCut.mainTexture = tex_pack_body;
        }

        if (tex_pack_part)
        {
            packPartMat.mainTexture = tex_pack_part;
        }

        StartCoroutine("OpenPack");
    }

    //-------------------------------------------------------------------------------

    private IEnumerator OpenPack()
    {
        yield return new WaitForSeconds(0.2f);

        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.SLIDE);
        tweenPosWgtPack.gameObject.SetActive(true);
        tweenPosWgtPack.enabled = true;

        yield return new WaitForSeconds(0.5f);

        //========めくる=========
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.3f;
        float rate_ = 0.0f;
        float float_ = 0.0f;

        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.PACK_OPEN);
        var render_ = quadPack[(int)PACK.CUT_RIGHT].GetComponent<MeshRenderer>();
        while (true) {
            // rate_ goes from 0 to 1 over 0.3 s of real time, so _Flip falls from 1 to about
            // 0.667. On the last frame rate_ may overshoot 1 slightly.
            rate_ = (Time.realtimeSinceStartup - startTime_) / limitTime_;
            float_ = (1.0f - rate_ / 3.0f);

            render_.material.SetFloat("_Flip", float_);

            if (rate_ >= 1) {
                break;
            }
            else {
                yield return null;
                continue;
            }
        }

        yield return new WaitForSeconds(0.5f);

        //========剥がれる落ちる=========
        startTime_ = Time.realtimeSinceStartup;
        Vector3 vec3RightPos_ = quadPack[(int)PACK.CUT_RIGHT].transform.localPosition;
        Vector3 vec3RightEuler_ = quadPack[(int)PACK.CUT_RIGHT].transform.localEulerAngles;

        while (true) {
            // This phase lasts 0.2 s and lerps _Flip from where the peel ended down to 0. The
            // piece moves only once float_new is below 0.5. For example, at 0.3 vecFloat is -0.2,
            // so the piece moves +0.01 in x and -0.2 in y and turns 0.3 degrees.
            rate_ = (Time.realtimeSinceStartup - startTime_) / (limitTime_ - 0.1f);

            float float_new = Mathf.Lerp(float_, 0.0f, rate_);
            float vec3Float = Mathf.Min(float_new - 0.5f, 0);

            vec3RightPos_ += new Vector3(-1 * vec3Float / 20, vec3Float, 0f);
            vec3RightEuler_ += new Vector3( 0f, 0f, -vec3Float * (1.5f));

            render_.material.SetFloat("_Flip", float_new);

            quadPack[(int)PACK.CUT_RIGHT].transform.localPosition = vec3RightPos_;
            quadPack[(int)PACK.CUT_RIGHT].transform.localEulerAngles = vec3RightEuler_;

            // The 600-unit drop is added after the tracked vec3RightPos_ is written, so it does
            // not accumulate: each frame shows the piece 600 units below its tracked path.
            if (float_new <= 0.5f) {
                quadPack[(int)PACK.CUT_RIGHT].transform.localPosition += (Vector3.down * 600f);
            }

            if (rate_ >= 1) {
                break;
            }
            else {
                yield return null;
                continue;
            }
        }

        quadPack[(int)PACK.CUT_RIGHT].SetActive(false);
        yield return new WaitForSeconds(0.5f);

        //========出てくる：パックが消える=========
        UITexture texPack = quadPack[(int)PACK.CUT_LEFT].GetComponent<UITexture>();

        // Steps are per frame. Starting from alpha 1, the loop runs about 25 frames and moves the
        // left piece roughly 3750 units left.
        while (true) {
            quadPack[(int)PACK.CUT_LEFT].transform.localPosition += (Vector3.left * 150f);
            texPack.alpha -= 0.04f;

            if (texPack.alpha <= 0) {
                break;
            }
            else {
                yield return null;
                continue;
            }
        }

        //カードトゥイーン
        texCard.GetComponent<TweenScale>().enabled = true;

        yield return new WaitForSeconds(2f);

        UIPanel pnlGetPack = gameObject.GetComponent<UIPanel>();
        // The panel loses 0.2 alpha per frame, about five frames, before the object destroys
        // itself.
        while (true)
        {
            //TPパネル
            pnlGetPack.alpha -= 0.2f;

            if (pnlGetPack.alpha <= 0)
            {
                break;
            }
            else
            {
                yield return null;
                continue;
            }
        }

        Destroy(this.gameObject);
    }
}
