/*
 * Passes UI drag events to the EnhanceScrollView given through SetScrollView: each drag delta
 * moves the view, and drag end lets it settle. Without a view set, only the base EventTrigger
 * handling runs.
 */
using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// 拖动模拟器装饰类
/// </summary>
public class UDragEnhanceView : EventTrigger
{

    EnhanceScrollView enhanceScrollView;

    public void SetScrollView(EnhanceScrollView view)
    {
        enhanceScrollView = view;
    }

    //开始拖动
    public override void OnBeginDrag(PointerEventData eventData)
    {

        base.OnBeginDrag(eventData);
    }
    //拖动中
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        if (enhanceScrollView != null)
        {
            enhanceScrollView.OnDragEnhanceViewMove(eventData.delta);
        }
    }

    //拖动结束
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        if (enhanceScrollView != null)
        {
            enhanceScrollView.OnDragEnhanceViewEnd();
        }
    }

}
