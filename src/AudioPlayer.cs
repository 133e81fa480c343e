using UnityEngine;

/// <summary>
/// Muffles the music as the robot's energy falls, through the AudioLowPassFilter on this object.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    public float lowestCutoff = 800;
    public float highestCutoff = 22000;

    /// <summary>
    /// Full energy leaves the music unfiltered; no energy gives lowestCutoff.
    /// </summary>
    public void SetLowPassFilter(float energy, float maxEnergy)
    {
        GetComponent<AudioLowPassFilter>().cutoffFrequency = Mathf.Lerp(lowestCutoff, highestCutoff, energy / maxEnergy);
    }
}
