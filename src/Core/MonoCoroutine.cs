/*
 * Defines the coroutine shape that GameInterface.DoCoroutine runs, and the ParamTable that carries
 * its arguments by string key.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 交给GameInterface.DoCoroutine运行的协程
/// </summary>
public delegate IEnumerator MonoCoroutine(ParamTable table);

/// <summary>
/// 协程的参数表
/// </summary>
public class ParamTable
{
    private Dictionary<string, object> mParams = new Dictionary<string, object>();

    public void AddParam(string key, object value)
    {
        // An existing key is overwritten.
        mParams[key] = value;
    }
    public T GetParam<T>(string key)
    {
        object value;
        if (mParams.TryGetValue(key, out value))
        {
            // A stored value of another type throws InvalidCastException. For example, a boxed int
            // read as long fails.
            return (T)value;
        }
        return default(T);
    }
}
