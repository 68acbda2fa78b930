/*
 * Plays the staged reveal of one login bonus item: paper plate, icon, an optional gold flash, then
 * a message, before fading out. DispItemDesc stores the item and get type, locks the BtnManager
 * owned by the parent PnlContinueLogin and starts Cor_DispItem. When nextItemFlg is false, the
 * coroutine unlocks the buttons after the fade, re-enables the parent's tap screen and destroys
 * itself. When it is true, it instead asks the parent to fade the whole login panel out. Most
 * waits can be shortened by a mouse press.
 */
using UnityEngine;
using System.Collections;

public class PnlContinueItemDesc : MonoBehaviour
{
	/// <summary>
	/// Indexes into plateBrightObj; PLATE_EFFECT_TYPE_NUM sizes that array.
	/// </summary>
	private const int SP_PLATE_EFFECT = 0;
	private const int NORMAL_PLATE_EFFECT = 1;
	private const int PLATE_EFFECT_TYPE_NUM = 2;

    [SerializeField]
    private TweenAlpha wgtItemDesc;

    // アイコン
    [SerializeField]
	private GameObject	itemIconObj;
    [SerializeField]
	private UITexture	texItemIcon;
    [SerializeField]
	private GameObject	cardIconObj;
    [SerializeField]
	private UITexture	texCardIcon;
	
    // 画面表示
    [SerializeField]
	private UISprite	sprPlate;
    [SerializeField]
    private GameObject[] plateBrightObj = new GameObject[PLATE_EFFECT_TYPE_NUM];
    [SerializeField]
	private UILabel		lblMessage;
	
    private bool					nextItemFlg;
    private AppConfig.CON_LOG_ITEM_TYPE		itemType;
    private AppConfig.CON_LOG_ITEM_GET_TYPE	getType;
    private BtnManager				btnManager;

    /// <summary>
    /// Every part starts hidden so Cor_DispItem can reveal them one by one.
    /// </summary>
    void Awake()
    {
	    itemIconObj.SetActive(false);
	    cardIconObj.SetActive(false);
	    sprPlate.gameObject.SetActive(false);
	    lblMessage.gameObject.SetActive(false);
        for(int i = 0; i < plateBrightObj.Length; i++) {
            plateBrightObj[i].SetActive(false);
        }
    }

    void Start() {

    }

    public void DispItemDesc(AppConfig.CON_LOG_ITEM_TYPE item_type, AppConfig.CON_LOG_ITEM_GET_TYPE get_type, string message, Texture tex_icon, Texture tex_card = null, bool next_item = false) {
        itemType    = item_type;
        getType     = get_type;
        nextItemFlg = next_item;
        // The panel must sit under a PnlContinueLogin, or this call throws NullReferenceException.
        btnManager  = GetComponentInParent<PnlContinueLogin>().GetLoginBonusBtnManager();

        // アイコン画像
        texItemIcon.mainTexture = tex_icon;
        // A null tex_card leaves the card icon's previous texture in place.
        if (tex_card != null) {
            texCardIcon.mainTexture = tex_card;
        }
	
        // Only GOLD and SILVER pick a plate sprite; other get types keep the prefab's sprite.
        switch(getType) {
			case AppConfig.CON_LOG_ITEM_GET_TYPE.GOLD:		sprPlate.spriteName = "pleat_03";	break;
			case AppConfig.CON_LOG_ITEM_GET_TYPE.SILVER:	sprPlate.spriteName = "pleat_02";	break;
        }

        // 犯罪予告
        lblMessage.text = message;

        // Released at the end of Cor_DispItem. For a next-item preview it is released instead when
        // the parent's fade-out finishes in OnFinishedTweenAlphaLogin.
        btnManager.SetUsedBtn(true);

        StartCoroutine("Cor_DispItem");
    }

    private IEnumerator Cor_DispItem() {
	    float timer = 0.0f;

        // 紙台
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
        sprPlate.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);

        if (itemType == AppConfig.CON_LOG_ITEM_TYPE.CARD) {
            cardIconObj.SetActive(true);
        } else {
            itemIconObj.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);

        // The OK sound and the plate glow are for today's item only; a next-item preview goes
        // straight to the message.
        if (!nextItemFlg) {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            switch (getType) {

                case AppConfig.CON_LOG_ITEM_GET_TYPE.GOLD:
                    plateBrightObj[SP_PLATE_EFFECT].SetActive(true);
                    timer = 0.5f;
                    // Each wait can be cut short by a press. After a break a frame passes before the
                    // next wait, so one press skips only the current one.
                    while (timer > 0.0f) {
                        timer -= Time.deltaTime;
                        if (Input.GetMouseButtonDown(0)) {
                            break;
                        }
                        yield return null;
                    }
                    if (Input.GetMouseButtonDown(0)) {
                        yield return null;
                    }

                    SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CARD_OPEN_GC);

                    // スターバースト表示
                    GameObject starObj = Instantiate(Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/login_eff_itemflash")) as GameObject;
                    starObj.transform.parent = this.gameObject.transform;
                    starObj.transform.localPosition = new Vector3(-163.0f, -10.0f, 0.0f);
                    starObj.transform.localScale = Vector3.one;
                    timer = 1.5f;
                    while (timer > 0.0f) {
                        timer -= Time.deltaTime;
                        if (Input.GetMouseButtonDown(0)) {
                            break;
                        }
                        yield return null;
                    }
                    if (Input.GetMouseButtonDown(0)) {
                        yield return null;
                    }
                    break;

                default:
                    plateBrightObj[NORMAL_PLATE_EFFECT].SetActive(true);
                    break;
            }
        }

        // 犯罪予告表示
        lblMessage.gameObject.SetActive(true);
        // 次のアイテム表示するまでちょっと待つ
        timer = 2.5f;
        // Unlike the earlier waits, a press here is followed by no extra frame, so the fade starts
        // in the same frame as the press.
        while (timer > 0.0f) {
            timer -= Time.deltaTime;
            if (Input.GetMouseButtonDown(0)) {
                break;
            }
            yield return null;
        }

        // Fades the whole item panel from full to zero alpha.
        wgtItemDesc.from = 1f;
        wgtItemDesc.to = 0f;
        wgtItemDesc.enabled = true;
        wgtItemDesc.ResetToBeginning();

        if (!nextItemFlg) {
            // Waits the tween's own duration before destroying, so the fade is seen to the end.
            yield return new WaitForSeconds(wgtItemDesc.duration);

            btnManager.SetUsedBtn(false);
            // This also reserves the parent's next-item effect, which fires 1.2 seconds later.
            GetComponentInParent<PnlContinueLogin>().SetColTapScreenActive(true);
            Destroy(this.gameObject);
        } else {
            GetComponentInParent<PnlContinueLogin>().FeadOutLogin();
        }
    }
}
