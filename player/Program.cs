// The start: registers the scenes, loads Intro and reads one typed command a line from standard input.
// Each command runs at least two frames, so that a scene it asks for is loaded before the next command; Debug.Log lines print as they come.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    public static void Main()
    {
        // Scenes are registered before any load, so that "Intro" and the later scene names each
        // have a builder.
        Scenes.Register();
        SceneManager.LoadScene("Intro");
        Engine.Step();
        string line;
        // Reading stops at end of input, where ReadLine gives null; each line is one command.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        // Words are split on single spaces, so two spaces in a row leave an empty word; an empty
        // line gives the empty command, which prints the help.
        string[] words = line.Trim().Split(' ');
        // The words after the command, joined again: "click Start Game" looks for a button named
        // or labelled "Start Game".
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                Click(rest);
                break;
            case "type":
                // The first word is the field's object name and the rest is its text, so "type
                // Comment hello world" sets the field Comment to "hello world".
                Type(words[1], string.Join(" ", words.Skip(2)));
                break;
            case "key":
                // The name must match a KeyCode member exactly, case included, or Enum.Parse
                // throws.
                Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "press":
                // Down and up fall in different frames: one frame runs with mouseDown alone before
                // mouseUp is set.
                Input.mouseDown = true;
                Engine.Step();
                Input.mouseUp = true;
                break;
            case "scroll":
                // The wheel value is held for S seconds of game time and then cleared; "scroll -1
                // 0.5" holds -1 for 30 frames.
                Input.wheel = Number(words[1]);
                Wait(Number(words[2]), false);
                Input.wheel = 0;
                break;
            case "wait":
                Wait(Number(words[1]), true);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click TEXT, type NAME TEXT, key NAME, mouse X Y, press, scroll V S, wait S, show");
                break;
        }
        // A scene asked for in this frame loads in the next.
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// Invariant culture, so "1.5" means one and a half whatever the machine's locale; text that is
    /// not a number throws.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // Frames of 1/60 s of game time; in real time when asked, so that network answers arrive.
    public static void Wait(float seconds, bool realTime)
    {
        // The frame count is seconds times 60, rounded up: 0.5 gives 30 frames, 0.51 gives 31, and
        // zero or less gives none. Each real-time frame sleeps 16 ms, because 1000 / 60 is integer
        // division.
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Step();
            if (realTime) Thread.Sleep(1000 / 60);
        }
    }

    /// <summary>
    /// The first Text on the object or its children, else the first TextMeshPro; null when it has
    /// neither.
    /// </summary>
    static string Label(Component c) =>
        c.gameObject.GetComponentInChildren<Text>()?.text ?? c.gameObject.GetComponentInChildren<TextMeshPro>()?.text;

    // Widgets under a disabled Canvas are hidden.
    static bool Shown(Component c) => c.gameObject.GetComponentsInParent<Canvas>().All(canvas => canvas.enabled);

    static void Click(string text)
    {
        // The first shown button or toggle whose object name or label equals the text; when
        // several match, the order FindObjectsOfType returns decides.
        Behaviour target = Object.FindObjectsOfType<Behaviour>()
            .Where(c => (c is Button || c is Toggle) && Shown(c))
            .FirstOrDefault(c => c.name == text || Label(c) == text);
        // A button that is not interactable falls through to the last branch and is reported; a
        // toggle flips whether it is interactable or not.
        if (target is Button button && button.interactable)
            button.onClick.Invoke();
        else if (target is Toggle toggle)
            toggle.isOn = !toggle.isOn;
        else
            Console.WriteLine(target == null ? "no button " + text : text + " is not interactable");
    }

    static void Type(string name, string text)
    {
        // Fields are found by object name only, never by label.
        Behaviour field = Object.FindObjectsOfType<Behaviour>().FirstOrDefault(c => (c is InputField || c is TMP_InputField) && c.name == name && Shown(c));
        if (field is InputField input)
        {
            // The InputField is focused before its text is set, which Show reports as (focused);
            // the TMP field is only given its text.
            input.ActivateInputField();
            input.text = text;
        }
        else if (field is TMP_InputField tmp)
            tmp.text = text;
        else
            Console.WriteLine("no field " + name);
    }

    static void Show()
    {
        Camera camera = Camera.main;
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        if (camera != null)
            Console.WriteLine("camera at " + camera.transform.position + " size " + camera.orthographicSize.ToString("F2"));
        foreach (Behaviour c in Object.FindObjectsOfType<Behaviour>().Where(Shown))
        {
            // Each kind has one printed form. A Text whose parent holds a Button is left out,
            // because the button's line already shows its label. Anything else gives null and is
            // not printed.
            string what = c switch
            {
                Button b => "button \"" + (Label(b) ?? b.name) + "\"" + (b.interactable ? "" : " (not interactable)"),
                Toggle t => "toggle " + (t.isOn ? "on" : "off"),
                InputField f => "field \"" + f.text + "\"" + (f.isFocused ? " (focused)" : ""),
                TMP_InputField f => "field \"" + f.text + "\"",
                Slider s => "slider " + s.value.ToString("F2"),
                Text t when !c.transform.parent || !c.transform.parent.GetComponent<Button>() => "text \"" + t.text + "\"",
                TextMeshPro t => "text \"" + t.text + "\"",
                _ => null
            };
            Vector2 at = ScreenPosition(c, camera);
            // Only widgets whose screen position lies inside the screen, edges included, are
            // printed.
            if (what != null && at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height)
                Console.WriteLine("  " + c.name + ": " + what + " at " + at);
        }
    }

    // UI objects are placed in screen pixels; world objects are seen through the camera.
    static Vector2 ScreenPosition(Component c, Camera camera)
    {
        // A RectTransform's position is already in pixels; without a camera the world position is
        // printed as it is.
        if (c.transform is RectTransform || camera == null)
            return c.transform.position;
        Vector3 offset = c.transform.position - camera.transform.position;
        // Pixels per world unit: on a 720-pixel-high screen with size 5 that is 72, so on a
        // 1280-wide screen an object 2 units right of the camera shows at x 784.
        float pixels = Screen.height / (2 * camera.orthographicSize);
        return new Vector2(Screen.width / 2 + offset.x * pixels, Screen.height / 2 + offset.y * pixels);
    }
}
