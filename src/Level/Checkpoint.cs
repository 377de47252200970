/*
 * Level card in the carousel. SetInfo stores the id, the display name and the open state, and
 * renames the object to the id. UpdateInfo shows the name, plus the lock when the level is closed.
 * Becoming centered records the id as the chosen level.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡卡片：关卡名和锁，居中时成为选择的关卡
/// </summary>
public class Checkpoint : EnhanceItem
{
    public Text nameText;
    //未开启时显示
    public GameObject suo;
    //居中时显示
    public GameObject select;

    private int mId;
    private string mName;
    private bool mIsOpen;

    public void SetInfo(string ditu, string lujinName, bool isOpen, string id, string guankaName)
    {
        // Throws if the id text is not an integer.
        mId = int.Parse(id);
        mName = guankaName;
        mIsOpen = isOpen;
        gameObject.name = id;
    }

    public void UpdateInfo()
    {
        nameText.text = mName;
        suo.SetActive(!mIsOpen);
    }

    public override void SetSelectState(bool isCenter)
    {
        select.SetActive(isCenter);
        if (isCenter)
        {
            PlayerScript.GetInstance().chooseGuanka = mId;
        }
    }
}
