using UnityEngine;
using LitJson;
/// <summary>
/// Kinds of friend-list dialog.
/// </summary>
public enum DialogType{
	Rambling,
	Approval,
	Inform,
	Remove,
	Search,
	Invite,
	Receive,
}

/// <summary>
/// Which friend-list page is showing.
/// </summary>
public enum PageStatus{
	Friend,
	Applying,
	Applicant,
	Search,
}
