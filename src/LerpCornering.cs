/*
 * Holds an array of CorneringCurve entries; its Start and Update do nothing.
 */
using UnityEngine;

public class LerpCornering : MonoBehaviour
{
    public CorneringCurve[] curves;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
