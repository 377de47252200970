/*
 * Builds and drives the level-select carousel. On Start it instantiates one prefab item per entry
 * in the player's checkpoint info, registers each with the scroll view, and fills it with map,
 * path name, lock flag, id and name. It then centres the view near the first locked level, builds
 * the view and hides the panel. UpdateInfo reopens the panel, sometimes after a gift popup, and
 * advances tutorial steps. OnButtom checks the chosen level's flag, and GoGame fills race data and
 * opens the loading panel.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

/// <summary>
/// 设制关卡
/// </summary>
public class SetCheckpoint : MonoBehaviour
{
    public GameObject checkpointPrefab;
    public GameObject[] xinshou3;
    public GameObject[] xinshou18;
    /// <summary>
    /// One Checkpoint component per entry of playerScript.checkpointInfo, in the same order; filled
    /// by CreatCheckpoint.
    /// </summary>
    Checkpoint[] checkpoint;
    public EnhanceScrollView enhanceScrollView;
    PlayerScript playerScript;

    int num = 0;
    int index;
    #region UGUI  
    void Awake()
    {
        playerScript = PlayerScript.GetInstance();
    }
    void Start()
    {
        Debug.LogError("Start setcheckpoint");
        this.CreatCheckpoint();
        this.enhanceView();
        // UpdateDate activated the parent during CreatCheckpoint, so this runs after the view is
        // built and leaves the panel hidden until UpdateInfo shows it again.
        transform.parent.gameObject.SetActive(false);
    }

    public void enhanceView()
    {
        enhanceScrollView.Create();
    }

    /// <summary>
    /// 生成关卡Item
    /// </summary>
    public void CreatCheckpoint()
    {
        // Re-fetches the singleton in case Awake got null or has not run yet.
        if(playerScript == null)
        {
            playerScript = PlayerScript.GetInstance();
        }
        int num = playerScript.checkpointInfo.Length;
        checkpoint = new Checkpoint[num];
        for (int i = 0; i < num; i++)
        {
            GameObject check = Instantiate(checkpointPrefab) as GameObject;
            check.transform.parent = transform;
            check.transform.localScale = Vector3.one;
            check.transform.localPosition = Vector3.zero;
            enhanceScrollView.listEnhanceItems.Add(check.GetComponent<EnhanceItem>());
            checkpoint[i] = check.GetComponent<Checkpoint>();
            // guanKaIsSuo must have at least as many entries as checkpointInfo; a false entry
            // marks a level not yet opened.
            bool lockguanka = playerScript.guanKaIsSuo[i];
            checkpoint[i].SetInfo(playerScript.checkpointInfo[i].ditu, playerScript.checkpointInfo[i].lujinName, lockguanka, playerScript.checkpointInfo[i].id.ToString(), playerScript.checkpointInfo[i].guankaName);
        }
        // Finds the first false flag from index 1 on, with index 0 skipped, to choose the starting
        // centre item. For example, flags [true,true,false] give i=2, so startCenterIndex=1 and
        // num=42; a first false at i=12 gives startCenterIndex=2. If every flag is true,
        // startCenterIndex keeps its preset value.
        for (int i = 1; i < playerScript.guanKaIsSuo.Length; i++)
        {
            if (!playerScript.guanKaIsSuo[i])
            {
                if (i <= 10)
                {
                    enhanceScrollView.startCenterIndex = i - 1;
                    this.num = i + 40;
                }
                else
                {
                    enhanceScrollView.startCenterIndex = i - 10;
                }
                break;
            }
        }


        UpdateDate();
    }

    void UpdateDate()
    {
        for (int i = 0; i < checkpoint.Length; i++)
        {
            checkpoint[i].UpdateInfo();
        }
        transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void UpdateInfo()
    {
        // chooseGuanka is 1-based; level 1 takes the tutorial branch below.
        if (PlayerScript.instance.chooseGuanka > 1)
        {
            if (PlayerScript.GetInstance().xinshou_key == 18)
            {
                PlayerScript.GetInstance().SetXinShouKey(19);
                xinshou18[0].SetActive(false);
                xinshou18[1].SetActive(false);
            }
            // When the level drop flag is 1, a gift popup is offered for the highest missing role,
            // checked from 5 down to 2, with gift id role index + 1. For example, role[5] owned
            // and role[4] not gives GiftClickSingle(5). The panel opens only in the popup's
            // callback. With all four owned, or the flag not 1, it opens at once.
            if(SingletonNoMono<SystemCaller>.Instance.DropClickInLevel_Function() == 1)
            {
                if (!PlayerScript.instance.role[5])
                {
                    UIManager.Instance.GiftClickSingle(6, (bool flag) =>
                   {
                       transform.parent.gameObject.SetActive(true);
                       MoveGuanKa();
                   });
                }
                else if (!PlayerScript.instance.role[4])
                {
                    UIManager.Instance.GiftClickSingle(5,(bool flag) =>
                   {
                       transform.parent.gameObject.SetActive(true);
                       MoveGuanKa();
                   });
                }
                else if(!PlayerScript.instance.role[3])
                {
                    UIManager.Instance.GiftClickSingle(4,(bool flag) =>
                   {
                       transform.parent.gameObject.SetActive(true);
                       MoveGuanKa();
                   });
                }
                else if(!PlayerScript.instance.role[2])
                {
                    UIManager.Instance.GiftClickSingle(3,(bool flag) =>
                   {
                       transform.parent.gameObject.SetActive(true);
                       MoveGuanKa();
                   });
                }
                else
                {
                    transform.parent.gameObject.SetActive(true);
                    MoveGuanKa();
                }
            }
            else
            {
                transform.parent.gameObject.SetActive(true);
                MoveGuanKa();
            }
        }
        else
        {
            // Tutorial step 1 becomes 2 and the level-select guides are shown; CloseCheckpoint
            // reverts this step if the player leaves.
            if (PlayerScript.GetInstance().xinshou_key == 1)
            {
                PlayerScript.GetInstance().SetXinShouKey(2);
                xinshou3[0].SetActive(true);
                xinshou3[1].SetActive(true);
                GameObject.Find("XinShouScripts").GetComponent<XinShouEvent>().SetGuanka();
            }
            transform.parent.gameObject.SetActive(true);
            MoveGuanKa();
        }
    }

    public void MoveGuanKa()
    {
        // This stores the first index from 1 with a false entry. If none is false, index is
        // unchanged.
        for (int i = 1; i < playerScript.guanKaIsSuo.Length; i++)
        {
            if (!playerScript.guanKaIsSuo[i])
            {
                index = i;
                break;
            }
        }

    }
    void MoveKa()
    {
        Debug.LogError("MoveKa");
    }
    /// <summary>
    /// 确定
    /// </summary>
    public void OnButtom()
    {
        PlayerScript.GetInstance().isVictory_flag = false;
        // chooseGuanka is 1-based, hence the -1 when indexing the flag array.
        if (!playerScript.guanKaIsSuo[PlayerScript.GetInstance().chooseGuanka - 1])//未开启
        {
            TipPanel tips = UIManager.Instance.GetUIManagerPanel<TipPanel>("UITipPanel");
            tips.Setdata(TipType.Confirm, "需要通过前面关卡才会开启！");
            tips.Show();
        }
        else//已开启
        {
            GoGame();
        }
    }
    public void GoGame()
    {
        string map = null;
        int circle = 0;

        // Looks up the map and lap count by level id; the last match wins, and with no match map
        // stays null and circle stays 0.
        for (int i = 0; i < playerScript.checkpointInfo.Length; i++)
        {
            if (playerScript.checkpointInfo[i].id == PlayerScript.GetInstance().chooseGuanka)
            {
                map = playerScript.checkpointInfo[i].map;
                circle = playerScript.checkpointInfo[i].circle;
            }
        }

        // Slot 0 is the player at rank 1; curCar - 1001 turns a car id into a saveCarDate index,
        // so car ids start at 1001.
        playerScript.GameCarDateUpdate(0, playerScript.curCar, playerScript.curPlayer, playerScript.saveCarDate[playerScript.curCar - 1001].lv, playerScript.playerName, 1);//游戏背包数据更新
        playerScript.circle = circle;
        // Fills five opponents in slots 11 to 15 with ranks 2 to 6. Random.Range with ints
        // excludes the maximum, so car and role ids fall in 1001 to 1005. Each uses the player's
        // car level.
        for (int i = 1; i < 6; i++)
        {
            int carpic = UnityEngine.Random.Range(1001, 1006);
            int rolepic = UnityEngine.Random.Range(1001, 1006);
            playerScript.GameCarDateUpdate(i + 10, carpic, rolepic, playerScript.saveCarDate[playerScript.curCar - 1001].lv, playerScript.GetRoleName(), i + 1);//游戏排行榜数据更新；
        }
        playerScript.gamekey = 1;
        if (playerScript.xinshou_key == 2)
        {
            playerScript.SetXinShouKey(3);
        }
        // From tutorial key 10 on, level 1 loads the fixed map "1003" instead of its table map.
        if (playerScript.xinshou_key >= 10 && PlayerScript.GetInstance().chooseGuanka == 1)
        {
            map = "1003";//二次新手路径
        }
        Debug.LogError("chooseGuanka=" + PlayerScript.GetInstance().chooseGuanka + "  map=" + map);

        // Both branches show the loading panel with the same map; with the game drop flag at 1
        // this waits for the gift popup callback.
        if(SingletonNoMono<SystemCaller>.Instance.DropClickInGame_Function() == 1)
        {
            UIManager.Instance.GiftClickSingle(9, (bool Dflag) =>
           {
               UILoadingPanel uilp = UIManager.Instance.GetUIManagerPanel<UILoadingPanel>("UILoadingPanel");
               uilp.SetScene(map);
               uilp.Show();
           });
        }
        else
        {
            UILoadingPanel uilp = UIManager.Instance.GetUIManagerPanel<UILoadingPanel>("UILoadingPanel");
            uilp.SetScene(map);
            uilp.Show();
        }
        // Runs immediately, even when the loading panel is still waiting on the gift popup.
        SingletonNoMono<SystemCaller>.Instance.StartLevel(PlayerScript.GetInstance().chooseGuanka.ToString());
    }
    ///<summary>
    ///关闭
    ///</summary>
    public void CloseCheckpoint()
    {
        transform.parent.gameObject.SetActive(false);
        // Key 2 means the player opened level select in the tutorial but backed out, so the step
        // drops back to 1 and the guides are hidden.
        if (playerScript.xinshou_key == 2)
        {
            xinshou3[0].SetActive(false);
            xinshou3[1].SetActive(false);
            PlayerScript.GetInstance().SetXinShouKey(1);
            GameObject.Find("XinShouScripts").GetComponent<XinShouEvent>().SetMain_UI(playerScript.xinshou_key);
        }
        if (playerScript.xinshou_key == 19)
        {
            GameObject.Find("XinShouScripts").GetComponent<XinShouEvent>().SetMain_UI(playerScript.xinshou_key);
        }
    }
    #endregion
}
