// Stand-in for NGUI's UITweener, TweenPosition and TweenScale (NGUI not available here): while enabled they go from `from` to `to` over the duration on unscaled time, as NGUI's tweens ignore timeScale.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float m_Time;

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void ResetToBeginning()
    {
        m_Time = 0;
        Sample(0);
    }

    void Update()
    {
        m_Time += Time.unscaledDeltaTime;
        float f = duration > 0 ? Mathf.Clamp01(m_Time / duration) : 1;
        Sample(f);
        if (f < 1) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
