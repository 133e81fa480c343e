/*
 * Integer grid position on the world's horizontal plane that converts implicitly to and from Unity
 * vectors, with y carrying the world Z axis.
 */
using UnityEngine;

public struct TileCoords
{
    public int x;
    public int y;

    public TileCoords(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public TileCoords(Vector3 vector3)
    {
        // The int cast truncates toward zero, so 2.7 becomes 2 and -0.5 becomes 0, not -1.
        x = (int) vector3.x;
        y = (int) vector3.z;
    }

    public static implicit operator Vector2Int(TileCoords v) => new Vector2Int(v.x, v.y);
    /// <summary>
    /// World height is always 0.
    /// </summary>
    public static implicit operator Vector3(TileCoords v) => new Vector3(v.x, 0, v.y);
    public static implicit operator TileCoords(Vector3 v) => new TileCoords((int) v.x, (int) v.z);
    public static implicit operator TileCoords(Vector2Int v) => new TileCoords(v.x, v.y);

    public override string ToString() => $"{x},{y}";

    public static TileCoords operator +(TileCoords coords1, TileCoords coords2) =>
        new TileCoords(coords1.x + coords2.x, coords1.y + coords2.y);
}
