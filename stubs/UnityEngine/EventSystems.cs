// Stand-in for UnityEngine.EventSystems: the handler interfaces, PointerEventData, and a static
// EventSystem that dispatches one pointer's press, moves and release as Unity's input module does.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public GameObject pointerDrag;
        public bool dragging;
        public bool used { get; private set; }
        public void Use() { used = true; }
        /// <summary>
        /// Always Camera.main here; Unity gives the camera of the raycast that took the press,
        /// which is null for an overlay canvas.
        /// </summary>
        public Camera pressEventCamera { get { return Camera.main; } }
        public bool IsPointerMoving() { return delta.x != 0 || delta.y != 0; }
    }

    /// <summary>One pointer: Press, Move and Release send the events Unity's input module sends, to the
    /// object given (or the topmost under the pointer) or its nearest parent that handles them.</summary>
    public static class EventSystem
    {
        static PointerEventData data;
        static GameObject pressed;

        static GameObject Handler<T>(GameObject go) where T : IEventSystemHandler
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            if (go == null) return;
            foreach (Component c in go.components.ToArray())
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) call(handler);
        }

        /// <summary>The topmost active object whose rect holds the point and that handles pointer events.</summary>
        public static GameObject HitTest(Vector2 point, Func<GameObject, bool> wanted = null)
        {
            GameObject hit = null;
            foreach (GameObject root in Engine.Roots())
                foreach (GameObject g in Engine.Tree(root))
                {
                    if (!g.activeInHierarchy || g.GetComponent<IEventSystemHandler>() == null) continue;
                    if (wanted != null && !wanted(g)) continue;
                    var rt = (RectTransform)g.transform;
                    Vector3 scale = Vector3.one;
                    for (Transform t = rt; t != null; t = t.parent) scale = new Vector3(scale.x * t.localScale.x, scale.y * t.localScale.y, 1);
                    Vector3 c = rt.position;
                    // Needs a handler on the object itself and a rect centred on its position,
                    // scaled but not rotated; Unity raycasts Graphics marked as raycast targets.
                    if (Math.Abs(point.x - c.x) <= Math.Abs(rt.sizeDelta.x * scale.x) / 2 && Math.Abs(point.y - c.y) <= Math.Abs(rt.sizeDelta.y * scale.y) / 2) hit = g;
                }
            return hit;
        }

        public static void Press(Vector2 position, GameObject target = null)
        {
            Input.SetPointer(position, true);
            if (target == null) target = HitTest(position);
            pressed = target;
            data = new PointerEventData { position = position };
            Execute<IPointerDownHandler>(Handler<IPointerDownHandler>(target), h => h.OnPointerDown(data));
            data.pointerDrag = Handler<IDragHandler>(target);
        }

        public static void Move(Vector2 position)
        {
            Input.SetPointer(position, Input.GetMouseButton(0));
            if (data == null) return;
            data.delta = position - data.position;
            data.position = position;
            if (data.pointerDrag == null) return;
            if (!data.dragging)
            {
                data.dragging = true;
                // Begins on the first move; Unity waits until the pointer passes the drag
                // threshold.
                Execute<IBeginDragHandler>(Handler<IBeginDragHandler>(data.pointerDrag), h => h.OnBeginDrag(data));
            }
            Execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
        }

        /// <summary>Pointer up, a click when nothing was dragged, then drop on dropTarget (or what is under the pointer) and end drag.</summary>
        public static void Release(GameObject dropTarget = null)
        {
            Input.SetPointer(data == null ? (Vector2)Input.mousePosition : data.position, false);
            if (data == null) return;
            PointerEventData d = data;
            data = null;
            Execute<IPointerUpHandler>(Handler<IPointerUpHandler>(pressed), h => h.OnPointerUp(d));
            // A click needs only that no drag began; Unity also requires the release to land on
            // the pressed object.
            if (!d.dragging) Execute<IPointerClickHandler>(Handler<IPointerClickHandler>(pressed), h => h.OnPointerClick(d));
            else if (d.pointerDrag != null)
            {
                if (dropTarget == null) dropTarget = HitTest(d.position, g => g != d.pointerDrag && Handler<IDropHandler>(g) != null);
                Execute<IDropHandler>(Handler<IDropHandler>(dropTarget), h => h.OnDrop(d));
                Execute<IEndDragHandler>(d.pointerDrag, h => h.OnEndDrag(d));
            }
        }
    }
}
