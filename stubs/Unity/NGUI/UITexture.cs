// Stands in for NGUI's UITexture: holds the texture it would draw.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
