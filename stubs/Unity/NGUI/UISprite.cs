// Stands in for NGUI's UISprite: holds the name of the atlas sprite it would draw.
public class UISprite : UIWidget
{
    public string spriteName = "";
}
