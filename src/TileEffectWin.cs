/*
 * Tile effect that calls GameController.Win and plays the robot's Celebrate animation.
 */
using UnityEngine;

public class TileEffectWin : TileEffect
{
    public override void Use()
    {
        TileManager.gameController.Win();
        TileManager.playerController.animator.SetTrigger("Celebrate");
    }
}
