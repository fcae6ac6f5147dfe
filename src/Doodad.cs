/*
 * Base for per-frame components that a DoodadPump initialises and pumps.
 */
using UnityEngine;

public class Doodad : MonoBehaviour
{
    public bool debugStop;
    public bool lateUpdate;

    public virtual void Pump()
    {
    }
    public virtual void Initialise()
    {
    }
}
