/*
 * Names three game states: waiting, moving and animating.
 */
using UnityEngine;

public enum GameMode
{
    Waiting,
    Moving,
    Animating,
}
