/*
 * Settings panel with no behaviour of its own; each lifecycle override only calls its base
 * implementation.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingPanel : CarUIBase
{

    protected override void OnCreate()
    {
        base.OnCreate();

    }
    protected override void OnShow()
    {
        base.OnShow();

    }
    protected override void OnHide()
    {
        base.OnHide();
    }


}
