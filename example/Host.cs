using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

// The example host: does what Unity does for the game. It builds each scene's objects in code,
// runs frames, and passes on the player's taps, keys, tilt and contacts, one command a line.
public static class Host
{
    // The pointer-down and pointer-up handlers of held buttons (the accelerator, the brake), by name.
    public static Dictionary<string, Action<BaseEventData>[]> held = new Dictionary<string, Action<BaseEventData>[]>();
    static bool registered;

    public static void Main()
    {
        PlayerPrefs.Load("PlayerPrefs.txt");
        Start();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Do(line);
        PlayerPrefs.Save();
    }

    // A new game: no objects, then the Menu scene and its first frame.
    public static void Start()
    {
        Engine.Reset();
        if (!registered)
        {
            Engine.AddScene("Menu", Menu.Build);
            Engine.AddScene("levelScreen", LevelScreen.Build);
            Engine.AddScene("missionPanel", LevelScreen.BuildMission);
            Engine.AddScene("Play", Play.Build);
            registered = true;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Frame();
    }

    // Runs one command line and prints what it changed on screen.
    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ');
        if (w[0] == "show") { foreach (string s in Show()) Console.WriteLine(s); return; }
        List<string> before = Show();
        switch (w[0])
        {
            case "click": Click(w[1]); break;
            case "down": Down(w[1]); break;
            case "up": Up(w[1]); break;
            case "key": Key(w[1]); break;
            case "tilt": Tilt(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "page": Page(int.Parse(w[1])); break;
            case "hit": Hit(w[1], w[2]); break;
            case "leave": Leave(w[1], w[2]); break;
            case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "quit": Application.Quit(); return;
            default: Console.WriteLine("commands: click, down, up, key escape, tilt, page, hit, leave, wait, show, quit"); return;
        }
        List<string> after = Show();
        if (after[0] != before[0]) before.Clear();
        foreach (string s in before.Except(after)) Console.WriteLine("- " + s);
        foreach (string s in after.Except(before)) Console.WriteLine("+ " + s);
    }

    // The scene's name, each active text with its object's name, each active button and toggle,
    // and what is drawn, filled, animated, muted or turned.
    public static List<string> Show()
    {
        List<string> lines = new List<string> { "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Toggle toggle = g.GetComponent<Toggle>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) lines.Add(g.name + ": " + text.text.Replace("\n", " | "));
            if (button != null) lines.Add("[" + g.name + "]" + (button.interactable ? "" : " (locked)"));
            if (toggle != null) lines.Add("[" + g.name + " " + (toggle.isOn ? "on" : "off") + "]");
            Renderer renderer = g.GetComponent<Renderer>();
            Image image = g.GetComponent<Image>();
            Animator animator = g.GetComponent<Animator>();
            AudioSource audio = g.GetComponent<AudioSource>();
            int angle = (int)Math.Round(g.transform.rotation.angle);
            if (renderer != null && renderer.enabled) lines.Add(g.name + Drawn(renderer));
            if (image != null && image.enabled && image.sprite != null) lines.Add(g.name + " image " + image.sprite.name);
            if (image != null && image.enabled && image.fillAmount < 1) lines.Add(g.name + " " + Math.Round(image.fillAmount * 100) + "%");
            if (animator != null && animator.state != null) lines.Add(g.name + " plays " + animator.state);
            if (audio != null && (audio.mute || audio.volume == 0)) lines.Add(g.name + (audio.mute ? " muted" : " silent"));
            if (angle != 0) lines.Add(g.name + " turned " + angle + "°");
        }
        return lines;
    }

    // Where a renderer draws: its position, its sprite's name where it has one, its colour where it isn't white.
    static string Drawn(Renderer renderer)
    {
        Vector3 p = renderer.transform.position;
        Color c = renderer.material.color;
        Sprite sprite = renderer is SpriteRenderer s ? s.sprite : null;
        string colour = string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));
        return string.Format(CultureInfo.InvariantCulture, " ({0:0.0}, {1:0.0})", p.x, p.y)
            + (sprite != null ? " " + sprite.name : "") + (colour == "FFFFFFFF" ? "" : " #" + colour);
    }

    // The active object of that name.
    public static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    static GameObject FindOrSay(string name)
    {
        GameObject g = Find(name);
        if (g == null) Console.WriteLine("no active " + name);
        return g;
    }

    // Taps a button (ignored where it isn't interactable) or flips a toggle.
    public static void Click(string name)
    {
        GameObject g = FindOrSay(name);
        if (g != null)
        {
            Button button = g.GetComponent<Button>();
            Toggle toggle = g.GetComponent<Toggle>();
            if (button != null && button.interactable) Handle(button.onClick.Invoke);
            else if (toggle != null) Handle(() => toggle.isOn = !toggle.isOn);
        }
        Frame();
    }

    public static void Down(string name) { Hold(name, 0); }

    public static void Up(string name) { Hold(name, 1); }

    static void Hold(string name, int upOrDown)
    {
        if (FindOrSay(name) != null) Handle(() => held[name][upOrDown](new BaseEventData()));
        Frame();
    }

    public static void Key(string key)
    {
        Input.PressKey(KeyCode.Escape);
        Frame();
    }

    public static void Tilt(float x)
    {
        Input.acceleration = new Vector3(x, 0, 0);
        Frame();
    }

    // Swipes the open page scroller to the page.
    public static void Page(int page)
    {
        Handle(() => HorizontalScrollSnap.instance.GoToScreen(page));
        Frame();
    }

    public static void Hit(string a, string b) { Contact(a, b, "OnTriggerEnter2D"); }

    public static void Leave(string a, string b) { Contact(a, b, "OnTriggerExit2D"); }

    // A contact between two active objects with enabled colliders, sent to both as physics would.
    static void Contact(string a, string b, string message)
    {
        GameObject ga = FindOrSay(a), gb = FindOrSay(b);
        Collider2D ca = ga?.GetComponent<Collider2D>(), cb = gb?.GetComponent<Collider2D>();
        if (ca != null && cb != null && ca.enabled && cb.enabled)
        {
            ga.SendMessage(message, cb);
            gb.SendMessage(message, ca);
        }
        Frame();
    }

    // One frame, and where it loaded a scene, the next, where the new scene's scripts start.
    static void Frame()
    {
        int loads = Engine.loads;
        Engine.Frame();
        if (loads != Engine.loads) Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    // A handler's exception is logged, as Unity's event system does.
    static void Handle(Action action)
    {
        try { action(); }
        catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
    }
}
