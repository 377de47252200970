/*
 * Drives the main menu. Awake looks up each button and the two currency labels by path under this
 * panel and routes their clicks to ButtonClick. Start shows or hides four optional buttons from
 * values returned by SystemCaller. ButtonClick then opens panels or calls services, depending on
 * which button's GameObject name matches the clicked one. The gold and diamond labels are filled
 * by InfoRefresh whenever BindingWatcher reports a PlayerData change; the watch is added in Awake
 * and removed in OnDestroy, so the two calls must stay paired.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : CarUIBase
{
    private CarUIButton settingBtn;
    private CarUIButton shopBtn;

    private CarUIButton RacingBtn;

    private CarUIButton BattleDragonBtn;

    private CarUIButton TaskBtn;

    private CarUIButton Gold;
    private CarUIText GoldTxt;

    private CarUIButton Diamond;
    private CarUIText DiamondTxt;

    private CarUIButton GetRoleBtn;
    private CarUIButton ZuoBtn;
    private CarUIButton YouBtn;

    private CarUIButton CareerBtn;
    private CarUIButton ChallengeBtn;

    private CarUIButton ShopBtn;
    private CarUIButton MoreBtn;

    private CarUIButton ComplaintsBtn;
    private CarUIButton ActivityWebBtn;
    private CarUIButton GiftPackageBtn;
    /// <summary>
    /// Runs before Start, so the buttons that Start toggles are already assigned when it reads
    /// them. ChallengeBtn and CareerBtn are looked up here but are given no click handler.
    /// </summary>
    private void Awake()
    {
        settingBtn = GetElement<CarUIButton>("you/shezhi");
        settingBtn.onBindEventClick(ButtonClick);
        shopBtn = GetElement<CarUIButton>("you/Shop");
        shopBtn.onBindEventClick(ButtonClick);
        TaskBtn = GetElement<CarUIButton>("you/Task");
        TaskBtn.onBindEventClick(ButtonClick);
        RacingBtn = GetElement<CarUIButton>("you/Racing");
        RacingBtn.onBindEventClick(ButtonClick);
        BattleDragonBtn = GetElement<CarUIButton>("you/BattleDragon");
        BattleDragonBtn.onBindEventClick(ButtonClick);

        GetRoleBtn = GetElement<CarUIButton>("Gou");
        GetRoleBtn.onBindEventClick(ButtonClick);



        GoldTxt = GetElement<CarUIText>("shang/Money/Gold/Gold_num");

        Gold = GetElement<CarUIButton>("shang/Money/Add_gold");
        Gold.onBindEventClick(ButtonClick);

        DiamondTxt = GetElement<CarUIText>("shang/Money/Zuan/Zuan_num");

        Diamond = GetElement<CarUIButton>("shang/Money/Add_zuan");
        Diamond.onBindEventClick(ButtonClick);

        // ZuoBtn is a child of the YouBtn object; both are bound separately and ButtonClick tells
        // them apart by their own GameObject names.
        ZuoBtn = GetElement<CarUIButton>("YouBtn/ZuoBtn");
        ZuoBtn.onBindEventClick(ButtonClick);
        YouBtn = GetElement<CarUIButton>("YouBtn");
        YouBtn.onBindEventClick(ButtonClick);

        ChallengeBtn = GetElement<CarUIButton>("Challenge");

        CareerBtn = GetElement<CarUIButton>("Career");

        ShopBtn = GetElement<CarUIButton>("you/Shop");
        ShopBtn.onBindEventClick(ButtonClick);
        MoreBtn = GetElement<CarUIButton>("you/MoreGameBtn");
        MoreBtn.onBindEventClick(ButtonClick);
        ComplaintsBtn = GetElement<CarUIButton>("you/ComplaintsBtn");
        ComplaintsBtn.onBindEventClick(ButtonClick);
        ActivityWebBtn = GetElement<CarUIButton>("you/ActivityWebBtn");
        ActivityWebBtn.onBindEventClick(ButtonClick);
        GiftPackageBtn = GetElement<CarUIButton>("you/GiftPackageBtn");
        GiftPackageBtn.onBindEventClick(ButtonClick);

        // InfoRefresh is not called here, so the gold and diamond labels keep their scene text
        // until the first PlayerData notification arrives.
        BindingWatcher.Instance.Watch(BindingDataBase.ClassType.PlayerData, InfoRefresh);

    }

    private void Start()
    {
        // Each optional button is active only for one exact return value: 1 for the more-games,
        // complaints and activity checks, and 3 for the gift-package check; any other value hides
        // it.
        if (SystemCaller.Instance.MoreGame_Function() == 1)
        {
            MoreBtn.SetActive(true);
        }
        else
        {
            MoreBtn.SetActive(false);
        }
        if (SystemCaller.Instance.TouShu_Ctl() == 1)
        {
            ComplaintsBtn.SetActive(true);
        }
        else
        {
            ComplaintsBtn.SetActive(false);
        }
        if (SystemCaller.Instance.GameAct_Function() == 1)
        {
            ActivityWebBtn.SetActive(true);
        }
        else
        {
            ActivityWebBtn.SetActive(false);
        }
        if (SystemCaller.Instance.OSneeds_Function() == 3)
        {
            GiftPackageBtn.SetActive(true);
        }
        else
        {
            GiftPackageBtn.SetActive(false);
        }

    }

    /// <summary>
    /// Removes the PlayerData watch added in Awake, so InfoRefresh is no longer called for a
    /// destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        BindingWatcher.Instance.UnWatch(BindingDataBase.ClassType.PlayerData, InfoRefresh);
    }

    /// <summary>
    /// Identifies the clicked button by comparing GameObject names in this order, so the first
    /// field whose name matches wins; two bound objects with the same name both run the earlier
    /// branch.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(settingBtn.name))
        {
            var _panel = UIManager.Instance.GetUIManagerPanel<SettingPanel>("UISetPanel");
            _panel.Show();
        }
        else if (go.name.Equals(shopBtn.name))
        {
            var _panel = UIManager.Instance.GetUIManagerPanel<Shop>("UIShopPanel");
            _panel.Show();
        }
        else if (go.name.Equals(TaskBtn.name))
        {
        }
        else if (go.name.Equals(RacingBtn.name))
        {
        }
        else if (go.name.Equals(BattleDragonBtn.name))
        {
        }
        else if (go.name.Equals(GetRoleBtn.name))
        {
            // Hands this click to the RoleInit singleton instead of opening a panel.
            var _panel = RoleInit.Instance;
            _panel.OnGouButtom();
        }
        else if (go.name.Equals(Gold.name))
        {
            // The gold and diamond add buttons each request one fixed GiftType value, with no
            // completion callback.
            UIManager.Instance.GiftClickSingle((int)GiftType.一元钻石包, null);
        }
        else if (go.name.Equals(Diamond.name))
        {
            UIManager.Instance.GiftClickSingle((int)GiftType.图标漫画资源, null);
        }
        else if (go.name.Equals(ZuoBtn.name))
        {
        }
        else if (go.name.Equals(YouBtn.name))
        {
        }
        else if (go.name.Equals(ChallengeBtn.name))
        {
        }
        else if (go.name.Equals(CareerBtn.name))
        {
        }
        else if (go.name.Equals(MoreBtn.name))
        {
            SystemCaller.Instance.MoreGameStart_Function();
        }
        else if (go.name.Equals(ComplaintsBtn.name))
        {
            var _panel = UIManager.Instance.GetUIManagerPanel<ComplaintsPanel>("UIComplaintsPanel");
            _panel.Show();
        }
        else if (go.name.Equals(ActivityWebBtn.name))
        {
            SystemCaller.Instance.GameActStart_Function();
        }
        else if (go.name.Equals(GiftPackageBtn.name))
        {
        }
    }

    /// <summary>
    /// Ignores the notification payload and rereads both counts from the PlayerScript singleton, so
    /// any PlayerData change refreshes both labels together.
    /// </summary>
    void InfoRefresh(object param)
    {
        GoldTxt.SetText(PlayerScript.GetInstance().gold.ToString());
        DiamondTxt.SetText(PlayerScript.GetInstance().zuan.ToString());
    }
}
