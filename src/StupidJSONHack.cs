using System;
using UnityEngine;
/* Type <A> represents K, TYPE <B> represents V
 */
public class StupidJSONHack<A, B> {

    /// <summary>
    /// JsonUtility cannot serialize dictionaries or bare arrays, so pairs go in a wrapper's array
    /// field.
    /// </summary>
    [System.Serializable]
    // This inner class exists as Unity supports serializing array as JSON

    public class PairArray {
        public Pair[] pairs;
    }
    [System.Serializable]
    public struct Pair {
        public A key;
        public B value;
    }
}
