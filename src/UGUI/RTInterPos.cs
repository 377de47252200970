/*
 * Named normalized points of a rectangle, with x running from left 0 to right 1 and y from bottom
 * 0 to top 1, suitable as anchors or pivots. For example, CenterMiddle is (0.5, 0.5) and RightTop
 * is (1, 1).
 */
using UnityEngine;

/// <summary>
/// RectTransform里的九个位置，(0,0)左下到(1,1)右上
/// </summary>
public static class RTInterPos
{
    public static readonly Vector2 LeftTop = new Vector2(0f, 1f);
    public static readonly Vector2 LeftMiddle = new Vector2(0f, 0.5f);
    public static readonly Vector2 LeftBottom = new Vector2(0f, 0f);
    public static readonly Vector2 CenterTop = new Vector2(0.5f, 1f);
    public static readonly Vector2 CenterMiddle = new Vector2(0.5f, 0.5f);
    public static readonly Vector2 CenterBottom = new Vector2(0.5f, 0f);
    public static readonly Vector2 RightTop = new Vector2(1f, 1f);
    public static readonly Vector2 RightMiddle = new Vector2(1f, 0.5f);
    public static readonly Vector2 RightBottom = new Vector2(1f, 0f);
}
