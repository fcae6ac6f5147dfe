/*
 * Counts colliders with a Vehicle in their parent hierarchy that are inside this trigger, adding
 * one on enter and removing one on exit. Counting is skipped entirely while
 * TWK.ProduceProgressionTimes is 1.
 */
using UnityEngine;

public class PitGarage : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        if (TWK.ProduceProgressionTimes == 1)
            return;

        // The count goes up once per collider, so a vehicle with several colliders raises
        // carsBlockingExit by more than one.
        Vehicle vehicle = collider.GetComponentInParent<Vehicle>();
        if (vehicle != null)
        {
            carsBlockingExit++;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (TWK.ProduceProgressionTimes == 1)
            return;

        Vehicle vehicle = collider.GetComponentInParent<Vehicle>();
        if (vehicle != null)
        {
            carsBlockingExit--;
        }
    }

    [ReadOnly]
    public bool busy;

    [ReadOnly]
    public int index;

    [ReadOnly]
    public int carsBlockingExit;

    [ReadOnly]
    public CarControl.PitStage debugPitStage;
    
    [ReadOnly]
    public float debugPitTime;

    [Header("Deprecated. Will remove when new system works.")]
    [ReadOnly]
    public bool reservedForPlayer;
}
