// Stands in for NGUI's UITweener: a tween whose factor runs from 0 to 1 over duration seconds (after delay),
// one step a frame; it disables itself when finished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public float tweenFactor;

    float mElapsed;

    public void ResetToBeginning()
    {
        mElapsed = 0f;
        tweenFactor = 0f;
        OnUpdate(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    protected virtual void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed < delay)
            return;
        tweenFactor = duration > 0f ? Mathf.Clamp01((mElapsed - delay) / duration) : 1f;
        OnUpdate(tweenFactor);
        if (tweenFactor >= 1f)
            enabled = false;
    }

    /// <summary>Applies the tween at factor (0 = start, 1 = end).</summary>
    protected abstract void OnUpdate(float factor);
}
