/*
 * On Start, applies order as a sorting order: to a Canvas, added if missing, when isUI is set,
 * otherwise to every child Renderer.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{

	public int order;
    //---是否为UI显示，默认为true
    public bool isUI = true;
	// Use this for initialization
	void Start ()
	{
        //---是UI就挂载Canvas，不是就设置子物体Renderer的层级
		if (isUI) {
			Canvas uiOrder = GetComponent<Canvas> ();
            //---判断是否挂载，无则挂载
			if (uiOrder == null){
				uiOrder = gameObject.AddComponent<Canvas>(); 
			}
			// Without this, a nested Canvas keeps its parent's order and ignores sortingOrder.
			uiOrder.overrideSorting = true;
			uiOrder.sortingOrder = order;
		} else {
			Renderer[] arr = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in arr) {
				r.sortingOrder = order;
			}
		}
	}
}
