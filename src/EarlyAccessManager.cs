/*
 * Builds the set of scene names that released content needs, logs it, and writes it one per line
 * to USEDSCENES.txt in the working directory. Championship events marked ready add every track in
 * their sequence. Other events add their track only at tier topLeagueReady or above. Three fixed
 * scenes are always added.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EarlyAccessManager {
  public static bool higherChampsReady = false;
  public static int topLeagueReady = 4;

  public static void LogNeededScenes () {
    // Keys remove duplicate tracks; the values only label where each came from.
    var D = new Dictionary<string,string>();
    foreach (var we in WorldEventsLibrary.Inst.worldEventsCache.Values) {
      var wec = we as WorldEvent_Championship;
      if (wec !=null) {
          if (wec.readyForRelease) {
            foreach (var track in wec.trackSequence) {
              D[track] = "Champ";
            }
          }
      } else if (we.tier >= topLeagueReady) D[we.trackName] = "Career";
    }
    D["NSGP_Title"] = "Used";
    D["NSGP_Profile"] = "Used";
    D["NSGP_UI"] = "Used";

    var A="";
    foreach (var s in D.Keys) {
      A+=s;
      A+="\n";
    }
    Debug.Log(A);
    System.IO.File.WriteAllText("USEDSCENES.txt",A);
  }
}
