/*
 * Lays cards in a row, cellWidth apart, around a fractional center index. Dragging shifts the
 * center by the drag distance divided by cellWidth. Drag end snaps to the nearest whole index and
 * tells each card whether it is centered.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡片轮播：横向排开，拖动移动，松开后停在最近的一张并让它居中
/// </summary>
public class EnhanceScrollView : MonoBehaviour
{
    public List<EnhanceItem> listEnhanceItems = new List<EnhanceItem>();
    public int startCenterIndex = 0;
    //卡片间距
    public float cellWidth = 300f;
    public UDragEnhanceView dragEnhanceView;
    //居中的位置，以卡片为单位
    private float mCenter;

    public void Create()
    {
        dragEnhanceView.SetScrollView(this);
        mCenter = startCenterIndex;
        OnDragEnhanceViewEnd();
    }

    public void OnDragEnhanceViewMove(Vector2 delta)
    {
        // For example, with cellWidth 300 a drag of delta.x -150 moves the center up by 0.5. The
        // center is clamped to the first and last card.
        mCenter = Mathf.Clamp(mCenter - delta.x / cellWidth, 0, listEnhanceItems.Count - 1);
        for (int i = 0; i < listEnhanceItems.Count; i++)
        {
            listEnhanceItems[i].transform.localPosition = new Vector3((i - mCenter) * cellWidth, 0, 0);
        }
    }

    public void OnDragEnhanceViewEnd()
    {
        // Rounds half up, since the center is never negative. For example, 1.6 becomes 2 and 1.4
        // becomes 1.
        mCenter = (int)(mCenter + 0.5f);
        OnDragEnhanceViewMove(Vector2.zero);
        for (int i = 0; i < listEnhanceItems.Count; i++)
        {
            listEnhanceItems[i].SetSelectState(i == mCenter);
        }
    }
}
