/*
 * Drives one card tile in the deck editor's card list. SetCardData binds an EditDeckCardData,
 * names the object and looks up the card-select panel and button manager, and CardNumTextUpdate
 * counts matching deck cards to decide whether the tile may be dragged. Dragging leaves a clone in
 * the tile's place, registers the pair with PnlEditDeckCardSelect, floats the original above the
 * list and destroys it when the drag ends or the press is released. Taps and presses act only
 * while the shared BtnManager reports no button in use, and SetTurnCard flips the tile between
 * face and back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WgtEditDeck_HolderCard : MonoBehaviour{
  [SerializeField]
    UILabel cardID;                         // カードのOWNカードID
    [SerializeField]
    UILabel lblCardNum;						// カードの所持枚数
    [SerializeField]
    UILabel lblDeckInNum;					// デッキに入っている所持枚数

    [SerializeField]
    UITexture texCardImage;					// 描画カード

    [SerializeField]
    GameObject collisionCover;

    [SerializeField]
    UIDragDropItem	dropItem;				// カードをドラック＆ドロップ

    [SerializeField]
    Texture	texReverseCard;					// 裏面を向いているカード

    // カードの向き
    public enum TURN_TYPE {
        FLONT,
        REVERSE,
    }

    /// <summary>
    /// dragCardFlg marks a drag begun by OnDragStart; dragCardEndFlg records that the clone was
    /// already restored, so OnDragEnd and OnRelaseCard do not both restore it.
    /// </summary>
    bool dragCardFlg	 = false;
    bool dragCardEndFlg  = false;
    /// <summary>
    /// Copy left in the list while this object is dragged; it is whitened and uncovered when the
    /// drag finishes.
    /// </summary>
    GameObject clone = null;

    public EditDeckCardData cardData = new EditDeckCardData();

    /// <summary>
    /// Assigned in SetCardData, so the press and click handlers need SetCardData to have run first.
    /// </summary>
    private BtnManager	        btnManager      = null;
    private AudioClip   		seClip			= null;		        // 効果音

    [SerializeField]
    private UILabel lblHaveID;

    [SerializeField]
    private UILabel lblIndexID;

    private PnlEditDeckCardSelect               wgtEditDeckCardSelect   = null;

    /// <summary>
    /// Local position just after the drag starts; OnDrag shows the image only once the card has
    /// moved away from it.
    /// </summary>
    private Vector3 defaultCardPos;

    private int inDeckCardNum;

    void Start () {
        wgtEditDeckCardSelect     = GetComponentInParent<PnlEditDeckCardSelect>();
    }

    void OnDestroy(){
        wgtEditDeckCardSelect = null;
        texCardImage        = null;
        clone               = null;
    }

    // おしたとき
    public void OnPressCard(){
        // 操作中でないなら
        if (btnManager.GetUsedBtn() == false) {

            // Hands the flick helper the select panel's next and previous page handlers, so a
            // swipe turns card pages.
            EditDeckFrick.self.StartFrick(wgtEditDeckCardSelect.OnClickNextCardPage, wgtEditDeckCardSelect.OnClickPrevCardPage);
        }
    }

    // 離したとき
    public void OnRelaseCard(){
        EditDeckFrick.self.StopFrick();
        if (dragCardFlg) {
            dragCardFlg = false;
            
            // Runs only if OnDragEnd has not already restored the clone: the clone is whitened and
            // its cover hidden before this dragged copy is destroyed.
            if (dragCardEndFlg == false) {

                 clone.GetComponentInChildren<UITexture>().color = Color.white;

                clone.GetComponent<WgtEditDeck_HolderCard>().collisionCover.SetActive(false);
                dragCardEndFlg = true;
            }

            if (gameObject != null) {
                Destroy(gameObject);
            }
        }
    }

    // クリックしたとき
    public void OnClickCard(){
        // 操作中でないなら
        if (btnManager.GetUsedBtn() == false) {
            EditDeckFrick.self.StopFrick();

            // 音設定
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

            // Marks a button as in use, so every handler that checks GetUsedBtn does nothing while
            // the dialog is open.
            btnManager.SetUsedBtn(true);

            // ダイアログプレハブを読み込み
            var go = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardDescDialog")) as GameObject;

            // 親オブジェクトの設定
            go.transform.parent = wgtEditDeckCardSelect.gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.transform.localScale = Vector3.one;

            PnlEditDeckCardDesc dialog = go.GetComponent<PnlEditDeckCardDesc>();
            dialog.OpenDescCardDialog(gameObject);
        }
    }

    // クリックしたとき(カバーパネル版)
    public void OnClickCoverPanel() {
        // 操作中でないなら
        if (btnManager.GetUsedBtn() == false) {

            // 音設定
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);

            // Unlike OnClickCard, this handler does not stop the flick before opening the dialog.
            btnManager.SetUsedBtn(true);

            // ダイアログプレハブを読み込み
            var go = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardDescDialog")) as GameObject;

            // 親オブジェクトの設定
            go.transform.parent = wgtEditDeckCardSelect.gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.transform.localScale = Vector3.one;

            PnlEditDeckCardDesc dialog = go.GetComponent<PnlEditDeckCardDesc>();
            dialog.OpenDescCardDialog(gameObject);
        }
    }

    void OnDragStart(){
        // Only a fully opaque tile can start a drag; CardNumTextUpdate sets half alpha on locked
        // tiles that have no cover.
        if (texCardImage.alpha == 1.0f) {
            dragCardFlg     = true;
            dragCardEndFlg  = false;
            // The clone is added under the tile's current parent at the same position and scale
            // and gets the same cardData object, so it takes this tile's place in the list.
            clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.name = gameObject.name;
            clone.layer = 5;
            clone.GetComponent<WgtEditDeck_HolderCard>().SetCardData(cardData);

            // Deck-type cards pass this object and its clone to SetDeckCardList, all other types
            // to SetHolderCardList.
            if (cardData.cardType == EditDeckCardData.CARD_TYPE.DECK) {
                wgtEditDeckCardSelect.SetDeckCardList(gameObject, clone);
            }
            else {
                wgtEditDeckCardSelect.SetHolderCardList(gameObject, clone);
            }

            gameObject.name = "DraggedDeckCard";
            transform.parent = wgtEditDeckCardSelect.transform.transform;
            // After reparenting to the select panel, the added UIPanel at depth 50 draws the
            // floating card above the list.
            UIPanel panel = gameObject.AddComponent<UIPanel>();
            panel.depth = 50;


            wgtEditDeckCardSelect.DragCardUpdate(this.gameObject);

            defaultCardPos = this.gameObject.transform.localPosition;

            // Image and count labels stay hidden until OnDrag sees the card move away from
            // defaultCardPos.
            texCardImage.gameObject.SetActive(false);

            lblCardNum.gameObject.SetActive(false);
            lblDeckInNum.gameObject.SetActive(false);
        }
    }

    void OnDrag() {
        if (texCardImage.alpha == 1.0f && defaultCardPos != this.gameObject.transform.localPosition) {
            texCardImage.gameObject.SetActive(true);

            lblCardNum.gameObject.SetActive(false);
            lblDeckInNum.gameObject.SetActive(false);

            
            // While no flick is running the clone is greyed as a placeholder; once a flick starts
            // the clone is whitened and this dragged copy is hidden.
            if (!EditDeckFrick.self.GetOnFrick()) {
                if (clone) {
                    clone.GetComponentInChildren<UITexture>().color = Color.gray;
                }
            }
            else {
                if(clone){
                    clone.GetComponentInChildren<UITexture>().color = Color.white;
                    gameObject.SetActive(false);
                }
            }
        }
    }

    void OnDragEnd(){
        if (clone) {
            dragCardEndFlg = true;
            if (!EditDeckFrick.self.GetOnFrick()) {
                clone.GetComponentInChildren<UITexture>().color = Color.white;

                clone.GetComponent<WgtEditDeck_HolderCard>().collisionCover.SetActive(false);

                // 他リストにドロップした場合
                if (gameObject.name == "DraggedDeckCard") {
                    transform.gameObject.GetComponent<UIDragDropItem>().enabled = false;

                    // A drop below local y -70 passes the clone to the select panel's
                    // RemoveHolderCard.
                    if (transform.localPosition.y  < -70f) {
                        clone.GetComponentInParent<PnlEditDeckCardSelect>().RemoveHolderCard(clone);
                    }
                }
            }
            // The dragged copy is destroyed on every drag end that has a clone, whether or not it
            // was dropped.
            if (gameObject != null) {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// 所持カードリストを作る(カードリストから使用)
    /// </summary>
    /// <param name="own_id">追加カードのOWN_ID</param>
    public void CreateHolderCard(string own_id) {
        cardData.ownIDList.Add(own_id);
    }

    /// <summary>
    /// 移動かドロップキャンセル時用
    /// 所持リストを作る
    /// </summary>
    public void RemoveHolderCardList() {
        // Uses the last index, so the list must not be empty; List.Remove then deletes the first
        // entry equal to that value, which is the last entry only when the value is unique.
        int listNum = cardData.ownIDList.Count - 1;
        cardData.ownIDList.Remove(cardData.ownIDList[listNum]);

        // 所持カード所持数の更新
        CardNumTextUpdate();
    }

    /// <summary>
    /// カードデータの設定
    /// </summary>
    /// <param name="data">カードデータ</param>
    public void SetCardData(EditDeckCardData data) {

        wgtEditDeckCardSelect = GetComponentInParent<PnlEditDeckCardSelect>();
        PnlEditDeckControl editDeckControl = GetComponentInParent<PnlEditDeckControl>();
        // The button manager comes from the enclosing PnlEditDeckControl; without one above this
        // object the field access throws.
        btnManager = editDeckControl.m_PageBaseMenuControl.GetBtnManager();
        editDeckControl = null;

        cardData = data;

        cardID.text = "ID:" + cardData.cardID;

        string cost = cardData.costNum.ToString("D2");
        // ver must parse as an integer; for cost 3, ver "1" and card id 120 the name becomes
        // WgtEditDeckCard_cost03_ver01_cid120.
        string ver  = int.Parse(cardData.ver).ToString("D2");
        string cid  = cardData.cardID.ToString();

        gameObject.name = "WgtEditDeckCard";
        gameObject.name += "_cost"+cost;
        gameObject.name += "_ver" +ver;
        gameObject.name += "_cid" +cid;

        texCardImage.mainTexture = cardData.texCard;

        // 現在どれだけ所持してるかの描画
        CardNumTextUpdate();
    }

    /// <summary>
    /// カードの情報を更新
    /// </summary>
    public void CardNumTextUpdate(){
        // 現在の所持枚数
        lblCardNum.text = cardData.holderInCardNum.ToString();
        lblIndexID.gameObject.SetActive(false);

        // デッキに入れている現在の枚数計算
        List<GameObject> allList = GetComponentInParent<PnlEditDeckCardSelect>().GetDeckCardList();
        inDeckCardNum = 0;
        // Sums deckInCardNum over active deck cards whose cardID matches this card's usID or
        // cardID; inactive entries are skipped.
        for (int i=0; i<allList.Count; i++) {
            WgtEditDeck_DeckCard deck = allList[i].GetComponent<WgtEditDeck_DeckCard>();
            if (deck.gameObject.activeSelf) {
                if (deck.cardData.cardID == cardData.usID	||
                    deck.cardData.cardID == cardData.cardID) {

                    inDeckCardNum += deck.cardData.deckInCardNum;
                }
            }
        }

        // 現在デッキに入れている枚数の記述
        if (0 < inDeckCardNum) {
            lblDeckInNum.gameObject.SetActive(true);
            lblDeckInNum.text = inDeckCardNum.ToString();
        } else {
            lblDeckInNum.gameObject.SetActive(false);
        }

        // 所持カードがない時 もしくは 3枚以上デッキに入っている時
        if (cardData.holderInCardNum == 0 || (cardData.rareNum == 104 && inDeckCardNum == 1 || cardData.rareNum != 104 && inDeckCardNum == 3)) {
            // ドラック不可能に
            gameObject.GetComponent<UIDragDropItem>().enabled = false;
            // Reached when the tile is locked: && binds tighter than ||, so that means nothing
            // held, rareNum 104 with exactly 1 in the deck, or any other rareNum with exactly 3,
            // e.g. deck entries of 2 and 1 of one such card. With notCrateFlg the tile stays
            // opaque under the collision cover; otherwise it is dimmed to half alpha with no
            // cover.
            if (cardData.notCrateFlg) {
                collisionCover.SetActive(true);

                texCardImage.alpha = 1.0f;
            } else {
                texCardImage.alpha = 0.5f;

                collisionCover.SetActive(false);
            }
        }
        else {
            // ドラッグ可能に
            gameObject.GetComponent<UIDragDropItem>().enabled = true;

            texCardImage.alpha = 1.0f;

            collisionCover.SetActive(false);
        }
    }

    /// <summary>
    /// テクスチャ描画
    /// </summary>
    /// <param name="tex">テクスチャ</param>
    public void SetEditDeckCardTex(Texture tex) {

        // Stores the texture in cardData too, so a clone later built from this cardData shows it.
        cardData.texCard = tex;

        texCardImage.mainTexture = cardData.texCard;
    }

    /// <summary>
    /// カードの回転制御
    /// </summary>
    /// <param name="status">反転フラグ</param>
    public void SetTurnCard(TURN_TYPE status) {
        switch (status) {
            case TURN_TYPE.FLONT:
                // アニメーション設定
                TweenRotation tRotation = texCardImage.GetComponent<TweenRotation>();
                // FLONT replays the rotation tween from the start and re-enables the collider that
                // REVERSE turned off.
                tRotation.enabled = true;
                tRotation.ResetToBeginning();

                gameObject.GetComponent<BoxCollider>().enabled	= true;

                // Started by name; SetFlip clears the horizontal flip 0.1 s later, partway through
                // the tween.
                StartCoroutine("SetFlip");

                lblCardNum.gameObject.SetActive(true);
                break;

            case TURN_TYPE.REVERSE:
                collisionCover.SetActive(false);

                texCardImage.alpha = 1.0f;

                lblCardNum.gameObject.SetActive(false);
                lblDeckInNum.gameObject.SetActive(false);

                // The back texture is shown turned 180 degrees on Y and flipped horizontally, with
                // the collider off so the tile takes no input.
                texCardImage.transform.localEulerAngles = new Vector3(0, 180, 0);
                texCardImage.mainTexture = texReverseCard;
                texCardImage.flip = UIBasicSprite.Flip.Horizontally;

                gameObject.GetComponent<BoxCollider>().enabled	= false;

                gameObject.GetComponentInChildren<UITexture>().color = Color.white;

                break;
        }
    }

    /// <summary>
    /// カードの回転途中で画像を反転しないと画像が切れるので
    /// </summary>
    /// <returns>wait.時間分の時間</returns>
    private IEnumerator SetFlip() {
        yield return new WaitForSeconds(0.1f);
        texCardImage.flip = UIBasicSprite.Flip.Nothing;
    }

    /// <summary>
    /// カードの回転をリセットする
    /// </summary>
    public void SetResetRotationCard(){
        // Restores the face-up pose at once without a tween; alpha, cover and the deck count label
        // are left as they are.
        texCardImage.flip = UIBasicSprite.Flip.Nothing;

        texCardImage.transform.localEulerAngles = new Vector3(0, 0, 0);
        gameObject.GetComponentInChildren<UITexture>().color = Color.white;

        gameObject.GetComponent<BoxCollider>().enabled	= true;

        lblCardNum.gameObject.SetActive(true);
    }
}
