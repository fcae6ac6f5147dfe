/*
 * Wraps the Animator on this GameObject so callers that pass only a string can flip an integer
 * parameter between 0 and 1, or set it from a "name|value" string. Awake must run first to cache
 * the Animator.
 */
using System;
using UnityEngine;

public class AnimatorExtension : MonoBehaviour
{
    Animator anim;

    /// This gameobject has to actually have an animator. Sorry
    public void Awake()
    {
        if (anim == null) {
            anim = GetComponent<Animator>();
        }
    }

    public void ToggleInteger(string intName)
    {
        if (anim == null) {
            return;
        }

        // Fetch the last state and switch the value
        int lastState = anim.GetInteger(intName);
        // Any value other than 0, such as 3, becomes 0; only 0 becomes 1.
        if (lastState == 0) {
            lastState = 1;
        }
        else {
            lastState = 0;
        }
        anim.SetInteger(intName, lastState);
    }

    public void SetInteger(string nameValue)
    {
        // "MY_PARAM|1" splits into "MY_PARAM" and "1"; no pipe or extra pipes give the wrong
        // length.
        var s = nameValue.Split('|');
        if (s.Length != 2) {
            Debug.LogError("Invalid parm for SetInteger in [" + gameObject.name + "]. Format is name|val, for example MY_PARAM|1");
            return;
        }

        int v;
        // A value that is not an integer, such as "x", is logged and leaves the parameter
        // unchanged.
        if (int.TryParse(s[1], out v)) {
            anim.SetInteger(s[0], v);
        }
        else {
            Debug.LogError("Invalid parm for SetInteger in [" + gameObject.name + "]. Format is name|val, for example MY_PARAM|1");
        }
    }
}
