// Stand-in for the Unity UI's Image: plain data (sprite, fill amount, colour) for the host's screen
// print; there is no drawing.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = Color.white;
    }
}
