/*
 * Plays the main menu and the garage through clicks and waits. The tests cover money labels and
 * offer buttons, menu buttons driven by SDK switches, car upgrades paid with gold or diamonds,
 * buying and stepping through cars and roles, and the tutorial keys the garage moves forward and
 * back. Balances are set directly with PlayerScript's AddMoney and UseMoney, so a click meets an
 * affordable or an unaffordable case. After opening the garage the tests wait about two seconds,
 * for it to slide in, before reading or clicking in it.
 */
using Example;
using UnityEngine;
using Xunit;

// The main menu and the garage, with the tutorial steps they drive.
public class MenuGarageTests : GameTest
{
    const string Main = "MainCanvas/MainPanel/", Garage = "MainCanvas/CheKu/", Car = "MainCanvas/CheKu/CarInfo/";

    static string OfferName() => TextAt("CarUIPanel/UIGiftPanel/Bg/Name");

    [Fact]
    public void MainMenuFollowsTheSaveAndOpensItsOffers()
    {
        Player.AddMoney(1, 5);
        Player.AddMoney(2, 7);
        // A new save holds 3000 gold and 100 diamonds, so adding 5 gold and 7 diamonds shows 3005
        // and 107.
        Assert.Equal(("3005", "107"), (TextAt(Main + "shang/Money/Gold/Gold_num"), TextAt(Main + "shang/Money/Zuan/Zuan_num")));
        Run("click " + Main + "shang/Money/Add_gold");
        Assert.Equal("一元钻石包", OfferName());
        Run("click " + Main + "shang/Money/Add_zuan");
        Assert.Equal("图标漫画资源", OfferName());
        // Gou is absent until the right-side menu opens; it then opens the 红焰 gift.
        Assert.False(Active(Main + "Gou"));
        Run("click " + Main + "YouBtn", "click " + Main + "Gou");
        Assert.Equal("红焰礼包", OfferName());
        Run("click " + Main + "you/MoreGameBtn", "click " + Main + "you/ActivityWebBtn");
        Assert.True(Printed("SDK> MoreGameStart_Function()") && Printed("SDK> GameActStart_Function()"));
        Assert.True(Active(Main + "you/MoreGameBtn") && Active(Main + "you/ComplaintsBtn") && Active(Main + "you/ActivityWebBtn"));
        Assert.False(Active(Main + "you/GiftPackageBtn"));

        // With these three switches at 0 and OSneeds_Function at 3, a reload of Scene_Main hides
        // the three SDK buttons and shows the gift-package button instead.
        foreach (string s in new[] { "MoreGame_Function", "TouShu_Ctl", "GameAct_Function" }) OperatorSdk.SetSwitch(s, 0);
        OperatorSdk.SetSwitch("OSneeds_Function", 3);
        Application.LoadLevel("Scene_Main");
        Run("wait 0.1");
        Assert.False(Active(Main + "you/MoreGameBtn") || Active(Main + "you/ComplaintsBtn") || Active(Main + "you/ActivityWebBtn"));
        Assert.True(Active(Main + "you/GiftPackageBtn"));
    }

    [Fact]
    public void GarageShowsTheCarAndUpgradesWithGoldOrDiamonds()
    {
        Run("click " + Main + "you/Racing", "wait 2.5");
        Assert.True(Find(Car.TrimEnd('/')).transform.localPosition.x < -300);
        // At level 0 the car shows speed 120, time 3 and score 1440, and the first upgrade costs
        // 500. One upgrade lifts it to level 1 and speed 130 and takes gold from 3000 to 2500.
        Assert.Equal(("0", "120", "3", "1440", "500"), (TextAt(Car + "Lv"), TextAt(Car + "Speed"), TextAt(Car + "Time"), TextAt(Car + "Score"), TextAt(Garage + "di/UpLv/Cost/Gold")));
        Run("click " + Garage + "di/UpLv/Btn");
        Assert.Equal(("1", "130", "2500"), (TextAt(Car + "Lv"), TextAt(Car + "Speed"), TextAt(Garage + "top/Money/Gold")));

        // This leaves 100 gold, too little for the next upgrade, so the click opens the gold gift
        // and the car stays at level 1.
        Player.UseMoney(1, 2400);
        Run("click " + Garage + "di/UpLv/Btn");
        Assert.Equal(("金币礼包", "1"), (OfferName(), TextAt(Car + "Lv")));
        Run("click CarUIPanel/UIGiftPanel/Bg/CloseBtn", "click " + Garage + "di/MaxLv");
        Assert.Equal("是否花费300钻石进行一键满级？", TextAt(Garage + "Prompt/Info"));
        // Max level costs 300 diamonds. With only 100, confirming changes nothing.
        Run("click " + Garage + "Prompt/QueDing");
        Assert.Equal("1", TextAt(Car + "Lv"));
        Player.AddMoney(2, 300);
        Run("click " + Garage + "di/MaxLv", "click " + Garage + "Prompt/QueDing");
        // With 400 diamonds the confirm lifts the car to level 5 and leaves 100, and the upgrade
        // block disappears.
        Assert.Equal(("5", "100"), (TextAt(Car + "Lv"), TextAt(Garage + "top/Money/Zuan")));
        Assert.False(Active(Garage + "di/UpLv"));
        // An upgrade of a maxed car offers the gift and costs no gold.
        Player.AddMoney(1, 5000);
        Object.FindObjectOfType<CarInfo>().OnUpLvButtom();
        // Gold stays at the 100 left over plus the 5000 just added, because the upgrade of a maxed
        // car charges nothing.
        Assert.Equal(("金币礼包", 5100), (OfferName(), Player.gold));
        Run("click CarUIPanel/UIGiftPanel/Bg/CloseBtn", "click " + Garage + "di/MaxLv");
        Assert.Equal("已经满级了！", TextAt("CarUIPanel/UITipPanel/Bg/TipTxt"));
    }

    [Fact]
    public void LockedCarsAreBoughtWithDiamondsAndBackRestoresTheLastOwned()
    {
        Run("click " + Main + "you/Racing", "wait 2", "click " + Garage + "jueseYou");
        Assert.Equal("烈焰号", TextAt(Car + "Name"));
        // The next car, 烈焰号, is not owned, so the battle button shows the buy art.
        Assert.Equal("goumaizi-juese", Find(Garage + "di/ChuZhan/Btn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click " + Garage + "di/ChuZhan/Btn", "click " + Garage + "Prompt/QueDing");
        // The buy fails with 100 diamonds. With 250 it costs 200 and leaves 50, and the car
        // becomes the saved current car.
        Assert.False(Player.car[1]);
        Player.AddMoney(2, 150);
        Run("click " + Garage + "di/ChuZhan/Btn", "click " + Garage + "Prompt/QueDing");
        Assert.Equal((true, 50, 1002), (Player.car[1], Player.zuan, Player.saveCurCar));
        Assert.False(Active(Garage + "di/ChuZhan"));

        Run("click " + Garage + "jueseYou");
        // A press straight after the purchase leaves the car unchanged. With 1.1 s waits between
        // presses, right then left comes back to 1002, and right again reaches 1003.
        Assert.Equal("烈焰号", TextAt(Car + "Name"));
        Run("wait 1.1", "click " + Garage + "jueseYou", "wait 1.1", "click " + Garage + "jueseYou/Zuo");
        Assert.Equal((1002, "烈焰号"), (Player.curCar, TextAt(Car + "Name")));
        Run("wait 1.1", "click " + Garage + "jueseYou");
        Assert.Equal(1003, Player.curCar);

        Run("click " + Garage + "top/Qiehuan", "wait 1");
        // Qiehuan switches to the role list. Stepping right shows 红焰 and makes 1002 the current
        // player.
        Assert.Equal("小龙", TextAt(Garage + "RoleInfo/Name"));
        Run("click " + Garage + "jueseYou");
        Assert.Equal(("红焰", 1002), (TextAt(Garage + "RoleInfo/Name"), Player.curPlayer));
        Run("click " + Garage + "top/Back", "wait 2");
        Assert.False(Active(Garage.TrimEnd('/')));
        Assert.True(Active(Main + "Career") && Active(Main + "Challenge"));
        // Leaving the garage restores the last owned player and car, 1001 and 1002, and a fresh
        // boot reads the same pair back from the save.
        Assert.Equal((1001, 1002), (Player.curPlayer, Player.curCar));
        Host.Boot();
        Assert.Equal((1001, 1002), (Player.curPlayer, Player.curCar));
    }

    [Fact]
    public void GarageMovesTheTutorialSteps()
    {
        OnButtonCar garage = Find("MainCanvas").GetComponent<OnButtonCar>();
        Player.SetXinShouKey(10);
        Run("click " + Main + "you/Racing", "wait 2");
        // Opening the garage moves key 10 to 11, and leaving it moves the key back to 10.
        Assert.Equal(11, Player.xinshou_key);
        Assert.True(garage.xinshou_10[3].activeInHierarchy && garage.xinshou_10[4].activeInHierarchy);
        Run("click " + Garage + "top/Back", "wait 2");
        Assert.Equal(10, Player.xinshou_key);
        Assert.True(garage.xinshou_10[0].activeInHierarchy);

        Run("click " + Main + "you/Racing", "wait 2", "click " + Garage + "di/UpLv/Btn");
        // The upgrade raises the key to 12 and the role switch raises it to 13. Each step shows
        // its own hint and hides the previous step's.
        Assert.Equal(12, Player.xinshou_key);
        Assert.True(garage.xinshou_12[0].activeInHierarchy);
        Assert.False(garage.xinshou_10[3].activeSelf);
        Run("click " + Garage + "top/Qiehuan");
        Assert.Equal(13, Player.xinshou_key);
        Assert.True(garage.xinshou_13.activeInHierarchy);
        Assert.False(garage.xinshou_12[0].activeSelf);
    }
}
