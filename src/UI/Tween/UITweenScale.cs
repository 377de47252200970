/*
 * Moves local scale linearly from from to to; the defaults grow the object from half size to full
 * size.
 */
using UnityEngine;

/// <summary>
/// 缩放动画
/// </summary>
public class UITweenScale : UITweenerBase
{
    public Vector3 from = new Vector3(0.5f, 0.5f, 0.5f);
    public Vector3 to = Vector3.one;

    protected override void OnTween(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
