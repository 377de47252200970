/*
 * Base for UI tweens. Each frame while enabled, it advances a progress value from 0 to 1 by
 * unscaled time over duration seconds and passes that value to the subclass's OnTween. On reaching
 * 1 it disables itself and calls each finish callback registered at that moment, passing itself.
 * ResetToBeginning rewinds the progress but does not re-enable the tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面动画基类：在duration秒内从开始播到结束，结束后关闭并通知
/// </summary>
public abstract class UITweenerBase : MonoBehaviour
{
    public float duration = 0.3f;
    private float mFactor = 0f;
    private List<Action<UITweenerBase>> mOnFinished = new List<Action<UITweenerBase>>();

    public void ResetToBeginning()
    {
        mFactor = 0f;
        OnTween(0f);
    }

    public void AddOnFinished(Action<UITweenerBase> onFinished)
    {
        mOnFinished.Add(onFinished);
    }

    public void RemoveAllOnFinished()
    {
        mOnFinished.Clear();
    }

    void Update()
    {
        // Unscaled time keeps tweens running while timeScale is 0. With duration 0.3 and 1/30 s
        // frames, progress rises about 0.111 per frame and ends after about nine frames; with
        // duration 0 the quotient is infinite and is clamped to 1.
        mFactor = Mathf.Clamp01(mFactor + Time.unscaledDeltaTime / duration);
        OnTween(mFactor);
        if (mFactor >= 1f)
        {
            enabled = false;
            // The copy lets a callback add or remove callbacks while they are being called.
            foreach (Action<UITweenerBase> onFinished in mOnFinished.ToArray())
            {
                onFinished(this);
            }
        }
    }

    protected abstract void OnTween(float factor);
}
