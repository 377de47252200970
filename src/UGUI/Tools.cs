namespace UGUI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public static class Tools
    {
        private const string UI_LAYER_ANAME = "UI";
        private static List<Shadow> sTempGetShadowList = new List<Shadow>();

        public static GameObject CreateNewCanvas_Camera()
        {
            GameObject obj2 = new GameObject("UIRoot");
            obj2.layer = LayerMask.NameToLayer(UI_LAYER_ANAME);
            Canvas canvas = obj2.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.pixelPerfect = true;
            obj2.AddComponent<CanvasScaler>();
            obj2.AddComponent<GraphicRaycaster>();
            return obj2;
        }

        public static GameObject CreateNewCamera_Camera()
        {
            GameObject obj2 = new GameObject("UICamera");
            obj2.layer = LayerMask.NameToLayer(UI_LAYER_ANAME);
            Camera camera = obj2.AddComponent<Camera>();
            camera.clearFlags = CameraClearFlags.Depth;
            camera.depth = 100f;
            camera.orthographic = true;
            camera.orthographicSize = 10f;
            int num = 1 << obj2.layer;
            camera.cullingMask = num;
            return obj2;
        }

        public static GameObject CreateEventSystem()
        {
            EventSystem objectOfType = UnityEngine.Object.FindObjectOfType<EventSystem>();
            if (objectOfType == null)
            {
                GameObject obj3 = new GameObject("EventSystem");
                objectOfType = obj3.AddComponent<EventSystem>();
                obj3.AddComponent<StandaloneInputModule>();
                obj3.AddComponent<TouchInputModule>();
                return obj3;
            }
            return null;
        }

        public static bool GetActive(Behaviour mb)
        {
            return (bool) (mb && mb.enabled && mb.gameObject.activeInHierarchy);
        }

        public static bool GetActive(GameObject go)
        {
            return (bool) (go && go.activeInHierarchy);
        }

        public static void SetActiveSelf(GameObject go, bool state)
        {
            go.SetActive(state);
        }

        private static void Activate(Transform t)
        {
            Activate(t, false);
        }

        private static void Activate(Transform t, bool compatibilityMode)
        {
            SetActiveSelf(t.gameObject, true);
            if (compatibilityMode)
            {
                int index = 0;
                for (int num2 = t.childCount; index < num2; index++)
                {
                    if (t.GetChild(index).gameObject.activeSelf)
                    {
                        return;
                    }
                }
                int num3 = 0;
                for (int num4 = t.childCount; num3 < num4; num3++)
                {
                    Transform child = t.GetChild(num3);
                    Activate(child, true);
                }
            }
        }

        private static void Deactivate(Transform t)
        {
            SetActiveSelf(t.gameObject, false);
        }

        public static void SetActive(GameObject go, bool state)
        {
            SetActive(go, state, true);
        }

        public static void SetActive(GameObject go, bool state, bool compatibilityMode)
        {
            if (go)
            {
                if (state)
                {
                    Activate(go.transform, compatibilityMode);
                }
                else
                {
                    Deactivate(go.transform);
                }
            }
        }

        public static T FindInParents<T>(GameObject go) where T: Component
        {
            if (go == null)
            {
                return null;
            }
            T component = go.GetComponent<T>();
            if (component == null)
            {
                for (Transform objectParent = go.transform.parent; (objectParent != null) && (component == null); objectParent = objectParent.parent)
                {
                    component = objectParent.gameObject.GetComponent<T>();
                }
            }
            return component;
        }

        public static T FindInParents<T>(Transform trans) where T: Component
        {
            if (trans == null)
            {
                return null;
            }
            return trans.GetComponentInParent<T>();
        }

        public static bool ConstrainTargetToOther(RectTransform target, RectTransform other, bool immediate)
        {
            if ((target == null) || (other == null))
            {
                return false;
            }
            Vector3 localPosition = target.localPosition;
            Vector2 vector2 = other.rect.min - target.rect.min;
            Vector2 vector3 = other.rect.max - target.rect.max;
            localPosition.x = Mathf.Clamp(target.localPosition.x, vector2.x, vector3.x);
            localPosition.y = Mathf.Clamp(target.localPosition.y, vector2.y, vector3.y);
            Vector2 vector4 = new Vector2(localPosition.x - target.localPosition.x, localPosition.y - target.localPosition.y);
            if (vector4.sqrMagnitude > 0f)
            {
                if (immediate)
                {
                    target.localPosition = localPosition;
                    SpringPosition component = target.GetComponent<SpringPosition>();
                    if (component != null)
                    {
                        component.enabled = false;
                    }
                    return true;
                }
                SpringPosition position2 = SpringPosition.Begin(target.gameObject, localPosition, 13f);
                position2.ignoreTimeScale = true;
                position2.worldSpace = false;
                return true;
            }
            return false;
        }

        public static void Destroy(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                if (obj is Transform)
                {
                    obj = (obj as Transform).gameObject;
                }
                if (Application.isPlaying)
                {
                    if (obj is GameObject)
                    {
                        GameObject gameObject = obj as GameObject;
                        gameObject.transform.SetParent(null, true);
                    }
                    UnityEngine.Object.Destroy(obj);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(obj);
                }
            }
        }

        public static void DestroyImmediate(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                if (Application.isEditor)
                {
                    UnityEngine.Object.DestroyImmediate(obj);
                }
                else
                {
                    UnityEngine.Object.Destroy(obj);
                }
            }
        }

        public static Vector2 GetScreenSize()
        {
            return new Vector2((float) Screen.width, (float) Screen.height);
        }

        public static void SetDirty(UnityEngine.Object obj)
        {
        }

        public static string GetFuncName(object obj, string method)
        {
            if (obj == null)
            {
                return "<null>";
            }
            string str = obj.GetType().ToString();
            int num = str.LastIndexOf('/');
            if (num > 0)
            {
                str = str.Substring(num + 1);
            }
            return (string.IsNullOrEmpty(method) ? str : (str + "/" + method));
        }

        public static T AddMissingComponent<T>(this GameObject go) where T: Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        public static void RegisterUndo(UnityEngine.Object obj, string name)
        {
        }

        public static Outline GetEffectOutline(GameObject go, bool createIfNull)
        {
            Outline component = go.GetComponent<Outline>();
            if ((component == null) && createIfNull)
            {
                component = go.AddComponent<Outline>();
            }
            return component;
        }

        public static Shadow GetEffectShadow(GameObject go, bool createIfNull)
        {
            Shadow shadow = null;
            sTempGetShadowList.Clear();
            go.GetComponents<Shadow>(sTempGetShadowList);
            for (int i = 0; i < sTempGetShadowList.Count; i++)
            {
                if (sTempGetShadowList[i].GetType() == typeof(Shadow))
                {
                    shadow = sTempGetShadowList[i];
                }
            }
            if ((shadow == null) && createIfNull)
            {
                shadow = go.AddComponent<Shadow>();
            }
            return shadow;
        }

        public static Vector2 GetRectTransformPixelPos(RectTransform rectTrans)
        {
            float x = 0f;
            float y = 0f;
            if (rectTrans.parent != null)
            {
                RectTransform component = rectTrans.parent.GetComponent<RectTransform>();
                if (component != null)
                {
                    Vector2 size = component.rect.size;
                    x = rectTrans.anchorMin.x * size.x;
                    y = (1f - rectTrans.anchorMax.y) * size.y;
                }
            }
            return new Vector2(x + rectTrans.offsetMin.x, y + -rectTrans.offsetMax.y);
        }

        public static Vector2 GetRectTransformPixelSize(RectTransform rectTrans)
        {
            return rectTrans.rect.size;
        }

        public static void SetRectTransformPixelWidth(RectTransform rectTrans, float width)
        {
            float num = 0f;
            if (rectTrans.parent != null)
            {
                RectTransform component = rectTrans.parent.GetComponent<RectTransform>();
                if (component != null)
                {
                    Vector2 size = component.rect.size;
                    num = size.x * (rectTrans.anchorMin.x - rectTrans.anchorMax.x);
                }
            }
            Vector2 offsetMin = rectTrans.offsetMin;
            Vector2 offsetMax = rectTrans.offsetMax;
            offsetMax.x = ((num + offsetMin.x) + width);
            rectTrans.offsetMax = offsetMax;
        }

        public static void SetRectTransformPixelHeight(RectTransform rectTrans, float height)
        {
            float num = 0f;
            if (rectTrans.parent != null)
            {
                RectTransform component = rectTrans.parent.GetComponent<RectTransform>();
                if (component != null)
                {
                    Vector2 size = component.rect.size;
                    num = size.y * (rectTrans.anchorMax.y - rectTrans.anchorMin.y);
                }
            }
            Vector2 offsetMin = rectTrans.offsetMin;
            Vector2 offsetMax = rectTrans.offsetMax;
            offsetMin.y = ((num + offsetMax.y) - height);
            rectTrans.offsetMin = offsetMin;
        }

        public static Rect GetRectTransformPixelRect(RectTransform rectTrans)
        {
            Vector2 rectTransformPixelPos = GetRectTransformPixelPos(rectTrans);
            Vector2 rectTransformPixelSize = GetRectTransformPixelSize(rectTrans);
            return new Rect(rectTransformPixelPos.x, rectTransformPixelPos.y, rectTransformPixelSize.x, rectTransformPixelSize.y);
        }

        public static Vector2 GetPivotToInterOffset_Simple(RectTransform rectTrans, Vector2 inputInterOffset)
        {
            if (rectTrans == null)
            {
                return Vector2.zero;
            }
            Rect rect = rectTrans.rect;
            Vector2 zero = Vector2.zero;
            zero.x = rect.x + (rect.width * inputInterOffset.x);
            zero.y = rect.y + (rect.height * inputInterOffset.y);
            return zero;
        }

        public static Vector2 GetWorldInterPosition(RectTransform trans, Vector2 inputInterOffset)
        {
            if (trans == null)
            {
                return Vector2.zero;
            }
            Vector2 pivotToInterOffset_Simple = GetPivotToInterOffset_Simple(trans, inputInterOffset);
            return (Vector2) trans.TransformPoint(pivotToInterOffset_Simple);
        }

        public static void SetWorldInterPosition(RectTransform trans, Vector2 inputInterOffset, Vector2 worldPos)
        {
            if (trans != null)
            {
                Vector2 vector = GetPivotToInterOffset_Simple(trans, inputInterOffset);
                vector = (Vector2) trans.TransformVector(vector);
                Vector3 position = trans.position;
                position.x = worldPos.x - vector.x;
                position.y = worldPos.y - vector.y;
                trans.position = position;
            }
        }

        public static Vector2 GetWorldPosition(RectTransform trans)
        {
            if (trans == null)
            {
                return Vector2.zero;
            }
            Vector3 position = trans.position;
            return new Vector2(position.x, position.y);
        }

        public static void SetWorldPosition(RectTransform trans, Vector2 worldPos)
        {
            if (trans != null)
            {
                Vector3 position = trans.position;
                position.x = worldPos.x;
                position.y = worldPos.y;
                trans.position = position;
            }
        }

        public static Vector2 GetWorldPosition_LT(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.LeftTop);
        }

        public static void SetWorldPosition_LT(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.LeftTop, worldPos);
        }

        public static Vector2 GetWorldPosition_LM(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.LeftMiddle);
        }

        public static void SetWorldPosition_LM(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.LeftMiddle, worldPos);
        }

        public static Vector2 GetWorldPosition_LB(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.LeftBottom);
        }

        public static void SetWorldPosition_LB(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.LeftBottom, worldPos);
        }

        public static Vector2 GetWorldPosition_CT(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.CenterTop);
        }

        public static void SetWorldPosition_CT(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.CenterTop, worldPos);
        }

        public static Vector2 GetWorldPosition_CM(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.CenterMiddle);
        }

        public static void SetWorldPosition_CM(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.CenterMiddle, worldPos);
        }

        public static Vector2 GetWorldPosition_CB(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.CenterBottom);
        }

        public static void SetWorldPosition_CB(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.CenterBottom, worldPos);
        }

        public static Vector2 GetWorldPosition_RT(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.RightTop);
        }

        public static void SetWorldPosition_RT(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.RightTop, worldPos);
        }

        public static Vector2 GetWorldPosition_RM(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.RightMiddle);
        }

        public static void SetWorldPosition_RM(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.RightMiddle, worldPos);
        }

        public static Vector2 GetWorldPosition_RB(RectTransform trans)
        {
            return GetWorldInterPosition(trans, RTInterPos.RightBottom);
        }

        public static void SetWorldPosition_RB(RectTransform trans, Vector2 worldPos)
        {
            SetWorldInterPosition(trans, RTInterPos.RightBottom, worldPos);
        }

        public static Vector2 GetWorladSize(RectTransform rectTrans)
        {
            if (rectTrans == null)
            {
                return Vector2.zero;
            }
            return (Vector2) rectTrans.TransformVector(rectTrans.rect.size);
        }
    }
}
