/*
 * Each enabled instance adds one to a shared static count, so Currently reports whether any is
 * enabled.
 */
using UnityEngine;

public class FtueHintVisible : MonoBehaviour
{
    private static int visibleCount = 0;

    private void OnEnable()
    {
        visibleCount++;
    }

    private void OnDisable()
    {
        visibleCount--;
    }

    public static bool Currently => visibleCount > 0;
}
