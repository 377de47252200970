/*
 * Base behaviour for UI pages and elements: Create runs OnCreate only on its first call, Show
 * activates the GameObject and then runs OnShow, and Hide runs OnHide and then deactivates.
 * Subclasses override those three hooks. GetElement and AddElement find a child by path or clone a
 * template beside it, adding the requested component when it is missing.
 */
using UnityEngine;

/// <summary>
/// 所有界面和界面元素的基类：创建一次，显示和隐藏，按路径取子元素
/// </summary>
public class CarUIBase : MonoBehaviour
{
    private bool mIsCreated = false;
    private bool mIsShow = false;
    private string mPageName;

    public string pPageName
    {
        get { return mPageName; }
        set { mPageName = value; }
    }
    public bool pIsShow
    {
        get { return mIsShow; }
    }

    /// <summary>
    /// 每次取界面都会调用，只有第一次执行OnCreate
    /// </summary>
    public void Create()
    {
        if (mIsCreated)
        {
            return;
        }
        mIsCreated = true;
        OnCreate();
    }
    public void Show()
    {
        // The object is activated and mIsShow is set before OnShow runs, so an OnShow that calls
        // Hide, as UILoadingPanel's does, leaves pIsShow false.
        SetActive(true);
        mIsShow = true;
        OnShow();
    }
    public void Hide()
    {
        mIsShow = false;
        OnHide();
        SetActive(false);
    }
    /// <summary>
    /// This changes only the GameObject; pIsShow stays in step only through Show and Hide.
    /// </summary>
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    protected virtual void OnCreate()
    {
    }
    protected virtual void OnShow()
    {
    }
    protected virtual void OnHide()
    {
    }

    /// <summary>
    /// 按路径取子物体上的元素，没有这个组件时加上
    /// </summary>
    public T GetElement<T>(string path) where T : Component
    {
        // A path that is not found logs an error and returns null, so callers must check the
        // result.
        Transform child = transform.Find(path);
        if (child == null)
        {
            Debug.LogError(name + " 找不到 " + path);
            return null;
        }
        T element = child.GetComponent<T>();
        if (element == null)
        {
            element = child.gameObject.AddComponent<T>();
        }
        return element;
    }

    /// <summary>
    /// 复制模板，放在模板旁边并改名
    /// </summary>
    public T AddElement<T>(GameObject template, string elementName) where T : Component
    {
        GameObject go = Instantiate(template);
        go.name = elementName;
        // Passing false keeps the clone's local position, rotation and scale as they are instead
        // of recomputing them to hold its world position.
        go.transform.SetParent(template.transform.parent, false);
        T element = go.GetComponent<T>();
        if (element == null)
        {
            element = go.AddComponent<T>();
        }
        return element;
    }
}
