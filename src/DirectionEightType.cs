/*
 * Lists the eight compass directions clockwise from North; TileObject walks them to find
 * neighbouring tiles.
 */
using UnityEngine;

public enum DirectionEightType
{
    North,
    Northeast,
    East,
    Southeast,
    South,
    Southwest,
    West,
    Northwest,
}
