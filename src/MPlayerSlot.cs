/*
 * Drives one player's slot on a multiplayer setup screen. Each frame it shows the join dialog
 * while that player has no team data; otherwise it shows either the options and ready buttons or
 * the initials editor, and it updates the controller hint. Button handlers forward to the shared
 * ScreenMultiplayer with this slot's playerIndex. The initials handlers edit the three-character
 * string in CONT.Multiplayer.driverTLA directly and then redraw the labels.
 */
using UnityEngine;
using TMPro;

public class MPlayerSlot : MonoBehaviour
{
    [Header("Instance Level Config")]
    public int playerIndex;

    public ScreenMultiplayer screenMultiplayer;

    [Header("Prefab Level Config")]
    public TMP_Text[] initials;

    public GameObject joinDialog;
    public GameObject optionsBox;
    public GameObject initialsDialog;
    public GameObject readyButtons;

    public GameObject splitControllerImage;
    public GameObject controllerImage;
    public TMP_Text controllerNumber;

    /// <summary>
    /// Only takes effect for a joined player; the branch for an empty slot hides the initials
    /// dialog whatever this holds.
    /// </summary>
    public bool ShowInitialsDialog { get; set; } = false;

    void Update()
    {
        if (CONT.Multiplayer.playerTeamData[playerIndex] == null)
        {
            joinDialog.SetActive(true);
            optionsBox.SetActive(false);
            initialsDialog.SetActive(false);
            readyButtons.SetActive(false);
        }
        else
        {
            joinDialog.SetActive(false);
            optionsBox.SetActive(!ShowInitialsDialog);
            readyButtons.SetActive(!ShowInitialsDialog);
            initialsDialog.SetActive(ShowInitialsDialog);
        }

        if (playerIndex == 0)
        {
            splitControllerImage.SetActive(TWK.P1KeyboardInput == 0);
            controllerImage.SetActive(TWK.P1KeyboardInput == 1);
        }
        else
        {
            // Slots other than the first show a number offset by TWK.P1KeyboardInput: playerIndex
            // 2 shows "3" when it is 0 and "2" when it is 1.
            controllerNumber.text = (playerIndex + 1 - TWK.P1KeyboardInput).ToString();
        }
    }

    /// <summary>
    /// Holds 38 selectable characters; the initials handlers step through them in this order and
    /// wrap at either end.
    /// </summary>
    private static string initialChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890!?";

    void OnEnable()
    {
        RefreshInitials();
    }

    void RefreshInitials()
    {
        // Reads the first three characters, so driverTLA[playerIndex] must be at least three long
        // and initials must hold three labels.
        for (int i = 0; i < 3; i++)
        {
            char c = CONT.Multiplayer.driverTLA[playerIndex][i];
            initials[i].text = c.ToString();
        }
    }
    public void DecrementInitial(int i)
    {
        var current = CONT.Multiplayer.driverTLA[playerIndex].ToCharArray();
        // Steps one place forward with wrap, e.g. 'Z' becomes '1' and '?' becomes 'A'; a character
        // not in the set gives IndexOf -1 and so becomes 'A'.
        current[i] = initialChars[(initialChars.IndexOf(current[i]) + 1) % initialChars.Length];
        CONT.Multiplayer.driverTLA[playerIndex] = new string(current);
        RefreshInitials();
    }

    public void IncrementInitial(int i)
    {
        var current = CONT.Multiplayer.driverTLA[playerIndex].ToCharArray();
        // Steps one place back; adding Length before the modulo keeps the index non-negative, so
        // 'A' (0) becomes '?' (37), and a character not in the set becomes '!' (36).
        current[i] = initialChars[(initialChars.IndexOf(current[i]) + initialChars.Length - 1) % initialChars.Length];
        CONT.Multiplayer.driverTLA[playerIndex] = new string(current);
        RefreshInitials();
    }
    public void NextEra()
    {
        screenMultiplayer.HandleNextTierUp(playerIndex);
    }
    public void PreviousEra()
    {
        screenMultiplayer.HandleNextTierDown(playerIndex);
    }

    public void NextTeam()
    {
        screenMultiplayer.HandleNextDriver(playerIndex);
    }

    public void PreviousTeam()
    {
        screenMultiplayer.HandlePreviousDriver(playerIndex);
    }

    public void HandicapUp()
    {
        screenMultiplayer.HandleHandicapUp(playerIndex);
    }

    public void HandicapDown()
    {
        screenMultiplayer.HandleHandicapDown(playerIndex);
    }

    public void Join()
    {
        screenMultiplayer.AddPlayerDriver(playerIndex);
    }

    public void UnreadyOrLeave()
    {
        // A ready player is first made unready; only a press while not ready removes the player's
        // driver.
        if (CONT.Multiplayer.driverReady[playerIndex] == 1)
        {
            screenMultiplayer.DriverUnready(playerIndex);
        }
        else
        {
            screenMultiplayer.RemovePlayerDriver(playerIndex);
        }
    }

    public void Ready()
    {
        screenMultiplayer.DriverReady(playerIndex);
    }
}
