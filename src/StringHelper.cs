using UnityEngine;

/// <summary>
/// 文字列周りのヘルパークラス
/// </summary>
public static class StringHelper
{
	/// <summary>
	/// 文字列自体に色指定を入れる
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	/// <param name="r">The red component.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	public static string Color(string str , int r , int g , int b)
	{
		// Each component is clamped to 0–255 so that X2 always gives exactly two hex digits. For
		// example, 300 becomes FF and -5 becomes 00.
		if(255 < r)
		{
			r = 255;
		}
		
		if(r < 0)
		{
			r = 0;
		}
		
		if(255 < g)
		{
			g = 255;
		}
		
		if(g < 0)
		{
			g = 0;
		}
		
		if(255 < b)
		{
			b = 255;
		}
		
		if(b < 0)
		{
			b = 0;
		}
		
		// For example, ("Hi", 255, 128, 0) gives "<color=#FF8000>Hi</color>". str is inserted
		// unescaped.
		return string.Format("<color=#{1:X2}{2:X2}{3:X2}>{0}</color>" ,str , r , g , b);
	}
	
	
	/// <summary>
	/// 文字列に色指定をします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	/// <param name="r">The red component.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	public static string Color(string str , float r , float g , float b)
	{
		// Components are expected in the range 0–1 and are scaled, then truncated. For example,
		// 0.5 gives 127 (127.5 truncated). Out-of-range results are clamped by the int overload.
		return Color(str , (int)(r * 255) , (int)(g * 255) , (int)(b * 255));
	}
	
	/// <summary>
	/// 文字列赤にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Red(string str)
	{
		// This uses a colour name rather than hex, so the text renderer must recognise the name.
		return string.Format("<color=red>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列オレンジ色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Orange(string str)
	{
		return string.Format("<color=orange>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列黄色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Yellow(string str)
	{
		return string.Format("<color=yellow>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列緑色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Green(string str)
	{
		return string.Format("<color=green>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列水色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Cyan(string str)
	{
		return string.Format("<color=cyan>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列青色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Blue(string str)
	{
		return string.Format("<color=blue>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列赤Magentaにします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Magenta(string str)
	{
		return string.Format("<color=magenta>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列白色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string White(string str)
	{
		return string.Format("<color=white>{0}</color>" , str);
	}
	
	/// <summary>
	/// 文字列黒色にします
	/// </summary>
	/// <returns>色が指定された文字列</returns>
	/// <param name="str">文字列.</param>
	public static string Black(string str)
	{
		return string.Format("<color=black>{0}</color>" , str);
	}
}
