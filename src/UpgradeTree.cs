using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the car's upgrade data: the component upgrade trees, the stock car settings the upgrade
/// levels blend toward, the body shells with their cosmetic ownership, and the sprites and colours
/// the upgrade screens draw with. Tree and shell ownership are saved with the career.
/// </summary>
public class UpgradeTree : MonoBehaviour
{
	public static UpgradeTree inst;

	[Header("Component trees")]
	public List<UpgradeNode> componentUpgradeTrees = new List<UpgradeNode>();

	/// <summary>
	/// Fuel used per lap, indexed by the applied EngineEfficiency stat.
	/// </summary>
	public float[] upgradedEngineEffiency = new float[0];

	/// <summary>
	/// Highest upgrade level allowed, indexed by league number.
	/// </summary>
	public int[] upperLimits = new int[0];

	/// <summary>
	/// Stock cars holding Engine, Gearbox, Brakes, Chassis and Wing settings; index 5 is the fully
	/// upgraded car that upgrade levels (0..15) blend toward, index 1 the base gearbox.
	/// </summary>
	[Header("Car settings")]
	public GameObject[] carSettings = new GameObject[0];

	/// <summary>
	/// Tyre grip added and tyre wear factor applied at upgrade level 0 (x) and 15 (y).
	/// </summary>
	public Vector2 tyreGripModifierRange = new Vector2(0f, 0.5f);
	public Vector2 tyreWearModifierRange = new Vector2(1f, 0.5f);

	[HideInInspector]
	public float appliedTyreGripModifier;
	[HideInInspector]
	public float appliedTyreWearModifier = 1f;

	[Header("Body shells")]
	public Bodyshell[] bodyshells = new Bodyshell[0];
	public CosmeticShell[] cosmeticShells = new CosmeticShell[0];
	public BodyshellSettings bodyshellSettings = new BodyshellSettings();

	/// <summary>
	/// Each rig's chassis mesh mapped to (shell index, pattern index).
	/// </summary>
	public Dictionary<Mesh, Vector2Int> chassisMeshToBodyshellIndex = new Dictionary<Mesh, Vector2Int>();

	[Header("Upgrade screen")]
	public Sprite installedImage;
	public Sprite notInstalledImage;
	public Sprite researchAvailableImage;
	public Sprite researchAvailableInstalledImage;
	public Sprite researchUnaffordableImage;
	public Sprite inaccessibleImage;

	public Color connectorColUnavailable;
	public Color connectorColNotInstalled;
	public Color connectorColInstalled;

	/// <summary>
	/// The upgrade reel's order, as UpgradeShop buys them.
	/// </summary>
	static readonly string[] reelUpgrades = { "Acceleration", "Speed", "Efficiency", "GearChange", "Braking", "TyreWear", "TyreGrip", "Aerodynamics" };

	void Awake()
	{
		inst = this;

		foreach (UpgradeNode root in componentUpgradeTrees)
		{
			root.SetComponentType(root.componentType);
			root.AddParent(null);
		}

		for (int i = 0; i < bodyshells.Length; i++)
		{
			for (int j = 0; j < bodyshells[i].rigs.Length; j++)
			{
				chassisMeshToBodyshellIndex[bodyshells[i].rigs[j].mesh] = new Vector2Int(i, j);
			}
		}
	}

	void OnEnable()
	{
		CareerData.saveAllCareerData += SaveCareerData;
		CareerData.loadAllCareerData += LoadCareerData;
	}

	void OnDisable()
	{
		CareerData.saveAllCareerData -= SaveCareerData;
		CareerData.loadAllCareerData -= LoadCareerData;
	}

	void SaveCareerData()
	{
		foreach (UpgradeNode root in componentUpgradeTrees)
		{
			root.SaveCareerData();
		}
		for (int i = 0; i < cosmeticShells.Length; i++)
		{
			CareerData.SaveObject("CosmeticShell" + i, cosmeticShells[i].owned);
		}
	}

	void LoadCareerData()
	{
		foreach (UpgradeNode root in componentUpgradeTrees)
		{
			root.LoadCareerData();
		}
		for (int i = 0; i < cosmeticShells.Length; i++)
		{
			CareerData.LoadObjects("CosmeticShell" + i, ref cosmeticShells[i].owned);
		}
	}

	/// <summary>
	/// The node of that GameObject name in any component tree, or null.
	/// </summary>
	public UpgradeNode FindUpgradeNode(string nodeName)
	{
		foreach (UpgradeNode root in componentUpgradeTrees)
		{
			UpgradeNode found = FindIn(root, nodeName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	UpgradeNode FindIn(UpgradeNode node, string nodeName)
	{
		if (node.name == nodeName)
		{
			return node;
		}
		foreach (UpgradeNode child in node.children)
		{
			UpgradeNode found = FindIn(child, nodeName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public void ComputeAllRealCosts()
	{
		foreach (UpgradeNode root in componentUpgradeTrees)
		{
			root.ComputeRealCosts();
		}
	}

	/// <summary>
	/// A race is over: every part under research is a race nearer done.
	/// </summary>
	public void ResearchTick()
	{
		foreach (UpgradeNode root in componentUpgradeTrees)
			root.ResearchTick();
	}

	/// <summary>
	/// Brings the tweaks the garage screens show in line with the upgrade state: shell ownership,
	/// installed component levels, upgrade counts, the cost of repairing the car's lost reliability
	/// and the cost of the upgrade on the reel.
	/// </summary>
	public void RefreshTweaks()
	{
		// A shell can be picked once its cosmetic has been bought or unlocked.
		for (int i = 0; i < bodyshells.Length && i < cosmeticShells.Length; i++)
		{
			bodyshells[i].owned = cosmeticShells[i].owned;
		}

		int owned = 0;
		int inProgress = 0;
		int total = 0;
		foreach (UpgradeNode root in componentUpgradeTrees)
		{
			root.PresentLevelTweaks();
			total += root.CountUpgrades(ref owned, ref inProgress);
		}
		// Repairing all buys the car's reliability back to 100: the league's par cost of one bar
		// pays for the share of the bar that is lost.
		TWK.RepairAllCost = Economy.RepairBux(1f, TWK.LeagueNumber, 100f - CONT.Tier.reliability, 100f);
		TWK.UpgradesBought = owned;
		TWK.UpgradesInProgress = inProgress;
		TWK.UpgradeRemaining = total - owned;
		TWK.UpgradePercent = (total > 0 ? owned * 100 / total : 100) + "%";

		if (CONT.Upgrades != null)
		{
			CONT.Upgrades.RefreshCosts();
			int visible = TWK.VisibleUpgrade;
			if (visible >= 0 && visible < reelUpgrades.Length)
			{
				TWK.UpgradeCost = CONT.Upgrades["Cost" + reelUpgrades[visible]].ToInt();
			}
		}
	}

	/// <summary>
	/// Steps from shell current in direction dir (wrapping) to the next shell available in that
	/// league; returns current when no other shell is.
	/// </summary>
	public int CycleBodyShell(int current, int league, int dir)
	{
		int n = bodyshells.Length;
		for (int step = 1; step < n; step++)
		{
			int i = MyExtensions.PosMod(current + step * dir, n);
			if (bodyshells[i].Available(league))
			{
				return i;
			}
		}
		return current;
	}

	/// <summary>
	/// Dresses car in shell's rig for pattern (wrapped onto its rigs): chassis and wing meshes,
	/// materials in the two livery colours, and the sponsor decals read from context (SponsorA..D
	/// on the chassis, SponsorE on the wings). A null context leaves the decals as they are.
	/// </summary>
	public void ApplyBodyShell(Transform car, int pattern, int shell, Color colA, Color colB, IContext context)
	{
		Bodyshell bs = bodyshells[shell];
		BodyshellRig rig = bs.rigs[MyExtensions.PosMod(pattern, bs.rigs.Length)];

		if (context != null)
		{
			rig.chassisDecalData.SetSponsors(
				context["SponsorA"].ToInt(), context["SponsorATime"].ToFloat(),
				context["SponsorB"].ToInt(), context["SponsorBTime"].ToFloat(),
				context["SponsorC"].ToInt(), context["SponsorCTime"].ToFloat(),
				context["SponsorD"].ToInt(), context["SponsorDTime"].ToFloat());
			int e = context["SponsorE"].ToInt();
			float et = context["SponsorETime"].ToFloat();
			rig.frontWingDecalData.SetSponsors(e, et, e, et, e, et, e, et);
			rig.rearWingDecalData.SetSponsors(e, et, e, et, e, et, e, et);
		}

		Transform chassis = car.FindInChildren("Car_chasis");
		chassis.GetComponent<MeshFilter>().sharedMesh = rig.mesh;
		chassis.GetComponent<MeshRenderer>().sharedMaterials = Livery(rig.materials, colA, colB, rig.chassisDecalData);

		DressWing(car.FindInChildren("FrontWing"), rig.frontWingMesh, rig.frontWingMeshPos, Livery(rig.materials, colA, colB, rig.frontWingDecalData));
		DressWing(car.FindInChildren("RearWing"), rig.rearWingMesh, rig.rearWingMeshPos, Livery(rig.materials, colA, colB, rig.rearWingDecalData));

		CarControl cc = car.GetComponent<CarControl>();
		if (cc && cc.helmet)
		{
			cc.helmet.transform.localPosition = cc.helmetPos = rig.helmetPos;
		}
	}

	void DressWing(Transform wing, Mesh mesh, Vector3 position, Material[] materials)
	{
		if (wing == null)
		{
			return;
		}
		MeshFilter mf = wing.GetComponentInChildren<MeshFilter>(true);
		if (mf == null)
		{
			return;
		}
		mf.sharedMesh = mesh;
		mf.transform.localPosition = position;
		mf.GetComponent<MeshRenderer>().sharedMaterials = materials;
	}

	/// <summary>
	/// Copies of the rig's materials carrying the livery colours and the four decal projections.
	/// </summary>
	Material[] Livery(Material[] source, Color colA, Color colB, DecalData decals)
	{
		Matrix4x4[] projection = decals.ProjectionData();
		Material[] result = new Material[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			Material m = new Material(source[i]);
			m.SetColor("_ColorA", colA);
			m.SetColor("_ColorB", colB);
			m.SetMatrix("projectionDataA", projection[0]);
			m.SetMatrix("projectionDataB", projection[1]);
			m.SetMatrix("projectionDataC", projection[2]);
			m.SetMatrix("projectionDataD", projection[3]);
			result[i] = m;
		}
		return result;
	}

	/// <summary>
	/// Fits the player's car in rc for the race: each part blends from its stock values toward the
	/// fully upgraded car by rc's levels (0..15), the career player's wing setup scales the wings,
	/// the tyres take the grip and wear upgrades, and the car gets rc's body shell and livery.
	/// </summary>
	public void PrepPlayerCarForRace(RacingContext rc)
	{
		Vehicle v = rc.vehicle;
		GameObject best = carSettings[5];
		bool careerPlayer = rc.teamData.driverId == 49;

		Engine engine = best.GetComponent<Engine>();
		v.engine.Upgrade(engine, rc.speed, rc.acceleration);
		v.engine.consumption = Mathf.Lerp(v.engine.consumption, engine.consumption, Mathf.InverseLerp(0f, 15f, rc.efficiency));
		v.gearbox.Upgrade(best.GetComponent<Gearbox>(), rc.speed, rc.gearChange);
		v.brakes.Upgrade(best.GetComponent<Brakes>(), rc.acceleration, rc.braking);
		v.chassis.Upgrade(best.GetComponent<Chassis>(), rc.acceleration, rc.aerodynamics);

		foreach (Wing w in best.GetComponents<Wing>())
		{
			Wing wing = w.isFront ? v.frontWing : v.rearWing;
			wing.Upgrade(w, rc.aerodynamics);
			wing.downforce *= 1f + rc.downforceHCAP;
			if (careerPlayer)
			{
				// Wing settings run 0..15 across the shell's lift and drag ranges.
				float setting = Mathf.InverseLerp(0f, 15f, w.isFront ? TWK.FrontWing : TWK.RearWing);
				Vector2 liftRange = w.isFront ? bodyshellSettings.frontWingLiftRange : bodyshellSettings.rearWingLiftRange;
				Vector2 dragRange = w.isFront ? bodyshellSettings.frontWingDragRange : bodyshellSettings.rearWingDragRange;
				wing.lift *= Mathf.Lerp(liftRange.x, liftRange.y, setting);
				wing.drag *= Mathf.Lerp(dragRange.x, dragRange.y, setting);
			}
		}

		appliedTyreGripModifier = Mathf.Lerp(tyreGripModifierRange.x, tyreGripModifierRange.y, Mathf.InverseLerp(0f, 15f, rc.tyreGrip));
		appliedTyreWearModifier = Mathf.Lerp(tyreWearModifierRange.x, tyreWearModifierRange.y, Mathf.InverseLerp(0f, 15f, rc.tyreWear));
		foreach (Tyre t in v.wheels)
		{
			t.ApplyUpgrades(CONT.WorldEvent.tier, rc.tyreGrip, rc.speed, rc.gripHCAP, rc.wearHCAP);
		}

		ApplyBodyShell(v.transform, rc.installedBodyShellPattern, rc.installedBodyShell, rc.carColAColor, rc.carColBColor, careerPlayer ? CONT.Tier : null);
	}
}
