/*
 * Tracks a single pending purchase. Buy stores the gift id and callback and asks SystemCaller to
 * pay. ProcessBill later grants that gift's items only on the result "1", then reports the result
 * once.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 支付：购买发给SDK，SDK把结果发到UICommunicator.OnBillingFinish，再由ProcessBill处理
/// </summary>
public class PurchaseManager : SingletonNoMono<PurchaseManager>
{
    private int mGiftId;
    private Action<bool> mCallBack;

    public void Buy(int giftId, Action<bool> callBack)
    {
        // A second Buy before the result arrives replaces the stored gift and callback.
        mGiftId = giftId;
        mCallBack = callBack;
        SystemCaller.Instance.Pay(giftId);
    }

    /// <summary>
    /// 支付结果："1"成功，发放礼包内容；其它为失败
    /// </summary>
    public void ProcessBill(string str)
    {
        bool isPaid = str == "1";
        if (isPaid)
        {
            foreach (KeyValuePair<int, int> item in ConfigDataT<GiftData>.dataMap[mGiftId].items)
            {
                PlayerScript.GetInstance().AddItem(item.Key, item.Value);
            }
        }
        Action<bool> callBack = mCallBack;
        // Cleared before invoking, so a repeated result does not fire the callback twice.
        mCallBack = null;
        if (callBack != null)
        {
            callBack(isPaid);
        }
    }
}
