using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The game's scenes, registered with the engine by name. Each builder makes the scene's objects
/// as the editor saved them; the engine wakes them after the builder returns.
/// </summary>
public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("SplashScreen", SplashScreen);
        EngineHost.RegisterScene("GameScene", GameScene.Build);
        // LoadingManager's target: the same game scene under another name.
        EngineHost.RegisterScene("GameSceneSelritro", GameScene.Build);
        EngineHost.RegisterScene("Loading", Loading);
        EngineHost.RegisterScene("Testing", Testing);
    }

    /// <summary>
    /// The save controller, the logo (transparent until it fades in) and the loading canvas
    /// (shown once GameScene starts loading).
    /// </summary>
    static void SplashScreen()
    {
        MainCamera();
        Obj("CloudSaveLoadController").AddComponent<CloudSaveLoadController>();

        SpriteRenderer logo = Obj("Logo").AddComponent<SpriteRenderer>();
        logo.sprite = Art("StudioLogo");
        logo.color = new Color(1f, 1f, 1f, 0f);

        GameObject canvas = UI("LoadingCanvas", null, false);
        Text loadingText = Label("LoadingText", canvas, "Loading .");

        SplashScreenController splash = Obj("SplashScreen").AddComponent<SplashScreenController>();
        Set(splash, "loadingText", loadingText);
        splash.theCanvas = canvas;
        splash.VELRENIALogo = logo;
    }

    /// <summary>
    /// Loads GameSceneSelritro while the dots animate; the save controller is the one the game
    /// scene then keeps.
    /// </summary>
    static void Loading()
    {
        MainCamera();
        Obj("CloudSaveLoadController").AddComponent<CloudSaveLoadController>();
        GameObject canvas = UI("Canvas", null);
        Text loadingText = Label("LoadingText", canvas, "Loading .");
        Set(Obj("LoadingManager").AddComponent<LoadingManager>(), "loadingText", loadingText);
    }

    /// <summary>
    /// The scroll test: a scrollbar, a scroll rect whose content gets four pages cloned from the
    /// template (end of drag snaps), the JSON round trip and the empty grid component.
    /// </summary>
    static void Testing()
    {
        MainCamera();
        GameObject canvas = UI("Canvas", null);
        Scrollbar bar = UI("TestScrollbar", canvas).AddComponent<Scrollbar>();
        ScrollRect rect = UI("TestScroll", canvas).AddComponent<ScrollRect>();
        GameObject pages = UI("TestPages", rect.gameObject);
        rect.content = (RectTransform)pages.transform;
        rect.horizontalScrollbar = bar;
        GameObject page = UI("TestPage", pages);
        page.AddComponent<TheGridtesting>();
        Label("TestPageText", page, "PAGE");

        TestingScroll scroll = Obj("TestingScroll").AddComponent<TestingScroll>();
        scroll.theBar = bar;
        scroll.theRect = rect;
        scroll.theItemParent = (RectTransform)pages.transform;
        scroll.TheItem = (RectTransform)page.transform;
        scroll.snapSpeed = 10f;
        scroll.moveSensitivity = 100f;
        rect.onEndDrag.AddListener(scroll.Test);

        Obj("ByteToString").AddComponent<ByteToString>();
    }
}
