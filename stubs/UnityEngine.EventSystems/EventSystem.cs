// Stand-in for the Unity UI's EventSystem: always present; a touch is never over a UI object, since
// UI presses reach the game through Button.onClick instead of touches.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly EventSystem s_Current = new EventSystem();
        public static EventSystem current => s_Current;
        public bool IsPointerOverGameObject() => false;
    }
}
