/*
 * Colours the child images of a connector between upgrade displays, and redoes the work only when
 * UpgradeDisplay.masterRefreshTally has moved past the value it saw last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectorColour : MonoBehaviour
{
    ulong refreshTally = 0;
    public UpgradeDisplay linkTo;
    public UpgradeDisplay linkFrom;
    public UpgradeDisplay sortWith;
    Image[] targets;

    void Start()
    {
        targets = GetComponentsInChildren<Image>();
    }
    
    void Update()
    {
        if(refreshTally >= UpgradeDisplay.masterRefreshTally)
            return;

        UpgradeNode tn = linkTo.node;
        // With no node yet, resetting the tally makes the next frame try again.
        if(tn == null) {
            refreshTally = 0;
            return;
        }
        UpgradeNode fn = tn;
        // Without linkFrom, both ends are the linkTo node.
        if(linkFrom)
            fn = linkFrom.node;

        refreshTally = UpgradeDisplay.masterRefreshTally;
        Color c = UpgradeTree.inst.connectorColUnavailable;
        bool useSortWith = false;
        bool putLast = false;
        bool putLastSortWith = false;

        if(sortWith) {
            useSortWith = true;

            if(sortWith.node.installed) {
                putLastSortWith = false;
            }
        }

        // The colour rises from unavailable, to not installed when both ends own notches, to
        // installed when both ends are installed and linkTo is not a base component.
        if(tn.notchesOwned > 0 && fn.notchesOwned > 0) {
            c = UpgradeTree.inst.connectorColNotInstalled;
            putLast = putLastSortWith;
        }

        if(tn.installed && fn.installed && !tn.isBaseComponent) {
            c = UpgradeTree.inst.connectorColInstalled;
            putLast = useSortWith;
        }

        foreach(Image i in targets)
            i.color = c;

        // When sortWith is set, moving to the last sibling draws an installed connector above its
        // siblings.
        if (putLast)
            transform.SetAsLastSibling();
    }
}
