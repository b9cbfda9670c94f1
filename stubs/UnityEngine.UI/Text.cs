// Stand-in for the Unity UI's Text: the string and colour shown, for the host's screen print.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
    }
}
