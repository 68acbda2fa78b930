/*
 * One avatar button in the avatar selection panel. Init binds it to a ProfileAvatarData and to the
 * owning PnlProfileAvatarSeletct. A click sends the selection back to that panel, and drags pass
 * the pointer's x position to the panel so it can decide whether to flip the page.
 */
using UnityEngine;

public class BtnProfileAvatarIcon : MonoBehaviour 
{
	[SerializeField]
	private UITexture texAvatarIcon;
	[SerializeField]
	private UILabel lblAvatarName;
	[SerializeField]
	private UISprite Frame;
	[SerializeField]
	private GameObject SelectFrame;

	/* リスト情報 */
	private ProfileAvatarData avatarData;
	/* 親クラス */
	private BtnManager btnManager;
	private PnlProfileAvatarSeletct pnlProfileAvaterSeletct;

	void OnDestroy()
	{
		btnManager = null;
	}
	
	public void Init(PnlProfileAvatarSeletct profile_Avater_Seletct, BtnManager btn, SoundManager sound, ProfileAvatarData data)
	{
		btnManager = btn;
		avatarData = new ProfileAvatarData ();
		// Keeps a reference to the caller's data object, not a copy, so a texture the panel sets
		// on it later is seen here too.
		avatarData = data;
		pnlProfileAvaterSeletct = profile_Avater_Seletct;
		lblAvatarName.text = data.avatarName;
		texAvatarIcon.mainTexture = data.texAvatar;

	}

	public void SetNormalFrame(bool select_=false)
	{
		SelectFrame.SetActive (select_);
	}

	/// <summary>
	/// アバターアイコンがクリックされました
	/// </summary>
	public void OnClickAvaterIcon()
	{
		// The click is ignored while the shared BtnManager reports a button in use. Otherwise
		// every frame is cleared first, so only this one shows as selected.
		if (!btnManager.GetUsedBtn())
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CURSOR_MOVE);
			pnlProfileAvaterSeletct.AllFrameReset ();
			SelectFrame.SetActive (true);
			pnlProfileAvaterSeletct.setSelectId = avatarData.id;

			pnlProfileAvaterSeletct.OpenAvatarCheckDialog (avatarData);
		}
	}

	public void DragStart()
	{
		pnlProfileAvaterSeletct.Start_ = Input.mousePosition.x;
	}
	
	public void DragEnd()
	{
		pnlProfileAvaterSeletct.End_ = Input.mousePosition.x;
		pnlProfileAvaterSeletct.FrickPage ();
	}
}
