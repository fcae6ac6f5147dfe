/*
 * Animates the on-screen bux counter (TWK.BuxDisplay) toward a target value. Each frame it moves a
 * tenth of the remaining gap, never less than one, and plays coin sounds more often as the step
 * grows.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuxUpdater : MonoBehaviour {
    int updateBuxTo;
    public Animator animator;
    float pingTime = 0f;

    void OnValidate() {
        if(!animator)
            animator = GetComponent<Animator>();
    }

    void Start() {

    }

    void OnEnable() {
        TWK.BuxDisplay = TWK.Bux;
        updateBuxTo = TWK.Bux;
    }

    void Update() {

        if(TWK.BuxDisplay > 10000)
            TrophyCabinet.Award("BuxCount");

        // The target only follows TWK.Bux while TWK.UpdateBux is positive; otherwise it keeps the
        // value taken in OnEnable.
        if(TWK.UpdateBux > 0) {
            updateBuxTo = TWK.Bux;
        }

        if(updateBuxTo < TWK.BuxDisplay) {
            // Example: display 500 and target 300 give a step of -20, and the next sound comes
            // 1/sqrt(30) seconds later, about 0.18 s.
            int step = (int)Mathf.Min((updateBuxTo - TWK.BuxDisplay) * 0.1f, -1);
            TWK.BuxDisplay += step;
            animator.SetBool("Enlarge", true);

            if(Time.time > pingTime) {
                Hullabaloo.AutoPlay("CoinLand");
                pingTime = Time.time + Mathf.Max(0.05f, 1 / Mathf.Sqrt(10 - step));
            }
        } else {

            animator.SetBool("Enlarge", false);

            if(updateBuxTo > TWK.BuxDisplay) {
                int step = (int)Mathf.Max((updateBuxTo - TWK.BuxDisplay) * 0.1f, +1);
                TWK.BuxDisplay += step;

                if(Time.time > pingTime) {
                    Hullabaloo.AutoPlay("GainStats");
                    pingTime = Time.time + Mathf.Max(0.05f, 1 / Mathf.Sqrt(step + 10));
                }
            } else {
                // Holding pingTime at the current time lets the next change sound at once.
                pingTime = Time.time;
            }
        }
    }
}
