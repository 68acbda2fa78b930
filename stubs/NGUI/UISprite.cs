// Stands in for NGUI's UISprite: an atlas sprite, known by its name.
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
