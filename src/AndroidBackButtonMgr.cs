/*
 * Keeps back-button handlers as a list used as a stack and tells PlatformUtilObject whether its
 * quit dialog may show, refreshing that flag after every Push, Pop and Reset. The static self is
 * set in Awake and cleared in OnDestroy only while it still points at this object, so a newer
 * instance is not wiped by an older one being destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Android の戻るボタンで呼ぶ処理の積み重ね. 画面やダイアログは開くときに Push し、閉じるときに Pop する.
/// 戻るボタンは一番上に積まれたものの関数を呼ぶ(呼ばれた側が閉じるときに Pop する).
/// Push が返す EventDelegate に引数(parameters)を入れられる.
/// 何も積まれていないときだけ PlatformUtilObject が終了の確認を出す.
/// </summary>
public class AndroidBackButtonMgr : MonoBehaviour
{
	public static AndroidBackButtonMgr self;

	List<EventDelegate> stack = new List<EventDelegate>();

	PlatformUtilObject platformUtil;

	void Awake()
	{
		self = this;
	}

	void Start()
	{
		platformUtil = transform.root.GetComponentInChildren<PlatformUtilObject>();
		if (platformUtil != null) {
			platformUtil.SetBackButtonCallback = OnBackButton;
		}
		// Pushes made before Start had no platformUtil to update, so the flag is set once here.
		updateQuitDialog();
	}

	void OnDestroy()
	{
		if (self == this) {
			self = null;
		}
	}

	public EventDelegate Push(MonoBehaviour target, string method)
	{
		EventDelegate e = new EventDelegate(target, method);
		stack.Add(e);
		updateQuitDialog();
		return e;
	}

	public void Pop()
	{
		if (stack.Count > 0) {
			stack.RemoveAt(stack.Count - 1);
		}
		updateQuitDialog();
	}

	public void Reset()
	{
		stack.Clear();
		updateQuitDialog();
	}

	void updateQuitDialog()
	{
		if (platformUtil != null) {
			platformUtil.IsEnableBackButtonDialog = stack.Count == 0;
		}
	}

	void OnBackButton()
	{
		if (stack.Count == 0) {
			return;
		}
		stack[stack.Count - 1].Execute();
	}
}
