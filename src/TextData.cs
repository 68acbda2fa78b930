/*
 * Looks up display strings by enum key from one of two fixed tables, Japanese or English.
 * SetTextLanguage picks the table and must run before GetTextData, because TEXT_DATA starts out
 * null.
 */
using System.Collections.Generic;
public static class TextData {
	public enum TEXT_DATA_NAME {
		SAMPLE,				// サンプル
	}

	private static Dictionary<TEXT_DATA_NAME, string> TEXT_DATA_JP = new Dictionary<TEXT_DATA_NAME, string>(){
		{ TEXT_DATA_NAME.SAMPLE,				"サンプル" },
	};

	private static Dictionary<TEXT_DATA_NAME, string> TEXT_DATA_EN = new Dictionary<TEXT_DATA_NAME, string>(){
		{ TEXT_DATA_NAME.SAMPLE,				"SAMPLE" },
	};	
	// TextDataで持つ各国の文章
	private static Dictionary<TEXT_DATA_NAME, string> TEXT_DATA;

	/// <summary>
	/// LocalDataから使用言語を元に使用する文章を取得する
	/// </summary>
	/// <param name="langiage">使用言語</param>
	public static void SetTextLanguage(string langiage){
		// Only the exact string English selects the English table; any other value, including
		// null, falls back to Japanese.
		if(langiage == "English"){
			TEXT_DATA = TEXT_DATA_EN;
		}else{
			TEXT_DATA = TEXT_DATA_JP;
		}
	}

	/// <summary>
	/// 指定した定数に対応するテキストデータを返す
	/// </summary>
	/// <param name="name">名前.</param>
	public static string GetTextData(TEXT_DATA_NAME name){
		// Throws if SetTextLanguage has never run, since TEXT_DATA is then null, or if the key is
		// missing from the chosen table.
		string result = TEXT_DATA[name];
		return result;
	}
}
