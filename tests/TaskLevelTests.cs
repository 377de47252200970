/*
 * Checks the main menu's task list, the tutorial steps that run through it and the garage, level
 * selection, the race's ranking panel with its retry and back buttons, and the challenge route.
 * The UI is driven by clicking paths, saved values are read back with Player.DateLoad, and Sdk
 * collects only the console lines printed while the given commands run. Gift offers pop up on
 * several menu and race transitions, which is why CloseGift follows many clicks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskLevelTests : GameTest
{
    /// <summary>
    /// Cards is the level carousel; Start, CloseGift and Back are whole commands for Run.
    /// </summary>
    const string Grid = "MainCanvas/TaskPanel/Grid", Cards = "MainCanvas/GuanKa/Cards", Start = "click MainCanvas/GuanKa/StartBtn",
        CloseGift = "click CarUIPanel/UIGiftPanel/Bg/CloseBtn", Back = "click CarUIPanel/PaiMingPanel/GameObject/Button_Back";

    // Runs the lines and answers what the SDK was told meanwhile.
    static string Sdk(params string[] lines)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The finally puts the old writer back even when a command throws, so later output does
        // not keep going into this one.
        try { Run(lines); } finally { Console.SetOut(old); }
        return output.ToString();
    }

    static XinShouEvent Guides => Find("XinShouScripts").GetComponent<XinShouEvent>();

    [Fact]
    public void TaskListShowsRowsFinishedFirstAndClaimingPaysSavesAndClicks()
    {
        // A completed first-place task gives the list one finished row.
        Player.SetTaskSaveInfo(TaskType.DiYiMing, 1);
        Run("click MainCanvas/MainPanel/you/Task");
        Transform grid = Find(Grid).transform;
        // All twelve tasks are listed with finished ones first: the first-place task heads the
        // list with 1/1 and the finished sprite, while the last row shows 0/5 and an empty fill.
        Assert.Equal(12, grid.childCount);
        TaskInfoSet first = grid.GetChild(0).GetComponent<TaskInfoSet>(), last = grid.GetChild(11).GetComponent<TaskInfoSet>();
        Assert.Equal(new[] { "冠军", "获得1次第一名", "20", "1000", "1/1", "wancheng" },
            new[] { first.name.text, first.des.text, first.zuanNum.text, first.goldNum.text, first.showNum.text, first.state.sprite.name });
        Assert.Equal(new[] { "全员集结", "0/5", "weiwancheng" }, new[] { last.name.text, last.showNum.text, last.state.sprite.name });
        Assert.Equal(0f, last.fill.fillAmount);
        AudioSource audio = UnityEngine.Object.FindObjectOfType<AudioSource>();
        int heard = audio.played.Count;

        // Find picks the first TaskItem; claiming it pays 1000 gold and 20 zuan, 3000 to 4000 and
        // 100 to 120, plays one button sound and moves the row to the end as claimed.
        Run("click " + Grid + "/TaskItem/State");
        Assert.Equal((4000, 120), (Player.gold, Player.zuan));
        Assert.Equal(new[] { "button" }, audio.played.Skip(heard));
        Assert.Same(first.transform, grid.GetChild(11));
        Assert.Equal("lingqu", first.state.sprite.name);
        // The claim is saved at once: the reloaded data holds the money and state 3 at index 5.
        Player.DateLoad();
        Assert.Equal((4000, 120, 3), (Player.date.gameData.gold, Player.date.gameData.zuan, Player.date.gameData.saveTaskDate[5].state));
        // 未完成的任务按钮不能领取
        Run("click " + Grid + "/TaskItem/State");
        Assert.Equal(4000, Player.gold);
    }

    [Fact]
    public void TutorialWalksFromTheReadyHintThroughTwoClaimsToTheSecondLevel()
    {
        // 第一场比赛之后：第2关已开启，强化和通关任务已完成，引导在第13步
        Player.GuanKaKey(true);
        Player.SetTaskSaveInfo(TaskType.QiangHua, 1);
        Player.SetTaskSaveInfo(TaskType.TongGuan, 1);
        Player.SetXinShouKey(13);
        Application.LoadLevel("Scene_Main");
        Run("wait 0.1");
        OnButtonCar garage = Find("MainCanvas").GetComponent<OnButtonCar>();
        // In the garage, switching shows the step-13 hint; clicking it moves to 14 and shows both
        // step-14 hints, and leaving the garage moves to 15.
        Run("click MainCanvas/MainPanel/you/Racing", "wait 2", "click MainCanvas/CheKu/top/Qiehuan");
        Assert.True(garage.xinshou_13.activeInHierarchy);
        Run("click MainCanvas/CheKu/top/" + garage.xinshou_13.name);
        Assert.Equal(14, Player.xinshou_key);
        Assert.False(garage.xinshou_13.activeSelf);
        Assert.True(garage.xinshou_14[0].activeInHierarchy && garage.xinshou_14[1].activeInHierarchy);
        Run("click MainCanvas/CheKu/top/Back", "wait 2");
        Assert.Equal(15, Player.xinshou_key);
        Assert.True(Guides.mainGuides[15].activeInHierarchy);

        // At step 15, claiming a task shows the next hint without advancing; the step moves to 16
        // only when the task panel closes.
        Run("click MainCanvas/MainPanel/you/Task", "click " + Grid + "/TaskItem/State");
        Assert.Equal(15, Player.xinshou_key);
        Assert.True(Guides.xinshou_16[0].activeInHierarchy);
        Run("click MainCanvas/TaskPanel/Close");
        Assert.Equal(16, Player.xinshou_key);
        Assert.True(Guides.mainGuides[16].activeSelf);
        Run("click MainCanvas/MainPanel/you/Task");
        Assert.True(Guides.xinshou_15[0].activeInHierarchy);
        Assert.False(Guides.xinshou_16[0].activeSelf);
        Assert.Equal(12, Find(Grid).transform.childCount);
        // The second claim advances straight to 17 and swaps the hints; closing then gives 18.
        Run("click " + Grid + "/TaskItem/State");
        Assert.Equal(17, Player.xinshou_key);
        Assert.True(Guides.xinshou_16[0].activeInHierarchy);
        Assert.False(Guides.xinshou_15[0].activeSelf);
        Run("click MainCanvas/TaskPanel/Close");
        Assert.Equal(18, Player.xinshou_key);
        Assert.True(Guides.mainGuides[18].activeSelf);

        // Opening the career screen at 18 ends the guide, moves to 19 and selects level 2;
        // starting then loads map 1002, and 19 is already saved.
        Assert.Contains("SDK> EndGuide()", Sdk("click MainCanvas/MainPanel/Career", CloseGift));
        Assert.Equal((19, 2, false), (Player.xinshou_key, Player.chooseGuanka, Guides.mainGuides[18].activeSelf));
        Run(Start, CloseGift, "wait 0.1");
        Assert.Equal("1002", Application.loadedLevelName);
        Player.DateLoad();
        Assert.Equal(19, Player.date.gameData.xinshou_key);
    }

    [Fact]
    public void LevelSelectCentresDragsBlocksLockedAndStartsLevelOneThroughLoading()
    {
        // The carousel holds twenty cards; only level 1 is unlocked, and it is centred at x 0.
        Run("click MainCanvas/MainPanel/Career");
        Transform cards = Find(Cards).transform;
        Assert.Equal(20, cards.childCount);
        Assert.Equal((false, true), (cards.Find("1/Suo").gameObject.activeSelf, cards.Find("2/Suo").gameObject.activeSelf));
        Assert.Equal((1, 0f), (Player.chooseGuanka, cards.Find("1").localPosition.x));

        // A 300-unit drag moves one card: level 2 is chosen and centred while level 1 shifts to
        // −300.
        Run("drag " + Cards + " -300");
        Assert.Equal((2, 0f, -300f), (Player.chooseGuanka, cards.Find("2").localPosition.x, cards.Find("1").localPosition.x));
        // Starting a locked level shows a tip instead of loading.
        Run(Start);
        Assert.Equal("需要通过前面关卡才会开启！", TextAt("CarUIPanel/UITipPanel/Bg/TipTxt"));

        Run("drag " + Cards + " 300");
        // Starting level 1 reports it to the SDK, sets tutorial step 3 and 2 laps, loads map 1001
        // and fills six race slots with teams 1 to 6, every opponent named.
        string sdk = Sdk(Start, CloseGift);
        Assert.Contains("SDK> StartLevel(1)", sdk);
        Assert.Equal((3, 2, "1001"), (Player.xinshou_key, Player.circle, Application.loadedLevelName));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Player.gameCarDate.Select(c => c.team));
        Assert.All(Player.gameCarDate.Skip(1), c => Assert.False(string.IsNullOrEmpty(c.name)));
    }

    [Fact]
    public void LevelOneTakesTheSecondTutorialMapOnceStepTenPassed()
    {
        // Past step 10, level 1 loads map 1003 instead of 1001; with the drop-click switch off,
        // Start alone reaches the map.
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
        // At step 0 the career screen shows its first hint; closing it moves to step 1 and the
        // main-menu hint.
        Assert.True(level.xinshou3[0].activeSelf && Guides.guanka.activeSelf);
        Run("click MainCanvas/GuanKa/CloseBtn");
        Assert.Equal(1, Player.xinshou_key);
        Assert.False(level.xinshou3[0].activeSelf);
        Assert.True(Guides.mainGuides[1].activeSelf);

        Player.SetXinShouKey(18);
        // At 18, after a drag and close, reopening the career screen ends the guide and offers the
        // 龙王礼包 gift, hiding the level screen until the gift closes.
        Run("click MainCanvas/MainPanel/Career", "drag " + Cards + " -300", "click MainCanvas/GuanKa/CloseBtn");
        string sdk = Sdk("click MainCanvas/MainPanel/Career");
        Assert.Contains("SDK> EndGuide()", sdk);
        Assert.Equal(19, Player.xinshou_key);
        Assert.Equal("龙王礼包", TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
        Assert.Null(Find("MainCanvas/GuanKa"));
        Run(CloseGift);
        Assert.NotNull(Find("MainCanvas/GuanKa"));

        // With role 5 unlocked, the next career visit offers 疾影礼包 instead, the gift for the first
        // role still missing.
        Player.JieSuo(1, 5);
        Run("click MainCanvas/GuanKa/CloseBtn");
        Assert.True(Guides.mainGuides[19].activeSelf);
        Run("click MainCanvas/MainPanel/Career");
        Assert.Equal("疾影礼包", TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
    }

    static bool RankingShown => Find("CarUIPanel").transform.Find("PaiMingPanel").gameObject.activeSelf;

    // The ranking's rows: name and time in hundredths.
    static (string name, int time)[] Rows => Enumerable.Range(1, 6).Select(i => "CarUIPanel/PaiMingPanel/PaiMing_" + i + "/")
        .Select(r => (TextAt(r + "Name"), int.Parse(TextAt(r + "Label_Minute")) * 6000 + int.Parse(TextAt(r + "Label_Second")) * 100 + int.Parse(TextAt(r + "Label_MillSec")))).ToArray();

    [Fact]
    public void RaceEndsInTheRankingOpensTheNextLevelCreditsItsTasksAndRunsAgainOnRetry()
    {
        // 第1关：2圈，每圈1000，玩家速度120；开局氮气3秒x1.5
        Run("wait 1.5", "click MainCanvas/MainPanel/Career", Start, CloseGift, "click GameCanvas/GamePanel/Item_Danqi", "wait 14.9");
        // The ranking is not up 14.9 seconds after the danqi click and is by 15.4.
        Assert.False(RankingShown);
        Run("wait 0.5");
        Assert.True(RankingShown);
        // Rows turns the minute, second and hundredths labels into hundredths, so 0:15:17 becomes
        // 15 × 100 + 17 = 1517.
        var rows = Rows;
        Assert.Equal((Player.playerName, 1), (rows[0].name, Player.gameCarDate.Count(c => c.name == rows[0].name)));
        // From the figures above: 3 s of nitro at 180 covers 540 of 2000, the other 1460 at 120
        // take about 12.17 s, giving about 15.17 s or 1517.
        Assert.InRange(rows[0].time, 1510, 1525);
        // Rows are sorted by time and list each car once.
        Assert.Equal(rows.Select(r => r.time).OrderBy(t => t), rows.Select(r => r.time));
        Assert.Equal(Player.gameCarDate.Select(c => c.name).OrderBy(n => n), rows.Select(r => r.name).OrderBy(n => n));
        // An opponent without nitro takes 2000 × 100 / speed hundredths; the label may be one
        // hundredth below this truncated value.
        int opponent = (int)(2000 * 100 / Player.gameCarDate[1].speed);
        Assert.InRange(rows.Single(r => r.name == Player.gameCarDate[1].name).time, opponent - 1, opponent);
        // The first level-1 finish offers no retry, only Back.
        Assert.Null(Find("CarUIPanel/PaiMingPanel/GameObject/Button_ZaiLai"));
        Run("wait 5");
        // The rows stay fixed once shown.
        Assert.Equal(rows, Rows);

        // Back reports the finish, moves the tutorial to 10, returns to the menu and saves level 2
        // unlocked with the clear and first-place tasks at state 2.
        Assert.Contains("SDK> FinishLevel(1)", Sdk(Back, "wait 0.1"));
        Assert.Equal((10, "Scene_Main"), (Player.xinshou_key, Application.loadedLevelName));
        Player.DateLoad();
        Assert.True(Player.date.gameData.guanKaIsSuo[1]);
        Assert.Equal((2, 2), (Player.date.gameData.saveTaskDate[2].state, Player.date.gameData.saveTaskDate[5].state));
        Run("click MainCanvas/MainPanel/Career", CloseGift);
        Assert.False(Find(Cards).transform.Find("2/Suo").gameObject.activeSelf);
        Assert.Equal(2, Player.chooseGuanka);

        // 第1关再来一次：第二条新手路径，只有暂停按钮；暂停时比赛不动
        Run("drag " + Cards + " 300", Start, CloseGift, "click GameCanvas/GamePauseButton/Button", "wait 20");
        // A replay of level 1 now uses map 1003; 20 paused seconds do not finish the race, while
        // 17 after resuming do.
        Assert.Equal("1003", Application.loadedLevelName);
        Assert.False(RankingShown);
        Run("click CarUIPanel/UIPausePanel/Image/CloseShezhi", "wait 17");
        Assert.True(RankingShown);
        // Retry reports a failed level and restarts the race, which finishes again within 17
        // seconds; both tasks now count three finishes.
        Assert.Contains("SDK> FailLevel(1)", Sdk("click CarUIPanel/PaiMingPanel/GameObject/Button_ZaiLai", "wait 0.1"));
        Assert.False(RankingShown);
        Run("wait 17");
        Assert.True(RankingShown);
        Assert.Equal((3, 3), (Player.saveTaskDate[2].num, Player.saveTaskDate[5].num));
    }

    [Fact]
    public void RankingOnALaterLevelOffersTheGiftBeforeRetryAndBack()
    {
        // With both gift switches off and step 10 set, GoGame starts level 2 directly.
        OperatorSdk.SetSwitch("DropClickInGame_Function", 0);
        OperatorSdk.SetSwitch("DropGaming_Function", 0);
        Player.SetXinShouKey(10);
        Run("wait 1.5", "click MainCanvas/MainPanel/Career");
        Player.chooseGuanka = 2;
        Find(Cards).GetComponent<SetCheckpoint>().GoGame();
        // A 200-speed opponent outruns the player, who finishes second.
        Player.gameCarDate[1].speed = 200;
        Run("wait 26");
        // 第二名：通关，不算第一名
        Assert.Equal((Player.gameCarDate[1].name, Player.playerName), (Rows[0].name, Rows[1].name));
        // Second place still credits the clear task and unlocks level 3, but not the first-place
        // task.
        Assert.Equal((1, 0, true), (Player.saveTaskDate[2].num, Player.saveTaskDate[5].num, Player.guanKaIsSuo[2]));
        // A scene load destroys this object, so its absence shows that the retry reloaded the map.
        var marker = new GameObject("Marker");
        // On a later level, retry shows a gift first and reloads 1002 only after it closes; Back
        // likewise waits for the gift before going to the main scene.
        Assert.Contains("SDK> FailLevel(2)", Sdk("click CarUIPanel/PaiMingPanel/GameObject/Button_ZaiLai"));
        Assert.Equal("图标漫画资源", TextAt("CarUIPanel/UIGiftPanel/Bg/Name"));
        Run(CloseGift);
        Assert.Equal("1002", Application.loadedLevelName);
        Assert.False(marker);

        Run("wait 26");
        Run(Back);
        Assert.Equal("1002", Application.loadedLevelName);
        Run(CloseGift);
        Assert.Equal("Scene_Main", Application.loadedLevelName);
    }

    [Fact]
    public void ChallengeGoesThroughTheLoadingSceneToItsMap()
    {
        Run("click MainCanvas/MainPanel/Challenge");
        // Challenge records 1004 as the map to load and passes through the Loading scene, which
        // reaches it within 1.1 seconds.
        Assert.Equal(("1004", "Loading"), (Player.loadingname, Application.loadedLevelName));
        Run("wait 1.1");
        Assert.Equal("1004", Application.loadedLevelName);
    }
}
