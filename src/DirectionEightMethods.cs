/*
 * Maps each of eight compass directions to its one-cell step on the grid.
 */
using UnityEngine;

public static class DirectionEightMethods
{
    /// <summary>
    /// The unit offset of a direction, North being +y (world z).
    /// </summary>
    public static Vector2Int ToVector2(DirectionEightType direction)
    {
        switch (direction)
        {
            case DirectionEightType.North: return new Vector2Int(0, 1);
            case DirectionEightType.Northeast: return new Vector2Int(1, 1);
            case DirectionEightType.East: return new Vector2Int(1, 0);
            case DirectionEightType.Southeast: return new Vector2Int(1, -1);
            case DirectionEightType.South: return new Vector2Int(0, -1);
            case DirectionEightType.Southwest: return new Vector2Int(-1, -1);
            case DirectionEightType.West: return new Vector2Int(-1, 0);
            // Any value not matched by the seven cases above, whichever it is, gives (-1,1).
            default: return new Vector2Int(-1, 1);
        }
    }
}
