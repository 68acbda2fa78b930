/*
 * Runs the consecutive login bonus screen for one bonus campaign, chosen by loginCnt. Init starts
 * LoadItemData, which loads the title, the background and each item's images one at a time through
 * DownLoadManager. It builds one item widget per entry in the grid, marks those already collected
 * and then starts the get effect on today's item. DispTodayItemDesc and DispNextItemDesc spawn
 * PnlContinueItemDesc panels, which call back SetColTapScreenActive or FeadOutLogin when they
 * finish. One BtnManager lock, shared with those panels, gates taps. The panel destroys itself
 * after its fade-out or when the data is out of range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlContinueLogin : MonoBehaviour
{
    [SerializeField]
    private UIWidget wgtContinueLogin;
    [SerializeField]
    private UITexture texTitle;
    [SerializeField]
    private UITexture texBg;
	[SerializeField]
	private UILabel lblLimit;
    [SerializeField]
    private UILabel lblMessage;
    [SerializeField]
    private UIGrid gridItem;

	[SerializeField]
	private GameObject	colTapScreen;

	/// <summary>
	/// Shared button lock. It is taken during reveals and released when a reveal or the fade-out
	/// ends.
	/// </summary>
	private BtnManager		btnManager						= null;
    /// <summary>
    /// One entry per campaign, of which only the entry at loginCnt is used. When the list is null,
    /// the screen falls back to series 5 and shows no items.
    /// </summary>
    private List<MyPageInitDataPack.ExLoginBonusData>	exLoginBonusList	= null;
	/// <summary>
	/// Widgets in the same order as the selected entry's list, so getIndex indexes both.
	/// </summary>
	private List<WgtContinueLoginItem> loginItemList			= new List<WgtContinueLoginItem>();
	private int loginCnt										= 0;
	/// <summary>
	/// Set with a 1.2 second delay by SetColTapScreenActive. Update counts it down and then acts as
	/// a tap.
	/// </summary>
	private bool isReservedNextItemEffect						= false;
	private float waitTimeReservedNextItemEffect				= 0.0f;

    // Use this for initialization
    void Awake () {
	    // Both stay hidden until LoadItemData has built everything.
	    colTapScreen.SetActive(false);
        wgtContinueLogin.gameObject.SetActive(false);
    }

    void Start () {
    }

    void OnDestroy() {
    }
	
	// Update is called once per frame
	void Update () {
		// Polled each frame, so the reserved effect only counts down while this component is
		// enabled and active.
		UpdateReserveNextItemEffect();
	}

	/// <summary>
	/// データ初期化してアイテムをプロットする
	/// </summary>
	/// <param name="login_cnt"></param>
	/// <param name="btn"></param>
	/// <param name="sound"></param>
	public void Init(int login_cnt, List<MyPageInitDataPack.ExLoginBonusData> exLoginBonusList, BtnManager btn, SoundManager sound) {
		loginCnt = login_cnt;
		btnManager = btn;
        this.exLoginBonusList = exLoginBonusList;

		// Loading spans several frames; nothing shows until the coroutine enables
		// wgtContinueLogin.
		StartCoroutine("LoadItemData");
	}

    private IEnumerator LoadItemData() {
	    if (PnlLoadingShort.self) { PnlLoadingShort.self.LoadStart(); }

        // Default series used when no campaign list was given.
        int seriesID = 5;
        if (exLoginBonusList != null) {
            // イベント系統のIDを保存
            seriesID = exLoginBonusList[loginCnt].seriesId;
            lblLimit.text = "開催期間：" + exLoginBonusList[loginCnt].startDate + "  〜  " + exLoginBonusList[loginCnt].endDate;
            lblMessage.text = exLoginBonusList[loginCnt].message;
        }

        // タイトル読み込み
        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        // D3 pads to three digits: series 5 becomes login_title_005.
        string assetName = "login_title_" + seriesID.ToString("D3");
        DownLoadManager.self.SetResource(assetName , DownLoadManager.ASSETTYPE.LOGIN);
        DownLoadManager.self.LoadStart();
        while(!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        texTitle.mainTexture = DownLoadManager.self.GetTexture(assetName , DownLoadManager.ASSETTYPE.LOGIN);

        // 背景画像読み込み
        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        assetName = "login_bg_" + seriesID.ToString("D3");
        DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.LOGIN);
        DownLoadManager.self.LoadStart();
        while(!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        texBg.mainTexture = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.LOGIN);

	    // アイテム数
        int itemCntNum = 0;
        if (exLoginBonusList != null) {
            itemCntNum = exLoginBonusList[loginCnt].list.Count;
        }
		int itemCnt = 0;
		// Builds one widget per listed item, in list order. Every download inside the loop
		// finishes before the next item starts.
		while(itemCnt < itemCntNum ) {
			// アイテム生成
			GameObject obj = Instantiate(Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/WgtContinueLoginItem")) as GameObject;
			gridItem.AddChild(obj.transform);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			WgtContinueLoginItem wgtContinueLoginItem = obj.GetComponent<WgtContinueLoginItem>();
			loginItemList.Add(wgtContinueLoginItem);
			
            // ログインボーナスアイテム情報取得
            string itemID   = "0";
            string categoryID = "0";
            string itemNum  = "0";
            int displayType = 0;
            if (exLoginBonusList != null) {
                // IDs are zero-padded to three digits to match asset names; for example, category
                // 2 becomes 002.
                itemID          = exLoginBonusList[loginCnt].list[itemCnt].itemId.ToString("D3");
                categoryID      = exLoginBonusList[loginCnt].list[itemCnt].itemCategory.ToString("D3");
                itemNum         = exLoginBonusList[loginCnt].list[itemCnt].num.ToString();
                displayType     = exLoginBonusList[loginCnt].list[itemCnt].display;
            }

			// Category 001 is treated as a card. Its grid icon is the fixed icon_c000_id001_l
			// asset, and the card's small image is loaded under the padded item ID.
			if(categoryID == "001") {
				//CardID
				wgtContinueLoginItem.SetCardID(itemID);

				// アイコンテクスチャ先にダウンロード
				assetName = "icon_c000_id001_l";
				DownLoadManager.self.SetResource(assetName , DownLoadManager.ASSETTYPE.ICON);
                DownLoadManager.self.LoadStart();
                while(!DownLoadManager.self.GetLoadEnd()) {
                    yield return null;
                }
                Texture texIcon = DownLoadManager.self.GetTexture(assetName , DownLoadManager.ASSETTYPE.ICON);

                // S画像を読み込んで終わったらチップに移動
                assetName = itemID;
                DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
                DownLoadManager.self.LoadStart();
                while (!DownLoadManager.self.GetLoadEnd()) {
                    yield return null;
                }
                Texture texCard = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);

                // 共通データ
				wgtContinueLoginItem.Init(this, AppConfig.CON_LOG_ITEM_TYPE.CARD, itemCnt + 1, displayType, itemNum, texIcon, texCard);

				// カードの場合、カードの説明を取得してセットしておく
				string keyword		= string.Empty;
				string flavor		= string.Empty;
				string voice		= string.Empty;
				string graphic		= string.Empty;
				string bgm			= string.Empty;
                if (exLoginBonusList != null) {
                    if (exLoginBonusList[loginCnt].list[itemCnt].keywordText != null) {
                        keyword = exLoginBonusList[loginCnt].list[itemCnt].keywordText;
                    }
                    if (exLoginBonusList[loginCnt].list[itemCnt].flavorText != null) {
                        flavor = exLoginBonusList[loginCnt].list[itemCnt].flavorText;
                    }
                    if (exLoginBonusList[loginCnt].list[itemCnt].voice != null) {
                        voice = exLoginBonusList[loginCnt].list[itemCnt].voice;
                    }
                    if (exLoginBonusList[loginCnt].list[itemCnt].graphic != null) {
                        graphic = exLoginBonusList[loginCnt].list[itemCnt].graphic;
                    }
                    if (exLoginBonusList[loginCnt].list[itemCnt].bgm != null) {
                        bgm = exLoginBonusList[loginCnt].list[itemCnt].bgm;
                    }
                }
				wgtContinueLoginItem.SetCardDate(keyword, flavor, voice, graphic, bgm);
			} else {
				// ダウンロードするアイコンID
				assetName = "icon_c" + categoryID + "_id" + itemID + "_l";
				DownLoadManager.self.SetResource(assetName , DownLoadManager.ASSETTYPE.ICON);
                DownLoadManager.self.LoadStart();
                while(!DownLoadManager.self.GetLoadEnd()) {
                    yield return null;
                }
                Texture texIcon = DownLoadManager.self.GetTexture(assetName , DownLoadManager.ASSETTYPE.ICON);
				wgtContinueLoginItem.Init(this, AppConfig.CON_LOG_ITEM_TYPE.OTHER, itemCnt + 1, displayType , itemNum, texIcon);
				
			}
			itemCnt++;
		}
		
		// グリッド更新
		gridItem.Reposition();

		// 取得すべきアイテムIDを求める
        int getItemID = 0;
        if (exLoginBonusList != null) {
            // getIndex is the zero-based position of today's bonus in the list.
            getItemID = exLoginBonusList[loginCnt].getIndex;
        }
        Debug.Log(StringHelper.Magenta("getItemID: " + getItemID));
        
        // This check also catches an empty list: with Count 0 the limit is -1, so a getIndex of 0
        // is rejected. The screen is then torn down without being shown, after releasing the
        // loading indicator and the button lock.
        if (getItemID > loginItemList.Count - 1) {
            // 例外でログボを表示させない
            Debug.LogError("ログボが想定外のデータになっている。 getItemID: " + getItemID + ", loginItemList.Count: " + loginItemList.Count);
            if (PnlLoadingShort.self) { PnlLoadingShort.self.LoadEnd(); }
            btnManager.SetUsedBtn(false);
            if (this.gameObject != null) {
                this.gameObject.SetActive(false);
                Destroy(this.gameObject);
            }
            yield break;
        }
		// 取得済みのアイテムのアイコンだけマークを付ける
		int gotCnt = 0;
		// Items before today's index count as collected; with getIndex 3, items 0 to 2 get the
		// mark.
		while(gotCnt < getItemID) {
			loginItemList[gotCnt].SetActiveGotIcon(true);
			gotCnt++;
		}

		if (PnlLoadingShort.self) { PnlLoadingShort.self.LoadEnd(); }
		// The short pauses let the loading indicator close before the panel appears, and let the
		// panel show before the get effect starts.
		yield return new WaitForSeconds(0.5f);
        wgtContinueLogin.gameObject.SetActive(true);

 		yield return new WaitForSeconds(1.0f);
        loginItemList[getItemID].StartGetEffect();
		yield return null;
	}

	/// <summary>
	/// 本日のログインボーナスを表示
	/// </summary>
	/// <param name="item_type"></param>
	/// <param name="tex_icon"></param>
	/// <param name="tex_card"></param>
	public void DispTodayItemDesc(AppConfig.CON_LOG_ITEM_TYPE item_type, AppConfig.CON_LOG_ITEM_GET_TYPE get_type, Texture tex_icon, Texture tex_card = null) {
        // Spawns a reveal panel under this one. The caller supplies the type and textures, while
        // the name and count are read here from today's entry.
        GameObject obj = Instantiate(Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/PnlContinueItemDesc")) as GameObject;
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
		
		string name = "item name";
		string num = "000";
        if (exLoginBonusList != null) {
            int getItemID = exLoginBonusList[loginCnt].getIndex;
            name = exLoginBonusList[loginCnt].list[getItemID].name;
            num = exLoginBonusList[loginCnt].list[getItemID].num.ToString();
        }
		// For example, a name of Gold and a num of 3 give a three-line message with "Gold x 3" in
		// the middle line.
		string message = "本日のログインボーナス\n" + name + " x " + num + "\nをプレゼント";

        obj.GetComponent<PnlContinueItemDesc>().DispItemDesc(item_type, get_type, message, tex_icon, tex_card);
	}
	
	/// <summary>
	/// 次回のログインボーナスを表示
	/// </summary>
	/// <param name="item_type"></param>
	/// <param name="tex_icon"></param>
	/// <param name="tex_card"></param>
	public void DispNextItemDesc(AppConfig.CON_LOG_ITEM_TYPE item_type, AppConfig.CON_LOG_ITEM_GET_TYPE get_type, Texture tex_icon, Texture tex_card = null) {
        GameObject obj = Instantiate(Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/PnlContinueItemDesc")) as GameObject;
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
		
		string name = "item name";
		string num = "000";
        if (exLoginBonusList != null) {
            // The next index is clamped to the last item: with 7 items and getIndex 6, index 7
            // becomes 6, so the final day previews its own item.
            int getItemID = exLoginBonusList[loginCnt].getIndex + 1;
            if (getItemID > exLoginBonusList[loginCnt].list.Count - 1) {
                getItemID = exLoginBonusList[loginCnt].list.Count - 1;
            }
            name = exLoginBonusList[loginCnt].list[getItemID].name;
            num = exLoginBonusList[loginCnt].list[getItemID].num.ToString();
        }
		
		string message = "次回のログインボーナス\n" + name + " x " + num + "\nをプレゼント";

        // next_item true makes the panel skip the plate glow and hand off to FeadOutLogin when it
        // is done.
        obj.GetComponent<PnlContinueItemDesc>().DispItemDesc(item_type, get_type, message, tex_icon, tex_card, true);
	}

	private void ReserveNextItemEffect() {	// コルーチンで次を効かせるとカードアイテムが二個ついちゃうんで一度受けて1.2秒置いて掛ける
		isReservedNextItemEffect			= true;
		waitTimeReservedNextItemEffect		= 1.2f;
	}
	
	/// <summary>
	/// Counts down by frame time. When the timer reaches zero the flag is cleared first, so each
	/// reservation triggers only one tap.
	/// </summary>
	private void UpdateReserveNextItemEffect() {
		if (isReservedNextItemEffect) {
			waitTimeReservedNextItemEffect	-= Time.deltaTime;
			if (waitTimeReservedNextItemEffect <= 0.0f) {
				isReservedNextItemEffect	= false;
				OnClickTapScreen();
			}
		}
	}
	
	/// <summary>
	/// Every call reserves the next-item effect, whether active is true or false.
	/// </summary>
	public void SetColTapScreenActive(bool active) {
		colTapScreen.SetActive(active);
		ReserveNextItemEffect();
	}

	private IEnumerator NextItemEffect() {
        if (exLoginBonusList != null) {
            // If a next item exists, its widget plays the next effect. After the last item, the
            // completion panel opens instead, with a fanfare and the campaign message.
            int nextItemID = exLoginBonusList[loginCnt].getIndex + 1;
            if (nextItemID < exLoginBonusList[loginCnt].list.Count) {
                loginItemList[nextItemID].StartNextEffect();
            }
            else {
                // 継続ログインボーナスを完了した演出に切り替わる
                string cueName = SoundConfig.SE_Dic[SoundConfig.SE_Type.FANFARE_RANKUP1];
                SoundManager.Instance.PlaySE(cueName);

                GameObject completeObj = Instantiate(Resources.Load("Prefabs/SceneMenu/ContinueLoginBonus/PnlContinueLoginComplete")) as GameObject;
                completeObj.transform.parent = this.gameObject.transform;
                completeObj.transform.localPosition = Vector3.zero;
                completeObj.transform.localScale = Vector3.one;

                string message = string.Empty;
                if (exLoginBonusList[loginCnt].message != null) {
                    message = exLoginBonusList[loginCnt].message;
                }
                // The completion panel receives the shared BtnManager; this coroutine does not
                // release the lock itself.
                completeObj.GetComponent<PnlContinueLoginComplete>().Init(btnManager, message);
            }
        }
        yield break;
	}

    public void OnClickTapScreen() {
	    // Ignored while the lock is held, so a manual tap and the reserved auto-tap cannot both
	    // start NextItemEffect.
	    if (!btnManager.GetUsedBtn()) {
		    btnManager.SetUsedBtn(true);
		    colTapScreen.SetActive(false);
		    StartCoroutine("NextItemEffect");
		    }
	    }
	
	/// <summary>
	/// Runs the panel's own TweenAlpha from 1 to 0; OnFinishedTweenAlphaLogin acts once alpha
	/// reaches 0.
	/// </summary>
	public void FeadOutLogin() {
	    colTapScreen.SetActive(false);
		
		TweenAlpha twAlpha = wgtContinueLogin.GetComponent<TweenAlpha>();
		twAlpha.from = 1f;
		twAlpha.to = 0f;
		twAlpha.enabled = true;
		twAlpha.ResetToBeginning();
    }
	
	public void OnFinishedTweenAlphaLogin() {
		// Only a fade that ended at exactly zero alpha unlocks the buttons and destroys the panel;
		// any other alpha does nothing.
		if(wgtContinueLogin.alpha == 0f) {
			if (this.gameObject != null) {
				btnManager.SetUsedBtn(false);
				this.gameObject.SetActive(false);
				Destroy(this.gameObject);
			}
		} else {
		}
	}

    /// <summary>
    /// Lets child panels such as PnlContinueItemDesc share this screen's button lock.
    /// </summary>
    public BtnManager GetLoginBonusBtnManager() {
        return btnManager;
    }
}
