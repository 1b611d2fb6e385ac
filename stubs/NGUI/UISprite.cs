// Stands in for NGUI's UISprite.
public class UISprite : UIWidget
{
	public string spriteName;
}
