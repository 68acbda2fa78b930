/// <summary>
/// Connect.ErrorTypeID の別名 (呼び出し側が ConnectError.NoError と比べる).
/// </summary>
public static class ConnectError
{
	public const Connect.ErrorTypeID NoError = Connect.ErrorTypeID.None;
}
