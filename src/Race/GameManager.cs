/*
 * Runs a race as a distance model. While racing, each frame adds the player's configured speed,
 * multiplied by 1.5 during nitro, to the distance and adds the frame time to the elapsed time.
 * Once the distance reaches lap count times lapLength, RaceEnd ranks the player's real time
 * against computed times for the other cars. It then fills the shared ranking list, opens the next
 * level, records task progress, saves, and shows the ranking panel.
 */
using UnityEngine;

/// <summary>
/// 关卡管理：玩家的赛车，比赛（选了关卡才有），跑完圈数后排名结算
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager mInstance;

    public GameObject _PlayerCar;
    //一圈的长度
    public float lapLength = 1000;

    private bool mRacing;
    private float mRaceTime;
    private float mDistance;

    public static GameManager GetInstance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        //从选关界面进入时gamekey为1，其它情况只是开车
        mRacing = PlayerScript.GetInstance().gamekey == 1;
    }

    void Update()
    {
        if (!mRacing)
        {
            return;
        }
        PlayerScript playerScript = PlayerScript.GetInstance();
        // Entry 0 of gameCarDate is the player's car.
        float speed = playerScript.gameCarDate[0].speed;
        //氮气加速1.5倍
        if (Player.GetInstance().item_danqikey)
        {
            speed *= 1.5f;
        }
        mRaceTime += Time.deltaTime;
        mDistance += speed * Time.deltaTime;
        if (mDistance >= playerScript.circle * lapLength)
        {
            RaceEnd(playerScript);
        }
    }

    /// <summary>
    /// 比赛结束：按用时排名，通关，存档，显示排名界面
    /// </summary>
    void RaceEnd(PlayerScript playerScript)
    {
        // Cleared first, so Update stops and RaceEnd runs only once per race.
        mRacing = false;
        float[] times = new float[playerScript.gameCarDate.Length];
        int[] order = new int[times.Length];
        for (int i = 0; i < times.Length; i++)
        {
            // Other cars are timed as total distance over their speed. For example, 3 laps of 1000
            // at speed 50 gives 60 seconds.
            times[i] = i == 0 ? mRaceTime : playerScript.circle * lapLength / playerScript.gameCarDate[i].speed;
            order[i] = i;
        }
        // A clone is sorted as the keys, so times stays indexed by car while order becomes car
        // indices from fastest to slowest.
        System.Array.Sort((float[])times.Clone(), order);

        GlobalInfo.Instance.PaiMingList.Clear();
        foreach (int i in order)
        {
            // Whole hundredths of a second. For example, 75.43 s gives 7543, shown as 01, 15 and
            // 43.
            int millSec = (int)(times[i] * 100);
            PaiMingForInfo info = new PaiMingForInfo();
            info.Name = playerScript.gameCarDate[i].name;
            info.Minute = (millSec / 6000).ToString("00");
            info.Second = (millSec / 100 % 60).ToString("00");
            info.MillSec = (millSec % 100).ToString("00");
            GlobalInfo.Instance.PaiMingList.Add(info);
        }

        //跑完即通关：开启下一关
        playerScript.GuanKaKey(true);
        playerScript.SetTaskSaveInfo(TaskType.TongGuan, 1);
        // The player won if their index sorts first.
        if (order[0] == 0)
        {
            playerScript.SetTaskSaveInfo(TaskType.DiYiMing, 1);
        }
        playerScript.DateSave();
        UIManager.Instance.GetUIManagerPanel<PaiMingPanel>("PaiMingPanel").Show();
    }
}
