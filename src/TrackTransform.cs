/*
 * Copies the target's world position and rotation onto this object every LateUpdate, after
 * Update-driven movement has run.
 */
using UnityEngine;

public class TrackTransform : MonoBehaviour
{
    public Transform target;

    void Start()
    {
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
