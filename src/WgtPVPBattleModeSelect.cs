/*
 * Fills a PvP mode-select panel from server JSON (rank icon, BP, win count and monthly RP) and
 * slides it in from the right. The RANK and FREE buttons register a game type, push the close
 * handler onto the Android back-button stack and show a confirmation dialog. Every click handler
 * first checks the used flag in the shared BtnManager. The mode and matching handlers set that
 * flag, and OnFinishedTweenUI clears it again.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class WgtPVPBattleModeSelect : MonoBehaviour {
	
	//ランクアイコン
	[SerializeField] private UITexture texRankIcon;
	//BP数値
	[SerializeField] private UILabel lblBpNum;
	//RP順位
	[SerializeField] private UILabel lblRpRankingNum;
	//RP数値
	[SerializeField] private UILabel lblRpNum;
	//WIN数値
	[SerializeField] private UILabel lblWinNum;
	//確認画面ウィンドウ
	[SerializeField] private TweenScale checkDialog;
	//選択したデッキ名
	[SerializeField] private UILabel lblSelectDeckName;	
	//選択したモード
	[SerializeField] private UILabel lblSelectMode;
	//選択したフィールド種類
	[SerializeField] private UILabel lblSelectFieldType;
	//RPオブジェクト
	[SerializeField] private GameObject RPObject;

	/** バトルの設定 */
	private PnlBattleSettingControl battleSettingControl;
	/** ボタン管理 */
	private BtnManager btnManager;
	/** SEのオーディオクリップ */
	AudioClip seClip;
	
	void Start () {
		
	}

	public void Init(PnlBattleSettingControl con, JsonData jsonData, BattleSettingDeckData deck_data, Texture tex_rank){
		battleSettingControl = con;
		btnManager = battleSettingControl.GetBtnManager();
		
		// The wins_rank key is optional. When it is missing the label is hidden, and when it is 1
		// or less the label's active state is left as it is.
		if(((IDictionary)jsonData["data"]["rank_list"]).Contains("wins_rank"))
		{
			int worksWins = int.Parse(jsonData["data"]["rank_list"]["wins_rank"].ToString());
			
			if(worksWins > 1) 
			{
				lblWinNum.gameObject.SetActive (true);

				// The count is capped to two digits, so 150 shows as 99.
				if (worksWins >= 100) 
				{
					worksWins = 99;
				}
				lblWinNum.text = worksWins.ToString();	
			}	
		}
		else
		{
			lblWinNum.gameObject.SetActive (false);
		}
		
		int bp = int.Parse(jsonData["data"]["rank_list"]["point"].ToString());
		lblSelectDeckName.text = deck_data.deckName;
		texRankIcon.mainTexture = tex_rank;
		// The value is shown with thousands separators, so 12345 becomes "12,345pt".
		lblBpNum.text = string.Format ("{0:#,##0}", bp) + "pt";
		
		string str = jsonData["data"]["monthly_ranking"]["ranking"].ToString();
		bp = int.Parse(jsonData["data"]["monthly_ranking"]["point"].ToString());
		// A negative monthly point hides the whole RP block and skips parsing the ranking string.
		bool f = bp >= 0;
		//RPオブジェクト表示非表示
		RPObject.SetActive (f);

		if (f) {
			if(str == "-")
			{
				// "-" is treated as having no ranking and is shown with padding spaces instead of
				// being parsed as a number.
				lblRpRankingNum.text = str + "    位";
			}
			else if (int.Parse(str) <= 500) {
				// Ranks up to 500 get separators, and anything above 500 is replaced by
				// AppConfig.RP_RANKING_MAX_OVER.
				lblRpRankingNum.text = string.Format ("{0:#,##0}", int.Parse(str)) + "位";
			} else {
				lblRpRankingNum.text = AppConfig.RP_RANKING_MAX_OVER + "位";
			} 

			//行列表示はこっち
			lblRpNum.text = string.Format ("{0:#,##0}", bp) + "pt";
		}

		//スライドイン
		TweenPosition temp = this.gameObject.GetComponent<TweenPosition>();
		// The tween starts one screen width to the right and ends at the panel's current position;
		// ResetToBeginning restarts it from that start point.
		temp.from = new Vector3(Screen.currentResolution.width,temp.transform.localPosition.y,temp.transform.localPosition.z);
		temp.to = temp.transform.localPosition;
		temp.enabled = true;
		temp.ResetToBeginning ();
	}
	
	/// <summary>
	/// Clearing the flag re-enables every handler below, including closing the confirmation dialog.
	/// </summary>
	public void OnFinishedTweenUI(){
		//使用済みフラグを戻す
		btnManager.SetUsedBtn (false);
		
	}
	
	/// <summary>
	/// モード選択(RANK)を押した際に呼ばれる
	/// </summary>
	public void OnClickRankMode(){
		
		//ボタンが非活性の場合処理を行わない。
		if(btnManager.GetUsedBtn() == false){
			// Androidの戻るボタン優先処理制御 ダイアログのとじるボタンに処理を移譲
			AndroidBackButtonMgr.self.Push(this, "OnClickCheckDialogClose");
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			//使用済みフラグを使用中に更新
			btnManager.SetUsedBtn (true);
			// The flag is now set, so the close handler and other buttons ignore input until
			// OnFinishedTweenUI clears it.
			lblSelectMode.text = "RANK";
			if(UserConfig.GetBattleFieldMode() == 0){
				lblSelectFieldType.text = "通常フィールド";
			}else{
				lblSelectFieldType.text = "簡易フィールド";
			}
			checkDialog.gameObject.SetActive(true);
			checkDialog.enabled = true;
			checkDialog.ResetToBeginning();
			
			// The game type is registered before the user confirms. Closing the dialog does not
			// reset it, and a later mode choice overwrites it.
			TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.RANK, false);  
		}
	}
	
	/// <summary>
	/// モード選択(FREE)を押した際に呼ばれる
	/// </summary>
	public void OnClickFreeMode()
	{
		//ボタンが非活性の場合処理を行わない。
		if(btnManager.GetUsedBtn() == false){
			// Androidの戻るボタン優先処理制御 ダイアログのとじるボタンに処理を移譲
			AndroidBackButtonMgr.self.Push(this, "OnClickCheckDialogClose");
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			//使用済みフラグを使用中に更新
			btnManager.SetUsedBtn (true);
			lblSelectMode.text = "FREE";
			if(UserConfig.GetBattleFieldMode() == 0){
				lblSelectFieldType.text = "通常フィールド";
			}else{
				lblSelectFieldType.text = "簡易フィールド";
			}
			checkDialog.gameObject.SetActive(true);
			checkDialog.enabled = true;
			checkDialog.ResetToBeginning();
			
			// The FREE button maps to the CASUAL game type.
			TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.CASUAL, false);  
		}
	}
	
	/// <summary>
	/// マッチング開始ボタンを押した際に呼ばれる
	/// </summary>
	public void OnClickGotoMatching(){
		
		//ボタンが非活性の場合処理を行わない。
		if(btnManager.GetUsedBtn() == false){
			//使用済みフラグを使用中に更新
			btnManager.SetUsedBtn (true);
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
			// The flag is left set here, so no further taps are accepted while matching begins.
			battleSettingControl.GotoMacthing();
		}
	}
	
	/// <summary>
	/// 確認テーブルを閉じる
	/// </summary>
	public void OnClickCheckDialogClose(){
		//ボタンが非活性の場合処理を行わない。
		if(btnManager.GetUsedBtn() == false){
			// Androidの戻るボタン優先処理制御 ダイアログのとじるボタンに処理を移譲
			AndroidBackButtonMgr.self.Pop();
			// This matches the back-button Push done by the mode handlers.
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
			checkDialog.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// ランク説明ダイアログ表示
	/// </summary>
	public void OnClickOpenRankDescDialog(){
		
		//ボタンが非活性の場合処理を行わない。
		if( btnManager.GetUsedBtn() == false ){
			
			// The rank help dialog is opened only while no other action holds the flag.
			battleSettingControl.OpenBattleSettingRankDialog();
		}
	}

	/// <summary>
	/// レイド報酬演出ダイアログの表示
	/// </summary>
	public void OnClickOpenRP_RewardDialog(){
		
		//ボタンが非活性の場合処理を行わない。
		if( btnManager.GetUsedBtn() == false ){
			
			battleSettingControl.OpenBattleSettingRewardDialog();
		}
	}
}
