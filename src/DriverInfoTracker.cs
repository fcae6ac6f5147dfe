/*
 * During a race, shows a floating label over the owner vehicle relative to the player's vehicle in
 * racingContext. Update decides visibility. The label opens for two seconds when the owner is one
 * place ahead and leads by more than 3 and at most 15 in racePosition.y, or on the DriverNames
 * button when the owner is one place ahead or behind. A scale factor then eases toward 1 or 0.
 * LateUpdate sizes the label by camera distance, lifts it above the owner and turns it to the
 * camera's rotation.
 */
using UnityEngine;

public class DriverInfoTracker : MonoBehaviour
{
    public RacingContext racingContext;
    public Vehicle owner;
    public DriverInfo driverInfoRace;
    float scale;
    float displayOffset;

    float showUntil = -30f;

    void Update()
    {
        if (TWK.RaceState != "Racing")
            return;
        var pos = racingContext.vehicle.trackCounter.racePosition;
        var playerDelta = owner.trackCounter.racePosition.y - pos.y;

        // An automatic showing is armed (showUntil = 0) only after the last one has been over for
        // 30 seconds and the owner is more than 15 ahead or 5 behind. For example, if it closed at
        // t=40, it can re-arm after t=70.
        if (showUntil < Time.time - 30f)
        {
            if (playerDelta > 15f || playerDelta < -5f)
            {
                showUntil = 0f;
                driverInfoRace.transform.localScale = Vector3.zero;
            }
        }

        bool pressed = racingContext.player.GetButtonDown("DriverNames") && !racingContext.vehicle.raceRecord.finishedRace;
        if (showUntil == 0f || pressed)
        {
            if (pressed || playerDelta > 3f && playerDelta <= 15f)
            {
                if (owner.racePosition == racingContext.vehicle.racePosition - 1)
                {
                    displayOffset = 0f;
                    showUntil = Time.time + 2f;
                }
            }
            if (pressed && owner.racePosition == racingContext.vehicle.racePosition + 1)
            {
                displayOffset = 0f;
                showUntil = Time.time + 2f;
            }
        }

        if (showUntil > Time.time)
        {
            driverInfoRace.gameObject.SetActive(true);
            // Eases 10% of the way per frame, and the label is deactivated once the scale falls
            // below 0.05.
            scale = Mathf.Lerp(scale, 1f, 0.1f);
        }
        else
        {
            scale = Mathf.Lerp(scale, 0f, 0.1f);
            if (scale < 0.05f)
            {
                driverInfoRace.gameObject.SetActive(false);
            }
        }
    }

    void LateUpdate()
    {
        if (driverInfoRace.gameObject.activeSelf)
        {
            var camTransform = racingContext.mainCamera.transform;
            // A vehicle with its own racingContext shows playerIndex + 1 instead of its race
            // position.
            if (owner.racingContext)
                driverInfoRace.SetTrackPosition(owner.racingContext.playerIndex + 1);
            else
                driverInfoRace.SetTrackPosition(owner.racePosition);

            var distance = (owner.transform.position - camTransform.position).magnitude;
            // Scaling by distance/15 keeps the label at about the same on-screen size. At 30 units
            // the scale doubles and the label sits 2 units up.
            distance /= 15f;
            driverInfoRace.transform.localScale = Vector3.one * (scale * distance);
            driverInfoRace.transform.position = owner.transform.position + camTransform.up * (distance * 1f) + camTransform.right * (distance * displayOffset);
        }
        driverInfoRace.transform.rotation = racingContext.mainCamera.transform.rotation;
    }
}
