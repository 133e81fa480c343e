using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public SFXController sfxController;
    public TileIndicator tileIndicator;

    /// <summary>
    /// Set by TileEffectMove while it slides the robot; no move starts meanwhile.
    /// </summary>
    public bool moveLocked;
    public bool levelWon;

    public GameMode gameMode = GameMode.Waiting;

    private void Awake()
    {
        TileManager.gameController = this;

        // Nothing else fills the registry: every tile of the scene, keyed by its coordinates.
        TileManager.Tiles = new Dictionary<TileCoords, TileObject>();
        foreach (TileObject tile in FindObjectsOfType<TileObject>())
        {
            TileManager.Tiles[tile.tileCoords] = tile;
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && gameMode == GameMode.Waiting && !moveLocked)
        {
            StartCoroutine(MoveSequence());
        }
    }

    public void IndicatorFromTile(TileObject tile)
    {
        tileIndicator.SetXY(tile.tileCoords.x, tile.tileCoords.y);
    }

    public void Win()
    {
        sfxController.winSound.Play();
        TileManager.uiController.WinMessage();
    }

    /// <summary>
    /// Moving for as long as the robot's move runs, then Waiting again.
    /// </summary>
    IEnumerator MoveSequence()
    {
        gameMode = GameMode.Moving;
        PlayerMove playerMove = TileManager.playerController.GetComponent<PlayerMove>();
        yield return playerMove.StartCoroutine(playerMove.MoveToTarget());
        gameMode = GameMode.Waiting;
    }
}
