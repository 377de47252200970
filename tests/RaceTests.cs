/*
 * Checks the in-race HUD: item buttons and their timed effects, steering, the two pause entry
 * points and the timed gift offer. Each check starts a level by setting chooseGuanka and loading a
 * map scene, then presses buttons under GameCanvas/GamePanel and reads panels under CarUIPanel.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    const string Hud = "GameCanvas/GamePanel/";

    static void StartLevel(int guanka, string map)
    {
        Player.chooseGuanka = guanka;
        Application.LoadLevel(map);
        // A short wait lets the loaded scene run its start-up before any button is used.
        Run("wait 0.1");
    }

    /// <summary>
    /// Uses activeSelf, so a panel counts as shown even if a parent were hidden.
    /// </summary>
    static bool Shown(string panel) => Find("CarUIPanel").transform.Find(panel).gameObject.activeSelf;

    [Fact]
    public void ItemButtonsShowCountsSpendApplyAndTipAtZero()
    {
        StartLevel(1, "1002");
        Assert.Equal("3", TextAt(Hud + "Item_daodan/Imagenum/daodan_number"));
        // Adding two danqi updates the HUD counter at once, from 3 to 5.
        Player.AddItem(1, 2);
        Assert.Equal("5", TextAt(Hud + "Item_Danqi/Imagenum/danqi_number"));

        // Each item is clicked twice yet only one unit is spent, danqi 5 to 4 and hudun 3 to 2, as
        // the second click lands while the first effect is still running.
        Run("click " + Hud + "Item_Danqi", "click " + Hud + "Item_HunDun", "click " + Hud + "Item_Danqi", "click " + Hud + "Item_HunDun");
        Assert.Equal((4, 2), (Player.danqi, Player.hudun));
        Assert.Equal("4", TextAt(Hud + "Item_Danqi/Imagenum/danqi_number"));
        Assert.True(global::Player.GetInstance().item_danqikey && global::Player.GetInstance().item_hundunkey);
        Assert.NotNull(Find("PlayerCar/Danqi"));
        // Danqi ends within 3 seconds, while hudun lasts past 3 and ends by 5, removing its child
        // from the car.
        Run("wait 3");
        Assert.False(global::Player.GetInstance().item_danqikey);
        Assert.True(global::Player.GetInstance().item_hundunkey);
        Run("wait 2");
        Assert.False(global::Player.GetInstance().item_hundunkey);
        Assert.Null(Find("PlayerCar/Hudun"));

        // Three missiles spend all three daodan; a fourth click spends nothing and shows the empty
        // tip.
        for (int i = 0; i < 3; i++) Run("click " + Hud + "Item_daodan");
        Assert.Equal(0, Player.daodan);
        Assert.NotNull(Find("Daodan"));
        Run("click " + Hud + "Item_daodan");
        Assert.Equal(0, Player.daodan);
        Assert.Equal("已经用完了！", TextAt("CarUIPanel/UITipPanel/Bg/TipTxt"));
        // The tip stays up between 0.9 and 1.1 seconds.
        Run("wait 0.9");
        Assert.True(Shown("UITipPanel"));
        Run("wait 0.2");
        Assert.False(Shown("UITipPanel"));
        Run("wait 1");
        Assert.Null(Find("Daodan"));
    }

    [Fact]
    public void HoldingLeftOrRightTurnsTheCarSilently()
    {
        StartLevel(1, "1002");
        Transform car = GameManager.GetInstance()._PlayerCar.transform;
        var sound = Find("SetSounds").GetComponent<AudioSource>();
        // Holding left for a second turns the yaw to about 300, that is 60 degrees a second, and
        // releasing keeps the heading; holding right 1.5 seconds then turns 90 degrees to about
        // 30.
        Run("down " + Hud + "Button_Left", "wait 1");
        Assert.InRange(car.eulerAngles.y, 295, 305);
        Run("up " + Hud + "Button_Left", "wait 1");
        Assert.InRange(car.eulerAngles.y, 295, 305);
        Run("down " + Hud + "Button_Right", "wait 1.5", "up " + Hud + "Button_Right");
        Assert.InRange(car.eulerAngles.y, 25, 35);
        // Plain clicks on the steering buttons play no sound.
        Run("click " + Hud + "Button_Left", "click " + Hud + "Button_Right");
        Assert.Empty(sound.played);
    }

    [Fact]
    public void PauseFromEitherHudAndQuitToMainMenu()
    {
        StartLevel(1, "1002");
        Run("click " + Hud + "Button");
        Assert.True(Shown("UIPausePanel"));
        Assert.Equal(0, Time.timeScale);
        // Quitting from the pause panel loads the main scene and restores time.
        Run("click CarUIPanel/UIPausePanel/Image/CloseGame", "wait 0.1");
        Assert.Equal("Scene_Main", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Player.AddItem(1, 1); // 离开关卡后存档不再通知已销毁的GamePanel

        StartLevel(1, "1003");
        // Map 1003 uses the separate GamePauseButton, and closing the pause panel there resumes
        // time.
        Run("click GameCanvas/GamePauseButton/Button");
        Assert.True(Shown("UIPausePanel"));
        Run("click CarUIPanel/UIPausePanel/Image/CloseShezhi");
        Assert.False(Shown("UIPausePanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InGameOfferFromLevelTwoFreezesTimeUntilClosed()
    {
        StartLevel(2, "1002");
        // From level 2 the offer opens between 7.3 and 7.5 seconds into the race and stops time
        // until closed.
        Run("wait 7.3");
        Assert.False(Shown("UIGiftPanel"));
        Run("wait 0.2");
        Assert.True(Shown("UIGiftPanel"));
        Assert.Equal(0, Time.timeScale);
        Run("click CarUIPanel/UIGiftPanel/Bg/CloseBtn");
        Assert.Equal(1, Time.timeScale);

        StartLevel(1, "1001");
        // Level 1 offers nothing by itself; setting isTriggerDropE makes the offer appear 2.9 to
        // 3.1 seconds later, showing gift 14.
        Run("wait 8");
        Assert.False(Shown("UIGiftPanel"));
        GamePanel.Instance.isTriggerDropE = true;
        Run("wait 2.9");
        Assert.False(Shown("UIGiftPanel"));
        Run("wait 0.2");
        Assert.True(Shown("UIGiftPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(ConfigDataT<GiftData>.dataMap[14].name, TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
        Run("click CarUIPanel/UIGiftPanel/Bg/CloseBtn");
        Assert.Equal(1, Time.timeScale);

        // With the DropGaming_Function switch at 0, level 2 shows no offer.
        OperatorSdk.SetSwitch("DropGaming_Function", 0);
        StartLevel(2, "1002");
        Run("wait 8");
        Assert.False(Shown("UIGiftPanel"));
    }
}
