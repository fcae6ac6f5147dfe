/*
 * Pairs two PodiumSequence references, named podium and podium_rival, and has no behaviour.
 */
using UnityEngine;

public class PodiumGroup : MonoBehaviour
{
    public PodiumSequence podium;
    public PodiumSequence podium_rival;
}
