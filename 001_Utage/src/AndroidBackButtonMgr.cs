using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Android の戻るボタンで呼ぶ処理の積み重ね. 画面やダイアログは開くときに Push し、閉じるときに Pop する.
/// 戻るボタンは一番上に積まれたものの関数を呼ぶ(呼ばれた側が閉じるときに Pop する).
/// 何も積まれていないときだけ PlatformUtilObject が終了の確認を出す.
/// </summary>
public class AndroidBackButtonMgr : MonoBehaviour
{
	public static AndroidBackButtonMgr self;

	struct Entry
	{
		public MonoBehaviour target;
		public string method;
	}

	List<Entry> stack = new List<Entry>();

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
		updateQuitDialog();
	}

	void OnDestroy()
	{
		if (self == this) {
			self = null;
		}
	}

	public void Push(MonoBehaviour target, string method)
	{
		Entry e;
		e.target = target;
		e.method = method;
		stack.Add(e);
		updateQuitDialog();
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
		Entry e = stack[stack.Count - 1];
		if (e.target == null) {
			return;
		}
		MethodInfo m = e.target.GetType().GetMethod(e.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (m != null) {
			m.Invoke(e.target, null);
		}
	}
}
