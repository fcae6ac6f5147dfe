/*
 * Gives static, typed access to shared game state kept in named ContextBox entries. Each property
 * reads its box's `unboxed` value cast to its own type and writes straight back into that box. The
 * boxes are fetched by name once, when the static fields initialise, so each property always goes
 * through the same box object. OtherTier and OtherGoals instead build the box name from a prefix
 * plus the argument on every call. The WorldEvent_* properties all view the single WorldEvent slot
 * as a more specific event type.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class CONT
{
	/// <summary>
	/// These properties read with `as`, so a box holding a value of another type reads as null
	/// instead of throwing.
	/// </summary>
	public static TierContext Tier { get { return _Tier.unboxed as TierContext; } set { _Tier.unboxed = value; } }
	public static TierContext TierF5 { get { return _TierF5.unboxed as TierContext; } set { _TierF5.unboxed = value; } }
	public static TierContext TierF4 { get { return _TierF4.unboxed as TierContext; } set { _TierF4.unboxed = value; } }
	public static TierContext TierF3 { get { return _TierF3.unboxed as TierContext; } set { _TierF3.unboxed = value; } }
	public static TierContext TierF2 { get { return _TierF2.unboxed as TierContext; } set { _TierF2.unboxed = value; } }
	public static TierContext TierF1 { get { return _TierF1.unboxed as TierContext; } set { _TierF1.unboxed = value; } }

	public static CarUpgradeSettings Upgrades { get { return _Upgrades.unboxed as CarUpgradeSettings; } set { _Upgrades.unboxed = value; } }
	public static CarUpgradeSettings UpgradePreview { get { return _UpgradePreview.unboxed as CarUpgradeSettings; } set { _UpgradePreview.unboxed = value; } }

	public static GoalSelection GoalsOption1 { get { return _GoalsOption1.unboxed as GoalSelection; } set { _GoalsOption1.unboxed = value; } }
	public static GoalSelection GoalsOption2 { get { return _GoalsOption2.unboxed as GoalSelection; } set { _GoalsOption2.unboxed = value; } }

	public static GoalSelection GoalsF5 { get { return _GoalsF5.unboxed as GoalSelection; } set { _GoalsF5.unboxed = value; } }
	public static GoalSelection GoalsF4 { get { return _GoalsF4.unboxed as GoalSelection; } set { _GoalsF4.unboxed = value; } }
	public static GoalSelection GoalsF3 { get { return _GoalsF3.unboxed as GoalSelection; } set { _GoalsF3.unboxed = value; } }
	public static GoalSelection GoalsF2 { get { return _GoalsF2.unboxed as GoalSelection; } set { _GoalsF2.unboxed = value; } }
	public static GoalSelection GoalsF1 { get { return _GoalsF1.unboxed as GoalSelection; } set { _GoalsF1.unboxed = value; } }

	public static GoalSelection Goals { get { return _Goals.unboxed as GoalSelection; } set { _Goals.unboxed = value; } }

	/// <summary>
	/// CurrentWE and WorldEvent use separate boxes ("CurrentWE" and "WorldEvent"), so setting one
	/// leaves the other unchanged.
	/// </summary>
	public static WorldEvent CurrentWE { get { return _CurrentWE.unboxed as WorldEvent; } set { _CurrentWE.unboxed = value; } }
	public static GlobeLocation CurrentLocation { get { return _CurrentLocation.unboxed as GlobeLocation; } set { _CurrentLocation.unboxed = value; } }

	public static TrackData ActiveTrackData { get { return _ActiveTrackData.unboxed as TrackData; } set { _ActiveTrackData.unboxed = value; } }

    public static WorldEvent WorldEvent { get { return _WorldEvent.unboxed as WorldEvent; } set { _WorldEvent.unboxed = value; } }
    /// <summary>
    /// Multiplayer and Championship have their own boxes. The WorldEvent_Championship property
    /// further down casts the WorldEvent box, not the Championship box, so the two can hold
    /// different objects.
    /// </summary>
    public static WorldEvent_Multiplayer Multiplayer { get { return _Multiplayer.unboxed as WorldEvent_Multiplayer; } set { _Multiplayer.unboxed = value; } }
    public static WorldEvent_Championship Championship { get { return _Championship.unboxed as WorldEvent_Championship; } set { _Championship.unboxed = value; } }

    /// <summary>
    /// The names passed here must match those built by OtherTier and OtherGoals. For example,
    /// OtherTier(3) asks for "TierF3", the same name _TierF3 uses.
    /// </summary>
    private static ContextBox _Tier = ContextBox.Get("Tier");
	private static ContextBox _TierF5 = ContextBox.Get("TierF5");
	private static ContextBox _TierF4 = ContextBox.Get("TierF4");
	private static ContextBox _TierF3 = ContextBox.Get("TierF3");
	private static ContextBox _TierF2 = ContextBox.Get("TierF2");
	private static ContextBox _TierF1 = ContextBox.Get("TierF1");

	private static ContextBox _Upgrades = ContextBox.Get("Upgrades");
	private static ContextBox _UpgradePreview = ContextBox.Get("UpgradePreview");

	private static ContextBox _GoalsOption1 = ContextBox.Get("GoalsOption1");
	private static ContextBox _GoalsOption2 = ContextBox.Get("GoalsOption2");

	private static ContextBox _GoalsF5 = ContextBox.Get("GoalsF5");
	private static ContextBox _GoalsF4 = ContextBox.Get("GoalsF4");
	private static ContextBox _GoalsF3 = ContextBox.Get("GoalsF3");
	private static ContextBox _GoalsF2 = ContextBox.Get("GoalsF2");
	private static ContextBox _GoalsF1 = ContextBox.Get("GoalsF1");
	
	private static ContextBox _Goals = ContextBox.Get("Goals");

	private static ContextBox _CurrentWE = ContextBox.Get("CurrentWE");
	private static ContextBox _CurrentLocation = ContextBox.Get("CurrentLocation");

	private static ContextBox _ActiveTrackData = ContextBox.Get("ActiveTrackData");

	private static ContextBox _WorldEvent = ContextBox.Get("WorldEvent");
    private static ContextBox _Multiplayer = ContextBox.Get("Multiplayer");
    private static ContextBox _Championship = ContextBox.Get("Championship");
    
	/// <summary>
	/// The int overload prepends "TierF" and the string overload prepends "Tier", so OtherTier(2)
	/// and OtherTier("F2") ask for the same name. Unlike the properties, this uses a direct cast,
	/// so a box holding another type throws InvalidCastException, while null passes through as
	/// null.
	/// </summary>
	public static TierContext OtherTier(int t) { return (TierContext)ContextBox.Get("TierF" + t).unboxed; }
	public static TierContext OtherTier(string t) { return (TierContext)ContextBox.Get("Tier" + t).unboxed; }

	/// <summary>
	/// Builds goal box names the same way as OtherTier, with "GoalsF" for an int argument and
	/// "Goals" for a string one, and also uses a direct cast.
	/// </summary>
	public static GoalSelection OtherGoals(int t) { return (GoalSelection)ContextBox.Get("GoalsF" + t).unboxed; }
	public static GoalSelection OtherGoals(string t) { return (GoalSelection)ContextBox.Get("Goals" + t).unboxed; }

    /// <summary>
    /// These are direct casts of the current WorldEvent: they throw InvalidCastException when it is
    /// a different subtype and return null when it is null.
    /// </summary>
    public static WorldEvent_GP WorldEvent_GP { get { return (WorldEvent_GP)WorldEvent; } }
    public static WorldEvent_TimeTrial WorldEvent_TimeTrial { get { return (WorldEvent_TimeTrial)WorldEvent; } }
    public static WorldEvent_Checkpoint WorldEvent_Checkpoint { get { return (WorldEvent_Checkpoint)WorldEvent; } }
    public static WorldEvent_Mirror WorldEvent_Mirror { get { return (WorldEvent_Mirror)WorldEvent; } }
    public static WorldEvent_Championship WorldEvent_Championship { get { return (WorldEvent_Championship)WorldEvent; } }
	
}
