/*
 * Runs the arena top screen, showing the player's NEURO, ticket and pay amounts and starting an
 * arena entry. Init must run before either click handler, because it sets the control and button
 * manager they use. The handlers share that manager's used-button flag as a lock against repeated
 * taps. An entry checks the chosen currency and then calls EntryArena on the control.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// アリーナ、トップ画面
/// </summary>
public class PnlArenaTop : MonoBehaviour
{
	[SerializeField] private UILabel lblNeuroNum;
	[SerializeField] private UILabel lblTicketNum;
	[SerializeField] private UILabel lblPayNum;

	private PnlArenaControl arenaControl;
	private BtnManager		btnManager;

    private static Dictionary<string, int> btw;

    /// <summary>
    /// 開始
    /// </summary>
    private void Start()
	{
	}

	/// <summary>
	/// 破棄
	/// </summary>
	private void OnDestroy()
	{
		this.arenaControl	= null;
		this.btnManager = null;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(PnlArenaControl control, string pay_num)
	{
		this.arenaControl	= control;
		this.btnManager		= this.arenaControl.GetBtnManager();

		this.lblPayNum.text = pay_num;
		// The #,##0 format groups thousands and drops decimals, so 1234567 shows as 1,234,567 and
		// 0 shows as 0.
		this.lblNeuroNum.text = string.Format("{0:#,##0}", this.arenaControl.m_PageBaseMenuControl.GetUserData().neuroNum);
		this.lblTicketNum.text = string.Format("{0:#,##0}", this.arenaControl.m_PageBaseMenuControl.GetUserData().arenaTicketNum);

		// 初回表示チュートリアル
		PnlFirstTutorial.DispFirstTimeTutorial(this.gameObject, PnlFirstTutorial.TUTORIAL_DISP_ID.BUILD);

		// Ends the loading screen only after the labels and the first-time tutorial are set up.
		PnlLoading.self.LoadEnd();
    }

	/// <summary>
	/// ボタン押した時の処理
	/// </summary>
	public void OnClickGotoAdmission(GameObject gameObject)
    {
        // Once the shared flag is set, later taps are ignored until some other code clears it.
        if(!this.btnManager.GetUsedBtn())
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			this.btnManager.SetUsedBtn(true);
			string btn_name = gameObject.name;
			int enter_type = 0;
			int user_num = 0;
			// The tapped object's name picks the entry type: ticket is 2, NEURO is 1 and money is
			// 3. Any other name leaves enter_type at 0.
			switch(btn_name)
			{
				case "BtnPlayTicket":
					enter_type = 2;
					user_num = this.arenaControl.m_PageBaseMenuControl.GetUserData().arenaTicketNum;
					// At least one ticket is needed. With 0 tickets a one-button dialog is shown
					// and EntryArena is not called.
					if(user_num < 1)
					{
						CommonDialogData data = new CommonDialogData();
						data.text = "ビルドチケットが不足しています。";
						data.colorType = CommonDialogData.COLOR_TYPE.BLUE;
						data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
						this.arenaControl.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
						return;
					}
					break;

				case "BtnPlayNeuro":
					enter_type = 1;
					user_num = this.arenaControl.m_PageBaseMenuControl.GetUserData().neuroNum;
					// A NEURO entry needs at least 150, so 149 shows the shortage dialog and
					// returns.
					if(user_num < 150)
					{
						CommonDialogData data = new CommonDialogData();
						data.text = "NEUROが不足しています。";
						data.colorType = CommonDialogData.COLOR_TYPE.BLUE;
						data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
						this.arenaControl.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
						return;
					}
					break;

				// A money entry has no balance check in this handler.
				case "BtnPlayMoney":
					enter_type = 3;
					break;
			}
			this.arenaControl.EntryArena(enter_type);
        }
    }

	/// <summary>
	/// アリーナランキングボーナスダイアログを開く
	/// </summary>
	public void OnClickOpenRewardItemDialog()
	{
		// Opens the reward dialog only when no button is in use, and does not set the flag itself.
		if(!this.btnManager.GetUsedBtn())
		{
			this.arenaControl.OnClickOpenRewardItemDialog();
		}
	}
}
