// Replaces NGUI's UITweener, TweenPosition and TweenScale: an enabled tween moves its value from `from` to `to` over duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public int tweenGroup;
    float mFactor;
    float mDirection = 1f;

    public void PlayForward() { Play(1f); }
    public void PlayReverse() { Play(-1f); }

    void Play(float direction)
    {
        mDirection = direction;
        enabled = true;
    }

    // Back to the start of the current direction.
    public void ResetToBeginning()
    {
        mFactor = mDirection > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    void Update()
    {
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDirection * Time.unscaledDeltaTime / duration) : (mDirection > 0f ? 1f : 0f);
        Sample(mFactor);
        if (mFactor == (mDirection > 0f ? 1f : 0f)) enabled = false;
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}
