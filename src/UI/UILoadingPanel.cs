/*
 * Showing this panel tells GameInterface that a level is about to unload, starts loading the scene
 * named by the last SetScene call, and hides the panel again in the same call. SetScene must
 * therefore be called before Show.
 */
using UnityEngine;

/// <summary>
/// 加载界面：显示时通知系统关卡要卸载，加载SetScene设置的场景后隐藏
/// </summary>
public class UILoadingPanel : CarUIBase
{
    private string mSceneName;

    public void SetScene(string sceneName)
    {
        mSceneName = sceneName;
    }

    protected override void OnShow()
    {
        base.OnShow();
        GameInterface.Instance.OnLevelGoingUnload();
        Application.LoadLevel(mSceneName);
        Hide();
    }
}
