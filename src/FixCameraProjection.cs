/*
 * Resets the assigned camera's projection matrix to its default each time this component is
 * enabled.
 */
using UnityEngine;

public class FixCameraProjection : MonoBehaviour {
    [SerializeField] Camera cam;
    void OnEnable()
    {
        cam.ResetProjectionMatrix();
    }
    void LateUpdate()
    {
    }
}
