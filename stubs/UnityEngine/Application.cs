// Stand-in for the Unity engine's Application: the platform is Android (the device the game is
// made for), persistentDataPath is the folder the host sets, Quit() tells the host to stop.
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        public static void Quit() => EngineHost.QuitRequested = true;
    }
}
