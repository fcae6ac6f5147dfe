using UnityEngine;

public class CameraSelector : MonoBehaviour
{
    public string[] matches = new string[0];

    public new Camera camera;
    public GameObject cameraObject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void LateUpdate()
    {
        // Terrible for performance right now. Should cache the 'camera state' to avoid having to break out a whole bunch of strings
        // every frame.
        bool display = false;
        // Shown only when the camera state matches one of the entries exactly; an empty list keeps
        // it hidden.
        foreach(string match in matches)
        {
            if(TWK.CameraState == match)
            {
                display = true;
                break;
            }
        }

        if(camera)
            camera.enabled = display;

        if(cameraObject)
            cameraObject.SetActive(display);
    }
}
