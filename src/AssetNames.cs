/// <summary>
/// Sound asset name constants; SE_OK and SE_CANCEL hold the same string.
/// </summary>
public class AssetNames {
	public const string SE_OK	= "dummy";
	public const string SE_CANCEL	= "dummy";
	public const string BGM02_loop	= "BGM02_loop";
}
