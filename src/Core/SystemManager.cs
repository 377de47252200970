/*
 * Forwards lifecycle calls to every registered system in registration order. Initialize empties
 * the list and registers UIManager.Instance, whose Init runs at once. Each per-frame and
 * application callback then walks the list, and Destroy calls each system's Destroy before
 * emptying the list, so the next Initialize starts clean.
 */
using System.Collections.Generic;

/// <summary>
/// 管理所有系统：GameInterface把生命周期转发到这里，再转发给每个系统
/// </summary>
public class SystemManager
{
    private List<SystemBase> mSystemList = new List<SystemBase>();

    public void Initialize()
    {
        mSystemList.Clear();
        RegisterSystem(UIManager.Instance);
    }
    private void RegisterSystem(SystemBase system)
    {
        mSystemList.Add(system);
        system.Init();
    }
    public void Update(float deltaTime)
    {
        // Iterates a copy of the list, so the loop is not disturbed if the list changes during a
        // system's callback.
        foreach (SystemBase system in mSystemList.ToArray())
        {
            system.Update(deltaTime);
        }
    }
    public void FixedUpdate(float deltaTime)
    {
        foreach (SystemBase system in mSystemList.ToArray())
        {
            system.FixedUpdate(deltaTime);
        }
    }
    public void LateUpdate(float deltaTime)
    {
        foreach (SystemBase system in mSystemList.ToArray())
        {
            system.LateUpdate(deltaTime);
        }
    }
    public void Destroy()
    {
        foreach (SystemBase system in mSystemList.ToArray())
        {
            system.Destroy();
        }
        mSystemList.Clear();
    }
    public void OnApplicationFocus(bool focusStatus)
    {
        foreach (SystemBase system in mSystemList.ToArray())
        {
            system.OnApplicationFocus(focusStatus);
        }
    }
    public void OnLevelGoingUnload()
    {
        foreach (SystemBase system in mSystemList.ToArray())
        {
            system.OnLevelGoingUnload();
        }
    }
}
