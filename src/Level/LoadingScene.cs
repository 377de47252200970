/*
 * Waits one second after the scene starts, then loads the scene named by PlayerScript's
 * loadingname.
 */
using UnityEngine;

/// <summary>
/// Loading场景：显示一秒后加载StartButtom留下的场景
/// </summary>
public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        Invoke("Load", 1f);
    }

    void Load()
    {
        Application.LoadLevel(PlayerScript.GetInstance().loadingname);
    }
}
