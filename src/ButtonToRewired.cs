/*
 * Turns a UI click into a short axis tap on a named Rewired custom controller of player 0, holding
 * the axis at 1 for a tenth of a second before returning it to 0.
 */
using System.Collections;
using UnityEngine;

public class ButtonToRewired : MonoBehaviour
{
    public string controllerName;
    public string axisName;

    public void OnClick()
    {
        var ccs = Rewired.ReInput.players.GetPlayer(0).controllers.CustomControllers;

        foreach (var cc in ccs) {
            if (cc.name == controllerName) {
                StartCoroutine(TapAxis(cc));
                // Only the first controller with a matching name gets the tap.
                break;
            }
        }
    }

    public IEnumerator TapAxis(Rewired.CustomController cc)
    {
        cc.SetAxisValue(axisName, 1.0f);
        yield return new WaitForSeconds(0.1f);
        cc.SetAxisValue(axisName, 0.0f);
    }
}
