/*
 * Per-player in-race overlay that queues radio-style pit messages and spawns emote sprites which
 * follow a world transform. Messages are shown one at a time, with an animator clip and a
 * highlighted vehicle blip. The static helpers either send a message to every active racing
 * context except the one whose vehicle it concerns, or send it only to the single-player context
 * outside multiplayer. Update starts the next message whenever none is visible. The locked flag
 * turns Show, Hide, queueing, force-hide and dismiss into no-ops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InRaceFeedback : MonoBehaviour
{
    public RacingContext racingContext;
    public GameObject emoteTemplate;
    public GameObject pitMessage;
    public TMP_Text pitMessageStandText;
    public TMP_Text pitMessageEngiText;
    public Animator pitMessageAnim;
    public Camera overlayCam;
    public Canvas canvas;
    public bool locked;

    [Header("Pit message colours")]
    public Color PitMessageCritical;

    public Color PitMessageDestroyed,
                PitMessageFuel,
                PitMessageWeather,
                PitMessageRivalProblem,
                PitMessageBoost,
                PitMessageInfo;
    private class QueuedPitMessage
    {
        public string message;
        public string anim;
        public string image;
        public Color barCol;
        public Vehicle vehicle;
        public float duration;
        /// <summary>
        /// When set, message holds raw text and is shown through SetUnlocalisedText instead of
        /// being localised at queue time.
        /// </summary>
        public bool lateLocalise;
    }

    /// <summary>
    /// Each value is used directly as the TextMeshPro sprite index in ShowEmote, so the numbers
    /// must match the sprite asset; 6, 7 and 23 have no member.
    /// </summary>
    public enum Emote : int
    {
        Smile = 0,
        Smug = 1,
        CheekyGrin = 2,
        Happy = 3,
        LOL = 4,
        Wink = 5,

        Hmph = 8,
        UhOh = 9,
        Squint = 10,
        Sad = 11,

        Grief = 12,
        DeadSad = 13,
        No = 14,
        Strain = 15,
        Ooh = 16,
        Woah = 17,
        Dead = 18,
        Well = 19,
        Yikes = 20,
        Blank = 21,
        Exclamation = 22,
        TongueSquint = 24,
        TonguePull = 25,
        GrinTongue = 26,
        SmugLick = 27,
        LickLips = 28,
        SmugKiss = 29,
        WinkKiss = 30,
        SquintKiss = 31
    }

    List<QueuedPitMessage> pitMessQueue = new List<QueuedPitMessage>();
    bool inRace = true;
    bool visiblePitMessage;

    [Header("Emojii colours")]
    public Color emojiColourNemesis;
    public Color emojiColourHostile;
    public Color emojiColourAngry;

    public Material barMaterial;

    /// <summary>
    /// Handle to the running AnimatePitMessage, kept so ForceHidePitMessage can stop it.
    /// </summary>
    Coroutine pitMsgCo;

    public void Show()
    {
        if (locked)
        {
            return;
        }
        overlayCam.enabled = true;
    }

    public void Hide()
    {
        if (locked)
        {
            return;
        }

        overlayCam.enabled = false;
    }

    void Awake()
    {
        canvas = GetComponentInParent<Canvas>();
        // The overlay camera stays disabled until Show is called.
        overlayCam.enabled = false;
    }

    void Update()
    {
        if (!visiblePitMessage && (pitMessQueue.Count > 0))
        {
            ShowPitMessage();
        }
    }

    public static void QueuePitMessageMultiplayer(string message, string image, string anim, Color barCol, Vehicle vehicle = null)
    {
        foreach (RacingContext rc in RacingContextManager.inst.activeRacingContexts)
        {
            // Skips any context whose own vehicle is the one the message concerns.
            if (rc.vehicle != vehicle)
            {
                rc.feedback.QueuePitMessage(message, image, anim, barCol, vehicle, 0, false);
            }
        }
    }

    public static void QueuePitMessageSinglePlayer(string message, string image, string anim, Color barCol, Vehicle vehicle = null)
    {
        // In multiplayer races, single-player messages are ignored.
        if (CONT.WorldEvent.raceType == "Multiplayer")
        {
            return;
        }

        RacingContextManager.inst.SinglePlayer.feedback.QueuePitMessage(message, image, anim, barCol, vehicle, 0, false);
    }

    public void QueuePitMessage(string message, string image, string anim, Color barCol, Vehicle vehicle = null, float duration = 0, bool evenInPits = false, bool lateLocalise = false)
    {
        if (locked)
        {
            return;
        }

        Debug.Log("QueuedPitMessage (" + message + ") to rc " + racingContext.playerIndex);
        if (!gameObject.activeSelf)
        {
            return;
        }

        // While this player's pit HUD is open, messages are dropped unless evenInPits is set; both
        // static helpers pass false.
        if (racingContext.PitHudActive == 1 && !evenInPits)
        {
            return;
        }

        // Messages that are not late are looked up through Locale now, at queue time.
        if (!lateLocalise)
        {
            message = Locale.Get(message, false);
        }

        QueuedPitMessage qpm = new QueuedPitMessage
        {
            message = message,
            image = image,
            anim = anim,
            barCol = barCol,
            vehicle = vehicle,
            duration = duration,
            lateLocalise = lateLocalise
        };

        pitMessQueue.Add(qpm);
    }

    void ShowPitMessage()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        Hullabaloo.AutoPlay("Radio");

        // Messages play first in, first out.
        QueuedPitMessage qpm = pitMessQueue[0];

        Debug.Log("ShowPitMessage (" + qpm.message + ") from rc " + racingContext.playerIndex + " with " + pitMessQueue.Count + " in queue.");

        pitMessQueue.RemoveAt(0);

        if (qpm.lateLocalise)
        {
            pitMessageEngiText.SetUnlocalisedText(qpm.message);
            pitMessageStandText.SetUnlocalisedText(qpm.message);
        }
        else
        {
            pitMessageEngiText.SetLocalisedText(qpm.message);
            pitMessageStandText.SetLocalisedText(qpm.message);
        }

        // The image name is handed on through the shared TWK.PitMessImage.
        TWK.PitMessImage = qpm.image;

        visiblePitMessage = true;
        // The flag stays set until the panel slides off or ForceHidePitMessage runs, which keeps
        // Update from starting another message.
        pitMsgCo = StartCoroutine(AnimatePitMessage(qpm.anim, qpm.vehicle, qpm.duration));

        barMaterial.color = qpm.barCol;
    }

    public void ForceHidePitMessage()
    {
        if (locked)
        {
            return;
        }

        if (pitMsgCo is not null)
        {
            StopCoroutine(pitMsgCo);
        }
        // Done here because stopping the coroutine skips its own clearing of the highlight and of
        // the visibility flag.
        racingContext.carBlip.HighlightVehicle(null);

        visiblePitMessage = false;
        (pitMessage.transform as RectTransform).anchoredPosition = new Vector2(0, 300);
        pitMessageAnim.enabled = false;
    }

    public void DismissAllPitMessages()
    {
        if (locked)
        {
            return;
        }

        ForceHidePitMessage();
        // Hides the current message first, then empties the queue so Update has nothing left to
        // show.
        pitMessQueue.Clear();
    }

    IEnumerator AnimatePitMessage(string anim, Vehicle v, float duration)
    {
        var rt = pitMessage.transform as RectTransform;
        rt.anchoredPosition = new Vector2(0, -80);
        pitMessageAnim.enabled = true;
        pitMessageAnim.Play(anim);

        if (v != null)
        {
            racingContext.carBlip.HighlightVehicle(v);
        }

        // Uses unscaled time, so pausing or slowing the game does not lengthen it. The message
        // stays for duration seconds, or 3.5 when duration is 0, and leaves one second early if
        // another message is queued, so 3.5 becomes 2.5.
        float timer = Time.unscaledTime + (duration == 0 ? 3.5f : duration);
        float shortTimer = timer - 1;
        while (Time.unscaledTime < shortTimer || (Time.unscaledTime < timer && pitMessQueue.Count == 0))
        {
            yield return null;
        }

        // The panel dips before rising: from y -80 it moves by -10, -8, -6, -4, -2 and 0, reaching
        // -110, then climbs 2 more each frame until y reaches 300.
        Vector2 offVel = new Vector2(0, -10);

        while (rt.anchoredPosition.y < 300)
        {
            rt.anchoredPosition += offVel;
            offVel.y += 2;
            yield return null;
        }

        visiblePitMessage = false;
        racingContext.carBlip.HighlightVehicle(null);
    }


    /// <summary>
    /// Emotes are skipped outside a race, while this object is inactive, or while the pit HUD is
    /// open.
    /// </summary>
    public void ShowEmote(Emote em, Transform track, Vector3 offset, Color col)
    {
        if (!inRace)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            return;
        }

        if (racingContext.PitHudActive == 1)
        {
            return;
        }

        GameObject go = Instantiate(emoteTemplate, transform);
        go.SetLayerRecursively(gameObject.layer);

        // The template must carry a LocationTracker, which is set to follow track plus offset,
        // mapping from racingContext.mainCamera to overlayCam within the canvas rect.
        LocationTracker loc = go.GetComponent<LocationTracker>();

        loc.target = track;
        loc.offset = offset;

        loc.window = (RectTransform)canvas.transform;

        loc.trackFrom = racingContext.mainCamera;
        loc.trackTo = overlayCam;

        TMP_Text tx = go.GetComponent<TMP_Text>();

        // The sprite tag with tint=1 lets tx.color below tint the emoji.
        tx.SetText("<sprite index=" + ((int)em).ToString() + " tint=1>");

        tx.color = col;

        loc.transform.localScale = Vector3.zero;

        StartCoroutine(Lifetime(go, 2));
    }

    /// <summary>
    /// Grows the emote 20% of the way to full size each frame for 0.5 s, holds it for duration
    /// seconds, then shrinks it 10% per frame for 1 s. With duration 2 it lasts about 3.5 s of
    /// scaled time. Each phase destroys it early if the race ends, the object is gone, or a rewind
    /// is backing up.
    /// </summary>
    IEnumerator Lifetime(GameObject go, float duration)
    {
        float scaleUp = Time.time + 0.5f;
        while (Time.time < scaleUp)
        {
            if (!inRace || go == null || Rewind.inst.backingUp)
            {
                Destroy(go);
                yield break;
            }

            go.transform.localScale = Vector3.Lerp(go.transform.localScale, Vector3.one, 0.2f);
            yield return null;
        }

        float waitTime = Time.time + duration;
        while (Time.time < waitTime)
        {
            if (!inRace || go == null || Rewind.inst.backingUp)
            {
                Destroy(go);
                yield break;
            }
            yield return null;
        }

        float scaleDown = Time.time + 1;
        while (Time.time < scaleDown)
        {
            if (!inRace || go == null || Rewind.inst.backingUp)
            {
                Destroy(go);
                yield break;
            }
            go.transform.localScale = go.transform.localScale * 0.9f;
            yield return null;
        }

        Destroy(go);
    }
}
