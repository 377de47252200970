/*
 * Drives the garage display by showing the role and car models that match the player's current
 * ids. It also shows the buy button when the player does not own the current role. Left and right
 * choices cycle ids within 1001 to 1006 by changing PlayerScript directly and redrawing. SaveDate
 * pushes the current ids through PlayerScript's change methods, and buying opens the role's gift
 * and redraws when that closes.
 */
using UnityEngine;

/// <summary>
/// 车库模型（models物体上）：显示当前角色和车辆的模型，主界面的购买按钮，左右切换角色和车辆
/// </summary>
public class RoleInit : MonoBehaviour
{
    public static RoleInit Instance;

    //按id-1001排列的角色模型和车辆模型
    public GameObject[] roleModels;
    public GameObject[] carModels;
    //主界面的购买按钮 (Gou)
    public GameObject gouButton;
    public UpdateDate updateDate;

    private PlayerScript playerScript;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// 显示当前角色和车辆的模型，角色没有解锁时显示购买按钮
    /// </summary>
    public void Init()
    {
        playerScript = PlayerScript.GetInstance();
        for (int i = 0; i < roleModels.Length; i++)
        {
            // Exactly one model is active, the one at index id - 1001; an id outside 1001 to 1006
            // hides them all.
            roleModels[i].SetActive(i == playerScript.curPlayer - 1001);
        }
        for (int i = 0; i < carModels.Length; i++)
        {
            carModels[i].SetActive(i == playerScript.curCar - 1001);
        }
        gouButton.SetActive(!playerScript.role[playerScript.curPlayer - 1001]);
    }

    /// <summary>
    /// 刷新车库的角色和车辆详情
    /// </summary>
    public void InfoInit()
    {
        updateDate.UpdateRole();
        updateDate.UpdateCar();
    }

    /// <summary>
    /// 保存当前选择的角色和车辆
    /// </summary>
    public void SaveDate()
    {
        playerScript.ChangeCurPlayer(playerScript.curPlayer);
        playerScript.ChangeCurCar(playerScript.curCar);
    }

    public void SetButtonHide()
    {
        gouButton.SetActive(false);
    }

    /// <summary>
    /// 购买当前角色：打开它的礼包 (角色1002到1006是礼包2到6)
    /// </summary>
    public void OnGouButtom()
    {
        // Role 1001 is owned from the start, so it has no gift. Role 1003, for example, opens gift
        // 3.
        if (playerScript.curPlayer > 1001)
        {
            UIManager.Instance.GiftClickSingle(playerScript.curPlayer - 1000, delegate (bool flag)
            {
                // Redraws whether or not the purchase succeeded, so the buy button reflects the
                // saved ownership.
                Init();
            });
        }
    }

    //1向左 2向右
    public void RoleChoose(int i)
    {
        playerScript.curPlayer = Step(playerScript.curPlayer, i);
        Init();
    }

    public void CarChoose(int i)
    {
        playerScript.curCar = Step(playerScript.curCar, i);
        Init();
    }

    //在1001到1006之间循环
    private int Step(int id, int i)
    {
        // Left adds 5, which is one step back modulo 6. For example, left from 1001 gives (0 + 5)
        // % 6 = 5, which is id 1006. Right from 1006 gives (5 + 1) % 6 = 0, which is id 1001.
        int index = (id - 1001 + (i == 1 ? 5 : 1)) % 6;
        return 1001 + index;
    }
}
