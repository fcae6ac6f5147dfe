/*
 * Overlay that shows short-lived feedback: queued character tweets one at a time, jingles at world
 * positions, flying coins and trophies, goal-progress bars and sponsor-fail notices. World points
 * are projected to the screen through referenceCam and back through overlayCam, so each popup
 * appears over its point. Tweets and jingles both move through Rise and share the jinglesActive
 * counter that WaitForJingles polls. Update shows the next queued tweet whenever none is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Feedback : MonoBehaviour
{
    private class QueuedTweet
    {
        public IContext context;
        public string message;
        public string expression;
    }

    public static Feedback inst;

    public GameObject tweetTemplate;
    public GameObject coinTemplate;
    public GameObject trophyTemplate;

    public Camera overlayCam;
    public Camera referenceCam;
    public Canvas canvas;
    public Transform tweetHook;

    /// <summary>
    /// Copied into jingleDict in Start; a later entry with a repeated id replaces the earlier
    /// template.
    /// </summary>
    public List<Jingle> jingles = new List<Jingle>();
    List<QueuedTweet> tweetQueue = new List<QueuedTweet>();
    GameObject visibleTweet;
    Dictionary<string, GameObject> jingleDict = new Dictionary<string, GameObject>();
    /// <summary>
    /// Tweets and jingles add one when shown, and Rise subtracts one as each enters its shrink
    /// phase.
    /// </summary>
    int jinglesActive;
    float jingleRise;
    float jingleDelay;
    Vector3 lastJinglePos;
    bool inRace;

    public Transform goalProgressHook;
    public GameObject goalProgressTemplate;
    public GameObject sponsorFailTemplate;

    public void Show()
    {
        overlayCam.enabled = true;
    }

    public void Hide()
    {
        overlayCam.enabled = false;
    }

    void Awake()
    {
        inst = this;
        canvas = GetComponentInParent<Canvas>();
    }

    void Start()
    {
        foreach (Jingle j in jingles)
        {
            jingleDict[j.id] = j.template;
        }

        jingleRise = 2;
        jingleDelay = 0;
    }

    void Update()
    {
        // The main camera may not exist yet, so it is looked up each frame until one is found.
        if (referenceCam == null)
        {
            referenceCam = Camera.main;
        }

        // Unity treats a destroyed GameObject as false, so the next tweet shows once Rise destroys
        // the current one.
        if (!visibleTweet && (tweetQueue.Count > 0))
        {
            ShowTweet();
        }
    }

    public void RaceStart()
    {
        inRace = true;
    }

    public void RaceEnd()
    {
        inRace = false;
        // Only queued tweets are dropped; a tweet already on screen finishes its rise.
        tweetQueue.Clear();
    }

    public bool TweetsPending()
    {
        if (visibleTweet)
        {
            return true;
        }
        if (tweetQueue.Count > 0)
        {
            return true;
        }
        return false;
    }

    void ShowTweet()
    {
        // Returns before dequeuing, so queued tweets wait until the object is active again.
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Counted like a jingle so WaitForJingles also waits for tweets; the matching decrement is
        // in Rise.
        jinglesActive++;

        Hullabaloo.AutoPlay("Tweet");

        QueuedTweet qt = tweetQueue[0];
        tweetQueue.RemoveAt(0);

        Context.Box("Twit", qt.context);

        GameObject twit = Instantiate(tweetTemplate, tweetHook);

        // The cast needs the queued context to be a BaseCharacter; any other IContext makes it
        // throw.
        GameObject appearance = Instantiate(((BaseCharacter)qt.context).Appearance(), twit.transform.FindInChildren("HeadHook"));
        appearance.transform.localPosition = Vector3.zero;
        appearance.SetLayerRecursively(gameObject.layer);

        CustomCharacter app = appearance.GetComponentInChildren<CustomCharacter>();
        if (app)
        {
            app.SetExpression(qt.expression);
        }

        twit.SetChildText("Message", Locale.Get(qt.message, false));
        twit.SetChildText("Name", qt.context.Contextualise("FullName").ToString());
        twit.SetChildText("Role", qt.context.Contextualise("Role").ToString());

        visibleTweet = twit;
        StartCoroutine(Rise(twit, 4, 0.5f, 0));
    }

    public void QueueTweet(IContext context, string message, string expression)
    {
        // Tweets queued while this object is inactive are discarded.
        if (!gameObject.activeSelf)
        {
            return;
        }

        QueuedTweet qt = new QueuedTweet
        {
            context = context,
            message = message,
            expression = expression
        };

        tweetQueue.Add(qt);
    }

    public void ShowJingle(IContext context, string title, string id, Vector3 location, int arrows)
    {
        StartCoroutine(SceneSafeShowJingle(context, title, id, location, arrows));
    }

    public IEnumerator SceneSafeShowJingle(IContext context, string title, string id, Vector3 location, int arrows)
    {
        if (!gameObject.activeSelf)
        {
            yield break;
        }

        // Counted before waiting for the camera, so WaitForJingles also blocks during that wait.
        jinglesActive++;

        //wait for the players camera
        yield return new WaitUntil(() => referenceCam != null);

        // The id must match an entry from jingles; an unknown id makes the dictionary lookup
        // throw.
        GameObject j = Instantiate(jingleDict[id], transform);

        // Projects the world point onto the player camera's screen, then back through the overlay
        // camera; the screen z, which is the distance from referenceCam, becomes the depth in
        // front of overlayCam.
        j.transform.position = overlayCam.ScreenToWorldPoint(referenceCam.WorldToScreenPoint(location));

        j.SetChildText("Title", title);

        GameObject appearance = (GameObject)context.Contextualise("Appearance");
        if (appearance)
        {
            GameObject head = Instantiate(appearance, j.transform.FindInChildren("HeadHook").transform);
            head.transform.localPosition = Vector3.zero;
            head.SetLayerRecursively(gameObject.layer);
        }

        // Values 1 to 4 light that many arrows, centred: 1 shows Arrow4, 2 shows Arrow3 and
        // Arrow5, 3 shows Arrow2, Arrow4 and Arrow6, and 4 shows the four odd-numbered arrows.
        j.FindInChildren("Arrow1").SetActive(arrows == 4);
        j.FindInChildren("Arrow2").SetActive(arrows == 3);
        j.FindInChildren("Arrow3").SetActive((arrows & 1) == 0);
        j.FindInChildren("Arrow4").SetActive((arrows & 1) != 0);
        j.FindInChildren("Arrow5").SetActive((arrows & 1) == 0);
        j.FindInChildren("Arrow6").SetActive(arrows == 3);
        j.FindInChildren("Arrow7").SetActive(arrows == 4);

        // Jingles from one location stack: each rises 0.8 less and starts 0.2 s later than the
        // previous, e.g. 2, 1.2, 0.4, -0.4 units at 0, 0.2, 0.4, 0.6 s. A new location, or no
        // other active jingles, resets the stack.
        if (lastJinglePos != location || jinglesActive == 1)
        {
            jingleRise = 2;
            jingleDelay = 0;
        }
        lastJinglePos = location;

        StartCoroutine(Rise(j, 3, jingleRise, jingleDelay));

        jingleRise -= 0.8f;
        jingleDelay += 0.2f;
    }

    public void SpawnCoins(Vector3 position, int count)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (count <= 0) return;

        // Cleared here; FlyingCoin sets it to 1 when a coin first reaches the target.
        TWK.UpdateBux = 0;
        
        // The number of spawned coins grows with the square root of the amount: 100 gives sqrt 10
        // / 3 = 3.33, truncated to 3, and anything below 36 gives 1.
        count = Mathf.Max(1, (int)(Mathf.Sqrt(count) / 3));

        // Static target read by every FlyingCoin, set before spawning so the whole burst flies to
        // the same point.
        FlyingCoin.targetPosition = overlayCam.ScreenToWorldPoint(referenceCam.WorldToScreenPoint(CoinTarget.location));

        StartCoroutine(CoinSpawnLoop(overlayCam.ScreenToWorldPoint(referenceCam.WorldToScreenPoint(position)), count));
    }

    IEnumerator CoinSpawnLoop(Vector3 position, int count)
    {
        Debug.Log(position);

        // Puts coins on this object's depth plane and discards the projected depth.
        position.z = transform.position.z;

        while (count > 0)
        {
            Instantiate(coinTemplate, transform).transform.position = position;
            count--;

            yield return new WaitForSeconds(0.1f);
        }
    }


    public void SpawnTrophies(Vector3 position, int count)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (count <= 0) return;

        TWK.UpdateTrophy = 0;

        // Same square-root scaling as coins: 400 trophies spawn sqrt 20 / 3 = 6.67, so 6.
        count = Mathf.Max(1, (int)(Mathf.Sqrt(count) / 3));

        FlyingTrophy.targetPosition = overlayCam.ScreenToWorldPoint(referenceCam.WorldToScreenPoint(TrophyTarget.location));

        StartCoroutine(TrophySpawnLoop(overlayCam.ScreenToWorldPoint(referenceCam.WorldToScreenPoint(position)), count));
    }

    IEnumerator TrophySpawnLoop(Vector3 position, int count)
    {
        Debug.Log(position);

        position.z = transform.position.z;

        while (count > 0)
        {
            Instantiate(trophyTemplate, transform).transform.position = position;
            count--;

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Hides the object during the delay so staggered jingles pop up in turn. Each frame it then
    /// moves 10% of the remaining way to a point amt units above where it started. In the last half
    /// second it scales down by 0.95, then 0.855, and so on, before it is destroyed.
    /// </summary>
    IEnumerator Rise(GameObject go, float duration, float amt, float delay)
    {
        if (delay > 0)
        {
            go.SetActive(false);
            yield return new WaitForSeconds(delay);
            go.SetActive(true);
        }
        Vector3 targetPos = go.transform.position + Vector3.up * amt;

        float t = 0;
        float scaleDown = 0.95f;
        while (t < duration - 0.5f)
        {
            t += Time.deltaTime;
            go.transform.position = Vector3.Lerp(go.transform.position, targetPos, 0.1f);
            yield return null;
        }

        // Decremented before shrinking, so WaitForJingles can resume while the popup is still
        // fading out.
        jinglesActive--;
        while (t < duration)
        {
            t += Time.deltaTime;
            go.transform.localScale = go.transform.localScale * scaleDown;
            scaleDown *= 0.9f;
            yield return null;
        }

        Destroy(go);
    }

    /// <summary>
    /// Callers yield on this to pause until every tweet and jingle has reached its shrink phase.
    /// </summary>
    public IEnumerator WaitForJingles()
    {
        yield return new WaitUntil(() => (jinglesActive == 0));
    }

    public void ShowGoalProgress(string txt, float from, float to, float goal)
    {
        StartCoroutine(_ShowGoalProgress(txt, from, to, goal));
    }

    public void ShowSponsorFail(string txt)
    {
        StartCoroutine(_ShowSponsorFail(txt));
    }

    IEnumerator _ShowSponsorFail(string txt)
    {
        GameObject go = Instantiate(sponsorFailTemplate, goalProgressHook);

        go.SetChildText("Description", Locale.Get(txt, false));

        yield return new WaitForSeconds(2.5f);

        Destroy(go);
    }

    IEnumerator _ShowGoalProgress(string txt, float from, float to, float goal)
    {
        GameObject go = Instantiate(goalProgressTemplate, goalProgressHook);

        go.SetChildText("Description", Locale.Get(txt, false));

        Image img = go.GetComponentInChild<Image>("Progress");

        // Fill is a fraction of goal: going from 30 to 60 with a goal of 100 starts at 0.3 and
        // heads toward 0.6.
        img.fillAmount = from / goal;

        yield return new WaitForSeconds(0.5f);

        // For about a second the fill closes 5% of the gap each frame, then snaps to the exact
        // value, since easing alone falls short.
        for (float delay = 0; delay < 1; delay += Time.deltaTime)
        {
            img.fillAmount = Mathf.Lerp(img.fillAmount, to / goal, 0.05f);
            yield return null;
        }

        img.fillAmount = to / goal;

        yield return new WaitForSeconds(2);

        Destroy(go);
    }
}
