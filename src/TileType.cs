/*
 * Lists five kinds of tile, from open floor to gap.
 */
using UnityEngine;

public enum TileType
{
    Floor,
    Edge,
    Wall,
    Obstacle,
    Gap,
}
