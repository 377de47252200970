/// <summary>
/// 系统基类，由SystemManager统一初始化、更新和销毁
/// </summary>
public class SystemBase
{
    /// <summary>
    /// Init, Destroy and Update are fixed wrappers. Subclasses override the protected On hooks, and
    /// the other three methods are virtual and empty.
    /// </summary>
    public void Init()
    {
        OnSystemInit();
    }
    public void Destroy()
    {
        OnSystemDestroy();
    }
    public void Update(float deltaTime)
    {
        OnUpdate(deltaTime);
    }
    public virtual void FixedUpdate(float deltaTime)
    {
    }
    public virtual void LateUpdate(float deltaTime)
    {
    }
    public virtual void OnApplicationFocus(bool focusStatus)
    {
    }
    public virtual void OnLevelGoingUnload()
    {
    }
    protected virtual void OnSystemInit()
    {
    }
    protected virtual void OnSystemDestroy()
    {
    }
    protected virtual void OnUpdate(float deltaTime)
    {
    }
}
