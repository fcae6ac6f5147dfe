/*
 * Serializable pairing of an id string with a template GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class Jingle
{
    public string id;
    public GameObject template;
}
