using UnityEngine;

/// <summary>
/// Marks a tile that the robot can interact with; TileObject and TileEffectSwitch refer to it.
/// </summary>
public class InteractableObject : MonoBehaviour
{
}
