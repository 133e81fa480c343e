/*
 * Marks the selected tile: SetXY sets the grid x and y, and Update eases the marker toward that
 * spot every frame, lifted slightly above the floor.
 */
using UnityEngine;

public class TileIndicator : MonoBehaviour
{
    public int x;
    public int y; // Actually z, used as Vector2, but local is weird

    private float z = 0.03f;

    private Vector3 _center;

    public Vector3 IndicatorPosition
    {
        // At floor height 0, so PlayerMove can use it as a tile lookup key.
        get => new Vector3(x, 0, y);
    }

    public Vector3 Center
    {
        get => _center;
    }

    private void Update()
    {
        // A factor of 0.5 closes half the remaining gap each frame.
        transform.position = Vector3.Lerp(transform.position, new Vector3(x, z, y), 0.5f);
    }

    public void SetXY(int newX, int newY)
    {
        _center = new Vector3(newX, z, newY);
        x = newX;
        y = newY;
    }
}
