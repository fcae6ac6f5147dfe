/*
 * Drives the pit-wall news dialog: each public coroutine sets the camera state, mouse capture and
 * context boxes the dialog reads, writes localised text into newsText, then yields to
 * WaitForNewsDismissed, which polls newsDismissed until DismissNews sets it. Awake assigns inst so
 * other code can start these coroutines on the scene instance. MPIntro gets its line from
 * PickAppropriateMPCommentary, which gathers candidate localisation keys from per-track
 * TrackRecords, the overall TLA database and the occupied multiplayer slots, then picks one at
 * random. The Add helpers share one records list, and each re-sorts it or a filtered copy before
 * reading it.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Collections.Generic;
using static TLARecord;


public class PitWallNews : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so a later instance replaces an earlier one.
    /// </summary>
    public static PitWallNews inst;
    public TMP_Text newsText;
	public TMP_Text newsHintTitle;
	
    public Animator entranceAnim;

    /// <summary>
    /// Polled once per frame by WaitForNewsDismissed and set by DismissNews; each Show coroutine
    /// finishes only after it is true.
    /// </summary>
    public bool newsDismissed;
    public Droplet pitWallNewsWaterfall;

    GameObject pitWallNewsCam;

    RaceData raceData;

    // Use this for initialization
    void Awake()
    {
        inst = this;
        // Signals readiness under the R_PitWallNewsReady key.
        ReadySteady.Go("R_PitWallNewsReady");
        
        // Passing true lets GetComponentInChildren find the camera even when it sits on an
        // inactive object; the camera's GameObject is kept, not the component.
        pitWallNewsCam = GetComponentInChildren<Camera>(true).gameObject;
    }

    public IEnumerator ShowFirstTimeTip()
    {
        TWK.CameraState = "PitWallNews";
		TWK.NewsExpression = "Happy";
		UISettings.uiWantsMouse = true;
		Context.Box("NewsOpp1",null);
        // Keys are built from the world event's short race type, e.g. a type "X" gives hint name
        // FirstTimeHintX, body [CONHINT_FIRST_X_BODY] and title [CONHINT_FIRST_X_TITLE].
        string raceTypeString = CONT.WorldEvent.RaceTypeShort();
        string tipString = "FirstTimeHint" + raceTypeString;
        Debug.Log("Showing first time hint [" + tipString + "]");

        string tipKey = "[CONHINT_FIRST_" + raceTypeString + "_BODY]";
        string tipTitleKey = "[CONHINT_FIRST_" + raceTypeString + "_TITLE]";
        newsText.SetUnlocalisedText(tipKey);
        newsHintTitle.gameObject.SetActive(true);
        newsHintTitle.SetUnlocalisedText(tipTitleKey);
        
        // The tweak named after the hint is set to 0 before waiting, so it is written even if the
        // player never dismisses the dialog.
        Tweaks.SetInt(tipString, 0);


        // The title object is hidden only after dismissal, so it stays visible for the whole hint.
        yield return WaitForNewsDismissed(); newsHintTitle.gameObject.SetActive(false);
		
		
	}
    public void SetTitle(string s)
    {
        newsHintTitle.SetUnlocalisedText(s);
        newsHintTitle.gameObject.SetActive(true);
    }

    public IEnumerator ShowTip()
    {

        Context.Box("NewsOpp1", null);
        TWK.CameraState = "PitWallNews";
        TWK.NewsExpression = "Happy";
        UISettings.uiWantsMouse = true;

        // Wraps the tip counter: if no locale entry exists for the current number it restarts at
        // 1, e.g. with tips 1 to 5 defined and NextTip at 6, tip 1 is shown.
        if (!Locale.Exists("[NEWS_GAMETIPS_" + TWK.NextTip + "]")){
            TWK.NextTip = 1;
        }
        newsText.SetUnlocalisedText("[NEWS_GAMETIPS_" + TWK.NextTip + "]");
        SetTitle("[NEWS_GAMETIPS_TITLE]");

        // NextTip advances only after dismissal, so a tip whose coroutine stops early is shown
        // again next time.
        yield return WaitForNewsDismissed(); TWK.NextTip++;
    }

    public IEnumerator ShowTeamBoostOrProblem()
    {
		
        TWK.CameraState = "PitWallNews";
        UISettings.uiWantsMouse = true;
        Context.Box("Caller", CastList.inst.commentator);
        TWK.NewsSource = "Commentator";
        // Integer Random.Range excludes its upper bound, so the team comes from indices 0 to 8 of
        // teamsInRace.
        TeamData teamData = TWK.RaceData.teamsInRace[Random.Range(0, 9)];


        // About 80 percent of calls apply a setback and the rest a boost.
        if (Random.Range(0.0f, 1.0f) < 0.8f)
        {
            TWK.NewsExpression = CastList.RandomExpressionString(CastList.ExpressionMask.RandomCommentary);
            // Float Random.Range includes both ends, so the change lies between 0.1 and 0.2.
            float mod = Random.Range(0.1f, 0.2f);
            // Integer range 0 to 3 picks one of the four traits; the tempBoost changes before the
            // news is shown.
            switch (Random.Range(0, 4))
            {
                case 0:
                    teamData.traits.tempBoosts.acceleration -= mod;
                    yield return DoNegativeTraitNews(teamData, "ACCELERATION", mod);
                    break;
                case 1:
                    teamData.traits.tempBoosts.cornering -= mod;
                    yield return DoNegativeTraitNews(teamData, "CORNERING", mod);
                    break;
                case 2:
                    teamData.traits.tempBoosts.braking -= mod;
                    yield return DoNegativeTraitNews(teamData, "BRAKING", mod);
                    break;
                case 3:
                    teamData.traits.tempBoosts.topSpeed -= mod;
                    yield return DoNegativeTraitNews(teamData, "TOPSPEED", mod);
                    break;
            }
        }
        else
        {
            // Boosts always show the Happy expression, while setbacks take a random commentary
            // expression.
            TWK.NewsExpression = "Happy";
            float mod = Random.Range(0.1f, 0.2f);
            switch (Random.Range(0, 4))
            {
                case 0:
                    teamData.traits.tempBoosts.acceleration += mod;
                    yield return DoPositiveTraitNews(teamData, "ACCELERATION", mod);
                    break;
                case 1:
                    teamData.traits.tempBoosts.cornering += mod;
                    yield return DoPositiveTraitNews(teamData, "CORNERING", mod);
                    break;
                case 2:
                    teamData.traits.tempBoosts.braking += mod;
                    yield return DoPositiveTraitNews(teamData, "BRAKING", mod);
                    break;
                case 3:
                    teamData.traits.tempBoosts.topSpeed += mod;
                    yield return DoPositiveTraitNews(teamData, "TOPSPEED", mod);
                    break;
            }
        }
    }
    IEnumerator DoNegativeTraitNews(TeamData teamData, string trait, float mod)
    {
        // The team is boxed as NewsOpp1 before the text is built, so the dialog's context reads
        // it; the text joins a shared intro with a trait line, e.g. CORNERING reads
        // [NEWS_PROBLEM_CORNERING].
        Context.Box("NewsOpp1", teamData);

        string news = (Locale.Get("[NEWS_PROBLEM_INTRO]") + " " + Locale.Get("[NEWS_PROBLEM_" + trait + "]"));
        newsText.text = news;
        yield return WaitForNewsDismissed();
    }
    IEnumerator DoPositiveTraitNews(TeamData teamData, string trait, float mod)
    {
        Context.Box("NewsOpp1", teamData);

        // A boost uses a single key per trait, e.g. [NEWS_INCREASED_BRAKING].
        string news = Locale.Get("[NEWS_INCREASED_" + trait + "]");
        newsText.text = news;
        yield return WaitForNewsDismissed();
    }

    public IEnumerator MPIntro()
    {
        TWK.CameraState = "PitWallNews";
        UISettings.uiWantsMouse = true;
        Context.Box("Caller", CastList.inst.commentator);
        TWK.NewsSource = "Commentator";
        Context.Box("NewsOpp1", null);
        // The line is chosen once per call from the current multiplayer state.
        newsText.text = PickAppropriateMPCommentary();
        yield return WaitForNewsDismissed();


    }


    public IEnumerator ShowFallout(string fallout, int alt, bool breakingNews = false)
    {
        TWK.CameraState = "PitWallNews";
        UISettings.uiWantsMouse = true;
        TWK.NewsSource = "Commentator";

        if (breakingNews)
        {
            // Waits until the entrance animator is active and enabled before playing the
            // breaking-news entrance clip.
            yield return new WaitUntil(() => entranceAnim.isActiveAndEnabled);
            entranceAnim.Play("Dialog_Breaking_Entrance");
        }

        // GetAlt picks variant number alt of the fallout key.
        string news = (Locale.GetAlt(fallout, alt));
        newsText.text = news;


        yield return WaitForNewsDismissed();


    }
    public IEnumerator ShowNews(string news)
    {
        TWK.CameraState = "PitWallNews";
        UISettings.uiWantsMouse = true;
        TWK.NewsSource = "Commentator";

        // The argument is a locale key and is replaced by its localised text.
        news = Locale.Get(news);
        newsText.text = news;


        yield return WaitForNewsDismissed();

    }

    IEnumerator WaitForNewsDismissed()
    {
        while (!newsDismissed)
        {
            // yield return null resumes on the next frame, so the flag is checked once per frame.
            yield return null;
        }

        Debug.Log("Dismissing news...");
        UISettings.uiWantsMouse = true;
	}

    public void DismissNews()
    {
        newsDismissed = true;
    }



    string PickAppropriateMPCommentary()
    {
        // At the start of a championship (progress 0), the championship blurb replaces track
        // commentary entirely.
        if (CONT.Championship != null && CONT.Multiplayer.championshipProgress == 0)
        {
            return Locale.Get(CONT.Championship.blurb);
        }

        // Static flags taken from the " Mirror" and " Alt" suffixes of the track name are set
        // before any record is collated or read.
        TrackRecord.mirrorRelevant = CONT.Multiplayer.trackName.Contains(" Mirror");
        TrackRecord.altRelevant = CONT.Multiplayer.trackName.Contains(" Alt");


        List<TrackRecord> rec = TLADatabase.inst.CollateRecords(CONT.Multiplayer.trackName);
        List<string> candidates = new List<string>();

        // Candidate lines are gathered only with more than one player; a single player always gets
        // the fallback line.
        if (CONT.Multiplayer.playerCount > 1)
        {
            // AddMostRaced and AddMostWins read records[0], so the record helpers run only when
            // the track has at least one record.
            if (rec.Count > 0)
            {
                //(HIGH) Most raced for present(player) TLA
                AddMostRaced(candidates, rec);
                //(2)(LOW) Most Wins for present driver!
                AddMostWins(candidates, rec);

                //(3)(LOW) Quickest lap
                AddLapRecord(candidates, rec);

                //(3)(med) Average Finish Comparison!
                AddAverageFinish(candidates, rec);

                //(5) Contradictions
                AddContradictions(candidates, rec);
            }

            // Rivalry reads the overall victory list, not track records, so it runs even when rec
            // is empty.
            AddRivalry(candidates);
        }

        // First Time Here        
        if (candidates.Count == 0)
        {
            // Fallback key derived from the track name key, e.g. "[TRACK_A]" becomes
            // "[TRACK_A_DESC]"; Replace changes every "]" in the string.
            candidates.Add(CONT.ActiveTrackData.nameString.Replace("]", "_DESC]"));
        }

        foreach (string text in candidates)
        {
            Debug.Log(Locale.Get(text));
        }

        // Intro key with the track name as a braced parameter, followed by one random candidate;
        // candidates cannot be empty here.
        return (Locale.Get("[MP_TRACK_INTRO]{" + CONT.ActiveTrackData.nameString + "}") + Locale.Get(candidates[Random.Range(0, candidates.Count)]));
    }



    void AddMostRaced(List<string> candidates, List<TrackRecord> records)
    {
        // Sorts the shared list in place by numRaces, highest first; later helpers see this order
        // unless they re-sort.
        records.Sort((TrackRecord a, TrackRecord b) =>
        {
            return (b.numRaces.CompareTo(a.numRaces));
        });

        // The PRESENT or ABSENT key is chosen by whether the top driver occupies a slot with team
        // data.
        string topRaceDriver = records[0].tla;
        //present driver is the top driver in terms of races participated in
        if (LoggedIn(topRaceDriver)){
            //{0} has engaged you here the most, {0}
            candidates.Add("[MP_MOST_RACED_PRESENT]{" + topRaceDriver + "}");
        }
        else
        {
            candidates.Add("[MP_MOST_RACED_ABSENT]{" + topRaceDriver + "}");
        }
        //present Driver is training the most with an adversary who hasn't been here much
        List<TrackRecord> candidateRacers = records.FindAll(x => LoggedIn(x.tla));
        if (candidateRacers.Count > 0)
        {
            if (candidateRacers.Count > 1)
            {
                //have the new challenger be someone other than the aggressor.

                TrackRecord aggressor = candidateRacers[0];
                // Random.Range(1, Count) never returns 0, so the challenger differs from the
                // aggressor; e.g. 7 and 3 races give a difference of 4.
                TrackRecord challenged = candidateRacers[Random.Range(1, candidateRacers.Count)];
                candidates.Add("[MP_MOST_RACED_COMPARE]{" + aggressor.tla + "}{" + challenged.tla + "}{" + (aggressor.numRaces - challenged.numRaces) + "}");
            }

            // Fewer logged-in records than players means some present player has no record at this
            // track.
            if (candidateRacers.Count < CONT.Multiplayer.PlayerCount)
            {
                //Have the new challenger at least have been here only once before.
                TrackRecord agressor = candidateRacers[0];

                string challengerString = "";

                for (int i = 0; i < CONT.Multiplayer.driverTLA.Length; i++)
                {
                    // Takes the first occupied slot whose TLA has no record here; challengerString
                    // stays empty if none matches.
                    if (CONT.Multiplayer.playerTeamData[i] != null && candidateRacers.Find(x => x.tla == CONT.Multiplayer.driverTLA[i]) == null)
                    {
                        challengerString = CONT.Multiplayer.driverTLA[i];
                        break;
                    }
                }

                // The comparison is added only when the aggressor has raced here more than once.
                if (agressor.numRaces > 1)
                {
                    candidates.Add("[MP_NEW_CHALLENGER_COMPARE]".WithParams(agressor.tla, challengerString, agressor.numRaces));
                }
            }
        }

    }
    void AddMostWins(List<string> candidates, List<TrackRecord> records)
    {
        // Sorts the shared list by numWins, highest first.
        records.Sort((TrackRecord a, TrackRecord b) =>
        {
            return (b.numWins.CompareTo(a.numWins));
        });

        string topWinner = records[0].tla;
        //present driver is the top driver in terms of wins
        if (LoggedIn(topWinner))
        {
            candidates.Add("[MP_MOST_WINS_PRESENT]".WithParams(topWinner));
        }
        else
        {
            candidates.Add("[MP_MOST_WINS_ABSENT]".WithParams(topWinner));
        }

        List<TrackRecord> candidateVictors = records.FindAll(x => LoggedIn(x.tla));
        if (candidateVictors.Count > 1)
        {
            TrackRecord victor = candidateVictors[0];
            TrackRecord challenged = candidateVictors[Random.Range(1, candidateVictors.Count)];

            // Needs a challenger with at least one win and a gap above 1, e.g. 5 against 2 adds a
            // gap of 3, while 3 against 2 adds nothing.
            if (challenged.numWins > 0 && (victor.numWins - challenged.numWins) > 1)
                candidates.Add("[MP_MOST_WINS_COMPARE]".WithParams(victor.tla, challenged.tla, victor.numWins - challenged.numWins));
        }

    }

    void AddAverageFinish(List<string> candidates, List<TrackRecord> records)
    {
        List<TrackRecord> recs = records.FindAll(x => LoggedIn(x.tla));

        // A comparison needs at least two logged-in records.
        if (recs.Count < 2)
        {
            return;
        }

        // Ascending, so the lowest (best) average finish comes first.
        recs.Sort((TrackRecord a, TrackRecord b) =>
        {
            return a.AverageFinish.CompareTo(b.AverageFinish);
        });

        //Derive placement From Winner


        TrackRecord recordBreaker = recs[0];
        TrackRecord recordBroken = recs[Random.Range(1, recs.Count)];

        int pos1 = (int)recs[0].AverageFinish;
        int pos2 = pos1;
        // Finds the first truncated average that differs from the leader's, e.g. averages 2.3, 2.8
        // and 4.1 give pos1 2, then pos2 2, then pos2 4, and the loop stops.
        for (int i = 1; pos2 == pos1 && i < recs.Count; i++)
        {
            pos2 = (int)recs[i].AverageFinish;
        }

        // If every truncated average equals the leader's, nothing is added.
        if (pos1 != pos2)
            candidates.Add("[MP_FINISHING_POSITION_COMPARE]".WithParams(recordBreaker.tla, recordBroken.tla, ((int)recordBreaker.AverageFinish).WithOrdinal(), pos2.WithOrdinal()));

    }

    void AddLapRecord(List<string> candidates, List<TrackRecord> records)
    {
        // Records whose RelevantLapTime equals 100000 are left out before sorting by lap time,
        // fastest first.
        List<TrackRecord> recs = records.FindAll(x => x.RelevantLapTime != 100000.000F);
        recs.Sort((TrackRecord a, TrackRecord b) =>
        {
            return a.RelevantLapTime.CompareTo(b.RelevantLapTime);
        });

        // The filtered list may be empty, and then no lap line is added.
        if (recs.Count == 0)
        {
            return;
        }

        string lapRecordHolder = recs[0].tla;
        if (LoggedIn(lapRecordHolder))
        {
            candidates.Add("[MP_LAP_RECORD_PRESENT]".WithParams(lapRecordHolder));
        }
        else
        {
            candidates.Add("[MP_LAP_RECORD_ABSENT]".WithParams(lapRecordHolder));
        }

        List<TrackRecord> recs2 = recs.FindAll(x => LoggedIn(x.tla));

        if (recs2.Count > 1)
        {
            TrackRecord recordBreaker = recs2[0];
            TrackRecord recordBroken = recs2[Random.Range(1, recs2.Count)];

            // The gap is formatted to two decimals, e.g. 62.50 against 61.25 gives "1.25".
            candidates.Add("[MP_LAP_TIMES_COMPARE]".WithParams(recordBreaker.tla, recordBroken.tla, (recordBroken.RelevantLapTime - recordBreaker.RelevantLapTime).ToString("F2")));


        }





    }

    void AddContradictions(List<string> candidates, List<TrackRecord> records)
    {
        // Compares standings at this track with each driver's overall TLARecord.
        List<TrackRecord> matches = records.FindAll(x => LoggedIn(x.tla));
        if (matches.Count > 1)
        {
            //Most wins does not reflect most raced
            matches.Sort(((TrackRecord a, TrackRecord b) => { return b.numWins.CompareTo(a.numWins); }));

            // The leader needs more than one win here; the line is added when that leader has
            // fewer wins overall than the runner-up here.
            if (matches[0].numWins > 1)
            {
                string betterTLA = matches[0].tla;
                string worseTLA = matches[1].tla;

                TLARecord betterRecord = TLADatabase.inst.records.data.Find(x => x.tla == betterTLA);
                TLARecord worseRecord = TLADatabase.inst.records.data.Find(x => x.tla == worseTLA);
                if (betterRecord.numWins < worseRecord.numWins)
                {
                    candidates.Add("[MP_SUPERIORITY_CONTRADICTION]".WithParams(worseTLA, betterTLA, matches[0].numWins));
                }

            }
            //Most races does not reflect best experience
            matches.Sort(((TrackRecord a, TrackRecord b) => { return b.numRaces.CompareTo(a.numRaces); }));
            {
                // Same test for races: the driver who raced most here has fewer races overall than
                // the second.
                string betterTLA = matches[0].tla;
                string worseTLA = matches[1].tla;

                TLARecord betterRecord = TLADatabase.inst.records.data.Find(x => x.tla == betterTLA);
                TLARecord worseRecord = TLADatabase.inst.records.data.Find(x => x.tla == worseTLA);
                if (betterRecord.numRaces < worseRecord.numRaces)
                {
                    candidates.Add("[MP_MOST_RACED_CONTRADICTION]".WithParams(worseTLA, betterTLA, matches[0].numWins));
                }
            }

            //The best average finish here does not reflect the best average finish overall
            matches.Sort(((TrackRecord a, TrackRecord b) => { return a.AverageFinish.CompareTo(b.AverageFinish); }));
            {
                string betterTLA = matches[0].tla;
                string worseTLA = matches[1].tla;

                TLARecord betterRecord = TLADatabase.inst.records.data.Find(x => x.tla == betterTLA);
                TLARecord worseRecord = TLADatabase.inst.records.data.Find(x => x.tla == worseTLA);

                // A higher overall AverageFinish is worse, so this fires when the best finisher
                // here averages worse overall.
                if (betterRecord.AverageFinish > worseRecord.AverageFinish)
                {
                    candidates.Add("[MP_FINISHING_POSITION_CONTRADICTION]".WithParams(worseTLA, betterTLA, matches[1].AverageFinish.ToString("F2"), matches[0].AverageFinish.ToString("F2")));
                }
            }


        }
    }

    void AddRivalry(List<string> candidates)
    {
        // Collects the TLAs of occupied slots, in slot order.
        List<string> TLAs = new List<string>();
        for (int i = 0; i < CONT.Multiplayer.driverTLA.Length; i++)
        {
            if (CONT.Multiplayer.playerTeamData[i] != null)
            {
                TLAs.Add(CONT.Multiplayer.driverTLA[i]);
            }
        }


        for (int p1 = 0; p1 < TLAs.Count - 1; p1++)
        {
            for (int p2 = p1; p2 < TLAs.Count; p2++)
            {

                string left = TLAs[p1];
                string right = TLAs[p2];
                // The victory list is keyed by two TLAs joined in order; both orders are looked
                // up, and a missing entry counts as 0.
                string times = TLAs[p1] + TLAs[p2];
                string swapTimes = TLAs[p2] + TLAs[p1];

                var t = TLADatabase.inst.victoryList.data.Find(x => x.encoded == times);
                var st = TLADatabase.inst.victoryList.data.Find(x => x.encoded == swapTimes);

                int times_c = t != null ? t.count : 0;
                int stimes_c = st != null ? st.count : 0;



                // The side with more wins is named first with the combined total, e.g. counts 4
                // and 1 name left first with 5; equal counts add nothing.
                if (times_c > stimes_c)
                {
                    candidates.Add("[MP_OVERALL_SUPERIORITY_COMPARE]".WithParams(left, right, times_c + stimes_c));
                }
                else if (stimes_c > times_c)
                {
                    candidates.Add("[MP_OVERALL_SUPERIORITY_COMPARE]".WithParams(right, left, times_c + stimes_c));
                }



            }

        }


    }

    bool LoggedIn(string tla)
    {
        for (int i = 0; i < CONT.Multiplayer.driverTLA.Length; i++)
        {
            // True only when a slot holds this TLA and has team data.
            if (CONT.Multiplayer.driverTLA[i] == tla && CONT.Multiplayer.playerTeamData[i] != null) return true;
        }
        return false;
    }

    float SortByBestLap(List<TrackRecord> records, string trackName)
    {
        // " Alt" is checked before " Mirror"; the list is sorted in place, fastest first, and must
        // hold at least one record.
        if (trackName.Contains(" Alt"))
        {
            records.Sort(((TrackRecord a, TrackRecord b) => { return a.bestLapAlt.CompareTo(b.bestLapAlt); }));
            return records[0].bestLapAlt;
        }
        else if (trackName.Contains(" Mirror"))
        {
            records.Sort(((TrackRecord a, TrackRecord b) => { return a.bestLapMirror.CompareTo(b.bestLapMirror); }));
            return records[0].bestLapMirror;
        }
        else
        {
            records.Sort(((TrackRecord a, TrackRecord b) => { return a.bestLap.CompareTo(b.bestLap); }));
            return records[0].bestLap;
        }
    }
}
