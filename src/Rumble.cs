/*
 * Drives controller vibration for a vehicle's player through Rewired. Each call sets the motor
 * level for 0.1 seconds only, so rumble must be requested repeatedly to last. StopVibrate halts
 * player 0 and every active racing context's player.
 */
using System.Linq;
using Rewired;
using UnityEngine;

public class Rumble
{
    public enum Side
    {
        All,
        Left,
        Right
    }

    public static void Vibrate(Vehicle v, float intensity, Side side = Side.All)
    {
        Player p = v.racingContext.player;

        // Each gate below forces the level to zero rather than returning, so the motors are still
        // written and any running rumble is cut off.
        if (TWK.Rumble==0 || TWK.RacePaused==1 || Time.timeScale == 0.0f)
        {
            intensity = 0;
        }

        // Player 0 gets no rumble when MouseControllerHide is 0 or the keyboard input flag is set.
        if (p.id==0 && (TWK.MouseControllerHide == 0 || TWK.P1KeyboardInput==1)) // only the player's keyboard actively prevents rumble
        {
            intensity = 0;
        }

        if(TWK.RaceState!="Racing")
        {
            intensity = 0;
        }
        
        // Motor 0 is the left side and motor 1 the right; All writes both with the same level.
        switch (side)
        {
            default:
                return;

            case Side.All:
                p.SetVibration(0, intensity, 0.1f);
                p.SetVibration(1, intensity, 0.1f);
                return;
            case Side.Left:
                p.SetVibration(0, intensity, 0.1f);
                return;
            case Side.Right:
                p.SetVibration(1, intensity, 0.1f);
                return;
        }        
    }

    public static void StopVibrate()
    {
        // Player 0 is stopped directly, even when no racing context manager exists.
        ReInput.players.GetPlayer(0).StopVibration();

        // Cycle all active racing contexts.
        if (RacingContextManager.inst)
        {
            foreach (var rc in RacingContextManager.inst.activeRacingContexts)
            {
                rc.player.StopVibration();
            }
        }
    }
}
