using UnityEngine;

/// <summary>
/// 关卡管理：玩家的赛车
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager mInstance;

    public GameObject _PlayerCar;

    public static GameManager GetInstance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
    }
}
