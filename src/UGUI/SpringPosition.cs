/*
 * Eases an object toward a target position, in local or world space, covering a fraction strength
 * times frame time of the remaining gap each frame. When close enough it snaps to the target and
 * disables itself. Begin reuses or adds the component and restarts it.
 */
using UnityEngine;

/// <summary>
/// 像弹簧一样把物体移到目标位置，到了以后关闭
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 current = worldSpace ? transform.position : transform.localPosition;
        // Lerp clamps its fraction to 1. For example, strength 10 at 60 frames per second covers
        // about a sixth of the gap per frame, and a long frame can jump straight to the target.
        Vector3 next = Vector3.Lerp(current, target, strength * delta);
        // 足够近就直接到位
        if ((next - target).sqrMagnitude < 0.0001f)
        {
            next = target;
            enabled = false;
        }
        if (worldSpace)
        {
            transform.position = next;
        }
        else
        {
            transform.localPosition = next;
        }
    }
}
