/*
 * Sets the sprite on the Image component of the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片元素
/// </summary>
public class CarUIImage : CarUIBase
{
    public void SetSprit(Sprite sprite)
    {
        GetComponent<Image>().sprite = sprite;
    }
}
