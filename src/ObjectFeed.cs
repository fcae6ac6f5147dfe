/*
 * Shows a stripped-down copy of whatever GameObject the feed's content query resolves to, as a
 * child of this transform. Refresh rebuilds only when the resolved object changes. It destroys the
 * old children, instantiates the new object at the local origin, removes named descendants and
 * components matched by type name, optionally applies this object's layer, and activates the copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectFeed : Feed
{
    /// <summary>
    /// The source last instantiated; comparing against it keeps repeated Refresh calls from
    /// rebuilding the same copy.
    /// </summary>
    GameObject cache;

    public List<string> componentFilter;
    public List<string> objectFilter;

    public bool applyLayer;

    public override void Refresh()
    {
        // An empty query leaves the current copy in place.
        if (content.query != "")
        {
            GameObject obj = content.As<GameObject>();

            if (obj == null)
            {
                cache = null;
                foreach (Transform child in transform)
                {
                    GameObject.Destroy(child.gameObject);
                }
                return;
            }
            else if (obj != cache)
            {
                cache = obj;
                foreach (Transform child in transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                if (obj == null)
                {
                    return;
                }

                GameObject instant = Instantiate(obj, transform);

                Debug.Log("Stripping from " + instant.name);

                instant.transform.localPosition = Vector3.zero;
                instant.transform.localRotation = Quaternion.identity;

                foreach (string o in objectFilter)
                {
                    Transform objToDestroy = instant.transform.FindInChildren(o);
                    if (objToDestroy)
                    {
                        Destroy(objToDestroy.gameObject);
                    }
                }

                if (componentFilter != null && componentFilter.Count > 0)
                {
                    Component[] components = instant.GetComponentsInChildren<Component>();
                    foreach (Component c in components)
                    {
                        // Matches the short type name without namespace, e.g. "Rigidbody".
                        if (componentFilter.Contains(c.GetType().Name))
                        {
                            Destroy(c);
                        }
                    }
                }

                if (applyLayer)
                {
                    instant.SetLayerRecursively(gameObject.layer);
                }

                // The copy ends active even when the source object was inactive.
                instant.SetActive(true);
            }
        }
    }
}
