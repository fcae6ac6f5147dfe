/*
 * Reports weather that went against the track or the forecast, setting all news text inside
 * CooledDown; Execute only restarts the cooldown. A score adds 1 for each early, mid or late phase
 * valued 1 and 3 for each valued 2, giving 0 to 9. That score is weighed against the track's rain
 * chance or the summed forecast chances.
 */
using System.Collections;
using UnityEngine;

public class FreakWeatherDroplet : CooldownDroplet
{
    public override bool CooledDown()
    {
        if (!base.CooledDown()) return false;

        int dryWeatherScale = 0;
        if (TWK.EarlyWeather == 1) dryWeatherScale += 1;
        if (TWK.EarlyWeather == 2) dryWeatherScale += 3;
        if (TWK.MidWeather == 1) dryWeatherScale += 1;
        if (TWK.MidWeather == 2) dryWeatherScale += 3;
        if (TWK.LateWeather == 1) dryWeatherScale += 1;
        if (TWK.LateWeather == 2) dryWeatherScale += 3;

        // Cases are tried in order. First, a track rain chance of 10 or less with a score of 5 or
        // more. Next, a score under 3 with summed forecasts over 150. Last, a score over 5 with
        // summed forecasts under 50. Phases valued 2, 2 and 0 score 6.
        if (CONT.ActiveTrackData.rainChance <= 10f && dryWeatherScale >= 5)
        {
            TWK.NewsExpression = "Surprised";
            if (TWK.LastPlayerResult == 1)
                TWK.NewsString = "[ATYPICAL_WET_WIN]";
            else
                TWK.NewsString = "[ATYPICAL_WET]" + ("{" + TWK.LastPlayerResult.ToString() + MyExtensions.Ordinal(TWK.LastPlayerResult) + "}");
            TWK.NewsTitleString = "[ATYPICAL_WEATHER_TITLE]";
            return true;
        }
        else if (dryWeatherScale < 3 && TWK.RainChanceEarly + TWK.RainChanceMid + TWK.RainChanceLate > 150f)
        {
            TWK.NewsExpression = "Surprised";
            if (TWK.LastPlayerResult == 1)
                TWK.NewsString = "[UNEXPECTED_DRY_WIN]";
            else
                TWK.NewsString = "[UNEXPECTED_DRY]" + ("{" + TWK.LastPlayerResult.ToString() + MyExtensions.Ordinal(TWK.LastPlayerResult) + "}");
            TWK.NewsTitleString = "[FORECAST_WRONG_DRY_TITLE]";
            return true;
        }
        else if (dryWeatherScale > 5 && TWK.RainChanceEarly + TWK.RainChanceMid + TWK.RainChanceLate < 50f)
        {
            TWK.NewsExpression = "Surprised";
            if (TWK.LastPlayerResult == 1)
                TWK.NewsString = "[UNEXPECTED_WET_WIN]";
            else
                TWK.NewsString = "[UNEXPECTED_WET]" + ("{" + TWK.LastPlayerResult.ToString() + MyExtensions.Ordinal(TWK.LastPlayerResult) + "}");
            TWK.NewsTitleString = "[FORECAST_WRONG_WET_TITLE]";
            return true;
        }

        return false;
    }

    public override IEnumerator Execute()
    {
        TriggerCooldown(0);
        yield break;
    }
}
