using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PlayerLoop;

public partial class PolyTest : MonoBehaviour
{
    /// <summary>
    /// SerializeReference lets the list hold the concrete derived types instead of slicing them to
    /// the interface.
    /// </summary>
    [SerializeReference]
    public List<IBase> bases;
    
    /// <summary>
    /// Context menu entry that refills the list with one instance of each derived type.
    /// </summary>
    [ContextMenu("Blah")]
    private void Blah()
    {
        bases = new List<IBase>();
        bases.Add(new DerivedA());
        bases.Add(new DerivedB());
    }
    
    [Serializable]
    public class DerivedA : IBase
    {
        public string str;
    }
    
    [Serializable]
    public class DerivedB : IBase
    {
        public float f;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
