/*
 * Lists four compass directions in clockwise order, starting at North.
 */
using UnityEngine;

public enum DirectionType
{
    North,
    East,
    South,
    West,
}
