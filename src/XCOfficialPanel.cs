/*
 * Shows a QR code image fetched from a server and later checks whether the player followed the
 * account, granting a one-time gift. OnShow posts to CODE_URL, and the callback parses CodeData
 * and starts RefreshCode to download the image. Losing focus or calling OpenWebSite advances
 * PlayerScript.instance.OfficialPanelOut to 2. Regaining focus, or a focused Update that sees 2,
 * arms mIsToCheck. Update then waits mTotalTime before each call to RequestForCheck. All requests
 * share the single RequestId slot, while mLock and mLock_Check keep duplicate posts out.
 */
using UnityEngine;
using System.Collections;
using UGUI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 微信公众号二维码
/// </summary>
public class XCOfficialPanel : CarUIBase
{
    /// <summary>
    /// 申请页面
    /// </summary>
    private CarUIButton mBtnAdd;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private CarUIButton mBtnClose;
    /// <summary>
    /// 刷新按钮
    /// </summary>
    private CarUIButton mBtnRefresh;
    /// <summary>
    /// 二维码图片
    /// </summary>
    private CarUIImage mCodeImg;
    /// <summary>
    /// 缩放动画
    /// </summary>
    private UITweenScale mUIScale;
    /// <summary>
    /// 是否刷新中;
    /// </summary>
    private bool mIsRefreshing = false;
    /// <summary>
    /// 网络请求ID;
    /// </summary>
    private uint RequestId;
    /// <summary>
    /// 二维码数据;
    /// </summary>
    private CodeData mCodeData;
    /// <summary>
    /// 公众号数据;
    /// </summary>
    private OfficialData mOfficialData;

    /// <summary>
    /// 检测频率
    /// </summary>
    private float mTotalTime = 3f;

    /// <summary>
    /// mTimer accumulates time toward mTotalTime, and mCount counts timeouts within one round of
    /// checks.
    /// </summary>
    private float mTimer = 0F;
    private int mCount = 0;
    /// <summary>
    /// mIsToCheck arms the Update timer, mLock guards RequestToServer and mLock_Check guards
    /// RequestForCheck until their callbacks release them.
    /// </summary>
    private bool mIsToCheck = false;
    private bool mLock = false;
    private bool mLock_Check = false;

    private UITweenRotation mUILoading;



    /// <summary>
    /// These fields are public but hidden from the inspector, so values serialized into a scene or
    /// prefab can still override the initializers.
    /// </summary>
    [HideInInspector]
    public string TEST_URL = "http://203.0.113.10:8555/gongzhonghao/link.php";
    [HideInInspector]
    public string CODE_URL = "http://203.0.113.10:8555/gongzhonghao/erweima.php";
    [HideInInspector]
    public string CHECK_URL = "http://203.0.113.10:8555/gongzhonghao/check.php";
    /// <summary>
    /// mtype becomes 1 in RequestToServer and is set back to 0 by OnShow, OpenWebSite and losing
    /// focus; OnRequestCallback only calls SystemCaller while it is still 1.
    /// </summary>
    [HideInInspector]
    public int mtype = 0;
    /// <summary>
    /// Update only starts a check while this is true.
    /// </summary>
    private bool mIsFocus = false;

    //------------------------------------override;
    protected override void OnCreate()
    {
        // Paths are relative to this panel; all three buttons route to the one OnButtonClick,
        // which tells them apart by GameObject.
        mBtnAdd = GetElement<CarUIButton> ("Content/BtnAdd");
        mBtnAdd.onBindEventClick (OnButtonClick);
        mBtnClose = GetElement<CarUIButton> ("Content/BtnClose");
        mBtnClose.onBindEventClick (OnButtonClick);
        mBtnRefresh = GetElement<CarUIButton> ("Content/BtnRefresh");
        mBtnRefresh.onBindEventClick (OnButtonClick);
        mCodeImg = GetElement<CarUIImage> ("Content/Code");
        mUIScale = transform.FindChild("Content").GetComponent<UITweenScale> ();
        // The tween's parent object is what gets shown and hidden as the loading indicator.
        mUILoading = transform.FindChild ("Content/Loading/Image").GetComponent<UITweenRotation> ();
    }

    //-----------------------other methods;
    protected override void OnShow()
    {
        base.OnShow();
        mIsFocus = true;
        if (mUIScale != null) { 
            mUIScale.enabled = true;
            mUIScale.ResetToBeginning ();
        }
        // The refresh button starts full white and hidden; it reappears only when a code request
        // or image download fails.
        mBtnRefresh.SetColor (new Color (1f, 1f, 1f));
        mBtnRefresh.Hide ();
        mtype = 0;
        mUILoading.transform.parent.gameObject.SetActive (false);
        // Each show requests a fresh code.
        RequestToGetCode ();
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Clearing these flags stops pending retries, and the attempt count starts over on the
        // next round.
        ResetStatus();
        StopCoroutine (RefreshCode ());
    }

    private void ResetStatus()
    {
        mIsRefreshing = false;
        mIsToCheck = false;
        mCount = 0;
    }

    /// <summary>
    /// Downloads the image at address and builds a sprite pivoted at its bottom-left corner. An
    /// empty address still issues the request, but the address check skips the sprite. On error the
    /// refresh button is shown in full white so the player can retry.
    /// </summary>
    IEnumerator RefreshCode(string address = "")
    {
        WWW www = new WWW(address);
        yield return www;
        if (www.error == null)
        {
            if (www.isDone && address != string.Empty)
            {
                Texture2D texture = www.texture;
                Sprite sprite = Sprite.Create(texture, new Rect(0f,0f,texture.width,texture.height), Vector2.zero);
                mCodeImg.SetSprit(sprite);
                mBtnRefresh.Hide();
            }
        }
        else
        {
            mBtnRefresh.SetColor(new Color(1f, 1f, 1f));
            mBtnRefresh.Show();
        }
    }

    /// <summary>
    /// Refresh clicks are ignored while mIsRefreshing is set, and the button stays greyed to half
    /// brightness until OnRequestCallbackForGetCode clears the flag.
    /// </summary>
    protected void OnButtonClick(GameObject go)
    {
        if (go == mBtnAdd.gameObject)
        {
            SingletonNoMono<SystemCaller>.Instance.GetWeChat();
        }
        else if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnRefresh.gameObject)
        {
            if (mIsRefreshing)
                return;
            mIsRefreshing = true;
            mBtnRefresh.SetColor(new Color(0.5f, 0.5f, 0.5f));
            RequestToGetCode();
        }
    }

    void StopToDo()
    {
        // Runs only when a check is armed or in flight. It hides any tip, restarts the spinner
        // tween and registers LoadingFinish to hide it when the tween ends. HideLoadingUI removes
        // that handler once the check answers.
        if (mIsToCheck || mLock_Check)
        {
            HideAlreadyShowTip();
            mUILoading.transform.parent.gameObject.SetActive(true);
            mUILoading.enabled = true;
            mUILoading.ResetToBeginning();
            mUILoading.AddOnFinished(LoadingFinish);
        }
    }

    void LoadingFinish(UITweenerBase ui)
    {
        mUILoading.transform.parent.gameObject.SetActive(false);
    }

    void HideLoadingUI()
    {
        mUILoading.transform.parent.gameObject.SetActive(false);
        mUILoading.RemoveAllOnFinished();
    }

    void HideAlreadyShowTip()
    {
        // The tip panel is looked up by name and hidden only if it is currently showing.
        if (UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel").pIsShow)
        {
            UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel").Hide();
        }
    }

    /// <summary>
    /// 申请二维码；
    /// </summary>
    private void RequestToGetCode()
    {
        UserData postData = new UserData();
        Debug.LogError("CodeURL=" + CODE_URL);
        Debug.LogError("UserData channelId=" + postData.channelld +
            " verson=" + postData.versionCode + "  model=" + postData.model + "  system=" + postData.system);

        // RequestId holds only the latest request; each callback removes that id and resets it to
        // 0.
        RequestId = HttpRequestManager.Instance.CreatePostRequest(CODE_URL, postData.ToJson(), null, OnRequestCallbackForGetCode, true);
    }
    /// <summary>
    /// 申请二维码返回；
    /// </summary>
    /// <param name="result"></param>
    /// <param name="request"></param>
    private void OnRequestCallbackForGetCode(EHttpResultType result, HttpRequest request)
    {
        if (result == EHttpResultType.EHttpReult_Success)
        {
            mCodeData = HttpDataBase.RawJsonToObject<CodeData>(request.pResultText);
            // A body that parses to null leaves the current image as it is and does not show the
            // refresh button; only a failed request does.
            if (mCodeData != null)
            {
                StartCoroutine(RefreshCode(mCodeData.imgUrl));
            }
        }
        else
        {
            Debug.Log("错误");
            mBtnRefresh.SetColor(new Color(1f, 1f, 1f));
            mBtnRefresh.Show();
        }
        // Cleanup runs after both branches, and clearing mIsRefreshing lets the refresh button
        // accept clicks again.
        HttpRequestManager.Instance.RemoveRequest(RequestId);
        RequestId = 0;

        mIsRefreshing = false;
    }

    /// <summary>
    /// 点击微信号进入公众号才向服务器请求检测；
    /// </summary>
    private void RequestToServer()
    {
        // mLock blocks a second post until OnRequestCallback clears it. That callback makes the
        // SystemCaller call only if mtype is still 1, that is, if focus was not lost in the
        // meantime.
        if (!mLock)
        {
            mtype = 1;
            UserData postData = new UserData();
            Debug.LogError("UserData channelId=" + postData.channelld +
                " verson=" + postData.versionCode + "  model=" + postData.model + "  system=" + postData.system);

            RequestId = HttpRequestManager.Instance.CreatePostRequest(TEST_URL, postData.ToJson(), null, OnRequestCallback, true);
            mLock = true;
        }

    }

    private void OnRequestCallback(EHttpResultType result, HttpRequest request)
    {
        HttpRequestManager.Instance.RemoveRequest(RequestId);
        RequestId = 0;
        mLock = false;

        if (mtype == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.GetWeChat();
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        mIsFocus = focusStatus;
        // When focus is lost with mtype 0, OfficialPanelOut moves from 1 to 2 only if it was 1.
        // Otherwise mtype is reset and OfficialPanelOut is forced to 2. Regaining focus arms a
        // check at once and shows the spinner.
        if (!focusStatus)
        {
            if (mtype == 0)
            {
                if (PlayerScript.instance.OfficialPanelOut == 1)
                {
                    PlayerScript.instance.OfficialPanelOut = 2;
                }
            }
            else
            {
                mtype = 0;
                PlayerScript.instance.OfficialPanelOut = 2;
            }
        }
        else
        {
            mIsToCheck = true;
            StopToDo();
        }
    }

    /// <summary>
    /// 直接刷新界面
    /// </summary>
    public void OpenWebSite()
    {
        // Advances OfficialPanelOut from 1 to 2 without a focus change, so the next focused Update
        // starts a check.
        if (PlayerScript.instance.OfficialPanelOut == 1)
        {
            PlayerScript.instance.OfficialPanelOut = 2;
        }
        mtype = 0;
    }

    private void Update()
    {
        // Setting 3 consumes state 2, so this block starts a check only once per round.
        if (mIsFocus && PlayerScript.instance.OfficialPanelOut == 2)
        {
            PlayerScript.instance.OfficialPanelOut = 3;
            mIsToCheck = true;
           StopToDo();
        }

        // The timer adds TimeManager.deltaTime until it reaches mTotalTime, then resets and counts
        // a timeout. The first two timeouts send a check, and the third gives up, resets the count
        // and shows a tip. Example: with mTotalTime at 3, two checks that each come back with an
        // unlisted code re-arm the timer, and the give-up tip appears after about 9 seconds.
        if (mIsToCheck)
        {
            if (mTimer < mTotalTime)
            {
                mTimer += TimeManager.deltaTime;
            }

            if (mTimer >= mTotalTime)
            {
                mTimer = 0;
                mIsToCheck = false;
                mCount++;
                if (mCount < 3)
                {
                    RequestForCheck();
                }
                else
                {
                    mCount = 0;
                    HideAlreadyShowTip();
                    ShowTipPanel("无法获取验证结果,请重新进行关注操作");
                }
            }
        }
    }

    /// <summary>
    /// 确认是否有关注公众号；
    /// </summary>
    public void RequestForCheck()
    {
        if (!mLock_Check)
        {
            mLock_Check = true;

            UserData postData = new UserData();

            // isGain is 1 exactly when PlayerScript's gift flag is 1, otherwise 0.
            if (PlayerScript.instance.WeChatGift == 1)
            { 
                postData.isGain = 1;
            }
            else
            {
                postData.isGain = 0;
            }

            Debug.LogError("UserData channelId=" + postData.channelld +
                               " verson=" + postData.versionCode + "  model=" + postData.model + "  system=" + postData.system);
            RequestId = HttpRequestManager.Instance.CreatePostRequest(CHECK_URL, postData.ToJson(), null, OnRequestCallbackForCheck, true);
        }
    }
    private void OnRequestCallbackForCheck(EHttpResultType result, HttpRequest request)
    {
        // Any tip and the spinner are cleared before the result is handled, whatever it is.
        HideAlreadyShowTip();
        HideLoadingUI();

        if (result == EHttpResultType.EHttpReult_Success)
        {
            mOfficialData = HttpDataBase.RawJsonToObject<OfficialData>(request.pResultText);

            if (mOfficialData != null)
            {
                // Codes 1001, 1002 and 1003 are handled alike: retries stop and GetProp runs. Any
                // other code re-arms mIsToCheck, so Update checks again after mTotalTime, counting
                // toward the three-timeout limit.
                if (mOfficialData.Result == 1001)
                {
                    mIsToCheck = false;
                    GetProp();
                }
                else if (mOfficialData.Result == 1002)
                {
                    mIsToCheck = false;
                    GetProp();
                }
                else if (mOfficialData.Result == 1003)
                {
                    mIsToCheck = false;
                    GetProp();
                }
                else 
                {
                    mIsToCheck = true;
                    ShowTipPanel("正在重新验证，请稍后");
                }
            }
            else
            {
                // An unparseable body or a network failure leaves mIsToCheck false, so no further
                // retry is scheduled.
                Logger.Error(request.pResultText);
                ShowTipPanel("未知错误");
            }
        }
        else
        {
            ShowTipPanel("无法连接网络，请检查网络...");
        }

        HttpRequestManager.Instance.RemoveRequest(RequestId);
        RequestId = 0;
        // mLock_Check is released last, letting RequestForCheck post again.
        mLock_Check = false;

    }

    void GetProp()
    {
        // A flag of 0 means the gift is not yet granted. Five ActivityGift calls are made and the
        // flag is set to 1, so any later success only shows the already-claimed tip.
        if (PlayerScript.instance.WeChatGift == 0)
        {
            UICommunicator.instance.ActivityGift("1:20");
            UICommunicator.instance.ActivityGift("2:20");
            UICommunicator.instance.ActivityGift("3:20");
            UICommunicator.instance.ActivityGift("11:22000");
            UICommunicator.instance.ActivityGift("12:350");
            
            ShowTipPanel("获取道具:氮气x20,导弹x20,护盾x20,金币x22000,钻石x350");
            PlayerScript.instance.WeChatGift = 1;
        }
        else
        {
            ShowTipPanel("您已经领取过礼包");
        }
    }

    /// <summary>
    /// tip;
    /// </summary>
    /// <param name="_tip"></param>
    void ShowTipPanel(string _tip)
    {
        // The shared tip panel is shown before its text is set, always as a Confirm tip.
        TipPanel Tip = UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel");
        Tip.Show();
        Tip.Setdata(TipType.Confirm, _tip);
    }

    void ConfirmHideThisPanel(GameObject go)
    {
        // Posts isGain 1 to the check endpoint and hides the panel without waiting;
        // OnRequestCallbackForGain only frees the request slot.
        UserData postData = new UserData();
        postData.isGain = 1;
        RequestId = HttpRequestManager.Instance.CreatePostRequest(CHECK_URL, postData.ToJson(), null, OnRequestCallbackForGain, true);
        Hide();
    }
    private void OnRequestCallbackForGain(EHttpResultType result, HttpRequest request)
    {
        HttpRequestManager.Instance.RemoveRequest(RequestId);
        RequestId = 0;
    }
}
