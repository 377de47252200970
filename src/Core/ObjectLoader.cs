/*
 * Wraps a Resources prefab in a ResGameObject, or returns null when the path has no GameObject.
 */
using UnityEngine;

/// <summary>
/// 从Resources加载预制体
/// </summary>
public class ObjectLoader
{
    /// <summary>
    /// 没有这个预制体时返回null
    /// </summary>
    public static ResGameObject LoadGameObject(string path, bool isSync)
    {
        // The as cast gives null when the asset is missing or is not a GameObject.
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        return new ResGameObject(prefab);
    }
}

/// <summary>
/// 加载出的预制体，实例化后Destroy释放引用
/// </summary>
public class ResGameObject
{
    private GameObject mPrefab;
    public GameObject pPrefab
    {
        get { return mPrefab; }
    }
    public ResGameObject(GameObject prefab)
    {
        mPrefab = prefab;
    }
    public void Destroy()
    {
        // Only drops this wrapper's reference. The prefab itself is not unloaded.
        mPrefab = null;
    }
}
