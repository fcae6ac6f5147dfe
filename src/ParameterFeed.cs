using UnityEngine;

public class ParameterFeed : MonoBehaviour
{
    public string floatTweakName;
    public string parameterName;
    public Animator animator;

    public bool isInt;

    private ContextQuery query;

    void OnValidate()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The query is built once, so changing floatTweakName later has no effect.
        query = new ContextQuery(this.Subtext(floatTweakName));
    }

    // Update is called once per frame
    void Update()
    {
        if (isInt)
           animator.SetInteger(parameterName, query.AsInt());
        else
            animator.SetFloat(parameterName, query.AsFloat());
    }
}
