/*
 * Activates a set of objects a configurable number of frames after this component starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelayedSetActive : MonoBehaviour
{
    public GameObject[] targets;
    public int frameDelay = 1;

    void Start()
    {
        StartCoroutine(LateActivate());    
    }

    void Update()
    {
        
    }

    System.Collections.IEnumerator LateActivate()
    {
        // With frameDelay 0 or less, the loop never yields, so activation happens inside Start
        // itself.
        for (int i = 0; i < frameDelay; i++)
        {
            yield return null;
        }

        foreach (var t in targets)
        {        
            t.SetActive(true);
        }
    }

}
