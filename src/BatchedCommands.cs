/*
 * Serializable named list of console command strings that a batch command runs together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BatchedCommands 
{
    public string name;
    public List<string> commands;
}
