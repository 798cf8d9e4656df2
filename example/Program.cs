/*
 * Runs the game in a console loop: the scenes are registered, the main menu is loaded and given
 * one frame, and then each input line is echoed, run as a command and followed by a fresh text
 * screen. Commands turns each command into driver frames: a click is one frame's input, a hold
 * keeps an EasyButton pressed, a wait converts seconds to frames, and a key is held for one frame.
 * Screen and Switched read only the driver's live objects, so what is printed and what may be
 * clicked follow the same rule of what is shown. The loop stops at end of input or once the game
 * has quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>The start: plays Unity's part, reading typed commands and printing the screen after each.</summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Driver.Load("MainMenu");
        // The first frame runs each script's Start and Update before anything is printed, so the
        // first screen already shows what they set.
        Driver.Frame();
        Console.WriteLine(Commands.Screen());
        string line;
        // Driver.quit is set by Application.Quit; testing it first means no further line is read
        // once the game has quit.
        while (!Driver.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Commands.Run(line);
            Console.WriteLine(Driver.quit ? "The game quit." : Commands.Screen());
        }
    }
}

public static class Commands
{
    const string Usage = "commands: click NAME | hold NAME [FRAMES] | wait SECONDS | key Escape";

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            // NGUI clicks only what is on the screen: a button is shown by the rule of the "shown:" line.
            if (!Scenes.Buttons.TryGetValue(words[1], out var buttons) || !Switched(Driver.LiveObjects.ToArray()).Any(o => buttons.Split(' ').Contains(o.name)))
            {
                // An unknown message, or one none of whose objects is shown, is refused without
                // running a frame.
                Console.WriteLine(words[1] + " is not on the screen.");
                return;
            }
            // The click arrives as the frame's input, after FixedUpdate and the contact step and
            // before Update, and goes to every live object holding a ControllerPlayer or
            // MenuGamOver.
            Driver.Frame(() =>
            {
                foreach (var ui in Driver.LiveObjects.Where(o => o.GetComponent<ControllerPlayer>() != null || o.GetComponent<MenuGamOver>() != null))
                    ui.SendMessage(words[1]);
            });
        }
        else if (words.Length >= 2 && words[0] == "hold" && (words.Length == 2 || int.TryParse(words[2], out _)))
        {
            // Only the buttons on the map's player tank are looked up; with no such button the
            // name is reported, but the frames still pass.
            var button = Scenes.player ? Scenes.player.GetComponents<EasyButton>().FirstOrDefault(b => b.messageName == words[1]) : null;
            if (button == null)
                Console.WriteLine("No button " + words[1] + " here.");
            else
                button.pressed = true;
            // The count defaults to one frame; "hold TankPlayerForward 50" keeps the button
            // pressed for 50 frames, one second of game time at the 0.02 s step when timeScale is
            // 1.
            Frames(words.Length == 3 ? int.Parse(words[2]) : 1);
            if (button != null)
                button.pressed = false;
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // Seconds become whole frames: "wait 1.5" gives 1.5 / 0.02 = 75 frames; since the
            // count is in frames, a paused game (timeScale 0) lets them pass without game time
            // moving.
            Frames((int)Math.Round(seconds / Driver.Step));
        }
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse<KeyCode>(words[1], out var key))
        {
            // The key stays down for exactly one frame, so Input.GetKey sees it only in that
            // frame's updates.
            Driver.keys.Add(key);
            Frames(1);
            Driver.keys.Remove(key);
        }
        else
        {
            Console.WriteLine(Usage);
        }
    }

    static void Frames(int count)
    {
        // Stops early once the game quits, so no frame runs after Application.Quit.
        for (int i = 0; i < count && !Driver.quit; i++)
            Driver.Frame();
    }

    /// <summary>
    /// The scene, its live labels, the objects that the scripts switch (shown while live with all
    /// their parts on), and on a map the tanks and the counts.
    /// </summary>
    public static string Screen()
    {
        var live = Driver.LiveObjects.ToArray();
        var screen = new StringBuilder($"== {Application.loadedLevelName} at {Time.time:0.00} s\n");
        foreach (var label in live.SelectMany(o => o.GetComponents<UILabel>()))
            screen.Append($"{label.gameObject.name}: {label.text.Replace("\n", " ")}\n");
        screen.Append("shown: " + string.Join(" ", Switched(live).Select(o => o.name)) + "\n");
        if (AudioListener.pause)
            screen.Append("sound paused\n");
        if (AdMobPlugin.admobShow)
            screen.Append("ad shown\n");
        var tanks = live.Where(o => o.tag == "Player" || o.tag == "TankVrag").ToArray();
        foreach (var tank in tanks)
        {
            var p = tank.transform.position;
            var facing = tank.transform.rotation * Vector3.up;
            // The facing is the rotated up vector; its angle from up, counted counter-clockwise,
            // is folded into (-180, 180]: facing up gives 0, left 90, right -90 and down 180.
            screen.Append($"{tank.name} at ({p.x:0.000}, {p.y:0.000}) facing {180 - (540 - Math.Round(Math.Atan2(-facing.x, facing.y) * 180 / Math.PI)) % 360:0}\n");
        }
        // The star and enemy counts appear only while a live tank exists, which is on a map.
        if (tanks.Length > 0)
            screen.Append($"stars {live.Count(o => o.GetComponent<StarControl>() != null)}, enemies {tanks.Count(o => o.tag == "TankVrag")}\n");
        return screen.ToString();
    }

    /// <summary>The objects that the UI scripts switch, shown while live with all their parts on.</summary>
    static IEnumerable<GameObject> Switched(GameObject[] live) =>
        live.SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Where(s => s is ControllerPlayer || s is Purchas || s is MenuGamOver)
            .SelectMany(s => s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(s)))
            .Distinct()
            .Where(o => o && live.Contains(o) && o.GetComponents<Behaviour>().All(b => b.enabled));
}
