/*
 * Shows the player vehicle's fuel each frame. It feeds the fill fraction to an animator and the
 * raw contents to a bar readout and TWK. When the tank runs low it cross-fades the fuel icon with
 * a warning icon and queues one low-fuel pit message.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FuelGauge : MonoBehaviour
{
    public RacingContext racingContext;
    public Animator monitor;
    public TMP_Text fuelIcon;
    public Image warningIcon;
    public BarReadout readout;
    private bool warnedLowFuel = false;

    /// <summary>
    /// Fills in missing references from this object and its children, so only the context and the
    /// icons need wiring by hand.
    /// </summary>
    private void OnValidate()
    {
        if(monitor == null)
        {
            monitor = GetComponent<Animator>();
        }
        if(readout == null)
        {
            readout = GetComponentInChildren<BarReadout>();
        }
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float fuelFill = racingContext.vehicle.fuelTank.contents / racingContext.vehicle.fuelTank.capacity;

        if(monitor)
        {
            monitor.SetFloat("Fuel Gauge", fuelFill);
        }

        TWK.CurrentFuelLevel = racingContext.vehicle.fuelTank.contents;

        if(readout != null)
        {
            readout.visibleScaleValue = racingContext.vehicle.fuelTank.contents;
            readout.fillValue = racingContext.vehicle.fuelTank.contents;
            // With fuel consumption switched off, the readout shows empty rather than the tank
            // contents.
            if(TWK.FuelConsumptionEnabled == 0)
            {
                readout.visibleScaleValue = readout.fillValue = 0;
            }
        }

        Color fuelGaugeColor = fuelIcon.color;
        Color warningIconColor = warningIcon.color;

        // A unified alpha value.
        if (fuelFill < 0.15f)
        {
            // Below 15 percent fill, the icon alpha eases towards a pulse of sin(3t) + 0.5 clamped
            // to 0..1, so it blinks about every 2.1 seconds.
            fuelGaugeColor.a = Mathf.Lerp(fuelGaugeColor.a, Mathf.Clamp01(Mathf.Sin(Time.realtimeSinceStartup * 3f) + 0.5f), .2f);

            // The warning re-arms once fill is back at 15 percent or more, so a refill followed by
            // another low tank warns again.
            if (!warnedLowFuel)
            {
                warnedLowFuel = true;
                racingContext.feedback.QueuePitMessage("[LOW_FUEL]", "Pete", "PM_Appear", racingContext.feedback.PitMessageFuel);
            }
        }
        else
        {
            fuelGaugeColor.a = Mathf.Lerp(fuelGaugeColor.a, 1f, .1f);
            warnedLowFuel = false;
        }

        fuelIcon.color = fuelGaugeColor;
        // The warning icon takes the complementary alpha, so the two icons cross-fade.
        warningIconColor.a = 1f - fuelGaugeColor.a;
        warningIcon.color = warningIconColor;
    }
}
