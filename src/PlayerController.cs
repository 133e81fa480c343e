/*
 * Holds the robot's energy and drives the animator, both energy sliders, the counter text and the
 * music filter from one property setter. Writing EnergyPoints clamps the value, starts coroutines
 * that ease the animator's PowerLevel and the sliders toward it, and on the first drop below 1
 * calls Die, which shows the death panel through TileManager.uiController. Awake registers the
 * instance in TileManager, which is how PlayerMove and the tile effects reach it. Start sets the
 * slider maxima before the first write so slider values scale against the right range. Update maps
 * single keys straight to energy steps, power level nudges and animator states.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public int EnergyPoints
    {
        get => energyPoints;
        set
        {
            // Keeps energy within 0 to maxEnergyPoints; with a maximum of 20, adding 5 at 18
            // stores 20.
            energyPoints = Mathf.Clamp(value, 0, maxEnergyPoints);

            // The float cast avoids integer division: 10 of 20 gives 0.5, not 0. Each write starts
            // new coroutines without stopping earlier ones, so quick writes run several at once.
            StartCoroutine(LerpToPowerLevel((float)energyPoints / maxEnergyPoints));
            StartCoroutine(LerpEnergySliders(energyPoints));

            energyPointsText.text = energyPoints.ToString();
            if (audioPlayer != null)
            {
                audioPlayer.SetLowPassFilter(energyPoints, maxEnergyPoints);
            }

            // The first write that leaves energy below 1 kills the robot; later ones don't again.
            if (energyPoints < 1 && !isDead)
            {
                Die();
                // The death sound is reached through the GameController's SFXController, not held
                // here.
                TileManager.gameController.sfxController.dieSound.Play();          
            }
        }
    }
    /// <summary>
    /// Serialized backing field; Start overwrites it with maxEnergyPoints through the property, so
    /// the full setter logic runs once at load.
    /// </summary>
    [SerializeField] private int energyPoints = 20;
    public int maxEnergyPoints = 20;
    public Animator animator;
    public Transform model;
    public Slider batterySlider;
    public Slider energyPointsSlider;
    public TextMeshProUGUI energyPointsText;

    public AnimationCurve lerpCurve;

    public bool isDead;

    private PlayerMove playerMove;

    public AudioPlayer audioPlayer;

    public void Die()
    {
        isDead = true;
        animator.SetTrigger("Die");
        TileManager.uiController.DeathMessage();        
    }

    private void Awake()
    {
        TileManager.playerController = this;

        // Falls back to a scene object named "Music"; if none exists, audioPlayer stays null and
        // the setter skips the filter.
        if(audioPlayer == null)
        {
            GameObject audioPlayerObj = GameObject.Find("Music");
            if(audioPlayerObj != null)
            {
                audioPlayer = audioPlayerObj.GetComponent<AudioPlayer>();
            }
        }
    }

    private void Start()
    {
        // Set up player battery from scene, otherwise defaults to intended
        energyPointsSlider.maxValue = maxEnergyPoints;
        batterySlider.maxValue = maxEnergyPoints;
        // Writing through the property rather than the field updates the sliders, text, animator
        // and filter, so the robot starts at full energy.
        EnergyPoints = maxEnergyPoints;
    }

    private void Update()
    {        
        if (Input.GetKeyDown(KeyCode.U))
        {
            // Goes through the setter, so a key press can also clamp the value or trigger death.
            EnergyPoints--;
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            EnergyPoints++;
        }
        if (Input.GetKeyDown(KeyCode.Equals))
        {
            // Nudges PowerLevel by half a step, kept within 0 to 1, without touching energy.
            StartCoroutine(LerpToPowerLevel(Mathf.Clamp(animator.GetFloat("PowerLevel") + 0.5f, 0, 1)));
        }
        if (Input.GetKeyDown(KeyCode.Minus))
        {
            StartCoroutine(LerpToPowerLevel(Mathf.Clamp(animator.GetFloat("PowerLevel") - 0.5f, 0, 1)));
        }

        if(Input.GetKeyDown(KeyCode.G))
        {
            animator.SetBool("Walking", true);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            animator.SetBool("Walking", false);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            animator.SetTrigger("PushButton");
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            animator.SetTrigger("Celebrate");
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            animator.SetTrigger("Die");
        }
        if (Input.GetKeyDown(KeyCode.Semicolon))
        {
            animator.SetTrigger("Build");
        }
    }

    private void SetPowerLevel(float newLevel)
    {
        animator.SetFloat("PowerLevel", Mathf.Clamp(newLevel, 0, 1));
    }

    /// <summary>
    /// Moves PowerLevel at one unit per second toward newLevel, so going from 0 to 0.5 takes about
    /// half a second. The last step can pass newLevel by up to one frame's deltaTime, and
    /// SetPowerLevel clamps the result to 0 to 1.
    /// </summary>
    IEnumerator LerpToPowerLevel(float newLevel)
    {
        float powerLevel = animator.GetFloat("PowerLevel");

        if (powerLevel < newLevel)
        {
            while (powerLevel < newLevel)
            {
                powerLevel += Time.deltaTime;
                SetPowerLevel(powerLevel);
                yield return null;
            }
        }
        else if (powerLevel > newLevel)
        {
            while (powerLevel > newLevel)
            {
                powerLevel -= Time.deltaTime;
                SetPowerLevel(powerLevel);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Eases both sliders from energyPointsSlider's current value over 0.25 seconds, shaping the
    /// progress with lerpCurve evaluated on 0 to 1. It then snaps both sliders to the exact level,
    /// since the loop stops short of the end.
    /// </summary>
    IEnumerator LerpEnergySliders(float newLevel)
    {
        float time = 0;
        float lerpTime = 0.25f;

        float initialEnergy = energyPointsSlider.value;

        while (time < lerpTime)
        {
            float newVal = Mathf.Lerp(initialEnergy, newLevel, lerpCurve.Evaluate(time / lerpTime));
            energyPointsSlider.value = newVal;
            batterySlider.value = newVal;
            time += Time.deltaTime;
            yield return null;
        }
        energyPointsSlider.value = newLevel;
        batterySlider.value = newLevel;
    }
}
