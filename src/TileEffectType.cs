/*
 * Names six kinds of tile effect, from charging through to winning.
 */
using UnityEngine;

public enum TileEffectType
{
    Charge,
    Drain,
    Stop,
    Move,
    Switch,
    Win
}
