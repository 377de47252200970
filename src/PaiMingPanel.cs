/*
 * Shows the race result table. OnCreate wraps six child rows as PaiMingInfo elements and
 * initialises their text fields, and OnShow copies GlobalInfo's ranking entries into those rows in
 * order. PlayerScript's isVictory_flag is true only while the panel is shown. The back button
 * returns to Scene_Main and the again button reloads the current scene, both through
 * UILoadingPanel. When the chosen level is above 1 and DropPassEnd_Function returns 1, a gift
 * prompt is shown first and the scene change waits for its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaiMingPanel : CarUIBase
{
    /// <summary>
    /// One result row. Init must run before setInfo, because Init assigns the four text fields that
    /// setInfo writes to.
    /// </summary>
    private class PaiMingInfo : CarUIBase
    {
        private CarUIText Name;
        private CarUIText Minute;
        private CarUIText Second;
        private CarUIText MillSec;

        public void Init()
        {
            Name = GetElement<CarUIText>("Name");
            Minute = GetElement<CarUIText>("Label_Minute");
            Second = GetElement<CarUIText>("Label_Second");
            MillSec = GetElement<CarUIText>("Label_MillSec");
        }

        public void setInfo(string name, string minute, string second, string millsec)
        {
            Name.SetText(name);
            Minute.SetText(minute);
            Second.SetText(second);
            MillSec.SetText(millsec);
        }
    }

    private PaiMingInfo PaiMing1;
    private PaiMingInfo PaiMing2;
    private PaiMingInfo PaiMing3;
    private PaiMingInfo PaiMing4;
    private PaiMingInfo PaiMing5;
    private PaiMingInfo PaiMing6;

    private List<PaiMingInfo> PaiMingList;

    private CarUIButton BackBtn;
    private CarUIButton AgameBtn;

    protected override void OnCreate()
    {
        base.OnCreate();
        PaiMing1 = GetElement<PaiMingInfo>("PaiMing_1");
        PaiMing2 = GetElement<PaiMingInfo>("PaiMing_2");
        PaiMing3 = GetElement<PaiMingInfo>("PaiMing_3");
        PaiMing4 = GetElement<PaiMingInfo>("PaiMing_4");
        PaiMing5 = GetElement<PaiMingInfo>("PaiMing_5");
        PaiMing6 = GetElement<PaiMingInfo>("PaiMing_6");

        BackBtn = GetElement<CarUIButton>("GameObject/Button_Back");
        BackBtn.onBindEventClick(ButtonClick);
        AgameBtn = GetElement<CarUIButton>("GameObject/Button_ZaiLai");
        AgameBtn.onBindEventClick(ButtonClick);

        // List order decides which row shows which ranking index: entry 0 goes to PaiMing_1 and
        // entry 5 goes to PaiMing_6.
        PaiMingList = new List<PaiMingInfo>();
        PaiMingList.Add(PaiMing1);
        PaiMingList.Add(PaiMing2);
        PaiMingList.Add(PaiMing3);
        PaiMingList.Add(PaiMing4);
        PaiMingList.Add(PaiMing5);
        PaiMingList.Add(PaiMing6);

        foreach (var _info in PaiMingList)
        {
            _info.Init();
        }

    }

    protected override void OnShow()
    {
        base.OnShow();
        PlayerScript.GetInstance().isVictory_flag = true;
		if(PlayerScript.GetInstance().xinshou_key == 3)//当前处于新手引导关卡
		{
			AgameBtn.SetActive(false);
		}
        else
        {
            AgameBtn.SetActive(true);
        }
        // Rows are filled by index against six slots; rows past the ranking list's count keep
        // whatever text they had before.
        for (int i = 0; i < GlobalInfo.Instance.PaiMingList.Count; i++)
        {
            PaiMingForInfo _info = GlobalInfo.Instance.PaiMingList[i];
            PaiMingList[i].setInfo(_info.Name, _info.Minute, _info.Second, _info.MillSec);
            if (_info.Name == PlayerScript.GetInstance().playerName)
            {
                Debug.LogError("DrivarName=" + _info.Name);
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        PlayerScript.GetInstance().isVictory_flag = false;
    }

    private void ButtonClick(GameObject go)
    {
        // The back branch reports FinishLevel as soon as the branch has started the gift prompt or
        // the scene change, so the report is sent before any gift callback runs.
        if (go.name.Equals(BackBtn.name))
        {
            if (PlayerScript.instance.chooseGuanka > 1)
            {
                if (SystemCaller.Instance.DropPassEnd_Function() == 1)
                {
                    UIManager.Instance.GiftClickSingle((int) GiftType.图标漫画资源, b =>
                    {
                        ReturnMain();
                    });
                }
                else
                {
                    ReturnMain();
                }
            }
            else
            {
                // At level 1 or below, an xinshou_key of 3 is moved to 10 before returning to the
                // main scene.
                if (PlayerScript.GetInstance().xinshou_key == 3)
                {
                    PlayerScript.GetInstance().SetXinShouKey(10);
                }
                ReturnMain();
            }
            SystemCaller.Instance.FinishLevel(PlayerScript.GetInstance().chooseGuanka.ToString());
        }
        else if (go.name.Equals(AgameBtn.name))
        {
            // Mirrors the back branch, but reloads the current scene instead of the main one and
            // reports FailLevel.
            if (PlayerScript.instance.chooseGuanka > 1)
            {
                if (SystemCaller.Instance.DropPassEnd_Function() == 1)
                {
                    UIManager.Instance.GiftClickSingle((int) GiftType.图标漫画资源, b =>
                    {
                        Agame();
                    });
                }
                else
                {
                    Agame();
                }
            }
            else
            {
                Agame();
            }
            SystemCaller.Instance.FailLevel(PlayerScript.GetInstance().chooseGuanka.ToString());
        }
    }

    /// <summary>
    /// Hides this panel first, which clears isVictory_flag through OnHide, then asks the loading
    /// panel to load Scene_Main.
    /// </summary>
    private void ReturnMain()
    {
        Hide();
        var _Loading = UIManager.Instance.GetUIManagerPanel<UILoadingPanel>("UILoadingPanel");
        _Loading.SetScene("Scene_Main");
        _Loading.Show();
    }

    /// <summary>
    /// Reads the active scene name before loading, so the same level is loaded again.
    /// </summary>
    private void Agame()
    {
        Hide();
        string currentScene = Application.loadedLevelName;

        UILoadingPanel _Loading = UIManager.Instance.GetUIManagerPanel<UILoadingPanel>("UILoadingPanel");
        _Loading.SetScene(currentScene);
        _Loading.Show();
	}
}
