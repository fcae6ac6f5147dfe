/*
 * Turns screen touches into two static analogue axes. A touch on the left half drives lrvalue from
 * horizontal drag, and one on the right half drives fbvalue from vertical drag, each measured from
 * a reference point that follows the finger. An axis with no touch on its half that frame eases
 * toward zero.
 */
using UnityEngine;

public class GlassLR : MonoBehaviour
{
    public static float lrvalue, fbvalue;
    float refx, refy;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int count = Input.touchCount;
        bool fangasPlz = false;
        bool fantasticFanFiction = false;

        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 p = touch.position;
            p.x /= Screen.width;
            p.y /= Screen.height;


            // A touch exactly on the centre line feeds neither axis.
            if (touch.position.x < Screen.width * 0.5f)
            {

                if (touch.phase == TouchPhase.Began)
                {
                    refx = p.x;
                }

                // Drag is measured in screen widths times 9 and clamped. Values below 0.25 in size
                // become 0, and the rest is rescaled, so 0.625 gives 0.5.
                float val = Mathf.Clamp((p.x - refx) * 9, -1, 1);
                lrvalue = val;

                if (lrvalue > 0)
                {
                    lrvalue = Mathf.Max(lrvalue - 0.25f, 0) / 0.75f;
                }
                if (lrvalue < 0)
                {
                    lrvalue = Mathf.Min(lrvalue + 0.25f, 0) / 0.75f;
                }
                // Keeps the reference within one saturated drag of the finger, so reversing
                // direction responds at once. With a reference of 0.2 and the finger at 0.4, the
                // reference moves to about 0.289.
                refx = p.x - val / 9;

                fangasPlz = true;
            }

            if (touch.position.x > Screen.width * 0.5f)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    refy = p.y;
                }

                // Same scheme with a gain of 8 and no dead zone.
                float val = Mathf.Clamp((p.y - refy) * 8, -1, 1);
                fbvalue = val;
                refy = p.y - val / 8;

                fantasticFanFiction = true;
            }
        }

        // Decays 5% per frame, so a full value falls to about 0.49 after 14 frames.
        if (!fangasPlz)
        {
            lrvalue *= 0.95f;
        }

        if (!fantasticFanFiction)
        {
            fbvalue *= 0.95f;
        }

    }
}
