// Stand-in for the Unity UI's Slider (range 0..1): setting value clamps it and, when it changes,
// invokes onValueChanged, as in Unity. The host's `slide NAME V` sets it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
