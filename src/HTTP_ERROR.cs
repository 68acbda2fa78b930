/// <summary>
/// Connect.ErrorTypeID の別名 (呼び出し側が HTTP_ERROR.SUCCESS と比べる).
/// </summary>
public static class HTTP_ERROR
{
	public const Connect.ErrorTypeID SUCCESS = Connect.ErrorTypeID.None;
}
