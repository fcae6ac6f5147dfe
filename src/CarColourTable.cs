/*
 * Keeps the livery colours and exposes the most recently awoken instance through inst.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarColourTable : MonoBehaviour
{
    public static CarColourTable inst;
    public List<Color> liveryColours;

    private void Awake()
    {
        inst = this;
    }
}
