/*
 * Tile effect that carries a reference to an InteractableObject in objectToSwitch.
 */
using UnityEngine;

public class TileEffectSwitch : TileEffect
{
    public InteractableObject objectToSwitch;

    public override void Use()
    {
        
    }
}
