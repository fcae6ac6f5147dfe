/*
 * Switches a character model between facial expressions and helmet states by toggling child
 * objects. Setup finds the Helmet and Shoulders children, indexes the expressions by id, and
 * gathers every object that any expression enables plus the HelmetHide-tagged ones. FeedAppearance
 * reads "Expression" from a context and applies shoulder and helmet visibility. SetExpression then
 * turns all expression objects off and the chosen set on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExpressionConfig {
    public string id;
    public List<GameObject> enabled = new List<GameObject>();
}

public class CustomCharacter : MonoBehaviour {
    public string currentExpression = "";
    private bool helmetVisCache = false;

    public bool showShoulders = true;
    public bool showHelmet = false;

    public Dictionary<string, ExpressionConfig> expressionDict = new Dictionary<string, ExpressionConfig>();
    public List<ExpressionConfig> expressions;
    List<GameObject> conditionals = new List<GameObject>();
    List<GameObject> helmetHide = new List<GameObject>();
    GameObject helmet;
    GameObject shoulders;
    ParticleSystem[] particles;

    bool initialised;

    void GrabHelmetHide(Transform t) {
        // Stops at expression objects and at tagged ones, so children of either are not collected.
        if(conditionals.Contains(t.gameObject))
            return;
        if(t.tag == "HelmetHide") {
            helmetHide.Add(t.gameObject);
            return;
        }
        foreach(Transform c in t) {
            GrabHelmetHide(c);
        }
    }

    void Awake() {
        if(!initialised)
            Initialise();
    }

    void Initialise() {
        helmet = MyExtensions.FindInChildren(gameObject, "Helmet");
        shoulders = MyExtensions.FindInChildren(gameObject, "Shoulders");

        foreach(ExpressionConfig cfg in expressions) {
            // A later config with the same id replaces an earlier one.
            expressionDict[cfg.id] = cfg;

            foreach(GameObject go in cfg.enabled) {
                if(!conditionals.Contains(go))
                    conditionals.Add(go);
            }
        }

        if(helmet != null) {
            GrabHelmetHide(transform);
            // The helmet starts hidden, matching helmetVisCache's starting value of false.
            helmet.SetActive(false);
        }
        particles = GetComponentsInChildren<ParticleSystem>();
        initialised = true;
    }

    void Start() {
    }

    void Update() {
    }

    public void FeedAppearance(IContext c) {
        // Can be called before Awake, hence the lazy setup.
        if(!initialised)
            Initialise();
        string he = (string)c["Expression"];

        if(shoulders)
            shoulders.SetActive(showShoulders);

        if(helmet)
            helmet.SetActive(showHelmet);

        if(helmetVisCache != showHelmet) {
            helmetVisCache = showHelmet;
            // Clearing currentExpression forces SetExpression to reapply, since the helmet state
            // changes which expression objects may show.
            currentExpression = null;
            for(int i = 0; i < helmetHide.Count; ++i) {
                helmetHide[i].SetActive(!helmetVisCache);
            }
        }

        SetExpression(he);
    }

    public void SetExpression(string e) {
        if(currentExpression == e) return;
        currentExpression = e;

        bool fumes = false;

        // "Fuming" shows the Angry set plus particle emission; currentExpression keeps "Fuming",
        // so switching to Angry still turns the particles off.
        if(e == "Fuming") {
            e = "Angry";
            fumes = true;
        }

        foreach(ParticleSystem p in particles) {
            var em = p.emission;
            em.enabled = fumes;
        }
        
        for(int i = 0; i < conditionals.Count; ++i) {
            conditionals[i].SetActive(false);
        }

        ExpressionConfig go;
        // An unknown expression leaves every expression object off.
        if(expressionDict.TryGetValue(e, out go)) {
            for(int i = 0; i < go.enabled.Count; ++i) {
                // Tagged objects stay hidden while the helmet shows.
                go.enabled[i].SetActive(!helmetVisCache || go.enabled[i].tag != "HelmetHide");
            }
        }
    }
}
