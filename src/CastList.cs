/*
 * Holds the game's single roster of drivers, staff and sponsors, reachable through the static
 * inst. On Awake, each member gets an id equal to its list index and a hidden name built from
 * first and last name, and registers as a provider. Each driver is also linked to its TeamData
 * from RaceData.all and given a suit material sampling one row of a shared texture painted from
 * team colours. Hired staff are kept by reference, saved and loaded by id through the CareerData
 * events, and re-boxed as "Engineer", "Commercial" and "PitCrew" after every change. Queries for
 * "Emotion" and "Expression" can be overridden; all other queries pass through to a wrapped
 * context.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;


public class CastList : BaseMonoContext {

	/// <summary>
	/// Static, so its value is shared by every instance; each Awake appends it to the player's
	/// hidden name and then increments it.
	/// </summary>
	static int kidno = 1;

	public static CastList inst;

	public List<Sponsor> sponsors;
	public List<EngineerCharacter> engineers;
	public List<CommercialManagerCharacter> commercialManagers;
	public List<PitCrewCharacter> pitCrew;
	public List<RacingDriver> drivers;
	public ShadyCharacter shady;
	public IncidentalCharacter commentator;
	public Material driverSuitMaterialTemplate;
	public RacingDriver thePlayer;
	public RacingDriver invisibleDriver;
	public RacingDriver[] stuntDoubles;
	[SerializeReference]
	public EngineerCharacter hiredEngineer;
	[SerializeReference]
	public CommercialManagerCharacter hiredCommercial;
	[SerializeReference]
	public PitCrewCharacter hiredPitCrew;

	/// <summary>
	/// Only single values match in GetHiredStaff; Sponsor or any combination of flags returns null
	/// there.
	/// </summary>
	[Flags]
	public enum CharType {
		Engineer = 1,
		Commercial = 2,
		PitCrew = 4,
		Sponsor = 8
	}

	/// <summary>
	/// RandomCommentary is Happy + Neutral + Thinking, so 2 + 4 + 16 = 22.
	/// </summary>
	[Flags]
	public enum ExpressionMask {
		Angry = 1,
		Happy = 2,
		Neutral = 4,
		Surprised = 8,
		Thinking = 16,
		RandomCommentary = Happy + Neutral + Thinking
	}

	/// <summary>
	/// Picks one set bit uniformly, checking bits 1 to 16 in turn. The c-th set bit found replaces
	/// the choice with chance 1/c, because the &amp;&amp; stops c++ from running on unset bits.
	/// With RandomCommentary, Happy is taken first, Neutral replaces it with chance 1/2 and
	/// Thinking with chance 1/3, which gives each of them 1/3. If no bit from 1 to 16 is set, o
	/// stays 0 and the result is "0".
	/// </summary>
	public static string RandomExpressionString(ExpressionMask em) {
		ExpressionMask o = 0;
		int c = 1;
		for (int em2 = 1; em2 <= (int)ExpressionMask.Thinking; em2 += em2) {
			if ((((int)em) & em2) > 0 && UnityEngine.Random.Range(0, c++) == 0) {
				o = (ExpressionMask)em2;
			}
		}
		return o.ToString();
	}

	/// <summary>
	/// Searches engineers, then commercial managers, then pit crew, and the first match wins;
	/// sponsors and drivers are not searched, and no match returns null.
	/// </summary>
	public StaffCharacter FindStaff(string fullName) {
		foreach (EngineerCharacter engineer in engineers) {
			if(engineer.fullNameHidden == fullName) {
				return engineer;
			}
		}
		foreach (CommercialManagerCharacter cmanager in commercialManagers) {
			if (cmanager.fullNameHidden == fullName) {
				return cmanager;
			}
		}
		foreach(PitCrewCharacter pittie in pitCrew) {
			if (pittie.fullNameHidden == fullName) {
				return pittie;
			}
		}
		return null;
	}

	/// <summary>
	/// An empty string means no override, so Contextualise falls through to maskedContext.
	/// </summary>
	string maskedExpression = "";
	string maskedEmotion = "";

	/// <summary>
	/// Maps a slot index to an index in drivers; it starts as the identity, is swapped by
	/// RemapDrivers and is saved as "DriversMap".
	/// </summary>
	public int[] driversMap;

	/// <summary>
	/// OnDisable undoes these subscriptions, so a disabled instance no longer saves or loads.
	/// </summary>
	void OnEnable() {
		CareerData.saveAllCareerData += SaveCareerData;
		CareerData.loadAllCareerData += LoadCareerData;
	}
	void OnDisable() {
		CareerData.saveAllCareerData -= SaveCareerData;
		CareerData.loadAllCareerData -= LoadCareerData;
	}
	void Awake() {
		thePlayer.firstName = "The";
		thePlayer.lastName = "Kid";
		
		thePlayer.fullNameHidden = "TheKid" + kidno;
		kidno++;

		thePlayer.gender = "M";
		thePlayer.happiness = 100;
		thePlayer.helmetIndex = 0;

		// Needs at least 50 drivers; the player replaces slot 49 and so receives id 49 in the
		// driver loop below.
		drivers[49] = thePlayer;

		BaseContext.registry["Player"] = thePlayer;
		Context.Box("Player", thePlayer);
		BaseContext.registry["Commentator"] = commentator;
		Context.Box("Commentator", commentator);

		// Gives invisibleDriver its own TeamData that points back to it, so code reading
		// invisibleDriver.teamData.driver gets the driver itself.
		invisibleDriver.teamData = new TeamData();
		invisibleDriver.teamData.driver = invisibleDriver;

		RegisterProvider();

		// Set before the cast loops, and before anything reads the static accessors
		// GetMappedDriver, RemapDrivers or Rewind-style inst lookups.
		inst = this;

		// Ids equal list indices, and staff index 0 acts as "nobody hired": StaffInPost and
		// GetRandomStaff count only ids above 0, and StaffQuit falls back to index 0.
		for (int i = 0; i < engineers.Count; i++) {
			engineers[i].id = i;
			engineers[i].fullNameHidden = engineers[i].firstName + engineers[i].lastName;
			engineers[i].RegisterProvider();
		}
		for (int i = 0; i < commercialManagers.Count; i++) {
			commercialManagers[i].id = i;
			commercialManagers[i].fullNameHidden = commercialManagers[i].firstName + commercialManagers[i].lastName;
			commercialManagers[i].RegisterProvider();
		}
		for (int i = 0; i < pitCrew.Count; i++) {
			pitCrew[i].id = i;
			pitCrew[i].fullNameHidden = pitCrew[i].firstName + pitCrew[i].lastName;
			pitCrew[i].RegisterProvider();
		}
		for (int i = 0; i < sponsors.Count; i++) {
			sponsors[i].id = i;
			sponsors[i].fullNameHidden = sponsors[i].firstName + sponsors[i].lastName;
			sponsors[i].RegisterProvider();
		}
		// Row i holds driver i's colours, so the 64-pixel height gives rows for 64 drivers.
		Texture2D suitTex = new Texture2D(16, 64);
		suitTex.filterMode = FilterMode.Point;
		for (int i = 0; i < drivers.Count; i++) {
			drivers[i].id = i;
			drivers[i].fullNameHidden = drivers[i].firstName + drivers[i].lastName;
			drivers[i].RegisterProvider();

			// For example, last name "Kid" gives "[DRIVER_KID_DESC]".
			drivers[i].description = "[DRIVER_" + drivers[i].lastName.ToUpper() + "_DESC]";
			// An empty tla becomes the first three letters of the last name in upper case, or
			// fewer if the name is shorter; Min keeps Substring in range.
			if (drivers[i].tla == "") {
				drivers[i].tla = drivers[i].lastName.Substring(0, Mathf.Min(drivers[i].lastName.Length, 3)).ToUpper();
			}
			// Scans every team of every race; when several teams carry this driverId, each points
			// to the driver but teamData keeps the last one found.
			foreach (RaceData race in RaceData.all) {
				foreach (TeamData tteam in race.teamsInRace) {
					if (tteam.driverId == i) {
						drivers[i].teamData = tteam;
						tteam.driver = drivers[i];
					}
				}
			}
			// Only drivers without a preset material get a generated one, and their texture row is
			// painted only if a team was found.
			if (drivers[i].suitMaterial == null) {
				Material m = Instantiate(driverSuitMaterialTemplate);
				// Rows are 1/64 high, so adding half a row (1/128) samples the centre of row i;
				// for i = 10 that is 10.5/64. A vertical scale of 0 pins the whole material to
				// that row while U spans all 16 columns, and point filtering stops neighbouring
				// rows from blending in.
				m.SetTextureOffset("_MainTex", new Vector2(0f, ((float)(i) / 64f) + (1f/128f)));
				m.SetTextureScale("_MainTex", new Vector2(1f, 0f));
				m.SetTexture("_MainTex", suitTex);
				drivers[i].suitMaterial = m;
				if (drivers[i].teamData != null) {
					Color c1 = drivers[i].teamData.teamCol1;
					Color c2 = drivers[i].teamData.teamCol2;
					Color c3 = drivers[i].teamData.teamCol3;

					// Columns 0 to 3 take team colour 1, 4 to 7 colour 2, 8 to 11 colour 3, and 12
					// to 15 a fixed ramp from white to near black.
					suitTex.SetPixel(0, i, c1);
					suitTex.SetPixel(1, i, c1);
					suitTex.SetPixel(2, i, c1);
					suitTex.SetPixel(3, i, c1);
					suitTex.SetPixel(4, i, c2);
					suitTex.SetPixel(5, i, c2);
					suitTex.SetPixel(6, i, c2);
					suitTex.SetPixel(7, i, c2);
					suitTex.SetPixel(8, i, c3);
					suitTex.SetPixel(9, i, c3);
					suitTex.SetPixel(10, i, c3);
					suitTex.SetPixel(11, i, c3);
					suitTex.SetPixel(12, i, new Color32(255, 255, 255, 255));
					suitTex.SetPixel(13, i, new Color32(198, 198, 198, 255));
					suitTex.SetPixel(14, i, new Color32(144, 144, 144, 255));
					suitTex.SetPixel(15, i, new Color32(24, 24, 24, 255));
				}
			}
		}
		// Uploads all the SetPixel writes at once; without it the materials would show the
		// texture's old contents.
		suitTex.Apply();

		driversMap = new int[drivers.Count];
		for (int i = 0; i < drivers.Count; i++) {
			driversMap[i] = i;
		}
	}
	
	/// <summary>
	/// Missing keys fall back to defaults. The hired defaults use Random.Range(1, Count), which is
	/// exclusive of the top, so they pick from indices 1 to Count-1 and never slot 0.
	/// </summary>
	public override void LoadCareerData() {
		Debug.Log("LOADING CAST LIST");

		thePlayer.gender = CareerData.LoadString("PlayerGender", "M");

		thePlayer.firstName = CareerData.LoadString("PlayerFirstName", "The");
		thePlayer.lastName = CareerData.LoadString("PlayerLastName", "Kid");
		// Takes up to three letters of the loaded last name and keeps their case.
		thePlayer.tla = thePlayer.lastName.Substring(0, Mathf.Min(thePlayer.lastName.Length, 3));

		hiredEngineer = engineers[CareerData.LoadInt("HiredEngineer", UnityEngine.Random.Range(1, engineers.Count))];
		hiredCommercial = commercialManagers[CareerData.LoadInt("HiredCommercial", UnityEngine.Random.Range(1, commercialManagers.Count))];
		hiredPitCrew = pitCrew[CareerData.LoadInt("HiredPitCrew", UnityEngine.Random.Range(1, pitCrew.Count))];

		foreach (EngineerCharacter engineer in engineers) {
			engineer.LoadCareerData();
		}
		foreach (CommercialManagerCharacter cmanager in commercialManagers) {
			cmanager.LoadCareerData();
		}
		foreach (PitCrewCharacter pcrew in pitCrew) {
			pcrew.LoadCareerData();
		}
		foreach (Sponsor sponsor in sponsors) {
			sponsor.LoadCareerData();
		}

		// Passes the current map as the default, so a save without "DriversMap" keeps the identity
		// map built in Awake.
		driversMap = CareerData.LoadIntArray("DriversMap", driversMap);

		RefreshContexts();

		Specialisms.inst.Refresh();

		// Copies the player's name onto drivers 9, 19, 29, 39 and 49, where 49 is the player
		// itself.
		for (int i = 0; i < 5; i++) {
			var driver = drivers[i * 10 + 9];
			driver.firstName = thePlayer.firstName;
			driver.lastName = thePlayer.lastName;
		}
	}

	void LoadStaff<T>(CareerData cd, string title, ref T hired, List<T> cast) {
		int hiredIndex = CareerData.LoadInt("Hired" + title, 0);
		hired = cast[hiredIndex];
	}
	
	public override void SaveCareerData() {
		CareerData.SaveString("PlayerGender", thePlayer.gender);
		CareerData.SaveString("PlayerFirstName", thePlayer.firstName);
		CareerData.SaveString("PlayerLastName", thePlayer.lastName);

		// Hired staff are stored by id, which is their list index, matching the indexing in
		// LoadCareerData.
		CareerData.SaveInt("HiredEngineer", hiredEngineer.id);
		CareerData.SaveInt("HiredCommercial", hiredCommercial.id);
		CareerData.SaveInt("HiredPitCrew", hiredPitCrew.id);

		foreach (EngineerCharacter engineer in engineers) {
			engineer.SaveCareerData();
		}
		foreach (CommercialManagerCharacter cmanager in commercialManagers) {
			cmanager.SaveCareerData();
		}
		foreach (PitCrewCharacter pcrew in pitCrew) {
			pcrew.SaveCareerData();
		}
		foreach (Sponsor sponsor in sponsors) {
			sponsor.SaveCareerData();
		}

		CareerData.SaveIntArray("DriversMap", driversMap);
	}
	public override string UID() {
		return "CastList";
	}
	/// <summary>
	/// The overrides take priority only while they are non-empty; everything else is answered by
	/// maskedContext.
	/// </summary>
	public override object Contextualise(string key) {
		if (key == "Emotion" && maskedEmotion != "") {

			return maskedEmotion;
		}
		if (key == "Expression" && maskedExpression != "") {
			return maskedExpression;
		}

		return maskedContext[key];
	}
	/// <summary>
	/// Setting "" clears an override. A null value throws on ToString.
	/// </summary>
	public override void ContextSet(string query, object value) {
		if (query == "Emotion") {
			maskedEmotion = value.ToString();
			return;
		}
		if (query == "Expression") {
			maskedExpression = value.ToString();
			return;
		}
		maskedContext.ContextSet(query, value);
	}
	private IContext maskedContext = ContextFree.inst;

	public override string ListProperties() {
		return maskedContext.ListProperties() + "\nNOTE: You can directly set CastList.Emotion, which sets the override emotion for a phone call.\n" + "CastList is currently intercepting queries to " + maskedContext.UID();
	}

	/// <summary>
	/// Returns 0 to 3, counting the roles held by someone other than the index-0 slot.
	/// </summary>
	public int StaffInPost() {
		return (hiredEngineer.id > 0 ? 1 : 0) + (hiredCommercial.id > 0 ? 1 : 0) + (hiredPitCrew.id > 0 ? 1 : 0);
	}

	/// <summary>
	/// Seeding from the frame count makes every call in the same frame return the same pick, and it
	/// resets the shared Random state. The draw is a running one-in-n pick: a hired engineer is
	/// kept outright, a hired commercial manager then replaces the pick with chance 1/2, and a
	/// hired pit crew with chance 1/3. With all three hired, each has a 1/3 chance; with none
	/// hired, the result is null.
	/// </summary>
	public StaffCharacter GetRandomStaff() {

		UnityEngine.Random.InitState(Time.frameCount);
		int liveOnes = 1;
		StaffCharacter t = null;
		if (hiredEngineer.id > 0) {
			t = hiredEngineer;
			liveOnes++;
		}
		if (hiredCommercial.id > 0 && UnityEngine.Random.Range(0,liveOnes++) == 0) {
			t = hiredCommercial;
		}
		if (UnityEngine.Random.Range(0,liveOnes) == 0 && hiredPitCrew.id > 0) {
			t = hiredPitCrew;
		}
		return t;
	}

	public StaffCharacter GetHiredStaff(CharType c) {
		switch (c) {
			case CharType.Engineer:
				return hiredEngineer;
			case CharType.Commercial:
				return hiredCommercial;
			case CharType.PitCrew:
				return hiredPitCrew;
			default:
				return null;
		}
	}
	/// <summary>
	/// Any role held by c falls back to the index-0 slot; if c holds no role, only the contexts are
	/// re-boxed.
	/// </summary>
	public void StaffQuit(StaffCharacter c) {

		if (hiredEngineer == c)
			hiredEngineer = engineers[0];
		if (hiredCommercial == c)
			hiredCommercial = commercialManagers[0];
		if (hiredPitCrew == c)
			hiredPitCrew = pitCrew[0];
		RefreshContexts();
	}
	/// <summary>
	/// Puts c into the role matching its type and returns whoever held that role before. A replaced
	/// holder with id above 0 gets happiness -3 and injured 0.
	/// </summary>
	public StaffCharacter StaffHire(StaffCharacter c) {
		StaffCharacter k = null;
		EngineerCharacter d = c as EngineerCharacter;
		if(d != null) {
			k = hiredEngineer;
			hiredEngineer = d;
		}
		CommercialManagerCharacter cm = c as CommercialManagerCharacter;
		if (cm != null) {
			k = hiredCommercial;
			hiredCommercial = cm;
		}
		PitCrewCharacter pc = c as PitCrewCharacter;
		if (pc != null) {
			k = hiredPitCrew;
			hiredPitCrew = pc;
		}
		if (k.id > 0) {
			k.happiness = -3;
			k.injured = 0;
		}
		RefreshContexts();
		return k;
	}

	/// <summary>
	/// Must run after every change to a hired role, so context lookups see the current holder.
	/// </summary>
	private void RefreshContexts() {
		Context.Box("Engineer", hiredEngineer);
		Context.Box("Commercial", hiredCommercial);
		Context.Box("PitCrew", hiredPitCrew);
	}

	public static RacingDriver GetMappedDriver(int driverId) {
		int mappedId = inst.driversMap[driverId];
		return inst.drivers[mappedId];
	}

	/// <summary>
	/// Swaps two slots; with map [0,1,2], RemapDrivers(0,2) gives [2,1,0], so GetMappedDriver(0)
	/// then returns drivers[2].
	/// </summary>
	public static void RemapDrivers(int indexA, int indexB) {
		int driverA = inst.driversMap[indexA];
		int driverB = inst.driversMap[indexB];
		inst.driversMap[indexA] = driverB;
		inst.driversMap[indexB] = driverA;
	}

	/// <summary>
	/// Reads the first 9 teams, so it needs at least 9 entries, each with a driver. Teams whose
	/// driver has happiness below -3.5 are candidates, and one is picked at random using the
	/// frame-count seed; with no candidates it returns null.
	/// </summary>
	public static TeamData GetRandomNemesisFromTier() {
		List<TeamData> candidates = new List<TeamData>();
		for (int i = 0; i < 9; i++) {
			TeamData team = TWK.RaceData.teamsInRace[i];
			if (team.driver.happiness < -3.5f) {
				candidates.Add(team);
			}
		}
		if (candidates.Count > 0) {
			UnityEngine.Random.InitState(Time.frameCount);
			return candidates[UnityEngine.Random.Range(0, candidates.Count)];
		} else {
			return null;
		}
	}
}
