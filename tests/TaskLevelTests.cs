using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskLevelTests : GameTest
{
    const string Grid = "MainCanvas/TaskPanel/Grid", Cards = "MainCanvas/GuanKa/Cards", Start = "click MainCanvas/GuanKa/StartBtn",
        CloseGift = "click CarUIPanel/UIGiftPanel/Bg/CloseBtn", Back = "click CarUIPanel/PaiMingPanel/GameObject/Button_Back";

    // Runs the lines and answers what the SDK was told meanwhile.
    static string Sdk(params string[] lines)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(lines); } finally { Console.SetOut(old); }
        return output.ToString();
    }

    static XinShouEvent Guides => Find("XinShouScripts").GetComponent<XinShouEvent>();

    [Fact]
    public void TaskListShowsRowsFinishedFirstAndClaimingPaysSavesAndClicks()
    {
        Player.SetTaskSaveInfo(TaskType.DiYiMing, 1);
        Run("click MainCanvas/MainPanel/you/Task");
        Transform grid = Find(Grid).transform;
        Assert.Equal(12, grid.childCount);
        TaskInfoSet first = grid.GetChild(0).GetComponent<TaskInfoSet>(), last = grid.GetChild(11).GetComponent<TaskInfoSet>();
        Assert.Equal(new[] { "冠军", "获得1次第一名", "20", "1000", "1/1", "wancheng" },
            new[] { first.name.text, first.des.text, first.zuanNum.text, first.goldNum.text, first.showNum.text, first.state.sprite.name });
        Assert.Equal(new[] { "全员集结", "0/5", "weiwancheng" }, new[] { last.name.text, last.showNum.text, last.state.sprite.name });
        Assert.Equal(0f, last.fill.fillAmount);
        AudioSource audio = UnityEngine.Object.FindObjectOfType<AudioSource>();
        int heard = audio.played.Count;

        Run("click " + Grid + "/TaskItem/State");
        Assert.Equal((4000, 120), (Player.gold, Player.zuan));
        Assert.Equal(new[] { "button" }, audio.played.Skip(heard));
        Assert.Same(first.transform, grid.GetChild(11));
        Assert.Equal("lingqu", first.state.sprite.name);
        Player.DateLoad();
        Assert.Equal((4000, 120, 3), (Player.date.gameData.gold, Player.date.gameData.zuan, Player.date.gameData.saveTaskDate[5].state));
        // 未完成的任务按钮不能领取
        Run("click " + Grid + "/TaskItem/State");
        Assert.Equal(4000, Player.gold);
    }

    [Fact]
    public void TaskPanelMovesTheTutorialFromClaimToTheMainMenuAndOnToTheRace()
    {
        Player.SetXinShouKey(15);
        Player.SetTaskSaveInfo(TaskType.QiangHua, 1);
        Run("click MainCanvas/MainPanel/you/Task", "click " + Grid + "/TaskItem/State");
        Assert.True(Guides.xinshou_16[0].activeSelf);
        Run("click MainCanvas/TaskPanel/Close");
        Assert.Equal(16, Player.xinshou_key);
        Assert.False(Guides.xinshou_16[0].activeSelf);
        Assert.True(Guides.mainGuides[16].activeSelf);
        Run("click MainCanvas/MainPanel/you/Task");
        Assert.True(Guides.xinshou_15[0].activeSelf);
        Assert.Equal(12, Find(Grid).transform.childCount);
        Player.SetXinShouKey(17);
        Run("click MainCanvas/TaskPanel/Close");
        Assert.Equal(18, Player.xinshou_key);
        Assert.True(Guides.mainGuides[18].activeSelf);
    }

    [Fact]
    public void LevelSelectCentresDragsBlocksLockedAndStartsLevelOneThroughLoading()
    {
        Run("click MainCanvas/MainPanel/Career");
        Transform cards = Find(Cards).transform;
        Assert.Equal(20, cards.childCount);
        Assert.Equal((false, true), (cards.Find("1/Suo").gameObject.activeSelf, cards.Find("2/Suo").gameObject.activeSelf));
        Assert.Equal((1, 0f), (Player.chooseGuanka, cards.Find("1").localPosition.x));

        Run("drag " + Cards + " -300");
        Assert.Equal((2, 0f, -300f), (Player.chooseGuanka, cards.Find("2").localPosition.x, cards.Find("1").localPosition.x));
        Run(Start);
        Assert.Equal("需要通过前面关卡才会开启！", TextAt("CarUIPanel/UITipPanel/Bg/TipTxt"));

        Run("drag " + Cards + " 300");
        string sdk = Sdk(Start, CloseGift);
        Assert.Contains("SDK> StartLevel(1)", sdk);
        Assert.Equal((3, 2, "1001"), (Player.xinshou_key, Player.circle, Application.loadedLevelName));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Player.gameCarDate.Select(c => c.team));
        Assert.All(Player.gameCarDate.Skip(1), c => Assert.False(string.IsNullOrEmpty(c.name)));
    }

    [Fact]
    public void LevelOneTakesTheSecondTutorialMapOnceStepTenPassed()
    {
        Player.SetXinShouKey(10);
        OperatorSdk.SetSwitch("DropClickInGame_Function", 0);
        Run("click MainCanvas/MainPanel/Career", Start);
        Assert.Equal("1003", Application.loadedLevelName);
    }

    [Fact]
    public void CareerOffersTheFirstMissingRoleGiftAndClosingMovesTheTutorial()
    {
        Run("click MainCanvas/MainPanel/Career");
        SetCheckpoint level = Find(Cards).GetComponent<SetCheckpoint>();
        Assert.True(level.xinshou3[0].activeSelf && Guides.guanka.activeSelf);
        Run("click MainCanvas/GuanKa/CloseBtn");
        Assert.Equal(1, Player.xinshou_key);
        Assert.False(level.xinshou3[0].activeSelf);
        Assert.True(Guides.mainGuides[1].activeSelf);

        Player.SetXinShouKey(18);
        Run("click MainCanvas/MainPanel/Career", "drag " + Cards + " -300", "click MainCanvas/GuanKa/CloseBtn");
        string sdk = Sdk("click MainCanvas/MainPanel/Career");
        Assert.Contains("SDK> EndGuide()", sdk);
        Assert.Equal(19, Player.xinshou_key);
        Assert.Equal("龙王礼包", TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
        Assert.Null(Find("MainCanvas/GuanKa"));
        Run(CloseGift);
        Assert.NotNull(Find("MainCanvas/GuanKa"));

        Player.JieSuo(1, 5);
        Run("click MainCanvas/GuanKa/CloseBtn");
        Assert.True(Guides.mainGuides[19].activeSelf);
        Run("click MainCanvas/MainPanel/Career");
        Assert.Equal("疾影礼包", TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
    }

    static void ShowRanking()
    {
        GlobalInfo.Instance.PariMingList.Clear();
        GlobalInfo.Instance.PariMingList.Add(new PaiMingForInfo { Name = "甲", Minute = "01", Second = "02", MillSec = "03" });
        GlobalInfo.Instance.PariMingList.Add(new PaiMingForInfo { Name = "乙", Minute = "01", Second = "05", MillSec = "00" });
        UIManager.Instance.GetUIManagerPanel<PaiMingPanel>("PaiMingPanel").Show();
    }

    [Fact]
    public void RankingInTheTutorialListsRowsHidesRetryAndBackFinishesToTheMenu()
    {
        Run("click MainCanvas/MainPanel/Career", Start, CloseGift);
        ShowRanking();
        Assert.Equal(("甲", "02", "乙", "05"), (TextAt("CarUIPanel/PaiMingPanel/PaiMing_1/Name"), TextAt("CarUIPanel/PaiMingPanel/PaiMing_1/Label_Second"),
            TextAt("CarUIPanel/PaiMingPanel/PaiMing_2/Name"), TextAt("CarUIPanel/PaiMingPanel/PaiMing_2/Label_Second")));
        Assert.Null(Find("CarUIPanel/PaiMingPanel/GameObject/Button_ZaiLai"));
        Assert.Contains("SDK> FinishLevel(1)", Sdk(Back));
        Assert.Equal((10, "Scene_Main"), (Player.xinshou_key, Application.loadedLevelName));
    }

    [Fact]
    public void RankingOnALaterLevelOffersTheGiftBeforeRetryAndBack()
    {
        Player.chooseGuanka = 2;
        Application.LoadLevel("1002");
        Frames.Step();
        var marker = new GameObject("Marker");
        ShowRanking();
        Assert.Contains("SDK> FailLevel(2)", Sdk("click CarUIPanel/PaiMingPanel/GameObject/Button_ZaiLai"));
        Assert.Equal("图标漫画资源", TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
        Run(CloseGift);
        Assert.Equal("1002", Application.loadedLevelName);
        Assert.False(marker);

        ShowRanking();
        Run(Back);
        Assert.Equal("1002", Application.loadedLevelName);
        Run(CloseGift);
        Assert.Equal("Scene_Main", Application.loadedLevelName);
    }

    [Fact]
    public void ChallengeGoesThroughTheLoadingSceneToItsMap()
    {
        Run("click MainCanvas/MainPanel/Challenge");
        Assert.Equal(("1004", "Loading"), (Player.loadingname, Application.loadedLevelName));
        Run("wait 1.1");
        Assert.Equal("1004", Application.loadedLevelName);
    }
}
