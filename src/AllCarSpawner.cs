using UnityEngine;

public class AllCarSpawner : MonoBehaviour
{
    public GameObject carTemplate;
    public RacingContext racingContext;
    public WorldEvent worldEvent;
    public CarUpgradeSettings settings;
    public TierContext tier;
    
    // Start is called before the first frame update
    void Start()
    {
        // Publishes the inspector-assigned settings into the static context at start.
        CONT.WorldEvent = worldEvent;
        CONT.Upgrades = settings;
        CONT.Tier = tier;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
