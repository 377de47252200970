/*
 * Builds one task row per entry of PlayerScript.taskDate under this object, keeps each row's
 * TaskInfoSet, and refreshes them on request. It also shows or hides a background panel. While the
 * guide is at certain steps, it moves PlayerScript.xinshou_key to the next step and tells the
 * XinShouEvent. CreatInit must run before SetTaskInfo, because SetTaskInfo walks the array that
 * CreatInit fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatTask : MonoBehaviour {
    public GameObject bg;
    public GameObject task;
    public GameObject grid;
    //任务信息来源
    TaskInfoSet[] taskInfoSet;
    private PlayerScript playerScript;
    public XinShouEvent xinshou;
    /// <summary>
    /// Running count of rows created, used to size the grid; CreatInit adds to it without resetting
    /// it.
    /// </summary>
    private int all = 0;
    // Use this for initialization
    void Start () {
        playerScript = PlayerScript.GetInstance();
    }
	
    //创建任务物体
    public void CreatInit()
    {
        // Start may not have run yet when CreatInit is called, so the singleton is fetched here as
        // well.
        if (playerScript == null)
        {
            playerScript = PlayerScript.GetInstance();
        }
        taskInfoSet = new TaskInfoSet[playerScript.taskDate.Length];
        for (int i = 0;i< playerScript.taskDate.Length; i++)
        {
            GameObject temp = Instantiate(task);
            temp.transform.parent = gameObject.transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            taskInfoSet[i] = temp.GetComponent<TaskInfoSet>();
            all++;
            taskInfoSet[i].SetInfo(playerScript.taskDate[i].id, playerScript.taskDate[i].name, playerScript.taskDate[i].des, playerScript.taskDate[i].num, playerScript.taskDate[i].zuanAward, playerScript.taskDate[i].goldAward);
        }
        // Each row takes 150 units of grid height; with 12 tasks the grid becomes 920 by 1800.
        grid.GetComponent<RectTransform>().sizeDelta = new Vector2(920, all * 150);
    }

    //更新任务情况
    public void SetTaskInfo()
    {
        for(int i = 0; i < taskInfoSet.Length; i++)
        {
            taskInfoSet[i].UpdateInfo();
        }

        // At guide step MainMenuToFuZhi, refreshing the list also moves the guide on.
        if(playerScript.xinshou_key == (int)XinShouType.MainMenuToFuZhi)
        {
            xinshou.OnXinshou15();
        }
    }

    public void ShowBg()
    {
        bg.SetActive(true);
    }

    public void CloseBg()
    {
        bg.SetActive(false);

        print(playerScript.xinshou_key+"sdsdsd");
        // Closing at step JiuQiXinShou moves the guide to MainMenuToFuZhi, redraws the main UI for
        // that step and hides both xinshou_16 objects.
        if (playerScript.xinshou_key == (int)XinShouType.JiuQiXinShou)
        {
            playerScript.SetXinShouKey((int)XinShouType.MainMenuToFuZhi);
            xinshou.SetMain_UI(playerScript.xinshou_key);
            xinshou.xinshou_16[0].SetActive(false);
            xinshou.xinshou_16[1].SetActive(false);
        }

        if (playerScript.xinshou_key == (int)XinShouType.TaskToPlay)
        {
            playerScript.SetXinShouKey((int)XinShouType.XinshouKaiShi);
            xinshou.SetMain_UI(playerScript.xinshou_key);

        }
    }
}
