/*
 * Runs one task row. SetInfo caches the task's fixed text and rewards, and UpdateInfo copies them
 * to the UI, then finds the saved progress by id to set the counter, fill bar and state icon.
 * SetState swaps the icon, enables the claim button only for state 2, and reorders the row so
 * completed tasks come first and claimed ones last. The claim handler sets state 3, adds both
 * rewards to the player, saves, and may advance the guide.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskInfoSet : MonoBehaviour {
    public Text name;
    public Text des;
    public Image fill;
    public Text zuanNum;
    public Text goldNum;
    public Image state;
    public Text showNum;

    //暂存
    private int id;
    private string nameSave;
    private string desSave;
    /// <summary>
    /// Kept as a float so that progress divided by it gives a fraction.
    /// </summary>
    private float  maxNum;
    private string zuanNumSave;
    private string goldNumSave;
    private int    stateSave;
    private string show;

    private PlayerScript playerScript;
    // Use this for initialization
    void Start () {
        playerScript = PlayerScript.GetInstance();
    }
	
	// Update is called once per frame
	void Update () {
	}
    //设置任务固定信息
    public void SetInfo(int id ,string name ,string des ,float maxNum ,int zuan,int gold)
    {
        this.id       = id;
        this.nameSave = name;
        this.desSave  = des;
        this.maxNum = maxNum;
        this.zuanNumSave      = zuan.ToString();
        this.goldNumSave = gold.ToString();
    }
    //更新任务信息
    public void UpdateInfo()
    {
        if (playerScript == null)
        {
            playerScript = PlayerScript.GetInstance();
        }
        name.text = nameSave;
        des.text  = desSave;
        zuanNum.text = zuanNumSave;
        goldNum.text = goldNumSave;

        for(int i = 0; i < playerScript.saveTaskDate.Length; i++)
        {
            if (playerScript.saveTaskDate[i].id == id)
            {
                showNum.text = playerScript.saveTaskDate[i].num + "/" + maxNum;
                // Because maxNum is a float, progress 3 of 5 fills 0.6 rather than the integer
                // result 0.
                fill.fillAmount = playerScript.saveTaskDate[i].num / maxNum;
                SetState(playerScript.saveTaskDate[i].state);
            }
        }
        
    }
    //设置任务状态1未完成  2完成  3领取
    public void SetState(int i)
    {
        // State 2 moves the row to the top, and any other value except 1 is treated as claimed and
        // moves it to the bottom.
        string s = null;
        if (i == 1)
        {
            s = "DouLong/Task/weiwancheng";
            state.GetComponent<Button>().enabled = false;
        }
        else if(i == 2)
        {
            s = "DouLong/Task/wancheng";
            state.GetComponent<Button>().enabled = true;
            this.gameObject.transform.SetAsFirstSibling();
        }
        else
        {
            s = "DouLong/Task/lingqu";
            state.GetComponent<Button>().enabled = false;
            this.gameObject.transform.SetAsLastSibling();
        }
        state.sprite = Resources.Load(s.Trim(), typeof(Sprite)) as Sprite;
    }

    //按钮内容修改任务状态
    public void OnButtomChangeState()
    {
        stateSave = 3;
        SetState(stateSave);
        // SetTaskState writes state 3 into gameData between the reload and the single DateSave, so
        // the state and both rewards are stored together. The rewards are added to the in-memory
        // fields, which are then copied into gameData.
        playerScript.DateLoad();
        PlayerScript.GetInstance().SetTaskState(id, 3);
        playerScript.gold += int.Parse(goldNumSave);
        playerScript.zuan += int.Parse(zuanNumSave);
        playerScript.date.gameData.zuan = playerScript.zuan;
        playerScript.date.gameData.gold = playerScript.gold;
        playerScript.DateSave();
        SetSounds.instance.OnButtom();
        // At step JiuQiXinShou the object named XinShouScripts shows its next prompt. At
        // MainMenuToFuZhi the key first moves to TaskToPlay.
        if (playerScript.xinshou_key == (int)XinShouType.JiuQiXinShou)
            GameObject.Find("XinShouScripts").GetComponent <XinShouEvent>().OnXinshou16();
        //第二次领取奖励后去比赛
        if (playerScript.xinshou_key == (int)XinShouType.MainMenuToFuZhi)
        {
            playerScript.SetXinShouKey((int)XinShouType.TaskToPlay);
            GameObject.Find("XinShouScripts").GetComponent <XinShouEvent>().OnXinshou16();
        }
    }
}
