// The example does the engine's part for the five scripts. It builds the scene in code, as a level
// would hold it, and plays the mouse, touches, the back key and time from standard input.
using System;
using System.Globalization;
using UnityEngine;

// Host calls this after any requested level load, once the frame that asked for it has cleared the
// scene, so every load rebuilds this same scene.
Host.onLevelLoaded = Level.Build;
Level.Build();
// Reads commands until input ends or a script calls Application.Quit.
for (string line; !Application.quit && (line = Console.ReadLine()) != null;) Level.Do(line);

public static class Level
{
    /// <summary>
    /// Frame length for wait: one second is 30 frames.
    /// </summary>
    const float Tick = 1f / 30;
    /// <summary>
    /// Button slot counter, reset on each build so that a rebuilt scene puts every button at the
    /// same inset.
    /// </summary>
    static int row;

    public static void Build()
    {
        row = 0;
        GameObject loading = Window("Loading", false), cars = Window("SelectCars", true), scenes = Window("SelectScene", false);
        GameObject play = Window("PlayWindow", true), pause = Window("PauseWindow", false);
        Texture2D normal = Blank("normal"), selected = Blank("selected");
        AudioSource click = new GameObject("Click").AddComponent<AudioSource>();
        // There is one button per enum value, named after it, so commands and GameObject.Find
        // reach a script by its value's name; no two names in the scene are the same.
        foreach (Status s in Enum.GetValues<Status>())
        {
            Menu m = Button(s.ToString()).AddComponent<Menu>();
            (m.btn, m.normal_texture, m.selectr_texture, m.audio_source) = (s, normal, selected, click);
            (m.Loaing_window, m.select_cars, m.select_scene) = (loading, cars, scenes);
        }
        foreach (sPause s in Enum.GetValues<sPause>())
        {
            PauseMenu p = Button(s.ToString()).AddComponent<PauseMenu>();
            (p.btn, p.normal_texture, p.selectr_texture, p.audio_source) = (s, normal, selected, click);
            (p.Play_window, p.Loaing_window, p.window_Pause, p.Level_no) = (play, loading, pause, 1);
        }
        btns_sound sound = Button("sound").AddComponent<btns_sound>();
        (sound.btns_gui, sound.btns_texture, sound.audio_source) = (sound.guiTexture, new[] { Blank("sound on"), Blank("sound off") }, click);
        sound.audio_backsound = new GameObject("Music").AddComponent<AudioSource>();
        new GameObject("Camera").AddComponent<CarCamAround>().target = new GameObject("Car").transform;
        new GameObject("Prop").AddComponent<Rotate>().speed = new Vector3(0, 90, 0);
        new GameObject("AdmobVNTISObject").AddComponent<AdmobVNTISObject>();
    }

    static GameObject Window(string name, bool shown) => new GameObject(name) { active = shown };

    static GameObject Button(string name)
    {
        var button = new GameObject(name);
        // Each button is 50 px high and 60 px below the one before, which leaves a 10 px gap:
        // Rate, the second, spans y 60 to 110, so a touch at y 59 hits nothing.
        button.AddComponent<GUITexture>().pixelInset = new Rect { y = 60 * row++, width = 200, height = 50 };
        return button;
    }

    static Texture2D Blank(string name) => new Texture2D { name = name };

    /// <summary>Runs one command; input takes frames of no time, so only wait moves things.</summary>
    public static void Do(string line)
    {
        // At most two parts: the command, then the rest, which is a button name or a number of
        // seconds.
        string[] word = line.Trim().Split(' ', 2);
        GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
        // A missing object, or one without a GUITexture, leaves gui null, so the guarded cases
        // fail and the line is reported as unknown.
        GUITexture gui = target ? target.GetComponent<GUITexture>() : null;
        switch (word[0])
        {
            case "click" when gui:
                // One frame of no time; the three messages come after any pending Start and before
                // Update.
                Host.Frame(0, () =>
                {
                    foreach (string message in new[] { "OnMouseEnter", "OnMouseUp", "OnMouseExit" }) target.SendMessage(message);
                });
                break;
            case "tap" when gui:
                // Two frames, a press and then a release, both one pixel inside the button.
                foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) Touch(phase, gui);
                break;
            case "back":
                // Frame clears the key set, so Escape counts as down for this frame only.
                Input.keysDown.Add(KeyCode.Escape);
                Host.Frame(0);
                break;
            // Invariant culture, so 0.5 parses with a point whatever the machine's locale.
            case "wait" when word.Length > 1 && float.TryParse(word[1], CultureInfo.InvariantCulture, out float seconds):
                Wait(seconds);
                foreach (string name in new[] { "Camera", "Prop" })
                {
                    Transform t = GameObject.Find(name).transform;
                    Console.WriteLine($"{name}: position {t.position}, angles {t.eulerAngles}");
                }
                break;
            default:
                Console.WriteLine("unknown command or button: " + line);
                break;
        }
    }

    public static void Touch(TouchPhase phase, GUITexture gui, float dy = 1)
    {
        // y is the inset's y plus dy, so dy 1 lands inside and dy -1 falls one pixel short of the
        // button.
        Input.touches.Add(new Touch { phase = phase, position = new Vector2(1, gui.pixelInset.y + dy) });
        Host.Frame(0);
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded: 1.5 s runs 45 frames and 0.01 s runs none. Each frame is
        // scaled by Time.timeScale, so at 0 nothing moves.
        for (int i = 0; i < MathF.Round(seconds / Tick); i++) Host.Frame(Tick);
    }
}
