/*
 * Component whose Start and Update are empty, so it has no runtime effect.
 */
using UnityEngine;

public class Tweet : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
