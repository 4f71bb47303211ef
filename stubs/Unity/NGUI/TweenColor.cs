// Stands in for NGUI's TweenColor: tweens the colour of the UIWidget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>();
        if (!tween)
            tween = go.AddComponent<TweenColor>();
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget ? widget.color : color;
        tween.to = color;
        tween.duration = duration;
        tween.ResetToBeginning();
        tween.PlayForward();
        return tween;
    }

    protected override void OnUpdate(float factor)
    {
        // Only a UIWidget is tinted here, unlike NGUI's TweenColor, which can also tint lights and
        // renderers.
        UIWidget widget = GetComponent<UIWidget>();
        if (widget)
            widget.color = Color.Lerp(from, to, factor);
    }
}
