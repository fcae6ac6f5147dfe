/*
 * Drives the race clock held in TWK.EventTime and draws it as two text parts: minutes and seconds,
 * then centiseconds. The clock ticks only once the player's racePosition.y has reached zero, while
 * RaceState is "Racing" and the event is not over. UpdateTime moves the time up or down by the
 * frame time, clamps it and redraws it. Subclasses override UpdateTime and call the base first.
 */
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventTimer : MonoBehaviour
{
    public TMP_Text countdownText;
    public TMP_Text subCountdownText;
    public TMP_Text countdownUrgentText;
    public TMP_Text subCountdownUrgentText;

    /// <summary>
    /// The default caps leave the clamp in UpdateTime with no effect.
    /// </summary>
    [HideInInspector]
    public float lowerCap = float.MinValue;
    [HideInInspector]
    public float upperCap = float.MaxValue;

    [HideInInspector]
    public bool showUrgent = false;
    [HideInInspector]
    public bool countUp = false;
    protected bool raceStarted = false;

    /// <summary>
    /// CheckpointAdd is reset so no bonus from earlier carries into this event. The first ShowTime
    /// always uses the normal texts, because raceStarted is false here.
    /// </summary>
    public virtual void Start()
    {
        TWK.CheckpointAdd = 0;
        countdownText.gameObject.SetActive(false);
        countdownUrgentText.gameObject.SetActive(false);
		raceStarted = false;
		ShowTime(TWK.EventTime);
    }

    bool CanUpdate()
    {
        if (TWK.RaceState != "Racing")
            return false;
        if (TWK.ChallengeEventOver == 1)
            return false;
		if (!raceStarted)
			return false;
        return true;
    }

    void Update()
    {
		// Once set, raceStarted stays true for this timer.
		if (RacingContextManager.inst.SinglePlayer.vehicle.trackCounter.racePosition.y >= 0)
			raceStarted = true;
        if (!CanUpdate())
            return;
        UpdateTime();
    }

    public virtual void UpdateTime()
    {
        if (countUp)
        {
            TWK.EventTime += Time.deltaTime;
        }
        else
        {
            TWK.EventTime -= Time.deltaTime;
        }
        TWK.EventTime = Mathf.Clamp(TWK.EventTime, lowerCap, upperCap);
		ShowTime(TWK.EventTime);
    }

    /// <summary>
    /// Values are truncated, not rounded. For 75.437, totalCentis is 7543, giving "1:15." and "43".
    /// For 42.5 it gives "42." and "50". A negative time gets a leading "-".
    /// </summary>
    protected void ShowTime(float time)
    {
        float absSecs = Mathf.Abs(time);
        int totalCentis = (int) (absSecs * 100);
        string minsAndSecs = "";
        if (time < 0f)
        {
            minsAndSecs += "-";
        }
        if (absSecs >= 60f)
        {
            minsAndSecs += (totalCentis / 6000).ToString() + ":" + ((totalCentis % 6000)/100).ToString("d2") + ".";
        }
        else
        {
            minsAndSecs += ((totalCentis % 6000)/100).ToString("d2") + ".";
        }
        string centiseconds = ((totalCentis) % 100).ToString("d2");
        // Urgent styling needs both showUrgent and a started race. Objects are toggled only when
        // their state differs.
        if (showUrgent && raceStarted)
        {
            if (countdownText.gameObject.activeSelf)
                countdownText.gameObject.SetActive(false);
            if (!countdownUrgentText.gameObject.activeSelf)
                countdownUrgentText.gameObject.SetActive(true);
            countdownUrgentText.text = minsAndSecs;
            subCountdownUrgentText.text = centiseconds;
        }
        else
        {
            if (!countdownText.gameObject.activeSelf)
                countdownText.gameObject.SetActive(true);
            if (countdownUrgentText.gameObject.activeSelf)
                countdownUrgentText.gameObject.SetActive(false);
            countdownText.text = minsAndSecs;
            subCountdownText.text = centiseconds;
        }
    }

    /// <summary>
    /// Same format as ShowTime but without centiseconds or the trailing dot. 75.4 gives "1:15", and
    /// 59.999 gives "59".
    /// </summary>
    public static string AsStringMinSec(float secs)
    {
        float absSecs = Mathf.Abs(secs);
        int totalCentis = (int) (absSecs * 100);
        string minsAndSecs = "";
        if (secs < 0f)
        {
            minsAndSecs += "-";
        }
        if (absSecs >= 60f)
        {
            minsAndSecs += (totalCentis / 6000).ToString() + ":" + ((totalCentis % 6000)/100).ToString("d2");
        }
        else
        {
            minsAndSecs += ((totalCentis % 6000)/100).ToString("d2");
        }
        return minsAndSecs;
    }

    public void StopUrgentSound()
    {
        NoiseMaker noise = countdownUrgentText.gameObject.GetComponent<NoiseMaker>();
        if (noise != null)
            noise.Stop();
    }
}
