/*
 * Runs the title screen start: the button opens the door, waits half a second, fades a canvas
 * group from its starting alpha to fully opaque over two seconds, and then loads sceneToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleSequence : MonoBehaviour
{
    public Animator doorAnimator;
    public CanvasGroup fadeToBlack;

    public string sceneToLoad;

    public float fadeStartAlpha;

    private void Start()
    {
        // Captured at Start so the fade begins from the alpha set in the scene.
        fadeStartAlpha = fadeToBlack.alpha;
    }

    private void Update()
    {
    }

    public void BeginGameButton()
    {
        StartCoroutine(TitleSequenceCoroutine());
    }

    IEnumerator TitleSequenceCoroutine()
    {
        doorAnimator.SetTrigger("Open");
        yield return new WaitForSeconds(0.5f);
        float time = 0;
        float duration = 2f;

        while (time < duration)
        {
            // For example, starting at 0.2, alpha reaches 0.6 after one second.
            fadeToBlack.alpha = Mathf.Lerp(fadeStartAlpha, 1, time/duration);
            time += Time.deltaTime;
            yield return null;
        }

        SceneManager.LoadScene(sceneToLoad);
        yield return null;
    }
}
