/*
 * Owns the game's UI panels and registers itself in TileManager during Awake, so gameplay scripts
 * can toggle them. Tab or the Start button toggles the controls panel. An optional hint stays up
 * for showControlsTabSeconds and then fades out over one second. WinMessage shows the win panel at
 * once, then after one second marks the level won in GameController and reveals the next-level
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{

    public GameObject interactPanel;
    public GameObject controlsPanel;
    public GameObject deathPanel;
    public GameObject winPanel;

    public GameObject nextLevelButton;

    public bool showControlsTabHintOnStart = true;
    public CanvasGroup controlsTabHint;
    public float showControlsTabSeconds;

    void Awake()
    {
        TileManager.uiController = this;
    }

    private void Start()
    {
        if(showControlsTabHintOnStart == true)
        {
            StartCoroutine(ControlsTabHint());
        } else
        {
            controlsTabHint.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Tab) || Input.GetButtonDown("Start"))
        {
            // Toggles against activeInHierarchy, so a panel hidden by an inactive parent counts as
            // closed.
            controlsPanel.SetActive(!controlsPanel.activeInHierarchy);
        }
    }

    public void ShowHideInteractPanel(bool onOff)
    {
        interactPanel.SetActive(onOff);
    }

    public void ShowHideControlsPanel(bool onOff)
    {
        controlsPanel.SetActive(onOff);
    }

    public void DeathMessage()
    {
        deathPanel.SetActive(true);
    }

    public void WinMessage()
    {
        StartCoroutine(WinSequence());
    }

    IEnumerator ControlsTabHint()
    {
        yield return new WaitForSeconds(showControlsTabSeconds);
        float time = 0;
        float duration = 1;

        while (time < duration)
        {
            // Fades linearly, so alpha is 0.75 after a quarter second; it is then set to exactly 0
            // after the loop.
            controlsTabHint.alpha = 1 - (time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        controlsTabHint.alpha = 0;
    }

    IEnumerator WinSequence()
    {
        winPanel.SetActive(true);
        nextLevelButton.SetActive(false);

        yield return new WaitForSeconds(1f);

        // The level counts as won, and the next-level button appears, only after the one-second
        // delay.
        TileManager.gameController.levelWon = true;
        nextLevelButton.SetActive(true);
    }
}
