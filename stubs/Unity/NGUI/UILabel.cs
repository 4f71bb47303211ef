// Stands in for NGUI's UILabel: holds the text it would draw.
public class UILabel : UIWidget
{
    public string text = "";
}
