/*
 * Moves local Euler angles linearly from from to to; the defaults make one full turn about Z in
 * the negative direction.
 */
using UnityEngine;

/// <summary>
/// 旋转动画 (加载中的图标)
/// </summary>
public class UITweenRotation : UITweenerBase
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = new Vector3(0f, 0f, -360f);

    protected override void OnTween(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}
