/*
 * Drives the game from standard input. Main loads the Title scene, and for each line Feed turns
 * the words into input or a direct call and runs one engine frame (wait runs many). Screen then
 * prints one line of state. A line that Feed rejects prints the usage text in place of the screen.
 * An exception from a game method that the engine reached by reflection arrives as
 * TargetInvocationException, which the filter lets through, so it ends the program. Screen empties
 * the trigger list and the play counts after reading them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: loads the title, turns each typed line into one frame of input (or, for wait,
/// frames for that long) and prints a line of what the screen would show.
/// </summary>
public static class Program
{
    const string Usage = "usage: begin | hover X Y | click | key NAME | button NAME | axis NAME VALUE | wait SECONDS";

    public static void Main()
    {
        // Invariant culture makes float.Parse read "0.5" and makes the 0.00 formats print a dot on
        // any machine locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load("Title");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // An empty line gives an empty array, and a missing word such as "hover 1" leaves
            // words too short; either way Feed's indexing throws, and the usage text is printed.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Feed(words);
            }
            catch (Exception exception) when (!(exception is TargetInvocationException))
            {
                Console.WriteLine(Usage);
                continue;
            }
            Console.WriteLine(Screen());
        }
    }

    static void Feed(string[] words)
    {
        switch (words[0])
        {
            // In the Level scene there is no TitleSequence, so [0] on the empty array throws and
            // begin prints the usage text.
            case "begin": Object.FindObjectsOfType<TitleSequence>()[0].BeginGameButton(); break;
            // Coordinates off the map are not keys of Tiles, so the lookup throws and the usage
            // text is printed.
            case "hover": TileManager.Tiles[new TileCoords(int.Parse(words[1]), int.Parse(words[2]))].OnMouseEnter(); break;
            // Mouse button 0 goes in as a boxed int, which GetMouseButtonDown(0) finds through the
            // HashSet's Equals.
            case "click": Input.down.Add(0); break;
            // Enum.Parse is case-sensitive, so "tab" fails where "Tab" works.
            case "key": Input.down.Add(Enum.Parse<KeyCode>(words[1])); break;
            case "button": Input.down.Add(words[1]); break;
            // An axis keeps its value across later lines until another axis command sets it.
            case "axis": Input.axes[words[1]] = float.Parse(words[2]); break;
            // Returns before the single frame below: wait 1 runs about twenty 0.05 s frames, and
            // wait 0 runs none.
            case "wait": Engine.Run(float.Parse(words[1])); return;
            default: throw new FormatException();
        }
        // One frame lets Update see what was pressed, and the frame clears Input.down at its end.
        Engine.Frame();
    }

    /// <summary>
    /// Triggers and sounds are those fired since the last line.
    /// </summary>
    static string Screen()
    {
        if (Engine.sceneName == "Title")
        {
            // In the Title scene the only CanvasGroup is the fade, so [0] is that fade.
            return $"Title | fade {Object.FindObjectsOfType<CanvasGroup>()[0].alpha:0.00}";
        }
        PlayerController player = TileManager.playerController;
        UIController ui = TileManager.uiController;
        TileIndicator indicator = TileManager.gameController.tileIndicator;
        GameObject[] panels = { ui.interactPanel, ui.controlsPanel, ui.deathPanel, ui.winPanel, ui.nextLevelButton };
        // Taken before the reset below, so the list holds sources whose Play was called since the
        // previous screen.
        AudioSource[] sounds = Object.FindObjectsOfType<AudioSource>().Where(s => s.plays > 0).ToArray();
        Vector3 robot = player.transform.position;
        string screen = $"Level | robot {Mathf.Round(robot.x)},{Mathf.Round(robot.z)} | energy {player.EnergyPoints}"
            + $" | indicator {indicator.x},{indicator.y} | panels: {string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name))}"
            + $" | Walking {player.animator.parameters.GetValueOrDefault("Walking", false)} | triggers: {string.Join(" ", player.animator.triggers)}"
            + $" | hint {(ui.controlsTabHint.gameObject.activeSelf ? ui.controlsTabHint.alpha.ToString("0.00") : "hidden")}"
            + $" | cutoff {GameObject.Find("Music").GetComponent<AudioLowPassFilter>().cutoffFrequency:0}"
            + $" | sounds: {string.Join(" ", sounds.Select(s => s.gameObject.name))}";
        // Clearing comes after the string is built; a line that printed usage skips Screen, so its
        // triggers carry over to the next screen.
        player.animator.triggers.Clear();
        foreach (AudioSource sound in sounds)
        {
            sound.plays = 0;
        }
        return screen;
    }
}
