/*
 * On enable, presses the ForceButton when champ matches whether TWK.ChampOrCustom is zero.
 */
using UnityEngine;

public class ChampButtonReset : MonoBehaviour
{
    public bool champ;

    private void OnEnable()
    {
        if (champ == (TWK.ChampOrCustom == 0))
            GetComponent<ForceButton>().Press();
    }
}
