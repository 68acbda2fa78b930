using UnityEngine;

/// <summary>
/// アリーナ、獲得アイテム用ダイアログ
/// </summary>
public class WgtArenaGetItem : MonoBehaviour
{
	[SerializeField] private UILabel lblItemNum;

	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(string item)
	{
		// The text is shown exactly as given, with no number formatting.
		this.lblItemNum.text = item;
	}
}
