using UnityEngine;

/// <summary>
/// Right half of the screen drives value from vertical drag since that touch began, scaled by 6 and
/// clamped to -1..1.
/// </summary>
public class GlassFB : MonoBehaviour
{

    public static float value;
    float refy;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 p = touch.position;
            p.x /= Screen.width;
            p.y /= Screen.height;

            if (touch.position.x > Screen.width * 0.5f)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    refy = p.y;
                }
                // Every right-half touch writes value in turn, so the last one in the list wins.
                value = Mathf.Clamp((p.y - refy) * 6, -1, 1);
            }
        }
    }
}
