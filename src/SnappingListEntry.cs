/*
 * One item a SnappingList can snap to; ScrollToHere raises mePlease so the list targets this entry
 * over nearer ones.
 */
using UnityEngine;

public class SnappingListEntry : MonoBehaviour
{
    public bool mePlease;
    public bool snapPlease;

    public void ScrollToHere()
    {
        mePlease = true;
    }

    private void OnDrawGizmos()
    {
        if (!SnappingList.showGizmos) return;
        Gizmos.color = Color.red;

        Gizmos.DrawCube(transform.position, Vector3.one);
    }
}
