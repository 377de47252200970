/*
 * Opens UIPausePanel when the "Button" element is clicked; Awake binds only that one handler.
 * LeftBtn, RightBtn and the two steering handlers are never assigned or bound here.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GamePauseButton: CarUIBase
{
    CarUIButton pauseBtn;
    CarUIButton LeftBtn;
    CarUIButton RightBtn;

    private void Awake()
    {
        pauseBtn = GetElement<CarUIButton>("Button");
        pauseBtn.onBindEventClick(ButtonClick);
    }

    private void ButtonClickLeft(GameObject go)
    {
    }
    private void ButtonClickRight(GameObject go)
    {
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(pauseBtn.name))
        {
            PausePanel panel = UIManager.Instance.GetUIManagerPanel<PausePanel>("UIPausePanel");
            panel.Show();
        }
    }



 
}
