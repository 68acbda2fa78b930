/// <summary>
/// Connect.ErrorTypeID の別名 (呼び出し側が HTTP.Request.ErrorType.Success と比べる).
/// </summary>
public static class HTTP
{
	public static class Request
	{
		public static class ErrorType
		{
			public const Connect.ErrorTypeID Success = Connect.ErrorTypeID.None;
		}
	}
}
