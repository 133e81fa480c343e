/*
 * Tile effect that slides the robot to tileToMoveTo, keeps the camera on it, and then applies the
 * destination tile's effects. GameController.moveLocked is held true for the whole slide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileEffectMove : TileEffect
{
    public TileObject tileToMoveTo;

    public float moveSpeed;

    public override void Use()
    {
        StartCoroutine(MoveSequence());
    }

    public IEnumerator MoveSequence()
    {
        // Set here and reset only at the end of the sequence.
        TileManager.gameController.moveLocked = true;

        PlayerController player = TileManager.playerController;
        Vector3 endPos = tileToMoveTo.transform.position;

        TileManager.uiController.ShowHideInteractPanel(false);

        // Moves at moveSpeed units per second until within 0.05 units, then snaps exactly onto the
        // tile.
        while (Vector3.Distance(player.transform.position, endPos) > 0.05)
        {
            player.transform.position = Vector3.MoveTowards(player.transform.position, endPos, moveSpeed * Time.deltaTime);

            // The camera's position is copied from the robot each frame rather than using the
            // camera lock.
            TileManager.cameraController.transform.position = TileManager.playerController.transform.position;
            yield return null;
        }

        player.transform.position = endPos;

        // Effects at the destination run too, so one Move tile can chain into another.
        TileManager.playerController.GetComponent<PlayerMove>().ProcessTileEffects(TileManager.Tiles[endPos]);


        if (TileManager.Tiles[endPos].interactableObject != null)
        {
            TileManager.uiController.ShowHideInteractPanel(true);
        }

        TileManager.gameController.moveLocked = false;
        yield return null;
    }

}
