/*
 * Rotates the player car about the vertical axis each frame at turnSpeed degrees per second, in
 * the direction last set by the buttons. At 60 and a 0.02 s frame, that is 1.2 degrees.
 */
using UnityEngine;

/// <summary>
/// 手机按钮转向：按住左右转，松开停止
/// </summary>
public class MobileControl : MonoBehaviour
{
    public float turnSpeed = 60;
    private float mSteer;

    public void Left()
    {
        mSteer = -1;
    }
    public void Right()
    {
        mSteer = 1;
    }
    public void Release()
    {
        mSteer = 0;
    }

    void Update()
    {
        GameManager.GetInstance()._PlayerCar.transform.Rotate(Vector3.up, mSteer * turnSpeed * Time.deltaTime);
    }
}
