/*
 * Shows or hides a set of objects and swaps the sprite on a set of images, based on two string
 * flags read from the PlayerScript singleton. InfoZifei and InfoButton must be called by other
 * code, since Start does nothing.
 */
using UnityEngine;
using DG.Tweening;
public class Libao_zifei : MonoBehaviour
{
    public GameObject[] libao_gold;
    public UnityEngine.UI.Image[] libao_button;
    void Start()
    {
    }
    public void InfoZifei() {
        bool isShow = false;
        // The match is exact and case-sensitive, so any other value hides every object.
        if (PlayerScript.GetInstance().SDK_ShowLibao == "true") {
            isShow = true;
        }
        for (int i = 0; i < libao_gold.Length; i++) {
            libao_gold[i].SetActive(isShow);
        }

    }

    public void InfoButton()
    {

        string buttonKey = string.Empty;
        if (PlayerScript.GetInstance().SDK_ButtonKey == "1")
        {
            // 立即购买
            buttonKey = "lijigoumai-libao";
        }
        else if (PlayerScript.GetInstance().SDK_ButtonKey == "2")
        {
            // 立即领取
            buttonKey = "lijilingqu-libao";
        }
        else
        {
            // 立即抢购
            buttonKey = "lijiqianggou-libao";
        }
        for (int i = 0; i < libao_button.Length; i++)
        {
            // If the sprite isn't found, the load returns null and the Image falls back to its
            // normal sprite.
            libao_button[i].overrideSprite = Resources.Load("DouLong/LiBao/" + buttonKey, typeof(Sprite)) as Sprite;
        }
    }





}
