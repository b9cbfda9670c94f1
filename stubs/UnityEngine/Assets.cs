// Stand-in for the Unity engine's simple assets: Sprite, AudioClip and TextAsset carry a name (the
// host makes them with `new` and sets name); a TextAsset holds text and ToString() returns it.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }
}
