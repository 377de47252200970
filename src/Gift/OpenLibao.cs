/*
 * Gift popup that shows a queue of gift ids one at a time, with a name, price and description.
 * Buying goes through PurchaseManager and closing skips, and both paths advance the queue through
 * Next. When the queue empties, the panel hides and the caller's callback learns whether any gift
 * in the sequence was bought.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 礼包界面 (UIGiftPanel)：显示礼包的名字、价格和内容，可以购买或关闭；
/// 多个礼包依次显示，最后一个关闭后回调是否买了
/// </summary>
public class OpenLibao : CarUIBase
{
    private CarUIText NameTxt;
    private CarUIText PriceTxt;
    private CarUIText DesTxt;
    private CarUIButton BuyBtn;
    private CarUIButton CloseBtn;

    private List<int> mGiftList = new List<int>();
    private Action<bool> mCallBack;
    private bool mIsBuy;

    protected override void OnCreate()
    {
        base.OnCreate();
        NameTxt = GetElement<CarUIText>("Bg/Name");
        PriceTxt = GetElement<CarUIText>("Bg/Price/PriceTxt");
        DesTxt = GetElement<CarUIText>("Bg/Des");
        BuyBtn = GetElement<CarUIButton>("Bg/BuyBtn");
        BuyBtn.onBindEventClick(ButtonClick);
        CloseBtn = GetElement<CarUIButton>("Bg/CloseBtn");
        CloseBtn.onBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Expects a Libao_zifei component on the same object and refreshes it each time the panel
        // shows.
        Libao_zifei zifei = GetComponent<Libao_zifei>();
        zifei.InfoZifei();
        zifei.InfoButton();
    }

    public void Setdata(int index, Action<bool> callBack)
    {
        Setdata(new List<int> { index }, callBack);
    }

    public void Setdata(List<int> indexList, Action<bool> callBack)
    {
        // Copied, so the RemoveAt calls in Next never change the caller's list.
        mGiftList = new List<int>(indexList);
        mCallBack = callBack;
        mIsBuy = false;
        ShowGift();
    }

    private void ShowGift()
    {
        // The head of the queue is the gift on screen; an id missing from the gift table makes the
        // dictionary lookup throw.
        GiftData data = ConfigDataT<GiftData>.dataMap[mGiftList[0]];
        NameTxt.SetText(data.name);
        PriceTxt.SetText(data.price);
        DesTxt.SetText(data.des);
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(BuyBtn.name))
        {
            // Next becomes the purchase callback, so the payment result advances the queue.
            PurchaseManager.Instance.Buy(mGiftList[0], Next);
        }
        else if (go.name.Equals(CloseBtn.name))
        {
            Next(false);
        }
    }

    /// <summary>
    /// 当前礼包结束，显示下一个；没有了就关闭并回调
    /// </summary>
    private void Next(bool isBuy)
    {
        // One purchase anywhere in the sequence makes the final result true. For example, buying
        // the first of two gifts and closing the second reports true.
        mIsBuy = mIsBuy || isBuy;
        mGiftList.RemoveAt(0);
        if (mGiftList.Count > 0)
        {
            ShowGift();
            return;
        }
        Hide();
        Action<bool> callBack = mCallBack;
        // Cleared before invoking, so a callback that starts a new sequence keeps its own new
        // callback.
        mCallBack = null;
        if (callBack != null)
        {
            callBack(mIsBuy);
        }
    }
}
