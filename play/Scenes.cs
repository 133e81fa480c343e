/*
 * Builds the two scenes in code. Register stores a builder per scene name, and Engine.Load runs
 * the builder and only then wakes the new components, so every field set here is in place before
 * any Awake runs. Title makes the door, the fade and the sequence that loads Level. Level turns
 * the character map into a 5 by 5 grid of tiles, fills the pathfinding cells, hangs effects on the
 * lettered tiles, and builds the robot, indicator, UI, sound and camera objects.
 */
using System.Collections.Generic;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as their scene files would hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The level, top row y 4, left column x 0: R robot, # wall, C one-use charge, c one-use charge
    /// without icon, D drain, S stop, M move (slides to C), W win, I interactable.
    /// </summary>
    static readonly string[] map = { "C...c", "..#..", ".DRI.", ".MWS.", "....." };

    public static void Register()
    {
        Engine.scenes["Title"] = Title;
        Engine.scenes["Level"] = Level;
    }

    /// <summary>
    /// Returns the component rather than its object, so the call can sit inside an object
    /// initialiser as a field value.
    /// </summary>
    static T Add<T>(string name, T component) where T : Component => new GameObject(name).AddComponent(component);

    /// <summary>
    /// Panels start inactive, so Screen lists none of them until the game shows one.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Adds the effect both to the tile's object and to its tileEffects list, in call order, which
    /// is why tests can read tileEffects[0].
    /// </summary>
    static T Effect<T>(TileObject tile, T effect) where T : TileEffect
    {
        tile.tileEffects.Add(tile.gameObject.AddComponent(effect));
        return effect;
    }

    /// <summary>
    /// The fade starts at alpha 0, which is what the title screen line prints first.
    /// </summary>
    static void Title()
    {
        Add("Title", new TitleSequence
        {
            doorAnimator = Add("Door", new Animator()),
            fadeToBlack = Add("FadeToBlack", new CanvasGroup { alpha = 0 }),
            sceneToLoad = "Level",
        });
    }

    static void Level()
    {
        Dictionary<char, TileObject> tiles = new Dictionary<char, TileObject>();
        // walkableCells is static and outlives scene loads, so it is emptied here; a test that
        // removes a cell gets it back on the next load.
        Seeker.walkableCells.Clear();
        for (int y = 0; y < map.Length; y++)
        {
            for (int x = 0; x < map[y].Length; x++)
            {
                // The rows are read bottom up, so map[0] becomes y 4. For example, R sits in
                // map[2] at index 2, giving (2,2), and # in map[1] gives the wall at (2,3).
                char c = map[map.Length - 1 - y][x];
                TileObject tile = new TileObject(x, y) { tileCoords = new TileCoords(x, y), walkable = c != '#' };
                // Grid y becomes world z, with the tiles lying in the x-z plane at height 0.
                new GameObject(tile.tileName).AddComponent(tile).transform.position = new Vector3(x, 0, y);
                if (tile.walkable)
                {
                    Seeker.walkableCells.Add(new Vector2Int(x, y));
                }
                // Each dot overwrites the previous one, but every letter occurs once, so each
                // letter key holds its own tile.
                tiles[c] = tile;
            }
        }

        // Only C gets an icon, particles and a sound; the c tile below is the same charge with
        // those fields left null.
        Effect(tiles['C'], new TileEffectEnergy
        {
            type = TileEffectType.Charge, energyChangeAmount = 5, deactivatesAfterUse = true,
            effectIcon = new GameObject("ChargeIcon").transform,
            particleSystem = Add("ChargeParticles", new ParticleSystem()),
            sfx = Add("ChargeSound", new AudioSource()),
        });
        Effect(tiles['c'], new TileEffectEnergy { type = TileEffectType.Charge, energyChangeAmount = 5, deactivatesAfterUse = true });
        Effect(tiles['D'], new TileEffectEnergy { type = TileEffectType.Drain, energyChangeAmount = -5, sfx = Add("DrainSound", new AudioSource()) });
        Effect(tiles['S'], new TileEffect { type = TileEffectType.Stop, stopsMovement = true });
        // tileToMoveTo is the C tile at (0,4), where the tests see the slide end.
        Effect(tiles['M'], new TileEffectMove { type = TileEffectType.Move, stopsMovement = true, tileToMoveTo = tiles['C'], moveSpeed = 4 });
        Effect(tiles['W'], new TileEffectWin { type = TileEffectType.Win, stopsMovement = true });
        tiles['I'].interactableObject = tiles['I'].gameObject.AddComponent(new InteractableObject());

        TileIndicator indicator = Add("TileIndicator", new TileIndicator());
        // The indicator starts on the robot's own cell, (2,2).
        indicator.SetXY(tiles['R'].x, tiles['R'].y);

        GameObject robot = new GameObject("Robot");
        robot.transform.position = tiles['R'].transform.position;
        // The same model Transform goes to both PlayerController and PlayerMove.
        Transform model = new GameObject("Model").transform;
        robot.AddComponent(new PlayerController
        {
            animator = robot.AddComponent(new Animator()),
            model = model,
            batterySlider = Add("BatterySlider", new Slider()),
            energyPointsSlider = Add("EnergyPointsSlider", new Slider()),
            energyPointsText = Add("EnergyPointsText", new TextMeshProUGUI()),
            lerpCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)),
        });
        // PlayerMove, Seeker and CharacterController share the robot's object, so GetComponent on
        // any of them finds the others.
        robot.AddComponent(new PlayerMove { tileIndicator = indicator, model = model });
        robot.AddComponent(new Seeker());
        robot.AddComponent(new CharacterController());

        Add("Canvas", new UIController
        {
            interactPanel = Hidden("InteractPanel"),
            controlsPanel = Hidden("ControlsPanel"),
            deathPanel = Hidden("DeathPanel"),
            winPanel = Hidden("WinPanel"),
            nextLevelButton = Hidden("NextLevelButton"),
            controlsTabHint = Add("ControlsTabHint", new CanvasGroup()),
            showControlsTabSeconds = 3,
        });
        // The GameController gets the same indicator instance as PlayerMove, so both aim at one
        // cell.
        Add("GameController", new GameController
        {
            sfxController = Add("SFX", new SFXController
            {
                winSound = Add("WinSound", new AudioSource()),
                dieSound = Add("DieSound", new AudioSource()),
            }),
            tileIndicator = indicator,
        });
        Add("Camera", new CameraController());
        // The filter and AudioPlayer must share one object, because SetLowPassFilter looks up the
        // filter with its own GetComponent; Screen finds that object by the name Music.
        Add("Music", new AudioLowPassFilter()).gameObject.AddComponent(new AudioPlayer());
    }
}
