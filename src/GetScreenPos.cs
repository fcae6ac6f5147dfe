/*
 * Stores this object's screen position each frame divided by the screen size, so screenPixel runs
 * from 0 to 1 across the view; e.g. x 960 of 1920 gives 0.5. Depth is dropped.
 */
using UnityEngine;

public class GetScreenPos : MonoBehaviour
{
    public Camera cam;
    public Vector2 screenPixel;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pixel = new Vector2(1f / Screen.width, 1f / Screen.height);
        screenPixel = cam.WorldToScreenPoint(transform.position) * pixel;
    }
}
