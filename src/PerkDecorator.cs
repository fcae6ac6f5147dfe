/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class PerkDecorator : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {
        
    }
}
