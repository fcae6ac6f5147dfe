/*
 * Base for components refreshed from a ContextQuery that is built lazily from contentKey on the
 * first refresh; subclasses override Refresh.
 */
using UnityEngine;

public class Feed : MonoBehaviour
{
    public ContextQuery content;
    public UpdatePolicy update = UpdatePolicy.OnEnable;
    public string contentKey;
    public bool debugStop;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {
        if (update == UpdatePolicy.Continuous)
            DebugRefresh();
    }

    void OnEnable()
    {
        // Relies on enum order: OnEnable and Continuous refresh on every enable, Continuous also
        // refreshes every frame, and OnStart does neither.
        if (update >= UpdatePolicy.OnEnable)
            DebugRefresh();
    }

    void DebugRefresh()
    {
        if (debugStop)
            debugStop = false;

        if (content == null)
            content = new ContextQuery(this.Subtext(contentKey));

        Refresh();
    }

    public virtual void Refresh()
    {
    }

    public enum UpdatePolicy { OnStart, OnEnable, Continuous }
}
