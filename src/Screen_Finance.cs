/*
 * Runs the post-race finance screen. Enter shows the canvas with a position badge, a goal tick or
 * a no-award marker. The launch methods send a stream of coin or trophy icons from a launch point,
 * 0.1 seconds apart. Each landing calls back to update the bux or trophy tweak and replay a
 * particle burst.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Screen_Finance : MonoBehaviour
{
    public ItemFly buxFly;
    public RectTransform buxLaunchPoint, sponsorBuxLaunchPoint, pbBuxLaunchPoint;
    public ItemFly trophyFly;
    public RectTransform trophyLaunchPoint;
    public Animator statusAnim;
    public TMPro.TMP_Text allTrophiesText;
    public Animator perkUnlockedAnim;
    public ParticleSystem buxParticle, trophyParticle;
    public Button trophyButton;
    public Button continueButton;
    public Canvas myCanvas;
    public Animator entranceAnim;
    public Animator NoSponsorAnim;
    public GameObject personalBest;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Reenter()
    {
        myCanvas.enabled = true;
    }

    public void Enter(int racePosition, bool goalSuccess)
    {
        trophyButton.interactable = false;
        // The trophy tweak starts at the tier's completed count, and each landed trophy raises it
        // by one.
        TWK.FinanceScreenTrophies = CONT.Tier.trophiesComplete;
        myCanvas.gameObject.SetActive(true);
        myCanvas.enabled = true;
        entranceAnim.Play("Entrance", -1, 0);
        gameObject.SetChildText("Text_PosA", racePosition.ToString());
        gameObject.SetChildText("Text_PosB", racePosition.Ordinal(true));
        string raceType = CONT.WorldEvent.RaceType;
        // Checkpoint and time trial races show a tick on success; other race types show the
        // position badge instead.
        if (raceType == "Checkpoint" || raceType == "TimeTrial")
        {
            gameObject.FindInChildren("POS").SetActive(false);
            gameObject.FindInChildren("TICK").SetActive(goalSuccess);
        }
        else
        {
            gameObject.FindInChildren("POS").SetActive(goalSuccess);
            gameObject.FindInChildren("TICK").SetActive(false);
        }
        gameObject.FindInChildren("NO_AWARD").SetActive(!goalSuccess);
    }

    public void LaunchBux(int netTotal)
    {
        // Zero launches nothing.
        if (netTotal == 0) return;
        // UpdateBux is cleared here, and each coin landing sets it back to 1.
        TWK.UpdateBux = 0;
        // The coin count grows with the square root of the amount and is at least one. For
        // example, 900 gives 30 / 3 = 10 coins, and 4 gives 0.66, which becomes 1.
        int win = Mathf.Max(1, (int)(Mathf.Sqrt(netTotal) / 3));
        StartCoroutine(ItemFly(buxFly, buxLaunchPoint, win, CoinLand));
    }

    public void LaunchSponsorBux(int netTotal)
    {
        if (netTotal == 0) return;
        int win = Mathf.Max(1, (int)(Mathf.Sqrt(netTotal) / 3));
        StartCoroutine(ItemFly(buxFly, sponsorBuxLaunchPoint, win, CoinLand));
    }

    public void LaunchPBBux(int netTotal)
    {
        if (netTotal == 0) return;
        int win = Mathf.Max(1, (int)(Mathf.Sqrt(netTotal) / 3));
        StartCoroutine(ItemFly(buxFly, pbBuxLaunchPoint, win, CoinLand));
    }

    public void LaunchTrophy()
    {
        StartCoroutine(ItemFly(trophyFly, trophyLaunchPoint, 1, TrophyLand));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void CoinLand()
    {
        TWK.UpdateBux = 1;
        buxParticle.Stop();
        buxParticle.Play();
        Debug.Log("Coin Landed");
    }

    void TrophyLand()
    {
        TWK.FinanceScreenTrophies = (TWK.FinanceScreenTrophies + 1);
        trophyParticle.Stop();
        trophyParticle.Play();
        Debug.Log("Trophy Landed");
    }

    public IEnumerator ItemFly(ItemFly destination, Transform t, int amt, ItemFly.OnLand callback)
    {
        for (int i = 0; i < amt; i++)
        {
            destination.Launch(t.position, callback);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void Leave()
    {
        myCanvas.enabled = false;
    }
}
