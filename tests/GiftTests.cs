/*
 * Opens the gift panel through UIManager's single, list and plain gift calls and presses its
 * buttons. The tests check the names and prices shown, the answer given to the callback, the
 * player's balances and unlocks, and what OperatorSdk printed. A purchase counts as paid only
 * after OperatorSdk.AnswerNextPurchasePaid; otherwise the buy button still calls Pay but grants
 * nothing. SetSwitch turns drop switches off to show how PackageFilter and the list call react,
 * and the S key opens a hidden panel that lists every gift.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Gift offers and purchase.
public class GiftTests : GameTest
{
    const string Gift = "CarUIPanel/UIGiftPanel/Bg/";

    [Fact]
    public void AGiftIsGrantedOnlyWhenTheSdkAnswersPaid()
    {
        // The value stays null until the callback runs. xUnit's Assert.False on a bool? fails on
        // null, so the checks below tell "answered false" apart from "not answered".
        bool? bought = null;
        UIManager.Instance.GiftClickSingle(2, b => bought = b);
        Assert.Equal(("红焰礼包", "6元"), (TextAt(Gift + "Name"), TextAt(Gift + "Price/PriceTxt")));
        Run("click " + Gift + "BuyBtn", "wait 0.1");
        // Without a paid answer, Pay(2) is still printed, the callback gets false, the panel
        // closes, and diamonds and role 1 are unchanged.
        Assert.True(Printed("SDK> Pay(2)"));
        Assert.False(bought);
        Assert.False(Active("CarUIPanel/UIGiftPanel"));
        Assert.Equal((100, false), (Player.zuan, Player.role[1]));

        UIManager.Instance.GiftClickSingle(2, b => bought = b);
        OperatorSdk.AnswerNextPurchasePaid();
        Run("click " + Gift + "BuyBtn", "wait 0.1");
        Assert.True(bought);
        // Once paid, gift 2 adds 100 diamonds, unlocks role 1 and car 1 and makes 1002 the current
        // player. The main menu's Gou button is then gone.
        Assert.Equal((200, true, true, 1002), (Player.zuan, Player.role[1], Player.car[1], Player.curPlayer));
        Assert.False(Active("MainCanvas/MainPanel/Gou"));

        UIManager.Instance.GiftClickSingle(9, b => bought = b);
        Run("click " + Gift + "CloseBtn");
        // Closing without buying answers false and leaves gold at 3000.
        Assert.False(bought);
        Assert.Equal(3000, Player.gold);
    }

    [Fact]
    public void AListShowsItsGiftsInTurnAndAnswersOnce()
    {
        var answers = new List<bool>();
        // The list shows one gift at a time, and closing or buying moves on to the next. The
        // callback runs once, after the last gift, and here answers true because the middle gift
        // was paid.
        UIManager.Instance.GiftClickList(new List<int> { 1, 7, 8 }, answers.Add);
        Assert.Equal("一元钻石包", TextAt(Gift + "Name"));
        Run("click " + Gift + "CloseBtn");
        Assert.Equal("两元包裹", TextAt(Gift + "Name"));
        OperatorSdk.AnswerNextPurchasePaid();
        Run("click " + Gift + "BuyBtn", "wait 0.1");
        Assert.Equal("五元生存金", TextAt(Gift + "Name"));
        Assert.Empty(answers);
        Run("click " + Gift + "CloseBtn");
        Assert.Equal(new[] { true }, answers);
        // The paid second gift raised danqi to 8.
        Assert.Equal(8, Player.danqi);

        OperatorSdk.SetSwitch("DropA_Function", 0);
        UIManager.Instance.GiftClickList(new List<int> { 1, 7 }, answers.Add);
        // With DropA_Function off, this list answers true at once and opens no panel.
        Assert.Equal(new[] { true, true }, answers);
        Assert.False(Active("CarUIPanel/UIGiftPanel"));
    }

    [Fact]
    public void PackageFilterFollowsLevelVictoryInGameAndTheSwitches()
    {
        List<int> Filter(int level, bool victory, int inGame)
        {
            Player.chooseGuanka = level;
            Player.isVictory_flag = victory;
            return UIManager.Instance.PackageFilter(new List<int> { 0, 1, 10 }, 0, inGame);
        }
        // Gift 0 is dropped in every case here. Each switch turned off below shows which of 1 and
        // 10 survive for a given level, victory flag and in-game flag.
        Assert.Equal(new[] { 1, 10 }, Filter(1, false, 0));
        OperatorSdk.SetSwitch("DropB_Function", 0);
        // With DropB off, gift 1 goes on level 3 and after a win on level 2, but stays on level 2
        // without a win.
        Assert.Equal(new[] { 10 }, Filter(3, false, 0));
        Assert.Equal(new[] { 10 }, Filter(2, true, 0));
        Assert.Equal(new[] { 1, 10 }, Filter(2, false, 0));
        OperatorSdk.SetSwitch("DropA_Function", 0);
        // DropA off removes gift 1 outside the game (inGame 0) but not inside it.
        Assert.Equal(new[] { 10 }, Filter(1, false, 0));
        Assert.Equal(new[] { 1, 10 }, Filter(1, false, 1));
        OperatorSdk.SetSwitch("DropE_Function", 0);
        // DropE off empties the in-game list on level 1, while level 4 in game keeps 10. DropFree
        // off then empties level 4 outside the game.
        Assert.Empty(Filter(1, false, 1));
        Assert.Equal(new[] { 10 }, Filter(4, false, 1));
        OperatorSdk.SetSwitch("DropFree_Function", 0);
        Assert.Empty(Filter(4, false, 0));
    }

    [Fact]
    public void PriceTagsAndButtonArtFollowTheSdkSettings()
    {
        (bool, string) Offer(string show, string key)
        {
            Player.SDK_ShowLibao = show;
            Player.SDK_ButtonKey = key;
            UIManager.Instance.GiftClick(9);
            return (Active(Gift + "Price"), Find(Gift + "BuyBtn").GetComponent<Image>().overrideSprite?.name);
        }
        // The price shows only for the exact string "true", since "True" hides it. The button key
        // picks the art: 1 gives lijigoumai, 2 lijilingqu and null lijiqianggou.
        Assert.Equal((true, "lijigoumai-libao"), Offer("true", "1"));
        Assert.Equal((false, "lijilingqu-libao"), Offer("True", "2"));
        Assert.Equal((true, "lijiqianggou-libao"), Offer("true", null));
    }

    [Fact]
    public void HiddenTestPanelOpensEachGiftAndTheList()
    {
        const string Test = "MainCanvas/Startpanel/";
        Assert.False(Active(Test + "GiftGroup"));
        Run("key S");
        // The group holds one child for each GiftData row plus one more.
        Assert.Equal(ConfigDataT<GiftData>.dataMap.Count + 1, Find(Test + "GiftGroup").transform.childCount);
        Assert.Equal("14", TextAt(Test + "GiftGroup/GiftChild14/ID"));
        Run("click " + Test + "GiftGroup/GiftChild14/ImgBtn");
        Assert.Equal("赛场补给", TextAt(Gift + "Name"));
        Run("click " + Gift + "CloseBtn", "click " + Test + "TestGroup/ListBtn");
        Assert.Equal("一元钻石包", TextAt(Gift + "Name"));
        Run("key S");
        // A second S press hides both the group and the list button.
        Assert.False(Active(Test + "GiftGroup") || Active(Test + "TestGroup/ListBtn"));
    }
}
