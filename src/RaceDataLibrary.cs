/*
 * Registers itself as inst and stamps each tier's teams with their tier and position indices,
 * which CalculateChampOrder uses to break points ties.
 */
using UnityEngine;

public class RaceDataLibrary : MonoBehaviour
{
    public static RaceDataLibrary inst;

    public RaceData[] tiers; // the race data of each tier

    void Awake()
    {
        inst = this;

        for (int i = 0; i < tiers.Length; i++)
        {
            for (int j = 0; j < tiers[i].teamsInRace.Length; j++)
            {
                tiers[i].teamsInRace[j].tierIndex = i;
                tiers[i].teamsInRace[j].teamIndex = j;
            }
        }
    }
}
