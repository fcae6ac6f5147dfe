/*
 * Sits on a trigger collider belonging to a vehicle. While another fast vehicle stays inside the
 * trigger, that vehicle is credited with slipstream from this one, weighted by how closely their
 * lateral race positions line up. ApplyScale stretches and moves the trigger using perk and
 * specialism modifiers.
 */
using Perks;
using UnityEngine;

// Slipstreaming.
public class GiveSlipstream : MonoBehaviour
{
    public Vehicle vehicle;

    void OnValidate()
    {
        if(vehicle == null)
        {
            vehicle = GetComponentInParent<Vehicle>();
        }
    }

    public void ApplyScale()
    {
        // A zero range modifier disables the collider, so this vehicle gives no slipstream.
        // Otherwise each call multiplies the current z scale and z offset.
        if (PerkRegistry.slipstreamRangeMod == 0f)
        {
            this.GetComponent<Collider>().enabled = false;
            return;
        }

        Vector3 newScale = transform.localScale;
        newScale.z *= PerkRegistry.slipstreamRangeMod;
        transform.localScale = newScale;

        Vector3 newPosition = transform.localPosition;
        newPosition.z *= Specialisms.inst.slipstreamDistanceModifier;
        transform.localPosition = newPosition;
    }

    // Slipstreaming effect
    private void OnTriggerStay(Collider otherCol)
    {
        Vehicle otherVehicle = otherCol.GetComponentInParent<Vehicle>();

        if (otherVehicle != null && otherVehicle != vehicle) // Don't claim to slipstream through your own back wheel
        {
            // Both cars need a speed over 40 units per second, compared as squared magnitudes, and
            // neither may be in a pit stage.
            if (vehicle.rigid.velocity.sqrMagnitude > (40f * 40f))
            {
                if (otherVehicle.rigid.velocity.sqrMagnitude > (40f * 40f)) // If we're really moving
                {
                    if (vehicle.control.pitStage == CarControl.PitStage.None && otherVehicle.control.pitStage == CarControl.PitStage.None)
                    {
                        // Alignment drops by a half for each unit of lateral gap: a gap of 0 gives
                        // 1, a gap of 0.5 gives 0.75, and a gap of 2 or more gives 0.
                        float lateralAlignment = Mathf.Max(0f,
                            1f - (Mathf.Abs(otherVehicle.trackCounter.racePosition.x - vehicle.trackCounter.racePosition.x) * 0.5f));

                        otherVehicle.slipstream.Accumulate(lateralAlignment, vehicle);
                    }
                }
            }
        }
    }
}
