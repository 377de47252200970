/*
 * Confirmation dialog. Setdata writes the message and picks button visibility and sprites by
 * TipType, and a click runs the optional OnTipConfirm or OnTipCancel callback before hiding the
 * panel. AutoHide instead removes both buttons and hides the panel after a delay.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : CarUIBase
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate OnTipConfirm;
    public VoidDelegate OnTipCancel;
    private TipType tipType = TipType.ConfirmCancle;

    private CarUIButton CancleBtn;
    private CarUIButton ConfirmBtn;

    private CarUIImage ConfirmImg;
    private CarUIImage CancleImg;

    private CarUIText TipTxt;

    [SerializeField]
    private Sprite ConfirmSp;
    [SerializeField]
    private Sprite CancleSp;
    [SerializeField]
    private Sprite ContinueSp;
    [SerializeField]
    private Sprite QuitSp;
    [SerializeField]
    private Sprite BuySp;

    protected override void OnCreate()
    {
        base.OnCreate();
        CancleBtn = GetElement<CarUIButton>("ButtonContain/Cancle");
        CancleBtn.onBindEventClick(ButtonClick);

        ConfirmBtn = GetElement<CarUIButton>("ButtonContain/Confirm");
        ConfirmBtn.onBindEventClick(ButtonClick);
        CancleImg = GetElement<CarUIImage>("ButtonContain/Cancle/Img");
        ConfirmImg = GetElement<CarUIImage>("ButtonContain/Confirm/Img");

        TipTxt = GetElement<CarUIText>("Bg/TipTxt");

    }

    /// <summary>
    /// Shows the confirm button again because AutoHide hides it; the cancel button comes back only
    /// through Setdata's ConfirmCancle and Quit cases.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        ConfirmBtn.Show();
    }
    protected override void OnHide()
    {
        base.OnHide();
    }


    public void Setdata(TipType tipType, string TipString)
    {
        TipTxt.SetText(TipString);

        // A TipType not listed here leaves buttons and sprites as the previous call set them. The
        // Quit case also logs an interrupt event each time it is applied.
        switch (tipType)
        {
            case TipType.ConfirmCancle:
                CancleBtn.Show();
                CancleImg.SetSprit(CancleSp);
                ConfirmImg.SetSprit(ConfirmSp);
                break;
            case TipType.Confirm:
                CancleBtn.Hide();
                CancleImg.SetSprit(CancleSp);
                ConfirmImg.SetSprit(ConfirmSp);
                break;
            case TipType.Quit:
                SystemCaller.Instance.OnEvent("interrupt", "pause", "1");//记录中断次数
                CancleBtn.Show();
                CancleImg.SetSprit(QuitSp);
                ConfirmImg.SetSprit(ContinueSp);
                break;
        }
    }

    /// <summary>
    /// Hides both buttons so the tip cannot be answered, then closes it after _time seconds without
    /// running either callback.
    /// </summary>
    public void AutoHide(float _time)
    {
        CancleBtn.Hide();
        ConfirmBtn.Hide();

        StartCoroutine(TimeAutoHide(_time));
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the hide is held back until
    /// time runs again.
    /// </summary>
    IEnumerator TimeAutoHide(float _time)
    {
        yield return new WaitForSeconds(_time);
        Hide();
    }


    /// <summary>
    /// Callbacks run before Hide, so a handler still sees the panel open; each callback receives
    /// the clicked button's GameObject.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(CancleBtn.name))
        {
            if (OnTipCancel != null)
                OnTipCancel(go);

            Hide();
        }
        else if (go.name.Equals(ConfirmBtn.name))
        {
            if (OnTipConfirm != null)
                OnTipConfirm(go);

            Hide();
        }
    }
}
