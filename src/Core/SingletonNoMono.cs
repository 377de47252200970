/// <summary>
/// 不挂在物体上的单例，第一次使用时创建
/// </summary>
public class SingletonNoMono<T> where T : class, new()
{
    /// <summary>
    /// Static per closed type, so each T has its own instance, created on the first read of
    /// Instance.
    /// </summary>
    private static T mInstance = null;
    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}
