// Stand-in for the Unity engine's own part, as seen by the host program that drives it: scene
// builders, frames of 1/60 s, prefabs (assets outside the scene), Resources registration, touches
// and keys, the screen size, and a tear-down that forgets everything (for tests).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const int ScreenWidth = 1080, ScreenHeight = 1920;

        /// <summary>Registers the builder of a scene: it makes the scene's objects (nothing wakes while it runs).</summary>
        public static void RegisterScene(string name, Action build) => Engine.RegisterScene(name, build);

        /// <summary>
        /// Loads a scene at once: destroys every object not kept by DontDestroyOnLoad, runs the builder,
        /// then Awake and OnEnable for each active object.
        /// </summary>
        public static void LoadScene(string name) => Engine.LoadSceneNow(name);

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame() => Engine.Frame();

        /// <summary>Runs round(seconds * 60) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>
        /// Destroys everything (DontDestroyOnLoad objects and prefabs too), forgets scenes and
        /// resources, and resets time scale, input, the quit flag and the ad and store stand-ins.
        /// </summary>
        public static void TearDown()
        {
            Engine.TearDown();
            QuitRequested = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.ResetForTest();
            UnityEngine.Purchasing.UnityPurchasing.ResetForTest();
        }

        /// <summary>Makes an asset root (a prefab): no life cycle, not found by searches; children parented under it are assets too.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { m_PrefabRoot = true };

        /// <summary>Registers an asset under a Resources path, e.g. "Prefab/Rocket/Basic Rocket".</summary>
        public static void RegisterResource(string path, Object asset) => Resources.Register(path, asset);

        /// <summary>The folder Resources.Load reads text assets from.</summary>
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        static string s_PersistentDataPath;

        /// <summary>What Application.persistentDataPath returns (default: a folder under the user's local data, created if missing).</summary>
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameSave");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set => s_PersistentDataPath = value;
        }

        /// <summary>A touch that begins at these screen pixels (also the mouse position) for the next frame.</summary>
        public static void Touch(Vector2 screenPixels) => Input.SetTouch(screenPixels);

        /// <summary>A key that is down (GetKey and GetKeyDown) for the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.SetKey(key);

        /// <summary>The screen pixels of a world point (inverse of Camera.ScreenToWorldPoint).</summary>
        public static Vector2 WorldToScreen(Vector3 world) => Camera.WorldToScreen(world);

        /// <summary>The scene's root objects (DontDestroyOnLoad ones included) in creation order.</summary>
        public static IEnumerable<GameObject> Roots
        {
            get
            {
                foreach (GameObject go in Engine.s_Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_PrefabRoot) yield return go;
            }
        }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }
    }
}
