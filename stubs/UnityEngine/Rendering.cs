// Stand-in for the Unity engine's SpriteRenderer and Canvas: plain data (sprite, colour) for the
// host's screen print; there is no drawing.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
        /// <summary>Nothing to do: layout here is immediate.</summary>
        public static void ForceUpdateCanvases() { }
    }
}
