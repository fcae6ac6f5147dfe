/*
 * Copies the region's four world-space corners into corners every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CullRegion : MonoBehaviour
{
    public RectTransform region;
    public Vector3[] corners = new Vector3[4];

    void Start()
    {
    }

    void Update()
    {
        region.GetWorldCorners(corners);
    }
}
