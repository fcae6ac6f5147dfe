using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scene index 54 must exist in build settings.
        if (Input.GetKeyDown(KeyCode.Space))
            SceneManager.LoadScene(54);
    }
}
