/*
 * A button element that passes pointer click, down and up events to one handler each, giving the
 * handler its own GameObject. A click is dropped while a Button on the same object is disabled or
 * not interactable. Otherwise the click first plays the button sound of SetSounds.instance, when
 * that instance exists, unless SetButtonAudio(false) was called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 按钮元素：点击、按下和抬起的事件，点击时播放按钮音效
/// </summary>
public class CarUIButton : CarUIBase, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public delegate void VoidDelegate(GameObject go);

    private VoidDelegate mOnClick;
    private VoidDelegate mOnDown;
    private VoidDelegate mOnUp;
    private bool mIsAudio = true;

    /// <summary>
    /// Each bind replaces the earlier handler rather than adding to it, and passing null unbinds
    /// it.
    /// </summary>
    public void onBindEventClick(VoidDelegate handler)
    {
        mOnClick = handler;
    }
    public void onBindEventDown(VoidDelegate handler)
    {
        mOnDown = handler;
    }
    public void onBindEventUp(VoidDelegate handler)
    {
        mOnUp = handler;
    }
    public void SetButtonAudio(bool isAudio)
    {
        mIsAudio = isAudio;
    }
    public void SetColor(Color color)
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.color = color;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // 按钮被禁用时不响应
        Button button = GetComponent<Button>();
        // Only a Button that is present is checked, so an object without one always fires, and
        // down and up events skip this check.
        if (button != null && (!button.enabled || !button.interactable))
        {
            return;
        }
        if (mIsAudio && SetSounds.instance != null)
        {
            SetSounds.instance.OnButtom();
        }
        if (mOnClick != null)
        {
            mOnClick(gameObject);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (mOnDown != null)
        {
            mOnDown(gameObject);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (mOnUp != null)
        {
            mOnUp(gameObject);
        }
    }
}
