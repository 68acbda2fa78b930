/// <summary>
/// Input.GetMouseButton に渡すボタンの番号.
/// </summary>
public enum MOUSE_STATUS
{
	LEFT = 0,
}
