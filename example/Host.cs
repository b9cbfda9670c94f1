using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

/// <summary>
/// The engine's part for one player: turns typed commands into frames, touches, keys and UI presses,
/// and prints the screen as text.
/// </summary>
public class Host
{
    /// <summary>
    /// Frames between two taps of one `tap X Y N`, so each tap is a new touch.
    /// </summary>
    const int framesBetweenTaps = 5;

    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    public void Execute(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;

        switch (words[0])
        {
            case "wait":
                EngineHost.Run(Number(words[1]));
                break;
            case "tap":
                int times = words.Length > 3 ? int.Parse(words[3]) : 1;
                for (int i = 0; i < times; i++)
                {
                    EngineHost.Touch(EngineHost.WorldToScreen(new Vector3(Number(words[1]), Number(words[2]), 0)));
                    EngineHost.Frame();
                    for (int j = 0; j < framesBetweenTaps && i < times - 1; j++)
                        EngineHost.Frame();
                }
                break;
            case "key":
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                EngineHost.Frame();
                break;
            case "click":
                // Shop items are copies of one template, so an item can also be named by its sprite.
                Button button = Find<Button>(Name(words, 1), b => b.enabled)
                    ?? Find<Button>(null, b => b.enabled && b.image != null && b.image.sprite != null && b.image.sprite.name == Name(words, 1));
                if (button == null)
                    output.WriteLine("no active button " + Name(words, 1));
                else
                    Press(button.onClick.Invoke);
                EngineHost.Frame();
                break;
            case "slide":
                Slider slider = Find<Slider>(Name(words, 1, 1), s => true);
                if (slider == null)
                    output.WriteLine("no active slider " + Name(words, 1, 1));
                else
                    Press(() => slider.value = Number(words[words.Length - 1]));
                EngineHost.Frame();
                break;
            case "drag":
                ScrollRect rect = Find<ScrollRect>(Name(words, 1, 1), r => r.enabled);
                if (rect == null)
                    output.WriteLine("no active scroll rect " + Name(words, 1, 1));
                else
                    Press(() => rect.Drag(Number(words[words.Length - 1])));
                EngineHost.Frame();
                break;
            case "show":
                output.Write(Show());
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// A fault in a handler is printed and play goes on, as the engine does.
    /// </summary>
    static void Press(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>
    /// Active UI (texts, buttons, images, sliders, scrollbars, sprites), then the rocket, pump, base,
    /// the stages on screen with their active objects, the fly-ins, the shop previews and the air.
    /// </summary>
    public string Show()
    {
        var screen = new StringBuilder();
        var world = new StringBuilder();
        foreach (GameObject root in EngineHost.Roots)
            Visit(root, screen, world);

        if (GameplayManager.theGpMan != null)
            world.AppendLine("air " + GameplayManager.theGpMan.currAirValue.ToString("F1", CultureInfo.InvariantCulture));
        return "-- screen --" + Environment.NewLine + screen + world;
    }

    void Visit(GameObject theObject, StringBuilder screen, StringBuilder world)
    {
        if (!theObject.activeSelf)
            return;

        string ui = DescribeUI(theObject);
        if (ui.Length > 0)
            screen.AppendLine(ui);

        foreach (StandartRocket rocket in theObject.GetComponents<StandartRocket>())
        {
            string effects = string.Join(" ", rocket.theEffect.GetComponentsInChildren<Transform>()
                .Where(t => t != rocket.theEffect.transform && t.gameObject.activeInHierarchy).Select(t => t.name));
            world.AppendLine((rocket.enabled ? "rocket " : "preview ") + Clean(theObject.name) + " at " + Position(theObject) + " anim " + Animation(theObject)
                + (rocket.theMagnet.activeSelf ? " magnet" : "") + (effects.Length > 0 ? " effects " + effects : ""));
        }
        bool onScreen = Mathf.Abs(theObject.transform.position.y) < 5.5f;
        if (theObject.GetComponent<StandartPump>() != null && onScreen)
            world.AppendLine("pump " + Clean(theObject.name) + " anim " + Animation(theObject));
        if (theObject.GetComponent<StandartBase>() != null && onScreen)
            world.AppendLine("base " + Clean(theObject.name) + " anim " + Animation(theObject));
        if (theObject.GetComponent<JumpInObstacle>() != null && !Under<BarParent>(theObject))
            world.AppendLine("fly-in " + Clean(theObject.name) + " at " + Position(theObject));
        if (theObject.name == "ShopPreview")
        {
            foreach (UnityArmatureComponent look in theObject.GetComponentsInChildren<UnityArmatureComponent>())
            {
                if (look.gameObject.activeInHierarchy && !Under<StandartRocket>(look.gameObject))
                    world.AppendLine("preview " + look.name + " anim " + (look.animation.lastAnimationName ?? "-"));
            }
        }

        TheBackGround background = theObject.GetComponent<TheBackGround>();
        if (background != null)
        {
            foreach (BarParent stage in background.theForeGround)
            {
                if (Mathf.Abs(stage.transform.position.y) < 10f)
                    world.AppendLine("stage " + Clean(stage.name) + " y " + Number(stage.transform.position.y) + ":" + StageObjects(stage));
            }
        }

        for (int i = 0; i < theObject.transform.childCount; i++)
            Visit(theObject.transform.GetChild(i).gameObject, screen, world);
    }

    static string DescribeUI(GameObject theObject)
    {
        var parts = new List<string>();
        Text text = theObject.GetComponent<Text>();
        if (text != null)
            parts.Add("\"" + text.text + "\"" + (text.color != Color.black ? " " + Hex(text.color) : ""));
        Image image = theObject.GetComponent<Image>();
        if (image != null && image.sprite != null)
            parts.Add("<" + image.sprite.name + ">");
        if (image != null && image.fillAmount < 1f)
            parts.Add("fill " + Number(image.fillAmount));
        Button button = theObject.GetComponent<Button>();
        if (button != null)
            parts.Add(button.enabled ? "[button]" : "[button off]");
        Slider slider = theObject.GetComponent<Slider>();
        if (slider != null)
            parts.Add("slider " + Number(slider.value));
        SpriteRenderer sprite = theObject.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null)
            parts.Add("<" + sprite.sprite.name + "> alpha " + Number(sprite.color.a) + " at " + Position(theObject));
        Scrollbar bar = theObject.GetComponent<Scrollbar>();
        if (bar != null)
            parts.Add("scrollbar " + Number(bar.value));
        return parts.Count == 0 ? string.Empty : theObject.name + " " + string.Join(" ", parts);
    }

    static string StageObjects(BarParent stage)
    {
        var names = new StringBuilder();
        foreach (Transform part in stage.GetComponentsInChildren<Transform>())
        {
            GameObject thing = part.gameObject;
            if (!thing.activeInHierarchy)
                continue;
            if (thing.GetComponent<Obstacle>() != null || thing.GetComponent<Coin>() != null
                || thing.GetComponent<Bonus>() != null || thing.GetComponent<JumpInKey>() != null)
                names.Append(" " + Clean(thing.name) + Position(thing));
            BossObject boss = thing.GetComponent<BossObject>();
            if (boss != null && boss.theHPAllBar.activeInHierarchy)
                names.Append(" hp " + Number(boss.theHPBar.transform.localScale.x));
        }
        return names.ToString();
    }

    static string Animation(GameObject theObject)
    {
        UnityArmatureComponent armature = theObject.GetComponentInChildren<UnityArmatureComponent>();
        return armature == null ? "-" : armature.animation.lastAnimationName ?? "-";
    }

    static T Find<T>(string name, Func<T, bool> usable) where T : Component
    {
        foreach (GameObject root in EngineHost.Roots)
        {
            foreach (T candidate in root.GetComponentsInChildren<T>())
            {
                if ((name == null || candidate.name == name) && candidate.gameObject.activeInHierarchy && usable(candidate))
                    return candidate;
            }
        }
        return null;
    }

    /// <summary>
    /// Names may hold spaces; the last `skipLast` words are values.
    /// </summary>
    static string Name(string[] words, int first, int skipLast = 0)
    {
        return string.Join(" ", words.Skip(first).Take(words.Length - first - skipLast));
    }

    static string Clean(string name)
    {
        return name.Replace("(Clone)", string.Empty);
    }

    static string Position(GameObject theObject)
    {
        Vector3 position = theObject.transform.position;
        return "(" + Number(position.x) + ", " + Number(position.y) + ")";
    }

    static bool Under<T>(GameObject theObject) where T : Component
    {
        for (Transform t = theObject.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<T>() != null)
                return true;
        }
        return false;
    }

    static string Hex(Color color)
    {
        return "#" + ((int)(color.r * 255)).ToString("X2") + ((int)(color.g * 255)).ToString("X2") + ((int)(color.b * 255)).ToString("X2");
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Number(float value)
    {
        // Rounded first, so a value just below zero prints as 0, not -0.
        return (Math.Round(value, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
