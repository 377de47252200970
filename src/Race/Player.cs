/*
 * Tracks the player car's timed nitro and shield. Starting either one sets its flag and shows its
 * effect, and a delayed Invoke clears both after the given seconds.
 */
using UnityEngine;

/// <summary>
/// 玩家赛车：氮气和护盾持续期间对应的key为true
/// </summary>
public class Player : MonoBehaviour
{
    private static Player mInstance;

    /// <summary>
    /// GameManager reads this flag to boost race speed.
    /// </summary>
    public bool item_danqikey;
    public bool item_hundunkey;
    public GameObject danqiEffect;
    public GameObject hudunEffect;

    public static Player GetInstance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
    }

    public void Danqi(float time)
    {
        item_danqikey = true;
        danqiEffect.SetActive(true);
        // A second call while active schedules another end, but the first scheduled end still
        // fires at its own time.
        Invoke("DanqiEnd", time);
    }
    void DanqiEnd()
    {
        item_danqikey = false;
        danqiEffect.SetActive(false);
    }

    public void Hudun(float time)
    {
        item_hundunkey = true;
        hudunEffect.SetActive(true);
        Invoke("HudunEnd", time);
    }
    void HudunEnd()
    {
        item_hundunkey = false;
        hudunEffect.SetActive(false);
    }
}
