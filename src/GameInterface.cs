/*
 * Sets up SystemManager once through the first instance of this MonoBehaviour, then forwards
 * Unity's update, focus, quit and level-unload callbacks to it with the matching delta time. It
 * also starts coroutines for code that is not a MonoBehaviour.
 */
using UnityEngine;

/// <summary>
/// 所有系统都是在这个入口开始运作的
/// </summary>
public class GameInterface : MonoBehaviour
{
    private static GameInterface mInstance = null;
    public static GameInterface Instance
    {
        // Returns null until the first instance's Awake has run.
        get { return mInstance; }
    }
    public void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            SingletonNoMono<SystemManager>.Instance.Initialize();
        }
        // A later copy is removed, so only the first survives scene loads and forwards Update
        // calls.
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    public void DoCoroutine(MonoCoroutine coroutine, ParamTable table)
    {
        // The delegate is called with the table to build the enumerator, which then runs on this
        // object and stops if it is destroyed.
        StartCoroutine(coroutine(table));
    }
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        SingletonNoMono<SystemManager>.Instance.Update(deltaTime);
    }
    private void FixedUpdate()
    {
        float deltaTime = Time.fixedDeltaTime;
        // This uses the fixed timestep, not the frame time passed by Update and LateUpdate.
        SingletonNoMono<SystemManager>.Instance.FixedUpdate(deltaTime);
    }
    private void LateUpdate()
    {
        float deltaTime = Time.deltaTime;
        SingletonNoMono<SystemManager>.Instance.LateUpdate(deltaTime);
    }
    private void OnApplicationQuit()
    {
        SingletonNoMono<SystemManager>.Instance.Destroy();
    }
    private void OnApplicationFocus(bool focusStatus)
    {
        SingletonNoMono<SystemManager>.Instance.OnApplicationFocus(focusStatus);
    }
    public void OnLevelGoingUnload()
    {
        SingletonNoMono<SystemManager>.Instance.OnLevelGoingUnload();
    }
}
