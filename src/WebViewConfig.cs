/*
 * Maps web view kinds to path strings; MAX has no entry, so indexing webViewURL with it throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

/// <summary>
/// WEBVIEWの情報
/// </summary>
public static class WebViewConfig {

	//WEBVIEWのURL種別
	public enum URLID {
		NONE = 0,
		USER_AGENT = 1,
		MAINTENANCE = 2,
		/// <summary>
		/// Implicit values continue from 2, so INFORMATION is 3, INFORMATION_DETAIL 4, DEBUG 5 and
		/// MAX 6.
		/// </summary>
		INFORMATION,
		INFORMATION_DETAIL,
		DEBUG,
		MAX,
	}
	//WEBVIEWを開くURL
	public static readonly Dictionary<URLID, string> webViewURL = new Dictionary<URLID, string> () {
		{ URLID.NONE, string.Empty },
		{ URLID.USER_AGENT, "Members/set_agent" },
		{ URLID.MAINTENANCE, string.Empty },
		{ URLID.INFORMATION, "Informations/index" },
		{ URLID.INFORMATION_DETAIL, "Informations/detail" },
		{ URLID.DEBUG, string.Empty },
	};
}
