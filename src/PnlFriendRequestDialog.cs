/*
 * Shows a friend-request confirmation with another user's name, avatar, rank and title, and sends
 * the request only if the user confirms. Init must run first. It fetches the shared BtnManager,
 * which OK and Cancel check so that presses are ignored while a button is marked used. It also
 * registers OnClickCancel with AndroidBackButtonMgr, so the back key cancels the dialog.
 */
using UnityEngine;

public class PnlFriendRequestDialog : MonoBehaviour 
{
	PnlRoomMatchControl control;
	BtnManager btnManager;
	
	AudioClip seClip;

	[SerializeField]private UITexture texAvatar;			// ユーザーアバター
	[SerializeField]private UITexture texRank;				// ユーザーランク
	[SerializeField]private UITexture texDegree;			// 称号 台紙

	[SerializeField]private UILabel lblUserName;
	
	void Start () 
	{	
	}
	
	void OnDestroy()
	{
		texAvatar = null;
		texRank = null;
		texDegree = null;
	}
	
	public void Init(PnlRoomMatchControl con, string user_name, Texture tex_avatar, Texture tex_rank, Texture tex_degree)
	{
		control 	= con;
		btnManager 	= control.GetBtnManager();

		lblUserName.text = user_name;

		texAvatar.mainTexture = tex_avatar;
		texRank.mainTexture = tex_rank;
		texDegree.mainTexture = tex_degree;

		AndroidBackButtonMgr.self.Push(this, "OnClickCancel");
	}

	public void OnClickOk()
	{
		if(!btnManager.GetUsedBtn())
		{
			// Pops the back-key entry that Init pushed, before the dialog is destroyed.
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

			// Uses the PnlRoomMatchControl found in the parent hierarchy, not the one stored by
			// Init.
			this.GetComponentInParent<PnlRoomMatchControl>().FriendRequest();
			Destroy(this.gameObject);
		}
	}
	
	public void OnClickCancel()
	{
		if(!btnManager.GetUsedBtn())
		{
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);

			Destroy(this.gameObject);
		}
	}
	
	public void OnFinishedTweenDialog()
	{
		// Clears the used-button flag once the dialog's tween has finished, so the buttons respond
		// again.
		btnManager.SetUsedBtn(false);	
	}
}
