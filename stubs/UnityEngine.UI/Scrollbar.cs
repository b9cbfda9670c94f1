// Stand-in for the Unity UI's Scrollbar: a value clamped to 0..1 (the scroll position).
namespace UnityEngine.UI
{
    public class Scrollbar : MonoBehaviour
    {
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp01(value);
        }
    }
}
