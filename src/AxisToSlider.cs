/*
 * Copies player 0's named Rewired axis into the slider's value each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AxisToSlider : MonoBehaviour
{
    public Slider slider;
    public string rewiredAxisName;

    public void Update()
    {
        slider.value = Rewired.ReInput.players.GetPlayer(0).GetAxis(rewiredAxisName);
    }
}
