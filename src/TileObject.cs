/*
 * One grid tile, holding its coordinates, walkability, type, effects and any interactable object.
 * Hovering the mouse over a walkable tile while no movement axis is pressed moves the indicator
 * there through the GameController. GetNeighbors and GetNeighborsWalkable look up to eight
 * surrounding tiles in TileManager.Tiles by adding each direction's offset to tileCoords, and skip
 * offsets with no tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileObject : MonoBehaviour
{
    public Dictionary<TileCoords, TileObject> tiles;

    public TileCoords tileCoords;
    public string tileName;
    public bool walkable;
    public bool destructHP;

    public bool isGap = false;

    public TileType type;

    public GameObject barrier;

    /// <summary>
    /// PlayerMove runs these effects in list order whenever the robot stops on or passes over this
    /// tile.
    /// </summary>
    public List<TileEffect> tileEffects = new List<TileEffect>();

    public PlayerController player;

    public Transform tileTransform;

    public int x;
    public int y;

    public InteractableObject interactableObject;

    private void Start()
    {
    }

    public TileObject(int newX, int newY)
    {
        x = newX;
        y = newY;
        // For example, (3, 5) gives "Tile_3-5".
        tileName = string.Format("Tile_{0}-{1}", newX, newY);
    }

    public void OnMouseEnter()
    {
        // Mouse hover selects only while both the Horizontal and Vertical axes are at rest, and
        // only for walkable tiles.
        if(Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0 && walkable)
        {
            TileManager.gameController.IndicatorFromTile(this);
        }
    }

    public List<TileObject> GetNeighbors()
    {
        List<TileObject> toReturn = new List<TileObject>();

        foreach(DirectionEightType dir in System.Enum.GetValues(typeof(DirectionEightType)))
        {
            // Offsets with no tile in the dictionary, such as those past the map edge, are left
            // out.
            if(TileManager.Tiles.ContainsKey(DirectionEightMethods.ToVector2(dir) + (Vector2Int)tileCoords))
            {
                TileObject foundTile = TileManager.Tiles[DirectionEightMethods.ToVector2(dir) + (Vector2Int)tileCoords];
                toReturn.Add(foundTile);
            }
        }

        return toReturn;
    }

    public List<TileObject> GetNeighborsWalkable()
    {
        // Logs a warning on every call.
        Debug.LogWarning("Running GetNeighborsWalkable on " + tileName);
        List<TileObject> toReturn = new List<TileObject>();

        foreach (DirectionEightType dir in System.Enum.GetValues(typeof(DirectionEightType)))
        {
            if (TileManager.Tiles.ContainsKey(DirectionEightMethods.ToVector2(dir) + (Vector2Int)tileCoords))
            {
                TileObject foundTile = TileManager.Tiles[DirectionEightMethods.ToVector2(dir) + (Vector2Int)tileCoords];
                if(foundTile.walkable == true)
                {
                    toReturn.Add(foundTile);
                }
            }
        }

        return toReturn;
    }
}
