/*
 * Forwards the game's calls to the current Android activity by Java method name. The activity is
 * looked up once, in the constructor, on the first read of Instance. Void calls go through Call,
 * and switch reads go through CallInt.
 */
using UnityEngine;

/// <summary>
/// 游戏调用运营商SDK的接口，全部转发到安卓层
/// </summary>
public class SystemCaller : SingletonNoMono<SystemCaller>
{
    /// <summary>
    /// Set once and used by every call.
    /// </summary>
    private AndroidJavaObject mActivity;

    /// <summary>
    /// SDK通知开启购买信息 (UICommunicator.SetBuyInfo_Start)
    /// </summary>
    public int SetBuyInfo_Use = 0;

    /// <summary>
    /// Runs once, on the first read of Instance, since SingletonNoMono keeps the result.
    /// </summary>
    public SystemCaller()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Arguments go to the Java method in order. For example, StartLevel("1004") calls StartLevel
    /// on the activity with the string "1004".
    /// </summary>
    private void Call(string method, params object[] args)
    {
        mActivity.Call(method, args);
    }
    private int CallInt(string method)
    {
        return mActivity.Call<int>(method);
    }

    //游戏流程
    public void PauseGame() { Call("PauseGame"); }
    public void ResumeGame() { Call("ResumeGame"); }
    public void QuitGame() { Call("QuitGame"); }
    public void StartLevel(string level) { Call("StartLevel", level); }
    public void FinishLevel(string level) { Call("FinishLevel", level); }
    public void FailLevel(string level) { Call("FailLevel", level); }
    public void OnEvent(string eventId, string key, string value) { Call("OnEvent", eventId, key, value); }
    public void StartGuide() { Call("StartGuide"); }
    public void EndGuide() { Call("EndGuide"); }

    //支付：结果由SDK发到UICommunicator.OnBillingFinish
    public void Pay(int giftId) { Call("Pay", giftId); }

    //更多游戏、活动、微信、投诉
    public void MoreGameStart_Function() { Call("MoreGameStart_Function"); }
    public void GameActStart_Function() { Call("GameActStart_Function"); }
    public void GetWeChat() { Call("GetWeChat"); }
    public void TouShuQQUI_Show() { Call("TouShuQQUI_Show"); }
    public void TouShuPhoneUI_Show() { Call("TouShuPhoneUI_Show"); }
    public string TouShuQQEmail() { return mActivity.Call<string>("TouShuQQEmail"); }

    //开关：1为开启
    public int DropA_Function() { return CallInt("DropA_Function"); }
    /// <summary>
    /// Each switch returns the Java method's int unchanged.
    /// </summary>
    public int DropB_Function() { return CallInt("DropB_Function"); }
    public int DropE_Function() { return CallInt("DropE_Function"); }
    public int DropFree_Function() { return CallInt("DropFree_Function"); }
    public int DropGaming_Function() { return CallInt("DropGaming_Function"); }
    public int DropPassEnd_Function() { return CallInt("DropPassEnd_Function"); }
    public int DropClickInGame_Function() { return CallInt("DropClickInGame_Function"); }
    public int DropClickInLevel_Function() { return CallInt("DropClickInLevel_Function"); }
    public int MoreGame_Function() { return CallInt("MoreGame_Function"); }
    public int GameAct_Function() { return CallInt("GameAct_Function"); }
    public int OSneeds_Function() { return CallInt("OSneeds_Function"); }
    public int TouShu_Ctl() { return CallInt("TouShu_Ctl"); }
}
