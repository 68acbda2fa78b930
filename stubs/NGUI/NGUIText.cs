// Stands in for NGUI's NGUIText: only the text alignment that labels take.
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right }
}
