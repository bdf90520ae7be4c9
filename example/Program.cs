/*
 * Runs the game without a display, driven by its command line arguments. After setup it loads the
 * first registered scene. It then carries out each colon step in argument order, and every step
 * advances the engine by whole 0.02 s frames through Run. Run shares two fields across all steps:
 * a frame counter that times a status line, and the last game-over screen reported, so each screen
 * prints once. After the last step it prints three stored settings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It registers the two scenes, presets the settings given as
/// Key=Value (seed=N seeds Random), opens scene 0 and plays the steps given, in order.
/// </summary>
public static class Program
{
    /// <summary>
    /// Counts frames across every Run call, so the status line keeps one beat per 50 frames (one
    /// simulated second) even when steps are short.
    /// </summary>
    static int frames;
    /// <summary>
    /// A new Play load builds a new DisplayScore, so a later game over in the same run is reported
    /// again.
    /// </summary>
    static DisplayScore shown;

    public static void Main(string[] args)
    {
        Scenes.Register();
        // An argument that holds both '=' and ':' is taken by this loop and by the step loop. Only
        // the part after the first '=' is read and must parse as an int, so seed=7 calls
        // InitState(7).
        foreach (string[] pair in args.Where(a => a.Contains('=')).Select(a => a.Split('=')))
        {
            if (pair[0] == "seed")
            {
                UnityEngine.Random.InitState(int.Parse(pair[1]));
            }
            else
            {
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
            }
        }
        // Scenes.Register lists [Play Scene] first, so a run starts in play, not in the menu.
        Engine.Load(Engine.scenes[0].name);
        foreach (string[] step in args.Where(a => a.Contains(':')).Select(a => a.Split(':')))
        {
            switch (step[0])
            {
                case "wait":
                    Run(step[1]);
                    break;
                case "hold":
                    // hold:LeftArrow:1.5 keeps the key down for 75 frames and then releases it. A
                    // name that KeyCode lacks makes Enum.Parse throw.
                    KeyCode key = Enum.Parse<KeyCode>(step[1]);
                    Input.held.Add(key);
                    Run(step[2]);
                    Input.held.Remove(key);
                    break;
                case "tilt":
                    Input.acceleration.x = float.Parse(step[1]);
                    Run(step[2]);
                    Input.acceleration.x = 0;
                    break;
                case "press":
                    // Engine.Step clears pressed at the end of each frame, so a press lasts only
                    // the one frame that is run next.
                    Input.pressed.Add(Enum.Parse<KeyCode>(step[1]));
                    Run("0.02");
                    break;
                case "click":
                    Click(step[1]);
                    Run("0.02");
                    break;
            }
        }
        // A key that was never set prints 0.
        foreach (string key in new[] { "Player Score", "HighScore", "GameOver" })
        {
            Console.WriteLine(key + " = " + PlayerPrefs.GetInt(key));
        }
    }

    static void Run(string seconds)
    {
        // The frame count is seconds over 0.02, rounded: "1.5" gives 75 frames, and 0.005 gives
        // 0.25, which rounds to none.
        for (int i = (int)Math.Round(float.Parse(seconds) / Time.deltaTime); i > 0; i--)
        {
            Engine.Step();
            if (++frames % 50 == 0)
            {
                Status();
            }
            // Find also returns inactive objects, so this check runs every frame. The screen is
            // reported once its text has been set.
            DisplayScore display = Find("GameOverScreen")?.GetComponent<DisplayScore>();
            if (display != null && display != shown && display.CurrentScore.text != null)
            {
                shown = display;
                Console.WriteLine($"{Engine.time,7:0.00}  game over screen: {display.CurrentScore.text}, {display.HighScore.text}");
            }
        }
    }

    static void Status()
    {
        // The menu scene has no BOB, so its line holds only the time, scene and camera height.
        GameObject bob = Find("BOB");
        string line = $"{Engine.time,7:0.00}  {Engine.scene}, camera y {Find("Main Camera").transform.position.y:0.00}";
        if (bob != null)
        {
            Vector3 p = bob.transform.position;
            line += $", BOB ({p.x:0.00}, {p.y:0.00}) {bob.GetComponent<SpriteRenderer>().sprite.name}, score {Find("Score").GetComponent<Text>().text}";
        }
        Console.WriteLine(line);
    }

    /// <summary>
    /// A button: the public method of that name on a script of an active object.
    /// </summary>
    static void Click(string button)
    {
        // Only the first MonoBehaviour of each active object is searched, in creation order.
        // Buttons under an inactive parent, such as the game-over screen, are not found.
        MonoBehaviour script = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>())
            .FirstOrDefault(s => s?.GetType().GetMethod(button) != null);
        if (script == null)
        {
            Console.WriteLine("no " + button + " button is shown");
        }
        else
        {
            // Invoke passes no arguments, so a matching method that takes parameters throws here.
            script.GetType().GetMethod(button).Invoke(script, null);
        }
    }

    /// <summary>
    /// Returns the first object with that name, active or not, or null when there is none.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
}
