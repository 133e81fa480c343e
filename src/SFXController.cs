/*
 * Holds the win and death sound sources; PlayerController plays dieSound when the robot dies.
 */
using UnityEngine;

public class SFXController : MonoBehaviour
{
    public AudioSource winSound;
    public AudioSource dieSound;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
