/*
 * Finds its reward text and trophy images under fixed child names. It counts numbered trophies up
 * to five and fills the matching filled and background arrays index for index. The arrays start at
 * number 1.
 */
using UnityEngine;
using TMPro;

public class RewardsRow : MonoBehaviour
{
    [ReadOnly]
    public TMP_Text bux;

    [ReadOnly]
    public TMP_Text desc;

    [ReadOnly]
    public GameObject[] availableTrophy;

    [ReadOnly]
    public GameObject[] completedTrophy;

    [ReadOnly]
    public GameObject singleTrophy;

    public void SetupRefs()
    {
        // Every named child must exist, because Find's null result is dereferenced directly.
        bux = transform.Find("Text_Bux_Reward").gameObject.GetComponent<TMP_Text>();
        desc = transform.Find("Text_Objective_Desc").gameObject.GetComponent<TMP_Text>();
        singleTrophy = transform.Find("Img_Trophy_1").gameObject;

        int numTrophies = 0;

        // Counting stops at the first missing number, e.g. Img_Trophy_1 to 3 present with 4 absent
        // gives 3.
        for (int n=0; n<5; n++)
        {
            if (transform.Find("Trophies/Img_Trophy_" + (n+1)) == null)
            {
                break;
            }
            numTrophies++;
        }

        availableTrophy = new GameObject[numTrophies];
        completedTrophy = new GameObject[numTrophies];
        for (int n=0; n<numTrophies; n++)
        {
            completedTrophy[n] = transform.Find("Trophies/Img_Trophy_" + (n+1)).gameObject;
            // A background image must exist for every counted trophy.
            availableTrophy[n] = transform.Find("Trophies/Img_Trophy_BG_" + (n+1)).gameObject;
        }
    }
}
