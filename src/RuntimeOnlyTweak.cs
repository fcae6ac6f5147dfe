using UnityEngine;

public class RuntimeOnlyTweak : Tweak
{
    // No custom methods, only here to mark what is intended to be runtime-only.
}
