using UnityEngine;

public class TestClamp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Logs how Clamp treats negative infinity and whether NaN counts as finite.
        Debug.Log(float.MinValue);
        float neg_inf = float.NegativeInfinity;
        Debug.Log(neg_inf);
        Debug.Log(Mathf.Clamp(neg_inf, -100, 100));
        Debug.Log(float.IsFinite(float.NaN));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
