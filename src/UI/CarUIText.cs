/*
 * Sets the string shown by the Text component on this GameObject.
 */
using UnityEngine.UI;

/// <summary>
/// 文字元素
/// </summary>
public class CarUIText : CarUIBase
{
    public void SetText(string text)
    {
        GetComponent<Text>().text = text;
    }
}
