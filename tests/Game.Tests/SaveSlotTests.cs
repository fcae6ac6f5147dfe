using System.IO;
using UnityEngine;
using Xunit;

// Job: the save slots, built from the saved careers: select one to load it, delete one after a
// confirmation, which removes only that slot's keys.
public class SaveSlotTests : GameFixture
{
	void SaveCareer(int slot, string lastName)
	{
		CareerData.id = "Career" + slot;
		CastList.inst.thePlayer.lastName = lastName;
		CareerData.Save("DEFAULT");
	}

	[Fact]
	public void SlotsShowSavedCareersAndDeleteAndSelectWork()
	{
		StartGame();
		SaveCareer(1, "One");
		SaveCareer(3, "Three");
		SaveSlotsScene.Build();
		FlowPump.inst.current = EnterFlow.EnterProfile();
		Assert.IsType<F_SaveSlotSelect>(Current);
		Assert.Equal("Screen_Save_Slots", MenuStack.inst.stack[0].name);
		Assert.True(GameObject.Find("SAVE_SLOT3").transform.Find("Active").gameObject.activeSelf);
		Assert.True(GameObject.Find("SAVE_SLOT2").transform.Find("Empty").gameObject.activeSelf);
		Assert.Equal("Three", ((RacingDriver)ContextBox.Get("Slot3").unboxed).lastName);

		// Deleting an empty slot does nothing; backing out of the confirmation keeps the career.
		FlowPump.Message(new ParamPacket("DeleteSlot", "2"));
		Assert.IsType<F_SaveSlotSelect>(Current);
		FlowPump.Message(new ParamPacket("DeleteSlot", "3"));
		Assert.IsType<F_ConfirmDeletion>(Current);
		Assert.Equal("Dialog_Warning", MenuStack.inst.stack[MenuStack.inst.stack.Count - 1].name);
		FlowPump.Message("MenuPop");
		Assert.IsType<F_SaveSlotSelect>(Current);
		Assert.True(PlayerFile.HasKey("Career3STATEID"));

		FlowPump.Message(new ParamPacket("DeleteSlot", "3"));
		FlowPump.Message("Confirm");
		Assert.IsType<F_SaveSlotSelect>(Current);
		PlayerFile.Load();
		Assert.False(PlayerFile.HasKey("Career3STATEID"));
		Assert.False(PlayerFile.HasKey("Career3PlayerLastName"));
		Assert.True(PlayerFile.HasKey("Career1PlayerLastName"));
		Assert.True(GameObject.Find("SAVE_SLOT3").transform.Find("Empty").gameObject.activeSelf);

		// Selecting a used slot loads its career and goes to game mode.
		OnSceneLoad(scene => { if (scene.buildIndex == 2) SaveSlotsScene.Build(); });
		CastList.inst.thePlayer.lastName = "Someone";
		FlowPump.Message(new ParamPacket("SelectSlot", "1"));
		Assert.Equal(1, TWK.MostRecentSlot);
		Assert.Equal("One", CastList.inst.thePlayer.lastName);
		StandInEngine.Steps(40);
		Assert.IsType<F_GameModeInCareer>(Current);
	}
}

// PlayerFile keeps every value as text in UserData.txt, stamped with its version.
public class PlayerFileTests : GameFixture
{
	[Fact]
	public void SaveLoadAndAFileOfAnotherVersionLoadsEmpty()
	{
		PlayerFile.SetInt("Career2Bux", 77);
		PlayerFile.SetString("Career1Name", "Other");
		PlayerFile.Save();
		PlayerFile.SetInt("Career2Bux", 1);
		PlayerFile.Load();
		Assert.Equal(77, PlayerFile.GetInt("Career2Bux"));

		PlayerFile.DeleteAllKeysStartingWith("Career2");
		Assert.False(PlayerFile.HasKey("Career2Bux"));
		Assert.True(PlayerFile.HasKey("Career1Name"));

		File.WriteAllText("UserData.txt", File.ReadAllText("UserData.txt").Replace("\"1.4\"", "\"1.3\""));
		PlayerFile.Load();
		Assert.False(PlayerFile.HasKey("Career1Name"));
		File.WriteAllText("UserData.txt", "not json");
		PlayerFile.Load();
		Assert.False(PlayerFile.HasKey("Career2Bux"));
	}
}
