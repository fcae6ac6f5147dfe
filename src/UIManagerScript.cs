/*
 * StartGame loads the scene named UITEST in place of the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;



public class UIManagerScript : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("UITEST");
    }
}
