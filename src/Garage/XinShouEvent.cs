/*
 * Shows tutorial hints. On start it moves a new save from step 0 to step 1, then activates only
 * the main-menu hint whose index equals the saved step. SetGuanka hides every main hint and shows
 * the level-start hint. The two task-screen methods switch between the reward hints and the close
 * hints.
 */
using UnityEngine;

/// <summary>
/// 新手引导 (XinShouScripts物体)：每一步显示这一步的引导物体，隐藏其它的
/// </summary>
public class XinShouEvent : MonoBehaviour
{
    //主界面的引导物体，下标是引导步骤，没有引导的步骤为空
    public GameObject[] mainGuides;
    //任务界面：领取奖励
    public GameObject[] xinshou_15;
    //任务界面：关闭
    public GameObject[] xinshou_16;
    //选关界面：开始比赛
    public GameObject guanka;

    void Start()
    {
        // 新游戏第一次进入主界面时开始引导
        PlayerScript playerScript = PlayerScript.GetInstance();
        if (playerScript.xinshou_key == 0)
        {
            // The step is written through PlayerScript before display, so the hint shown below is
            // for step 1.
            playerScript.SetXinShouKey(1);
        }
        SetMain_UI(playerScript.xinshou_key);
    }

    public void SetMain_UI(int key)
    {
        for (int i = 0; i < mainGuides.Length; i++)
        {
            if (mainGuides[i] != null)
            {
                // A key of -1, or one past the array, leaves every main hint hidden, which is how
                // SetGuanka clears them.
                mainGuides[i].SetActive(i == key);
            }
        }
        guanka.SetActive(false);
    }

    public void SetGuanka()
    {
        SetMain_UI(-1);
        guanka.SetActive(true);
    }

    public void OnXinshou15()
    {
        SetActive(xinshou_15, true);
        SetActive(xinshou_16, false);
    }

    public void OnXinshou16()
    {
        SetActive(xinshou_15, false);
        SetActive(xinshou_16, true);
    }

    private void SetActive(GameObject[] guides, bool isActive)
    {
        for (int i = 0; i < guides.Length; i++)
        {
            guides[i].SetActive(isActive);
        }
    }
}
