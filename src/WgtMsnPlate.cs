/*
 * Displays one mission row in a mission list and forwards its button presses to PnlMissionList.
 * Init fills the row from a MissionData entry. When target is zero it builds a blank header;
 * otherwise it shows a full mission with count, reward and optional jump, card and cancel buttons.
 * Init also resets the transform and tweens, so the row plays its rotation tween from the start.
 * CountUp and blackOut are later animations on a row that Init has already set up. The click
 * handlers pass the stored mission's Id or link to pnlMissionList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WgtMsnPlate : MonoBehaviour {

    /*=========================================
	 * 関数名		：Init
	 *=========================================
	 * 関数説明		：
	 *-----------------------------------------
	 * return		：なし
	 *-----------------------------------------
	 * 引数			：	idx		::	ミッションリストの何番目か
     *                          max     ::	ミッションリストの最大数
	 *-----------------------------------------
	 */

    [SerializeField]
    public PnlMissionList pnlMissionList;

    [SerializeField]
    UISprite sprBase;                       // 紙のテクスチャ
    [SerializeField]
    UILabel lblExplanation;                 // 説明テキスト
    [SerializeField]
    UILabel lblCount;                       // カウント
    [SerializeField]
    UILabel lblRewardNum;                   // 報酬アイテムの個数
    [SerializeField]
    UILabel lblRewardName;                  // 報酬アイテムの名前
    [SerializeField]
    UITexture texReward;                    // 報酬アイテムの画像
    [SerializeField]
    UISprite sprReLight;                    // 受け取れるアイコン
    [SerializeField]
    GameObject wgtParam;                    // パラメータオブジェクト
    [SerializeField]
    UILabel lblLimit;                       // ミッションの期限ログイン
    [SerializeField]
    GameObject btnCansel;                   // キャンセルボタン
    [SerializeField]
    GameObject btnJump;                     // ジャンプボタン
    [SerializeField]
    GameObject btnCard;                     // カードボタン

    private MissionData.MISSIONDATA msnData;
    /// <summary>
    /// Three sprite names per mission type: Init uses index 0 for the plate and index 2 for the
    /// light icon. A type missing from this table makes Init throw KeyNotFoundException.
    /// </summary>
    private Dictionary<MissionData.MISSION_TYPE, string[]> strBaseTexDic = new Dictionary<MissionData.MISSION_TYPE, string[]>{
        {MissionData.MISSION_TYPE.NORMAL,    new string[]{"mission_a_01","button_mission_a","icon_light_02"}},
        {MissionData.MISSION_TYPE.TUTORIAL,  new string[]{"mission_a_01","button_mission_a","icon_light_02"}},
        {MissionData.MISSION_TYPE.MONTHLY_1, new string[]{"mission_c_01","button_mission_c","icon_light_01"}},
        {MissionData.MISSION_TYPE.MONTHLY_2, new string[]{"mission_c_01","button_mission_c","icon_light_01"}},
        {MissionData.MISSION_TYPE.MONTHLY_3, new string[]{"mission_c_01","button_mission_c","icon_light_01"}},
        {MissionData.MISSION_TYPE.EVENT,     new string[]{"mission_b_01","button_mission_b","icon_light_02"}}
    };

    /// <summary>
    /// ミッションデータゲット
    /// </summary>
    /// <returns></returns>
    public MissionData.MISSIONDATA getMsnData()
    {
        return msnData;
    }

    // 初期化
    public void Init(MissionData.MISSIONDATA _data , int idx , int max)
    {

        msnData = _data;
        // Records the row's position in the list on the stored data.
        msnData.idx = idx;
        // 目標値がゼロならヘッダー
        if (_data.target == 0)
        {
            // Header rows keep only a base sprite and the reward name set below; every other label
            // and button is cleared or hidden.
            if (idx == 0)
            {
                sprBase.spriteName = "mission_c_03";
            }
            else
            {
                sprBase.spriteName = "mission_a_03";
            }
            lblExplanation.text = string.Empty;
            lblCount.text = string.Empty;
            lblRewardNum.text = string.Empty;
            lblRewardName.text = string.Empty;
            lblLimit.text = string.Empty;
            wgtParam.SetActive(false);
            btnCansel.SetActive(false);
            btnJump.SetActive(false);
            btnCard.SetActive(false);
            // 受け取れるアイコン
            sprReLight.gameObject.SetActive(false);
        }
        else
        {
            // 説明テキスト
            lblExplanation.text = _data.strInfo;
            // カウント
            lblCount.text = _data.count + "/" + _data.target;
            // 報酬アイテムの個数
            lblRewardNum.text = "×" + _data.item_Num;
            // 商品画像
            texReward.mainTexture = _data.rewardTex;
            // ボーダーテクスチャ
            sprBase.spriteName = strBaseTexDic[_data.msnType][0];
            // ジャンプボタンのフラグ
            if (_data.link > 0)
            {
                btnJump.SetActive(true);
            }
            else
            {
                btnJump.SetActive(false);
            }
            // カードテクスチャ
            if(_data.isDispCard == true)
            {
                // The card button and its light icon show together, with the light sprite chosen
                // by mission type.
                sprReLight.spriteName = strBaseTexDic[_data.msnType][2];
                btnCard.SetActive(true);
                sprReLight.gameObject.SetActive(true);
            }
            else
            {
                btnCard.SetActive(false);
                sprReLight.gameObject.SetActive(false);
            }

            // キャンセルボタンのフラグ
            if (_data.isCancel == true)
            {
                btnCansel.SetActive(true);
            }
            else
            {
                btnCansel.SetActive(false);
            }
            lblLimit.text = _data.strLimit;
        }
        // 報酬名
        lblRewardName.text = _data.item_Name;
        // ローカル座標を初期化
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		// The transform is put back to a fixed pose before the rotation tween restarts, so every
		// Init starts from the same pose.
		this.transform.localEulerAngles = new Vector3(0.0f,180.0f,0.0f);
		
		// トウィーンを初期化
        TweenAlpha tweenAlpha				= this.GetComponent<TweenAlpha>();
		TweenScale tweenScale 			= this.GetComponent<TweenScale>();
        TweenColor tweenColor 		= this.GetComponent<TweenColor>();
        TweenRotation tweenRotation	= this.GetComponent<TweenRotation>();
		
		// Only the rotation plays on Init; alpha and scale stay off until blackOut or CountUp
		// turns them on.
		tweenAlpha.enabled 		= false;	// 透明トウィーンを無効
		tweenScale.enabled 		= false;	// スケールトウィーンを無効
        tweenColor.enabled 		= false;	// カラートウィーンを無効
        tweenRotation.enabled 	= true;		// パネルを回転させる

		// トウィーンを初期化
		tweenRotation.ResetToBeginning();
        // ミッション数カウントW
        TweenScale tweenScaleCnt = lblCount.GetComponent<TweenScale>();     // スケールトウィーンデータ（ミッションカウント）
        tweenScaleCnt.enabled = false;
	}

    /// <summary>
    /// カウントアップ
    /// </summary>
    public void CountUp()
    {
        StartCoroutine(_CountUp());
    }

    /// <summary>
    /// The number changes 0.15 seconds into the 0.3 second pop. It shows count + 1 without storing
    /// it, so with count 3 of 10 every call shows 4/10.
    /// </summary>
    private IEnumerator _CountUp()
    {
        // カウントの強調スケール
        TweenScale tweenScale = lblCount.GetComponent<TweenScale>();
        tweenScale.from = Vector3.one;
        tweenScale.to = new Vector3(2f, 2f, 1f);
        tweenScale.duration = 0.3f;
        tweenScale.enabled = true;
        // トゥイーンを初期化
        tweenScale.ResetToBeginning();
        // 0.15秒待つ
        yield return new WaitForSeconds(0.15f);
        int tmpVal = msnData.count + 1;
        lblCount.text = tmpVal + "/" + msnData.target;
    }

    /// <summary>
    /// キャンセルボタン非表示
    /// </summary>
    public void disableCansel()
    {
        btnCansel.SetActive(false);
    }

    /// <summary>
    /// 黒幕化
    /// </summary>
    public void blackOut()
    {
        this.StartCoroutine(_blackOut());
    }

    private IEnumerator _blackOut()
    {
        // Shrinks the row to zero scale and fades it out together. The 0.4 second wait matches the
        // scale tween's duration before the row is destroyed; the alpha tween keeps whatever
        // duration is set on the component.
        TweenAlpha twAlpha = this.GetComponent<TweenAlpha>();

        TweenScale twScale = this.GetComponent<TweenScale>();
        twScale.from = Vector3.one;
        twScale.to = new Vector3(0, 0, 1);
        twScale.duration = 0.4f;
        twScale.enabled = true;
        twScale.ResetToBeginning();

        twAlpha.from = 1f;
        twAlpha.to = 0f;
        twAlpha.enabled = true;
        twAlpha.ResetToBeginning();

        yield return new WaitForSeconds(0.4f);
        Destroy(this.gameObject);
    }

    public void OnClickClose()
    {
        // pnlMissionList must be assigned for any of these click handlers to work.
        pnlMissionList.OnClickMissionCansel(msnData.Id);
    }

    public void OnClickJump()
    {
        pnlMissionList.OnClickJump(msnData.link);
    }

    public void OnClickCard()
    {
        pnlMissionList.OnClickReward(msnData.Id);
    }


}
