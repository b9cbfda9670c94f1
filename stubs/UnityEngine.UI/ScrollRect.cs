// Stand-in for the Unity UI's ScrollRect, horizontal only: each frame the content's local x follows
// the scrollbar (x = -value * content width); Drag(dx), the host's `drag NAME DX`, moves the content
// by dx, sets the scrollbar from the new x and invokes onEndDrag (the inspector's end-drag hook).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public RectTransform content;
        public Scrollbar horizontalScrollbar;
        public MovementType movementType = MovementType.Elastic;
        public UnityEvent onEndDrag = new UnityEvent();

        void Update()
        {
            if (content == null || horizontalScrollbar == null) return;
            Vector3 p = content.localPosition;
            content.localPosition = new Vector3(-horizontalScrollbar.value * content.sizeDelta.x, p.y, p.z);
        }

        public void Drag(float dx)
        {
            if (content == null) return;
            Vector3 p = content.localPosition;
            content.localPosition = new Vector3(p.x + dx, p.y, p.z);
            if (horizontalScrollbar != null)
                horizontalScrollbar.value = content.sizeDelta.x == 0f ? 0f : Mathf.Clamp01(-content.localPosition.x / content.sizeDelta.x);
            onEndDrag.Invoke();
        }
    }
}
