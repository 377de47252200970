/*
 * Checks the start-up objects and shared UI: the eleven panels under CarUIPanel, the single
 * GameInterface, the escape-to-quit path, and the tip, pause, loading and complaints panels with
 * their calls into the SDK, which show up as "SDK>" console lines. DoCoroutine is checked for
 * passing its ParamTable to the coroutine it starts.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// The start, the UI framework's panels and the SDK bridge.
public class StartTests : GameTest
{
    [Fact]
    public void BootBuildsTheElevenPanelsHiddenAndEscapeQuitsThroughTheSdk()
    {
        Transform ui = Find("CarUIPanel").transform;
        // All eleven panels exist from boot and start hidden.
        Assert.Equal(11, ui.childCount);
        foreach (Transform panel in ui) Assert.False(panel.gameObject.activeSelf);
        // The boot scene's GameInterface again (the scene loaded twice): only the first stays.
        GameInterface first = GameInterface.Instance;
        // The duplicate is destroyed after a frame; Unity's bool conversion is false for a
        // destroyed object, which Assert.False checks.
        GameInterface copy = new GameObject("GameInterface").AddComponent<GameInterface>();
        Run("wait 0.1");
        Assert.False(copy);
        Assert.Same(first, GameInterface.Instance);
        // Escape asks the SDK to quit, and Application.hasQuit records the quit.
        Run("key Escape");
        Assert.True(Printed("SDK> QuitGame()"));
        Assert.True(Application.hasQuit);
        // OnApplicationQuit destroyed the systems: frames no longer reach UIManager.
        Output.GetStringBuilder().Clear();
        Run("key Escape");
        Assert.False(Printed("QuitGame"));
    }

    [Fact]
    public void TipConfirmAndCancelRunTheirCallbacksAndHide()
    {
        string answer = null;
        // ShowTip takes the confirm callback, the cancel callback, the tip type and the text; each
        // button runs its callback and hides the panel.
        UIManager.Instance.ShowTip(go => answer = "confirm", go => answer = "cancel", TipType.ConfirmCancle, "确定吗？");
        Assert.Equal("确定吗？", TextAt("CarUIPanel/UITipPanel/Bg/TipTxt"));
        Run("click CarUIPanel/UITipPanel/ButtonContain/Cancle");
        Assert.Equal("cancel", answer);
        Assert.False(Active("CarUIPanel/UITipPanel"));

        UIManager.Instance.ShowTip(go => answer = "ok", null, TipType.Confirm, "好的");
        // The Confirm type hides the cancel button.
        Assert.False(Active("CarUIPanel/UITipPanel/ButtonContain/Cancle"));
        Run("click CarUIPanel/UITipPanel/ButtonContain/Confirm");
        Assert.Equal("ok", answer);

        // The Quit type also reports a pause event to the SDK and shows both buttons.
        UIManager.Instance.ShowTip(null, null, TipType.Quit, "退出？");
        Assert.True(Printed("SDK> OnEvent(interrupt, pause, 1)"));
        Assert.True(Active("CarUIPanel/UITipPanel/ButtonContain/Cancle"));
    }

    [Fact]
    public void AutoHideWaitsForScaledTime()
    {
        TipPanel tip = Panel<TipPanel>("UITipPanel");
        tip.Show();
        tip.AutoHide(1);
        // AutoHide removes the confirm button, so the tip closes only by its timer.
        Assert.False(Active("CarUIPanel/UITipPanel/ButtonContain/Confirm"));
        // Two frozen seconds do not hide it, so AutoHide counts scaled time; after resuming, 1.1
        // seconds pass the 1-second delay.
        Time.timeScale = 0;
        Run("wait 2");
        Assert.True(tip.pIsShow);
        Time.timeScale = 1;
        Run("wait 1.1");
        Assert.False(Active("CarUIPanel/UITipPanel"));
    }

    [Fact]
    public void ComplaintsPanelShowsTheContactAndItsButtonsCallTheSdk()
    {
        Run("click MainCanvas/MainPanel/you/ComplaintsBtn");
        // The QQ and phone buttons each open their SDK screen, and the QQ button also closes the
        // panel.
        Assert.Equal(OperatorSdk.PlaceholderContact, TextAt("CarUIPanel/UIComplaintsPanel/QQEmail"));
        Run("click CarUIPanel/UIComplaintsPanel/QQBtn");
        Assert.True(Printed("SDK> TouShuQQUI_Show()"));
        Assert.False(Active("CarUIPanel/UIComplaintsPanel"));
        Run("click MainCanvas/MainPanel/you/ComplaintsBtn", "click CarUIPanel/UIComplaintsPanel/PhoneBtn");
        Assert.True(Printed("SDK> TouShuPhoneUI_Show()"));
        Run("click MainCanvas/MainPanel/you/ComplaintsBtn", "click CarUIPanel/UIComplaintsPanel/CloseBtn");
        Assert.False(Active("CarUIPanel/UIComplaintsPanel"));
        // Settings and shop open as separate panels and can be active together.
        Run("click MainCanvas/MainPanel/you/shezhi", "click MainCanvas/MainPanel/you/Shop");
        Assert.True(Active("CarUIPanel/UISetPanel") && Active("CarUIPanel/UIShopPanel"));
    }

    [Fact]
    public void PauseFreezesTimeAndQuittingFailsTheLevelAndReturnsToTheMenu()
    {
        // Step 3 is set so the failed level can be seen moving the tutorial back to 1.
        Player.SetXinShouKey(3);
        Player.chooseGuanka = 1;
        Panel<PausePanel>("UIPausePanel").Show();
        Assert.Equal(0, Time.timeScale);
        // Showing the pause panel stops time and tells the SDK; closing it resumes both.
        Assert.True(Printed("SDK> PauseGame()"));
        Run("click CarUIPanel/UIPausePanel/Image/CloseShezhi");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Printed("SDK> ResumeGame()"));

        Panel<PausePanel>("UIPausePanel").Show();
        GameObject menu = Find("MainCanvas");
        // CloseGame fails the current level, restores time and reloads the main scene, destroying
        // the old MainCanvas.
        Run("click CarUIPanel/UIPausePanel/Image/CloseGame");
        Assert.True(Printed("SDK> FailLevel(1)"));
        Assert.Equal(1, Player.xinshou_key);
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu);
        Assert.Equal("Scene_Main", Application.loadedLevelName);
        Assert.True(Active("MainCanvas/MainPanel"));
    }

    [Fact]
    public void LoadingPanelLoadsItsSceneAndHides()
    {
        UILoadingPanel loading = Panel<UILoadingPanel>("UILoadingPanel");
        loading.SetScene("Scene_Main");
        loading.Show();
        // Show hides the loading panel again at once and starts loading its scene, which is
        // running 0.1 seconds later.
        Assert.False(loading.gameObject.activeSelf);
        GameObject menu = Find("MainCanvas");
        Run("wait 0.1");
        Assert.False(menu);
        Assert.True(Active("MainCanvas/MainPanel"));
    }

    [Fact]
    public void DoCoroutineRunsTheCoroutineWithItsTable()
    {
        var table = new ParamTable();
        table.AddParam("count", 2);
        int runs = 0;
        // DoCoroutine hands the table to the factory; the coroutine reads count 2 and ticks once
        // per frame.
        GameInterface.Instance.DoCoroutine(t => Count(t, () => runs++), table);
        Run("wait 0.2");
        Assert.Equal(2, runs);
    }

    static IEnumerator Count(ParamTable table, System.Action tick)
    {
        // The count is read on every pass of the loop.
        for (int i = 0; i < table.GetParam<int>("count"); i++)
        {
            tick();
            yield return null;
        }
    }
}
