// Stands in for NGUI's UIWidget (with UIRect's anchors): a plain data holder for colour and size; it keeps no anchors.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public void SetAnchor(Transform t)
    {
    }

    /// <summary>NGUI re-reads the anchor offsets here; the stand-in keeps no offsets.</summary>
    public void ResetAnchors()
    {
    }

    /// <summary>NGUI snaps the size to the atlas; the stand-in has no atlas, so the size stays.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}
