/*
 * Tile effect that adds energyChangeAmount to the robot's energy when used (a negative amount
 * drains it), with optional particles and sound, and optionally deactivates after one use.
 */
using UnityEngine;

public class TileEffectEnergy : TileEffect
{
    public int energyChangeAmount;
    public ParticleSystem particleSystem;
    public Transform effectIcon;    
    public AudioSource sfx;
    public bool deactivatesAfterUse;

    public override void Use()
    {
        // Does nothing while the effect is inactive or once the robot is dead.
        if (active && TileManager.playerController.isDead == false)
        {
            // Goes through the EnergyPoints setter, so clamping, slider updates and the death
            // check all apply.
            TileManager.playerController.EnergyPoints += energyChangeAmount;

            if(particleSystem != null)
            {
                particleSystem.Play();
            }

            if(sfx != null)
            {
                sfx.Play();
            }

            // One-use tiles also hide their icon through Deactivate.
            if (deactivatesAfterUse)
            {
                Deactivate();
            }
        }
    }

    /// <summary>
    /// Ends inactive, hiding effectIcon where there is one.
    /// </summary>
    public override void Deactivate()
    { 
        if(effectIcon != null)
        {
            effectIcon.gameObject.SetActive(false);
        }       
        active = false;
    }
}
