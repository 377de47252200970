using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void BootBuildsTheElevenPanelsHiddenAndEscapeQuits()
    {
        Transform ui = Find("CarUIPanel").transform;
        Assert.Equal(11, ui.childCount);
        foreach (Transform panel in ui) Assert.False(panel.gameObject.activeSelf);
        Run("key Escape");
        Assert.True(Application.hasQuit);
    }
}
