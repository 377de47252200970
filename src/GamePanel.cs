/*
 * In-race HUD. Awake sets the static Instance, binds the pause, steering and three item buttons,
 * and subscribes InfoRefresh to PlayerData changes; OnDestroy removes that subscription. Start
 * caches MobileControl, ItemManager and the player car transform, which the steering and item
 * handlers use. Each item button checks its PlayerScript count, consumes one and asks ItemManager
 * to apply an item id to the player. Two coroutines wait, freeze time with Time.timeScale 0 and
 * open gift 14; the gift callback restores the scale. One coroutine starts from Start and the
 * other starts when isTriggerDropE is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GamePanel: CarUIBase
{
    CarUIButton pauseBtn;
    CarUIButton LeftBtn;
    CarUIButton RightBtn;

    CarUIButton Item_Daodan;
    CarUIButton Item_Danqi;
    CarUIButton Item_HunDun;

    CarUIText daodan_number;
    CarUIText danqi_number;
    CarUIText hundu_number;

    MobileControl _mc;
    Transform _player;
    ItemManager _itemManager;

    /// <summary>
    /// Holds whichever instance ran Awake most recently.
    /// </summary>
    private static GamePanel mInstance = null;
    public static GamePanel Instance { get { return mInstance; } }

     /// <summary>
     /// Update polls this flag once per frame. Setting it true requests one IDropE check, and
     /// Update clears it again.
     /// </summary>
     public  bool isTriggerDropE { set; get; }

    void Awake()
    {
        mInstance = this;

        isTriggerDropE = false;

        pauseBtn = GetElement<CarUIButton>("Button");
        pauseBtn.onBindEventClick(ButtonClick);

        LeftBtn = GetElement<CarUIButton>("Button_Left");
        LeftBtn.SetButtonAudio(false);
        // Pressing a steering button steers, and releasing it calls Release, so every press needs
        // a matching up event.
        LeftBtn.onBindEventDown(ButtonClickLeftDown);
        LeftBtn.onBindEventUp(ButtonClickLeftUp);

       RightBtn = GetElement<CarUIButton>("Button_Right");
        RightBtn.SetButtonAudio(false);
        RightBtn.onBindEventDown(ButtonClickRightDown);
        RightBtn.onBindEventUp(ButtonClickRightUp);

        Item_Daodan = GetElement<CarUIButton>("Item_daodan");
        Item_Daodan.onBindEventClick(ButtonClick);

        Item_Danqi = GetElement<CarUIButton>("Item_Danqi");
        Item_Danqi.onBindEventClick(ButtonClick);

        Item_HunDun = GetElement<CarUIButton>("Item_HunDun");
        Item_HunDun.onBindEventClick(ButtonClick);

        daodan_number = GetElement<CarUIText>("Item_daodan/Imagenum/daodan_number");
        danqi_number = GetElement<CarUIText>("Item_Danqi/Imagenum/danqi_number");
        hundu_number = GetElement<CarUIText>("Item_HunDun/Imagenum/hundu_number");

        // Must stay paired with the UnWatch in OnDestroy, or the watcher keeps calling into a
        // destroyed panel.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayerData, InfoRefresh);
    }
    void Start()
    {
        _mc = FindObjectOfType<MobileControl>();
        // Requires GameManager's player car to exist by the time Start runs.
        _player = GameManager.GetInstance()._PlayerCar.transform;
        _itemManager = FindObjectOfType<ItemManager>();

        // Fills the item counts at start; later changes arrive through InfoRefresh.
        SkillRefresh();

        // Starts only when chooseGuanka is above 1 and DropGaming_Function returns 1.
        if(PlayerScript.instance.chooseGuanka > 1 && SingletonNoMono<SystemCaller>.Instance.DropGaming_Function() == 1)
            StartCoroutine(IDropGaming());
    }

    void Update()
    {
        if (isTriggerDropE )
        {
            // Cleared before the check, so each request leads to at most one IDropE, even when
            // DropE_Function does not return 1.
            isTriggerDropE = false;

            if (SingletonNoMono<SystemCaller>.Instance.DropE_Function() == 1)
            {
                StartCoroutine(IDropE());
            }
        }
    }

    void OnDestroy()
    {
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayerData, InfoRefresh);
    }

    private void ButtonClickLeftDown(GameObject go)
    {
        _mc.Left();
    }
    private void ButtonClickLeftUp(GameObject go)
    {
        _mc.Release();
    }
    
    private void ButtonClickRightDown(GameObject go)
    {
        _mc.Right();
    }
    private void ButtonClickRightUp(GameObject go)
    {
        _mc.Release();
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(pauseBtn.name))
        {
            PausePanel panel = UIManager.Instance.GetUIManagerPanel<PausePanel>("UIPausePanel");
            panel.Show();
        }
        else if (go.name.Equals(Item_Daodan.name))
        {
            UseItem_daodan();
        }

        else if (go.name.Equals(Item_Danqi.name))
        {
            UseItem_danqi();
        }

        else if (go.name.Equals(Item_HunDun.name))
        {
            UseItem_Hudun();
        }
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void Item(int id)
    {
        _itemManager.UseItem(id, _player);
    }

    /// <summary>
    /// 使用导弹免死金牌
    /// </summary>
    public void UseItem_daodan()
    {
        // With a count of zero, shows a tip that auto-hides and consumes nothing.
        if (PlayerScript.GetInstance().daodan == 0)
        {
            TipPanel panel = UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel");
            panel.Setdata(TipType.Confirm, "已经用完了！");
            panel.Show();
            panel.AutoHide(1);
            return;
        }
        // Inventory slot 2 maps to ItemManager id 0. The other buttons map slot 1 to id 3 and slot
        // 3 to id 1, so these pairs must be kept in step.
        PlayerScript.GetInstance().UseItem(2, 1);
        Item(0);
    }
    /// <summary>
    /// 使用氮气加速
    /// </summary>
    public void UseItem_danqi()
    {
        if (PlayerScript.GetInstance().danqi == 0)
        {
            TipPanel panel = UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel");
            panel.Setdata(TipType.Confirm, "已经用完了！");
            panel.Show();
            panel.AutoHide(1);
            return;
        }
        // Returns without consuming while Player's item_danqikey is set.
        if (Player.GetInstance().item_danqikey) return;
        PlayerScript.GetInstance().UseItem(1, 1);
        Item(3);
    }
    /// <summary>
    /// 使用护盾
    /// </summary>
    public void UseItem_Hudun()
    {
        if (PlayerScript.GetInstance().hudun == 0)
        {
            TipPanel panel = UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel");
            panel.Setdata(TipType.Confirm, "已经用完了！");
            panel.Show();
            panel.AutoHide(1);
            return;
        }
        // Returns without consuming while Player's item_hundunkey is set.
        if (Player.GetInstance().item_hundunkey) return;
        PlayerScript.GetInstance().UseItem(3, 1);
        Item(1);
    }

    /// <summary>
    /// 数据刷新
    /// </summary>
    void InfoRefresh(object Parameter)
    {
        SkillRefresh();
    }
    /// <summary>
    /// 刷新技能按钮
    /// </summary>
    void SkillRefresh()
    {
        // Writes the raw PlayerScript counts as text.
        daodan_number.SetText(PlayerScript.GetInstance().daodan.ToString());
        danqi_number.SetText(PlayerScript.GetInstance().danqi.ToString());
        hundu_number.SetText(PlayerScript.GetInstance().hudun.ToString());
    }
    /// <summary>
    /// 延时弹出礼包提示
    /// </summary>
    IEnumerator IDropE()
    {
        // WaitForSeconds counts scaled time, so the 3-second delay stretches or shrinks if
        // Time.timeScale changes meanwhile.
        yield return new WaitForSeconds(3);

        Time.timeScale = 0;
        // Time stays frozen until this callback runs, and it restores scale 1 whatever Dflag
        // holds.
        UIManager.Instance.GiftClickSingle(14, (Dflag) =>
        {
            Time.timeScale = 1;
        });
    }

    /// <summary>
    /// 延时弹出礼包提示
    /// </summary>
    IEnumerator IDropGaming()
    {
        // Longer scaled delay than IDropE: 7.5 seconds at scale 1.
        yield return new WaitForSeconds(7.5f);

        Time.timeScale = 0;
        UIManager.Instance.GiftClickSingle(14, (Dflag) =>
        {
            Time.timeScale = 1;
        });
    }
}
