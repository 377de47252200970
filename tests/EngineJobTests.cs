/*
 * Tests single engine-side scripts on a small world that Frames.Reset clears before and after each
 * test. Each test builds only the objects the script reads, activates them, then steps frames or
 * runs seconds so Update and coroutines act. The checks look at the visible outcome: positions,
 * scales, sibling order, sorting orders, fill amounts, alpha, parsed values, files on disk and the
 * components the UGUI tools add. Tweened positions go through Near, which accepts half a unit
 * either way, so a value need not land exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs that need no booted game: each builds its few objects on a cleared world.
public class EngineJobTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so resetting here and in Dispose keeps objects
    /// and static state from one test out of the next.
    /// </summary>
    public EngineJobTests() => Frames.Reset();
    public void Dispose() => Frames.Reset();

    /// <summary>
    /// Passes when actual lies within 0.5 of expected: Near(150, 149.7f) passes and Near(150,
    /// 149.4f) fails.
    /// </summary>
    static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.5f, expected + 0.5f);

    [Fact]
    public void TextTextNextAndLastMoveEveryItemOneStepAndTheCentreOneGrows()
    {
        GameObject root = Ui.Root("Carousel");
        TextText tt = root.AddComponent<TextText>();
        tt.moveGameObject = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            tt.moveGameObject[i] = Ui.Make(root, "Item" + i);
            // Items start at x -150, 0 and 150, with the middle one at full size and the other two
            // at 0.8.
            tt.moveGameObject[i].transform.localPosition = new Vector3(150 * i - 150, 0, 0);
            tt.moveGameObject[i].transform.localScale = i == 1 ? Vector3.one : Vector3.one * 0.8f;
        }
        root.SetActive(true);
        Frames.Step();
        tt.Next();
        Frames.Run(3);
        // Next moves every item one step of 150 to the right (-150→0, 0→150, 150→300), which gives
        // x = 150·i.
        for (int i = 0; i < 3; i++) Near(150 * i, tt.moveGameObject[i].transform.localPosition.x);
        // Item 0 now sits in the centre and has grown to 1, while item 1 has left the centre and
        // shrunk to 0.8. Item 0 is also moved to the last sibling position of the three, index 2.
        Near(1, tt.moveGameObject[0].transform.localScale.x);
        Assert.Equal(0.8f, tt.moveGameObject[1].transform.localScale.x, 2);
        Assert.Equal(2, tt.moveGameObject[0].transform.GetSiblingIndex());
        tt.Last();
        Frames.Run(3);
        // Last undoes the step, so every item is back at its starting x and item 1 is centred at
        // full size again.
        for (int i = 0; i < 3; i++) Near(150 * i - 150, tt.moveGameObject[i].transform.localPosition.x);
        Assert.Equal(1f, tt.moveGameObject[1].transform.localScale.x, 2);
    }

    [Fact]
    public void UIDepthSetsTheCanvasOrderOrTheRenderersOrder()
    {
        GameObject root = Ui.Root("Depth");
        GameObject ui = Ui.Make(root, "Ui"), world = Ui.Make(root, "World");
        ui.AddComponent<UIDepth>().order = 7;
        UIDepth d = world.AddComponent<UIDepth>();
        d.order = 3;
        d.isUI = false;
        Renderer r = Ui.Make(world, "Mesh/Child").AddComponent<Renderer>();
        root.SetActive(true);
        Frames.Step();
        // The object whose isUI was left unset gets a Canvas that overrides sorting at order 7.
        // The one with isUI false instead passes order 3 to the renderer below it and gets no
        // Canvas.
        Canvas c = ui.GetComponent<Canvas>();
        Assert.True(c.overrideSorting);
        Assert.Equal(7, c.sortingOrder);
        Assert.Equal(3, r.sortingOrder);
        Assert.Null(world.GetComponent<Canvas>());
    }

    [Fact]
    public void DianFillsBothHalvesThenSlidesTheChosenPanelIn()
    {
        GameObject root = Ui.Root("CheKu");
        GameObject o = Ui.Make(root, "dian", typeof(CanvasGroup));
        Dian dian = o.AddComponent<Dian>();
        dian.dian1 = Ui.Make<Image>(o, "dian1");
        dian.dian2 = Ui.Make<Image>(o, "dian2");
        dian.speed = 4;
        dian.canvasGroup = o.GetComponent<CanvasGroup>();
        dian.roleInfo = Ui.Make(root, "RoleInfo");
        dian.carInfo = Ui.Make(root, "CarInfo");
        root.SetActive(true);
        Frames.Step();
        // Before anything is chosen, the role panel waits off to the left at x -1000.
        Near(-1000, dian.roleInfo.transform.localPosition.x);
        dian.Init(1);
        dian.Add();
        Frames.Run(0.2f);
        // The halves fill in turn: after 0.2 s the first is past half and the second has not
        // started.
        Assert.True(dian.dian1.fillAmount > 0.5f && dian.dian2.fillAmount == 0);
        Frames.Run(3);
        Assert.Equal(1, dian.dian2.fillAmount);
        // After Init(1) and Add, the role panel slides in and stops near x -364, while the car
        // panel stays out at -1000.
        Near(-364, dian.roleInfo.transform.localPosition.x);
        Near(-1000, dian.carInfo.transform.localPosition.x);
        dian.ChooseType(2);
        Frames.Run(0.4f);
        // Choosing type 2 first fades the group to 0 and sends the role panel back out. Once alpha
        // is back at 1, the car panel holds the -364 spot.
        Assert.Equal(0, dian.canvasGroup.alpha);
        Assert.True(dian.roleInfo.transform.localPosition.x < -900);
        Frames.Run(3);
        Assert.Equal(1, dian.canvasGroup.alpha);
        Near(-364, dian.carInfo.transform.localPosition.x);
    }

    [Fact]
    public void LoadEventShowsLiadAfterHalfASecond()
    {
        GameObject root = Ui.Root("Loading");
        LoadEvent e = root.AddComponent<LoadEvent>();
        e.liad = Ui.Make(root, "liad");
        root.SetActive(true);
        Frames.Run(0.4f);
        // liad is still hidden at 0.4 s and shown by 0.6 s, so its delay falls between those two
        // times.
        Assert.False(e.liad.activeSelf);
        Frames.Run(0.2f);
        Assert.True(e.liad.activeSelf);
    }

    [Fact]
    public void GameCommandParsesEveryKindFindsPrefabsAndAnswersStandInKeys()
    {
        Assert.Equal("a b", GameCommand.GetValue("a b", typeof(string)));
        Assert.Equal(-3, GameCommand.GetValue("-3", typeof(int)));
        Assert.Equal(1.5f, GameCommand.GetValue("1.5", typeof(float)));
        Assert.Equal(true, GameCommand.GetValue("True", typeof(bool)));
        // Composite kinds are comma-separated parts in constructor order: x,y,z for Vector3,
        // x,y,z,w for Quaternion and r,g,b,a for Color.
        Assert.Equal(new Vector3(1, 2, 3), GameCommand.GetValue("1,2,3", typeof(Vector3)));
        Assert.Equal(new Quaternion(0, 0, 0, 1), GameCommand.GetValue("0,0,0,1", typeof(Quaternion)));
        Assert.Equal(new Color(1, 0, 0, 1), GameCommand.GetValue("1,0,0,1", typeof(Color)));
        // A dictionary is written as key:value pairs joined by '|', and a list as items joined by
        // '*'.
        Assert.Equal(new Dictionary<int, float> { [1] = 2.5f, [3] = 4 }, GameCommand.GetValue("1:2.5|3:4", typeof(Dictionary<int, float>)));
        Assert.Equal(new List<string> { "a", "b" }, GameCommand.GetValue("a*b", typeof(List<string>)));
        // A null type, or a type GetValue does not handle such as long, gives null rather than an
        // exception.
        Assert.Null(GameCommand.GetValue("x", null));
        Assert.Null(GameCommand.GetValue("x", typeof(long)));
        // Only the last extension is dropped, and a path without one comes back unchanged.
        Assert.Equal("a/b.c", GameCommand.GetFilePathWithoutExtention("a/b.c.txt"));
        Assert.Equal("a/b", GameCommand.GetFilePathWithoutExtention("a/b"));

        GameObject parent = new GameObject("Parent", typeof(RectTransform));
        parent.transform.localPosition = new Vector3(5, 5, 0);
        Transform tip = GameCommand.InstantiatePrefab("DouLongCar/UITipPanel", parent.transform);
        Assert.Same(parent.transform, tip.parent);
        // The parent sits at (5,5,0). Local zero therefore shows the instance was placed at the
        // parent's origin rather than kept at world zero, which would read (-5,-5,0).
        Assert.Equal(Vector3.zero, tip.localPosition);
        Assert.NotNull(tip.GetComponent<TipPanel>());
        Assert.NotNull(tip.Find("ButtonContain/Confirm"));
        // A prefab path with nothing behind it gives null rather than an exception.
        Assert.Null(GameCommand.InstantiatePrefab("DouLongCar/NoSuchPanel", parent.transform));

        Assert.Equal(new byte[8], GameCommand.GetIndexNumber());
        Assert.Equal(new byte[8], GameCommand.GetResNumber());
    }

    [Fact]
    public void FileUtilsSavesLoadsAndCopiesFolders()
    {
        // Each run gets its own folder under the temp path, and the finally block removes it even
        // when an assertion fails.
        string dir = Path.Combine(Path.GetTempPath(), "fileutils-" + Guid.NewGuid().ToString("N"));
        try
        {
            string text = Path.Combine(dir, "a", "t.txt");
            // Folder a does not exist yet, so SaveText must create it. The non-ASCII text checks
            // that saving and loading use the same encoding.
            FileUtils.SaveText(text, "存档");
            Assert.Equal("存档", FileUtils.LoadFile(text));
            // A missing file reads as an empty string, not an exception.
            Assert.Equal(string.Empty, FileUtils.LoadFile(text + ".none"));
            FileUtils.SaveBytes(Path.Combine(dir, "a", "sub", "b.bin"), new byte[] { 1, 2, 3 });
            // The copy must include the nested sub folder, and the destination here ends with a
            // slash.
            FileUtils.CopyFolder(Path.Combine(dir, "a"), Path.Combine(dir, "copy") + "/");
            Assert.Equal("存档", FileUtils.LoadFile(Path.Combine(dir, "copy", "t.txt")));
            Assert.Equal(new byte[] { 1, 2, 3 }, FileUtils.LoadByteFromFile(Path.Combine(dir, "copy", "sub", "b.bin")));
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void ToolsCreateTheUiObjectsMeasureRectsAndConstrainChildren()
    {
        GameObject canvas = UGUI.Tools.CreateNewCanvas_Camera();
        // 5 is the index NameToLayer gives for "UI".
        Assert.Equal(5, canvas.layer);
        Assert.Equal(RenderMode.ScreenSpaceCamera, canvas.GetComponent<Canvas>().renderMode);
        Assert.NotNull(canvas.GetComponent<CanvasScaler>());
        Assert.NotNull(canvas.GetComponent<GraphicRaycaster>());
        Camera cam = UGUI.Tools.CreateNewCamera_Camera().GetComponent<Camera>();
        // 1 << 5 = 32, so this camera draws the UI layer and nothing else.
        Assert.Equal(1 << 5, cam.cullingMask);
        Assert.True(cam.orthographic && cam.depth == 100 && cam.clearFlags == CameraClearFlags.Depth);
        GameObject es = UGUI.Tools.CreateEventSystem();
        Assert.NotNull(es.GetComponent<EventSystem>());
        // While an event system exists, a second call gives null instead of another one.
        Assert.Null(UGUI.Tools.CreateEventSystem());

        RectTransform parent = (RectTransform)canvas.transform;
        parent.sizeDelta = new Vector2(200, 200);
        RectTransform child = (RectTransform)new GameObject("Child", typeof(RectTransform)).transform;
        child.SetParent(parent, false);
        child.sizeDelta = new Vector2(50, 50);
        // A centred 50×50 child in a 200×200 parent starts at (200 − 50) / 2 = 75 on each axis.
        Assert.Equal(new Rect(75, 75, 50, 50), UGUI.Tools.GetRectTransformPixelRect(child));

        child.localPosition = new Vector3(150, -10, 0);
        // With a half width of 25, the child may reach x 100 − 25 = 75 at most. At 150 it is
        // outside, so the call reports true.
        Assert.True(UGUI.Tools.ConstrainTargetToOther(child, parent, false));
        // Even with the time scale at 0, two seconds of frames bring x to 75, so the move does not
        // run on scaled time. y -10 is already inside and is kept.
        Time.timeScale = 0;
        Frames.Run(2);
        Assert.Equal(new Vector3(75, -10, 0), child.localPosition);
        // Passing true moves the child within the call. A child already inside gives false, and y
        // -90 lies below -100 + 25 = -75, so it is pulled up to -75 at once.
        Assert.False(UGUI.Tools.ConstrainTargetToOther(child, parent, true));
        child.localPosition = new Vector3(0, -90, 0);
        Assert.True(UGUI.Tools.ConstrainTargetToOther(child, parent, true));
        Assert.Equal(new Vector3(0, -75, 0), child.localPosition);
    }
}
