/*
 * Plays one-shot sound effects, loaded by name from Resources/Sound, at the player's volume, and
 * skips them when muted. The object survives scene loads, and the last awakened instance is
 * exposed statically.
 */
using UnityEngine;

/// <summary>
/// 声音：按钮音效和界面音效，跟随玩家的静音和音量设置
/// </summary>
public class SetSounds : MonoBehaviour
{
    public static SetSounds instance;
    public AudioSource audioSource;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    //按钮音效
    public void OnButtom()
    {
        SetMusic("button");
    }

    public void SetMusic(string name)
    {
        PlayerScript playerScript = PlayerScript.GetInstance();
        if (playerScript.isMute)
        {
            return;
        }
        audioSource.volume = playerScript.soundVolume;
        // The clip is loaded on every call.
        audioSource.PlayOneShot(Resources.Load("Sound/" + name, typeof(AudioClip)) as AudioClip);
    }
}
