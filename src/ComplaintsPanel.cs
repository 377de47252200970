/*
 * Fills the QQEmail text from SystemCaller.TouShuQQEmail each time the panel is shown, and sends
 * all three buttons through one click handler. Every button hides the panel. The QQ and Phone
 * buttons then ask SystemCaller to show TouShuQQUI or TouShuPhoneUI. Elements are looked up once
 * in OnCreate, so OnShow depends on OnCreate having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ComplaintsPanel : CarUIBase
{
    CarUIButton closeBtn;
    CarUIButton QQBtn;
    CarUIButton PhoneBtn;
    CarUIText QQEmail;
    protected override void OnCreate()
    {
        base.OnCreate();
        closeBtn = GetElement<CarUIButton>("CloseBtn");
        closeBtn.onBindEventClick(ButtonClick);
        QQBtn = GetElement<CarUIButton>("QQBtn");
        QQBtn.onBindEventClick(ButtonClick);
        PhoneBtn= GetElement<CarUIButton>("PhoneBtn");
        PhoneBtn.onBindEventClick(ButtonClick);
        QQEmail = GetElement<CarUIText>("QQEmail");
    }
    protected override void OnShow()
    {
        base.OnShow();
        // Set on every show rather than once in OnCreate, so the text reflects SystemCaller's
        // current value.
        QQEmail.SetText(SingletonNoMono<SystemCaller>.Instance.TouShuQQEmail());
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// Dispatches on the clicked GameObject's name, so two buttons with the same name would both
    /// take the first matching branch. Hide runs before any follow-up UI is shown.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(closeBtn.name))
        {
            Hide();
        }
        else if (go.name.Equals(QQBtn.name))
        {
            Hide();
            SingletonNoMono<SystemCaller>.Instance.TouShuQQUI_Show();
        }
        else if(go.name.Equals(PhoneBtn.name))
        {
            Hide();
            SingletonNoMono<SystemCaller>.Instance.TouShuPhoneUI_Show();
        }
    }
}
