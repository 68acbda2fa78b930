/// <summary>
/// Connect.ErrorTypeID の別名 (呼び出し側が ConnectErrorType.NONE と比べる).
/// </summary>
public static class ConnectErrorType
{
	public const Connect.ErrorTypeID NONE = Connect.ErrorTypeID.None;
}
