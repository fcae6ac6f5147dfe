/*
 * Fills a driver card in the UI with race position, team and driver names, team colours, a helmet
 * mesh and a 3D head model parked under a hook object, each through its own independent setter.
 */
using UnityEngine;
using TMPro;

public class DriverInfo : MonoBehaviour {
    public TMP_Text positionTextDigit;
    public TMP_Text positionTextOrdinal;
    public TMP_Text teamName;
    public TMP_Text driverName;

    public GameObject headHook;
    public MeshFilter helmetMF;

    public UnityEngine.UI.Image maleImage;
    public UnityEngine.UI.Image femaleImage;

    private int displayedPosition = -1;

    public void SetTrackPosition(int pos) {
        // Skips the text update when the position matches the stored one.
        if (displayedPosition == pos) return;
        positionTextDigit.text = pos.ToString();
        positionTextOrdinal.text = pos.Ordinal(true);
    }

    public void SetTeamColours(Color tc1, Color tc2, Color tc3) {
        UnityEngine.UI.Image img;
        // Each colour image is looked up by child name; a missing child is skipped, so cards
        // without all three stripes still work.
        img = this.gameObject.GetComponentInChild<UnityEngine.UI.Image>("UID_TeamColour_1");
        if ((object)img != null) img.color = tc1;
        img = this.gameObject.GetComponentInChild<UnityEngine.UI.Image>("UID_TeamColour_2");
        if ((object)img != null) img.color = tc2;
        img = this.gameObject.GetComponentInChild<UnityEngine.UI.Image>("UID_TeamColour_3");
        if ((object)img != null) img.color = tc3;
    }

    public void SetTeamName(string s) {
        teamName.text = s;
    }
    public void SetDriverName(string s) {
        driverName.text = s;
    }

    public void SetHelmetMesh(Mesh m) {
        helmetMF.mesh = m;
    }

    public void SetAppearance(RacingDriver driver) {
        // With no appearance, nothing is built and the hook stays empty.
        if (driver.Appearance() == null) return;

        GameObject go = BaseCharacter.InstantiateAppearance(driver, showHelmet: true, showShoulders: false);
        go.SetActive(true);
        // Takes the hook's layer so the model renders wherever the hook does.
        go.SetLayerRecursively(this.headHook.layer);

        go.transform.SetParent(headHook.transform);
        // Resetting the local transform after parenting makes the model sit exactly on the hook.
        go.transform.localRotation = Quaternion.identity;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
