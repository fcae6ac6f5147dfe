/*
 * Watches for the respawn button during a live race. When the car is on track or returning from
 * the pits, it moves the vehicle back to the track at its furthest progress. In multiplayer it
 * also tells the other racers that this player left the track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RespawnUI : MonoBehaviour
{
    public RacingContext racingContext;
    public Animator animator;

    private void OnValidate()
    {
        // Fills the animator from the same GameObject when the field is left empty.
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // Respawn input is ignored during the pit minigame, after finishing, outside the Racing
        // state and while paused.
        if (racingContext.pitMinigame.playingMinigame) return;
        if (racingContext.vehicle.raceRecord.finishedRace) return;

        if (TWK.RaceState != "Racing") return;
        if (TWK.RacePaused == 1) return;

        bool canRespawn = false;
        CarControl.PitStage pitStage = racingContext.vehicle.control.pitStage;
        // Respawn is blocked in every pit stage except None and ReturnToTrack.
        if (pitStage == CarControl.PitStage.None || pitStage == CarControl.PitStage.ReturnToTrack)
        {
            canRespawn = true;
        }

        if (racingContext.player.GetButtonDown("Respawn") && canRespawn)
        {
            StartCoroutine(HoldToRespawn());
        }
    }
    IEnumerator HoldToRespawn()
    {
        // The whole coroutine body runs as soon as it starts, since its only yield is the final
        // break.
        if (CONT.WorldEvent.RaceType == "Multiplayer")
        {
            foreach (RacingContext ctx in RacingContextManager.inst.activeRacingContexts)
            {
                if (ctx != racingContext)
                {
                    Context.Box("MPlayer", racingContext);
                    ctx.feedback.QueuePitMessage("[MP_PLAYER_LEFT_TRACK]", "Pete", "PM_Appear", racingContext.feedback.PitMessageInfo, null, 0, false, false);
                }
            }

            // A player who is not in first place has their slipstream refilled by 50.
            if (racingContext.Placement() > 1)
            {
                racingContext.vehicle.slipstream.Refill(50f);
            }
        }
        Vector3 pos;
        Vector3 dir;

        // Uses the furthest progress reached rather than the current position, and
        // GetRespawnPosition also supplies the facing direction.
        pos = Waypoint.track.GetRespawnPosition(racingContext.vehicle.trackCounter.furthestPosition, out dir);

        racingContext.vehicle.transform.position = pos;
        racingContext.vehicle.transform.forward = dir;
        // Setting pitStage to None also ends a ReturnToTrack stage.
        racingContext.vehicle.control.pitStage = CarControl.PitStage.None;
        racingContext.vehicle.rigid.angularVelocity = Vector3.zero;
        // With no respawn velocity from perks, the car is stopped and its brakes are locked with
        // infinite torque. Otherwise it is launched forward at the perk's speed. Tyre impairment
        // is cleared in both cases.
        if (Perks.PerkRegistry.respawnVelocity == 0f)
        {
            racingContext.vehicle.rigid.velocity = Vector3.zero;
            foreach (Tyre tyre in racingContext.vehicle.wheels)
            {
                tyre.wheel.brakeTorque = float.PositiveInfinity;
                tyre.impairment = 0f;
            }
        }
        else
        {
            racingContext.vehicle.rigid.velocity = racingContext.vehicle.transform.forward * Perks.PerkRegistry.respawnVelocity;
            foreach (Tyre tyre in racingContext.vehicle.wheels)
            {
                tyre.impairment = 0f;
            }
        }
        racingContext.raceCamera.CameraSwapTidy();
        animator.SetBool("Filling", false);

        yield break;
    }
    
}
