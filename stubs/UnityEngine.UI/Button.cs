// Stand-in for the Unity UI's Button: onClick holds the listeners wired as in the inspector; the
// host's `click NAME` invokes it. image is the Image on the same object.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public Image image => GetComponent<Image>();
    }
}
