/*
 * Static helpers for Unity UI work. They build a camera-space canvas, a UI-only camera and an
 * EventSystem, toggle and test active state, search up the hierarchy for components, destroy
 * objects with the call that suits play or edit mode, and read or set RectTransform geometry. Most
 * geometry runs through GetPivotToInterOffset_Simple, which turns fractions of a rect into a local
 * point measured from the pivot. GetWorldInterPosition and SetWorldInterPosition map that point to
 * and from world space, and the _LT/_CM/_RB style wrappers only choose the fraction.
 */
namespace UGUI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public static class Tools
    {
        private const string UI_LAYER_NAME = "UI";
        /// <summary>
        /// Shared buffer for GetEffectShadow, so each lookup fills the same list instead of
        /// allocating a new one. It is cleared before every fill, so entries from an earlier call
        /// never count.
        /// </summary>
        private static List<Shadow> sTempGetShadowList = new List<Shadow>();

        /// <summary>
        /// Builds a root with a Canvas in ScreenSpaceCamera mode plus a scaler and a raycaster. No
        /// camera is assigned to the canvas here.
        /// </summary>
        public static GameObject CreateNewCanvas_Camera()
        {
            GameObject uiRoot = new GameObject("UIRoot");
            uiRoot.layer = LayerMask.NameToLayer(UI_LAYER_NAME);
            Canvas canvas = uiRoot.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.pixelPerfect = true;
            uiRoot.AddComponent<CanvasScaler>();
            uiRoot.AddComponent<GraphicRaycaster>();
            return uiRoot;
        }

        public static GameObject CreateNewCamera_Camera()
        {
            GameObject uiCamera = new GameObject("UICamera");
            uiCamera.layer = LayerMask.NameToLayer(UI_LAYER_NAME);
            Camera camera = uiCamera.AddComponent<Camera>();
            // Clearing only depth keeps what lower-depth cameras drew, and depth 100 draws this
            // camera after them. The mask 1 << layer limits it to objects on its own UI layer.
            camera.clearFlags = CameraClearFlags.Depth;
            camera.depth = 100f;
            camera.orthographic = true;
            camera.orthographicSize = 10f;
            camera.cullingMask = 1 << uiCamera.layer;
            return uiCamera;
        }

        public static GameObject CreateEventSystem()
        {
            // Returns the new object only when the scene has no EventSystem. If one is found,
            // nothing is created and null comes back, so null means one already exists, not a
            // failure.
            EventSystem eventSystem = UnityEngine.Object.FindObjectOfType<EventSystem>();
            if (eventSystem == null)
            {
                GameObject eventSystemObject = new GameObject("EventSystem");
                eventSystem = eventSystemObject.AddComponent<EventSystem>();
                eventSystemObject.AddComponent<StandaloneInputModule>();
                eventSystemObject.AddComponent<TouchInputModule>();
                return eventSystemObject;
            }
            return null;
        }

        public static bool GetActive(Behaviour mb)
        {
            // Unity's bool conversion makes a null or destroyed Behaviour count as inactive.
            // Otherwise both the component flag and the whole parent chain must be on.
            return mb && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        public static bool GetActive(GameObject go)
        {
            return go && go.activeInHierarchy;
        }

        public static void SetActiveSelf(GameObject go, bool state)
        {
            go.SetActive(state);
        }

        private static void Activate(Transform t)
        {
            Activate(t, false);
        }

        /// <summary>
        /// Always activates t itself. In compatibility mode it then checks the children: if any
        /// child is already active it stops, otherwise it activates every child and repeats the
        /// same check one level down.
        /// </summary>
        private static void Activate(Transform t, bool compatibilityMode)
        {
            SetActiveSelf(t.gameObject, true);
            if (compatibilityMode)
            {
                for (int index = 0, count = t.childCount; index < count; index++)
                {
                    if (t.GetChild(index).gameObject.activeSelf)
                    {
                        return;
                    }
                }
                for (int index = 0, count = t.childCount; index < count; index++)
                {
                    Activate(t.GetChild(index), true);
                }
            }
        }

        private static void Deactivate(Transform t)
        {
            SetActiveSelf(t.gameObject, false);
        }

        /// <summary>
        /// Defaults to compatibility mode, so activating also wakes the children when none of them
        /// is active.
        /// </summary>
        public static void SetActive(GameObject go, bool state)
        {
            SetActive(go, state, true);
        }

        /// <summary>
        /// A null or destroyed object is ignored. Turning off touches only go itself, because an
        /// inactive parent already hides its children.
        /// </summary>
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

        /// <summary>
        /// Checks go first, then each ancestor in turn, and stops at the first match or at the
        /// root. Returns null when none has a T.
        /// </summary>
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

        /// <summary>
        /// Clamps target's local position so its rect stays inside other's rect, with both rects
        /// read in the same local space. Example: other spans (-100,-50) to (100,50) and target
        /// spans (-20,-10) to (20,10), so x may range from -80 to 80; a position x of 95 becomes
        /// 80, a move of -15. Returns true only when a move was needed.
        /// </summary>
        public static bool ConstrainTargetToOther(RectTransform target, RectTransform other, bool immediate)
        {
            if ((target == null) || (other == null))
            {
                return false;
            }
            Vector3 localPosition = target.localPosition;
            Vector2 minOffset = other.rect.min - target.rect.min;
            Vector2 maxOffset = other.rect.max - target.rect.max;
            localPosition.x = Mathf.Clamp(target.localPosition.x, minOffset.x, maxOffset.x);
            localPosition.y = Mathf.Clamp(target.localPosition.y, minOffset.y, maxOffset.y);
            Vector2 move = new Vector2(localPosition.x - target.localPosition.x, localPosition.y - target.localPosition.y);
            if (move.sqrMagnitude > 0f)
            {
                // Immediate mode sets the position and disables any SpringPosition on target.
                // Otherwise SpringPosition.Begin receives the clamped point with 13 as its third
                // argument, then is set to ignore time scale and use local space.
                if (immediate)
                {
                    target.localPosition = localPosition;
                    SpringPosition running = target.GetComponent<SpringPosition>();
                    if (running != null)
                    {
                        running.enabled = false;
                    }
                    return true;
                }
                SpringPosition spring = SpringPosition.Begin(target.gameObject, localPosition, 13f);
                spring.ignoreTimeScale = true;
                spring.worldSpace = false;
                return true;
            }
            return false;
        }

        public static void Destroy(UnityEngine.Object obj)
        {
            if (obj != null)
            {
                // A Transform can't be destroyed on its own, so it is swapped for its GameObject.
                if (obj is Transform)
                {
                    obj = (obj as Transform).gameObject;
                }
                // In play mode, Destroy waits until the end of the frame, so the object is
                // unparented first to drop it from its parent's children at once. Outside play
                // mode Destroy isn't allowed, so DestroyImmediate is used.
                if (Application.isPlaying)
                {
                    if (obj is GameObject)
                    {
                        (obj as GameObject).transform.SetParent(null, true);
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
                // Destruction is immediate whenever the code runs in the editor, play mode
                // included. In a built player it falls back to the deferred Destroy.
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
            return new Vector2(Screen.width, Screen.height);
        }

        public static void SetDirty(UnityEngine.Object obj)
        {
        }

        /// <summary>
        /// Takes the runtime type name, keeps only the text after its last '/' when that slash
        /// isn't the first character, and appends '/method' when a method name is given. For a type
        /// named Foo and method Run the result is Foo/Run; a null obj yields &lt;null&gt;.
        /// </summary>
        public static string GetFuncName(object obj, string method)
        {
            if (obj == null)
            {
                return "<null>";
            }
            string typeName = obj.GetType().ToString();
            int slash = typeName.LastIndexOf('/');
            if (slash > 0)
            {
                typeName = typeName.Substring(slash + 1);
            }
            return (string.IsNullOrEmpty(method) ? typeName : (typeName + "/" + method));
        }

        /// <summary>
        /// Extension method that returns the existing T and adds one only when none is present, so
        /// repeated calls never stack duplicates.
        /// </summary>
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

        /// <summary>
        /// Adds an Outline only when none is found and createIfNull is set; otherwise a missing
        /// Outline gives null.
        /// </summary>
        public static Outline GetEffectOutline(GameObject go, bool createIfNull)
        {
            Outline outline = go.GetComponent<Outline>();
            if ((outline == null) && createIfNull)
            {
                outline = go.AddComponent<Outline>();
            }
            return outline;
        }

        public static Shadow GetEffectShadow(GameObject go, bool createIfNull)
        {
            Shadow shadow = null;
            sTempGetShadowList.Clear();
            go.GetComponents<Shadow>(sTempGetShadowList);
            // GetComponents<Shadow> also returns subclasses such as Outline, so only components
            // whose exact type is Shadow are taken. If several match, the last one wins.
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

        /// <summary>
        /// Returns the rect's top-left corner relative to the parent's top-left, with y growing
        /// downward. Example: parent 800x600, anchorMin.x 0.5, anchorMax.y 1, offsetMin.x 10,
        /// offsetMax.y -20 gives x = 400 + 10 = 410 and y = 0 + 20 = 20. Without a RectTransform
        /// parent, only the offsets count.
        /// </summary>
        public static Vector2 GetRectTransformPixelPos(RectTransform rectTrans)
        {
            float x = 0f;
            float y = 0f;
            if (rectTrans.parent != null)
            {
                RectTransform parentRect = rectTrans.parent.GetComponent<RectTransform>();
                if (parentRect != null)
                {
                    Vector2 size = parentRect.rect.size;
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

        /// <summary>
        /// Sets offsetMax.x so the rect width becomes width, while offsetMin.x (the left edge)
        /// stays put. anchorWidth is the anchor span with its sign flipped, so it cancels that
        /// span. Example: anchors 0..1 in an 800 wide parent, offsetMin.x 10 and width 200 give
        /// offsetMax.x = -800 + 10 + 200 = -590, and the width is 800 - 590 - 10 = 200.
        /// </summary>
        public static void SetRectTransformPixelWidth(RectTransform rectTrans, float width)
        {
            float anchorWidth = 0f;
            if (rectTrans.parent != null)
            {
                RectTransform parentRect = rectTrans.parent.GetComponent<RectTransform>();
                if (parentRect != null)
                {
                    Vector2 size = parentRect.rect.size;
                    anchorWidth = size.x * (rectTrans.anchorMin.x - rectTrans.anchorMax.x);
                }
            }
            Vector2 offsetMin = rectTrans.offsetMin;
            Vector2 offsetMax = rectTrans.offsetMax;
            offsetMax.x = ((anchorWidth + offsetMin.x) + width);
            rectTrans.offsetMax = offsetMax;
        }

        /// <summary>
        /// Keeps the top edge (offsetMax.y) and moves the bottom edge. Example: anchors 0..1 in a
        /// 600 high parent, offsetMax.y -20 and height 100 give offsetMin.y = 600 - 20 - 100 = 480,
        /// and the height is 600 - 20 - 480 = 100.
        /// </summary>
        public static void SetRectTransformPixelHeight(RectTransform rectTrans, float height)
        {
            float anchorHeight = 0f;
            if (rectTrans.parent != null)
            {
                RectTransform parentRect = rectTrans.parent.GetComponent<RectTransform>();
                if (parentRect != null)
                {
                    Vector2 size = parentRect.rect.size;
                    anchorHeight = size.y * (rectTrans.anchorMax.y - rectTrans.anchorMin.y);
                }
            }
            Vector2 offsetMin = rectTrans.offsetMin;
            Vector2 offsetMax = rectTrans.offsetMax;
            offsetMin.y = ((anchorHeight + offsetMax.y) - height);
            rectTrans.offsetMin = offsetMin;
        }

        /// <summary>
        /// Pairs the top-left corner from GetRectTransformPixelPos with the rect size, so the Rect
        /// uses the same downward y.
        /// </summary>
        public static Rect GetRectTransformPixelRect(RectTransform rectTrans)
        {
            Vector2 pos = GetRectTransformPixelPos(rectTrans);
            Vector2 size = GetRectTransformPixelSize(rectTrans);
            return new Rect(pos.x, pos.y, size.x, size.y);
        }

        /// <summary>
        /// rect.x and rect.y give the lower-left corner relative to the pivot, so fractions of
        /// width and height become a pivot-relative local point. Example: a 200x100 rect with a
        /// centered pivot has rect.x -100 and rect.y -50. Fractions (0, 1) then give (-100, 50),
        /// and (0.5, 0.5) give the pivot itself.
        /// </summary>
        public static Vector2 GetPivotToInterOffset_Simple(RectTransform rectTrans, Vector2 inputInterOffset)
        {
            if (rectTrans == null)
            {
                return Vector2.zero;
            }
            Rect rect = rectTrans.rect;
            Vector2 offset = Vector2.zero;
            offset.x = rect.x + (rect.width * inputInterOffset.x);
            offset.y = rect.y + (rect.height * inputInterOffset.y);
            return offset;
        }

        /// <summary>
        /// TransformPoint applies position, rotation and scale, giving the world location of that
        /// fractional point; only its x and y are returned.
        /// </summary>
        public static Vector2 GetWorldInterPosition(RectTransform trans, Vector2 inputInterOffset)
        {
            if (trans == null)
            {
                return Vector2.zero;
            }
            return trans.TransformPoint(GetPivotToInterOffset_Simple(trans, inputInterOffset));
        }

        /// <summary>
        /// Moves trans so the fractional point lands on worldPos. TransformVector turns the
        /// pivot-to-point offset into world units using rotation and scale but no translation, and
        /// that offset is subtracted from the target. z keeps its current value.
        /// </summary>
        public static void SetWorldInterPosition(RectTransform trans, Vector2 inputInterOffset, Vector2 worldPos)
        {
            if (trans != null)
            {
                Vector2 offset = trans.TransformVector(GetPivotToInterOffset_Simple(trans, inputInterOffset));
                Vector3 position = trans.position;
                position.x = worldPos.x - offset.x;
                position.y = worldPos.y - offset.y;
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

        /// <summary>
        /// Moves the pivot to worldPos in x and y only, keeping the current z.
        /// </summary>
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

        /// <summary>
        /// Each wrapper passes one RTInterPos value to the general getter or setter, so all share
        /// its null handling and pivot-relative math.
        /// </summary>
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

        /// <summary>
        /// Converts the local size to world units through TransformVector, which applies scale and
        /// rotation. A null transform yields zero.
        /// </summary>
        public static Vector2 GetWorldSize(RectTransform rectTrans)
        {
            if (rectTrans == null)
            {
                return Vector2.zero;
            }
            return rectTrans.TransformVector(rectTrans.rect.size);
        }
    }
}
