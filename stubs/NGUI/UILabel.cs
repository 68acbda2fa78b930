// Stands in for NGUI's UILabel: a text widget whose text and look are kept as values (nothing is drawn).
public class UILabel : UIWidget
{
	[UnityEngine.SerializeField] string mText = "";
	/// <summary>As NGUI's: null is kept as "".</summary>
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	/// <summary>Nothing is printed, so there is nothing to lay out.</summary>
	public void ProcessText() { }
}
