/*
 * Plays the built level through the engine frames and checks the game's rules with exact numbers.
 * Each test reloads the scene, aims by calling OnMouseEnter on a tile, and clicks by putting mouse
 * button 0 into Input.down. The robot starts at (2,2) with 20 energy; each walked step costs 1,
 * charges add 5 and the drain takes 5. Because the engine, the inputs and the pathfinding cells
 * are static, helpers reset what would leak from one test into the next.
 */
using Pathfinding;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// TileManager and the engine stand-in are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, played through the level that play/ builds (R at 2,2; see the README's map).
/// </summary>
public class GameTests
{
    static PlayerController Player => TileManager.playerController;
    static UIController UI => TileManager.uiController;
    static TileCoords RobotTile => Player.transform.position;

    /// <summary>
    /// Axes persist between tests, so the held Vertical axis from one test is cleared here; the
    /// frame after Load runs Start.
    /// </summary>
    static void Level()
    {
        Scenes.Register();
        Input.axes.Clear();
        Engine.Load("Level");
        Engine.Frame();
    }

    static TileObject Tile(int x, int y) => TileManager.Tiles[new TileCoords(x, y)];

    /// <summary>
    /// The engine clears Input.down at the end of the frame, so the input counts for that frame
    /// only.
    /// </summary>
    static void Press(object input)
    {
        Input.down.Add(input);
        Engine.Frame();
    }

    /// <summary>
    /// Hovers the tile, clicks, and runs frames for that long.
    /// </summary>
    static void MoveTo(int x, int y, float seconds = 4)
    {
        Tile(x, y).OnMouseEnter();
        // The first frame of Run sees the click and starts the walk.
        Input.down.Add(0);
        Engine.Run(seconds);
    }

    [Fact]
    public void Title_BeginOpensDoorFadesAndLoadsLevel()
    {
        Scenes.Register();
        Engine.Load("Title");
        Engine.Frame();
        TitleSequence title = Object.FindObjectsOfType<TitleSequence>()[0];
        title.BeginGameButton();
        Assert.Equal(new[] { "Open" }, title.doorAnimator.triggers);
        // Around 8 frames in, the fade has not begun; around 1.5 s it is about half done, and by
        // about 2.6 s the scene has switched.
        Engine.Run(0.4f);
        Assert.Equal(0, title.fadeToBlack.alpha);
        Engine.Run(1.1f);
        Assert.InRange(title.fadeToBlack.alpha, 0.3f, 0.7f);
        Engine.Run(1.1f);
        Assert.Equal("Level", Engine.sceneName);
    }

    [Fact]
    public void Aim_HoverMovesIndicatorThatGlidesToTheCell()
    {
        Level();
        TileIndicator indicator = TileManager.gameController.tileIndicator;
        Tile(3, 2).OnMouseEnter();
        Assert.Equal(new Vector2Int(3, 2), new Vector2Int(indicator.x, indicator.y));
        Engine.Run(1);
        Assert.True(Vector3.Distance(indicator.transform.position, new Vector3(3, 0.03f, 2)) < 0.01f);
    }

    [Fact]
    public void Aim_WallOrHeldAxisLeavesIndicator()
    {
        Level();
        TileIndicator indicator = TileManager.gameController.tileIndicator;
        // (2,3) is the wall, so this hover leaves the indicator on (2,2); the held axis then
        // blocks the next hover too.
        Tile(2, 3).OnMouseEnter();
        Input.axes["Vertical"] = 1;
        Tile(3, 2).OnMouseEnter();
        Assert.Equal(new Vector2Int(2, 2), new Vector2Int(indicator.x, indicator.y));
    }

    [Fact]
    public void Walk_GoesAroundWallPayingPerWaypointWithCameraFollowing()
    {
        Level();
        // The search steps around the wall through (1,3), so the path is (2,2), (1,3), (2,4): two
        // steps, taking energy from 20 to 19 mid-walk and to 18 at the end.
        MoveTo(2, 4, 0.5f);
        Assert.Equal(true, Player.animator.parameters["Walking"]);
        Assert.Equal(Player.transform.position, TileManager.cameraController.transform.position);
        Assert.Equal(19, Player.EnergyPoints);
        Engine.Run(3);
        Assert.Equal(new Vector3(2, 0, 4), Player.transform.position);
        Assert.Equal(18, Player.EnergyPoints);
        Assert.Equal(false, Player.animator.parameters["Walking"]);
    }

    [Fact]
    public void Walk_RefusedOntoOwnTileUnreachableTileAndAtZeroEnergy()
    {
        Level();
        MoveTo(2, 2);
        Assert.Equal(20, Player.EnergyPoints);
        MoveTo(3, 2);
        // With (0,0) out of the search grid no path exists, so the robot stays on (3,2) and its
        // interact panel stays shown.
        Seeker.walkableCells.Remove(new Vector2Int(0, 0));
        MoveTo(0, 0);
        Assert.True(UI.interactPanel.activeSelf);
        MoveTo(2, 2);
        Assert.Equal(new TileCoords(2, 2), RobotTile);
        Player.EnergyPoints = 0;
        MoveTo(3, 2);
        Assert.Equal(new TileCoords(2, 2), RobotTile);
    }

    [Fact]
    public void Walk_NoSecondMoveWhileOneRunsOrWhileMoveLocked()
    {
        Level();
        // After 0.2 s the first walk still runs, so the click toward (1,2) is ignored; one step
        // costs 20 - 1 = 19.
        MoveTo(3, 2, 0.2f);
        MoveTo(1, 2);
        Assert.Equal(new TileCoords(3, 2), RobotTile);
        Assert.Equal(19, Player.EnergyPoints);
        TileManager.gameController.moveLocked = true;
        MoveTo(2, 2);
        Assert.Equal(new TileCoords(3, 2), RobotTile);
    }

    [Fact]
    public void Energy_WritesClampAndRefreshDisplay()
    {
        Level();
        Engine.Run(1);
        Player.EnergyPoints = 30;
        Assert.Equal(20, Player.EnergyPoints);
        Player.EnergyPoints = 10;
        Engine.Run(1);
        Assert.Equal("10", Player.energyPointsText.text);
        Assert.Equal(10, Player.batterySlider.value);
        Assert.Equal(10, Player.energyPointsSlider.value);
        Assert.InRange(Player.animator.GetFloat("PowerLevel"), 0.44f, 0.5f);
        // 10 of 20 energy gives 800 + (22000 - 800) * 0.5 = 11400.
        Assert.Equal(11400, GameObject.Find("Music").GetComponent<AudioLowPassFilter>().cutoffFrequency, 0);
        Player.EnergyPoints = -3;
        Assert.Equal(0, Player.EnergyPoints);
    }

    [Fact]
    public void Death_HappensOnceWithPanelAndSound()
    {
        Level();
        Player.EnergyPoints = 1;
        // The first U takes energy from 1 to 0 and kills the robot; the second must not kill it
        // again.
        Press(KeyCode.U);
        Press(KeyCode.U);
        Assert.True(Player.isDead);
        Assert.True(UI.deathPanel.activeSelf);
        Assert.Equal(new[] { "Die" }, Player.animator.triggers);
        Assert.Equal(1, TileManager.gameController.sfxController.dieSound.plays);
    }

    [Fact]
    public void ChargeAndDrainTiles_ChargeOnlyOnce()
    {
        Level();
        TileEffectEnergy charge = (TileEffectEnergy)Tile(0, 4).tileEffects[0];
        TileEffectEnergy drain = (TileEffectEnergy)Tile(1, 2).tileEffects[0];
        // (2,2) to the drain is one step: 20 - 1 - 5 = 14. Then two steps to the charge: 14 - 2 +
        // 5 = 17.
        MoveTo(1, 2);
        Assert.Equal(14, Player.EnergyPoints);
        Assert.Equal(1, drain.sfx.plays);
        MoveTo(0, 4);
        Assert.Equal(17, Player.EnergyPoints);
        Assert.Equal(1, charge.particleSystem.plays);
        Assert.Equal(1, charge.sfx.plays);
        Assert.False(charge.effectIcon.gameObject.activeSelf);
        // Four steps along the top row to c: 17 - 4 + 5 = 18. After that c is spent, so the next
        // two steps give 16.
        MoveTo(4, 4, 6);
        Assert.Equal(18, Player.EnergyPoints);
        MoveTo(3, 3);
        MoveTo(4, 4);
        Assert.Equal(16, Player.EnergyPoints);
    }

    [Fact]
    public void StopTile_EndsWalkInTheMiddleOfThePath()
    {
        Level();
        // The path is (2,2), (3,1), (4,0), and the stop tile at (3,1) ends it after one step,
        // giving 19.
        MoveTo(4, 0);
        Assert.Equal(new TileCoords(3, 1), RobotTile);
        Assert.Equal(19, Player.EnergyPoints);
    }

    [Fact]
    public void MoveTile_SlidesUnderMoveLockThenRunsDestinationEffects()
    {
        Level();
        // One step onto M leaves 9; the slide to the charge at (0,4) then adds 5, giving 14.
        Player.EnergyPoints = 10;
        MoveTo(1, 1, 1.7f);
        Assert.True(TileManager.gameController.moveLocked);
        Assert.Equal(Player.transform.position, TileManager.cameraController.transform.position);
        Engine.Run(2);
        Assert.Equal(new Vector3(0, 0, 4), Player.transform.position);
        Assert.Equal(14, Player.EnergyPoints);
        Assert.False(TileManager.gameController.moveLocked);
    }

    [Fact]
    public void WinTile_ShowsPanelThenNextLevelButton()
    {
        Level();
        MoveTo(2, 1, 1.5f);
        Assert.True(UI.winPanel.activeSelf);
        Assert.False(UI.nextLevelButton.activeSelf);
        Assert.Equal(1, TileManager.gameController.sfxController.winSound.plays);
        Assert.Contains("Celebrate", Player.animator.triggers);
        Engine.Run(1);
        Assert.True(UI.nextLevelButton.activeSelf);
        Assert.True(TileManager.gameController.levelWon);
    }

    [Fact]
    public void InteractPanel_ShownOnInteractableTileHiddenWhenMoveStarts()
    {
        Level();
        MoveTo(3, 2);
        Assert.True(UI.interactPanel.activeSelf);
        MoveTo(2, 2, 0.1f);
        Assert.False(UI.interactPanel.activeSelf);
    }

    [Fact]
    public void Controls_TabAndStartToggleThePanelAndTheHintFades()
    {
        Level();
        Press(KeyCode.Tab);
        Assert.True(UI.controlsPanel.activeSelf);
        Press("Start");
        Assert.False(UI.controlsPanel.activeSelf);
        // showControlsTabSeconds is 3, so at 3.5 s the hint is mid-fade and by 4.5 s it is gone.
        Engine.Run(3.5f);
        Assert.InRange(UI.controlsTabHint.alpha, 0.1f, 0.9f);
        Engine.Run(1);
        Assert.Equal(0, UI.controlsTabHint.alpha);
    }

    [Fact]
    public void Controls_HintHiddenAtStartWhenOff()
    {
        Scenes.Register();
        Engine.Load("Level");
        // Set after Load has run Awake but before the first frame runs Start, so Start reads
        // false.
        UI.showControlsTabHintOnStart = false;
        Engine.Frame();
        Assert.False(UI.controlsTabHint.gameObject.activeSelf);
    }

    [Fact]
    public void TestKeys_ChangeEnergyPowerLevelAndAnimator()
    {
        Level();
        Press(KeyCode.U);
        Assert.Equal(19, Player.EnergyPoints);
        // Energy goes back to 20, which is the maximum.
        Press(KeyCode.I);
        Assert.Equal(20, Player.EnergyPoints);
        Engine.Run(1);
        Press(KeyCode.Minus);
        Engine.Run(1);
        Assert.InRange(Player.animator.GetFloat("PowerLevel"), 0.45f, 0.5f);
        Press(KeyCode.Equals);
        Engine.Run(1);
        Assert.Equal(1, Player.animator.GetFloat("PowerLevel"));
        Press(KeyCode.G);
        Assert.Equal(true, Player.animator.parameters["Walking"]);
        Press(KeyCode.H);
        Assert.Equal(false, Player.animator.parameters["Walking"]);
        foreach (KeyCode key in new[] { KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.Semicolon })
        {
            Press(key);
        }
        Assert.Equal(new[] { "PushButton", "Celebrate", "Die", "Build" }, Player.animator.triggers);
    }

    [Fact]
    public void Neighbours_ExistingAndWalkable()
    {
        Level();
        // A corner has three neighbours, listed in this order.
        Assert.Equal(new[] { Tile(0, 1), Tile(1, 1), Tile(1, 0) }, Tile(0, 0).GetNeighbors());
        Assert.Equal(8, Tile(2, 2).GetNeighbors().Count);
        Assert.DoesNotContain(Tile(2, 3), Tile(2, 2).GetNeighborsWalkable());
        // (2,2) has all eight neighbours, but the wall at (2,3) leaves seven walkable.
        Assert.Equal(7, Tile(2, 2).GetNeighborsWalkable().Count);
    }

    [Fact]
    public void Effects_InactiveNeitherRunNorStop()
    {
        Level();
        // With the drain switched off, only the step cost remains: 20 - 1 = 19.
        Tile(1, 2).tileEffects[0].Switch();
        MoveTo(1, 2);
        Assert.Equal(19, Player.EnergyPoints);

        // Reloads a fresh scene within the same test, so the switched drain does not carry over.
        Level();
        TileEffect stop = Tile(3, 1).tileEffects[0];
        stop.Deactivate();
        MoveTo(4, 0);
        Assert.Equal(new TileCoords(4, 0), RobotTile);
        stop.Activate();
        Assert.True(stop.active);
    }
}
