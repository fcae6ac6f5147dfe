/*
 * Holds an inspector-assigned array of transforms; nothing in this file reads it.
 */
using UnityEngine;

public class ChildOrder : MonoBehaviour
{
    public Transform[] order;
}
