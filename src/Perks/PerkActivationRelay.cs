/*
 * Passes a child index to that child's PerkDisplay and activates it.
 */
using UnityEngine;

namespace Perks
{
    public class PerkActivationRelay : MonoBehaviour
    {
        public void ActivatePerk(int i)
        {
            this.transform.GetChild(i).GetComponent<PerkDisplay>().Activate();
        }
    }
}
