using UnityEngine;

public class DebugCollision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Logs every collision start with both object names.
    /// </summary>
    private void OnCollisionEnter(Collision collision) => Debug.Log(collision.gameObject.name + " has collided with " + gameObject.name);
}
