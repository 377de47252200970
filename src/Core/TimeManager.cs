/*
 * Exposes Unity's frame delta time through a static property.
 */
using UnityEngine;

/// <summary>
/// 游戏时间
/// </summary>
public class TimeManager
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}
