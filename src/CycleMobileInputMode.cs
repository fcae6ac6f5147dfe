/*
 * Each click steps the mobile race input mode through 0, 1, 2 and back to 0, then shows that
 * mode's localized name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CycleMobileInputMode : MonoBehaviour
{
    public TMP_Text text;
    
    public void OnClick()
    {
        int mode = TWK.MobileRaceInputMode;
        ++mode;
        if (mode > 2) mode = 0;
        TWK.MobileRaceInputMode = mode;
        text.text = Locale.Get("[MOBILE_INPUT_" + TWK.MobileRaceInputMode + "]");
    }
}
