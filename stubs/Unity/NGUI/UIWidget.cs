// Stands in for NGUI's UIWidget (with UIRect's anchors): a plain data holder for colour, size and anchor.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public Transform anchor;

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }

    public void SetAnchor(Transform t)
    {
        anchor = t;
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
