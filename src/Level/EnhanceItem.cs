using UnityEngine;

/// <summary>
/// 轮播里的一项
/// </summary>
public class EnhanceItem : MonoBehaviour
{
    //居中时为true
    public virtual void SetSelectState(bool isCenter)
    {
    }
}
