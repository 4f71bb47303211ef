// Stands in for NGUI's NGUIMath: only the widget bounds the game measures.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// Bounds of the widgets under trans (itself included), in trans's local space, from each widget's
    /// centred rectangle (width x height), the local positions and scales up to trans; inactive widgets count
    /// (a hidden template is measured). No widgets: empty bounds.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>(true);
        bool first = true;
        Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in widgets)
        {
            for (int corner = 0; corner < 4; corner++)
            {
                Vector3 p = new Vector3((corner % 2 == 0 ? -0.5f : 0.5f) * w.width, (corner < 2 ? -0.5f : 0.5f) * w.height, 0f);
                for (Transform t = w.transform; t != trans && t != null; t = t.parent)
                {
                    Vector3 s = t.localScale;
                    p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
                }
                if (first)
                    bounds = new Bounds(p, Vector3.zero);
                else
                    bounds.Encapsulate(p);
                first = false;
            }
        }
        return bounds;
    }
}
