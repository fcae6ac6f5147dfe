/*
 * Swings the text colour between colorA and colorB with a period of 2π/rate seconds; real time
 * keeps it moving when Time.timeScale is zero.
 */
using UnityEngine;
using TMPro;

public class ColourPulse : MonoBehaviour
{
    public float rate = 2;
    public TMP_Text text;
    public Color colorA;
    public Color colorB;

    void Start()
    {
        
    }

    void Update()
    {
        text.color = Color.Lerp(colorA, colorB, (Mathf.Sin(Time.realtimeSinceStartup * rate)+1)*0.5f);
    }
}
