/*
 * Static registry shared across scripts, holding the tile dictionary and one reference per
 * controller; PlayerController and UIController fill in their own entries in Awake.
 */
using System.Collections.Generic;

public static class TileManager
{
    public static Dictionary<TileCoords, TileObject> Tiles;
    public static GameController gameController;
    public static CameraController cameraController;
    public static PlayerController playerController;
    public static UIController uiController;
}
