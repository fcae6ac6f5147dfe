using TMPro;
using UnityEngine;
using Xunit;

// Job: create a career in an empty slot: it starts from a new career's values, whatever career
// was played before in the run; enter a name (a blank one keeps the default), customise the
// driver, and the new career is saved before the tutorial.
public class CreateCareerTests : HubFixture
{
	[Fact]
	public void ANewCareerStartsAfreshTakesTheNameAndIsSaved()
	{
		// No tutorial played this session, so the new career goes on to it.
		RaceType_Tutorial.seenTutorialThisCareer = false;
		StartSavedCareer(() => { TWK.Bux = 4321; TWK.ProfileSkin = 1; });
		Assert.Equal(4321, TWK.Bux);
		FlowPump.inst.current = EnterFlow.EnterProfile();
		FlowPump.Message(new ParamPacket("SelectSlot", "2"));
		Assert.IsType<F_CreateCareer_EnterName>(Current);
		Assert.Equal(new[] { 0, 0, 5 }, new[] { TWK.Bux, TWK.ProfileSkin, TWK.MaxLeagueUnlocked });
		Assert.Equal("F5", TWK.League);
		Assert.False(GameObject.Find("CHARACTER_CAMERA") != null);
		GameObject screen = MenuStack.inst.stack[MenuStack.inst.stack.Count - 1];
		Assert.Equal("Screen_Driver_Creation", screen.name);

		screen.GetComponentInChild<TMP_InputField>("FirstNameInput").text = "   ";
		screen.GetComponentInChild<TMP_InputField>("LastNameInput").text = " Senna ";
		FlowPump.Message("DriverCreationContinue");
		Assert.IsType<F_CreateCareer_Customise>(Current);
		Assert.Equal(1, TWK.GarageCameraPos);
		Assert.True(screen.GetComponent<Animator>().GetBool("Go_Driver"));

		FlowPump.Message("DriverCreationContinue");
		Assert.IsType<F_TutorialAfterSaveSlotSegue>(Current);
		Assert.Equal(2, TWK.MostRecentSlot);
		PlayerFile.Load();
		Assert.Equal("Senna", PlayerFile.GetString("Career2PlayerLastName"));
		Assert.Equal("The", PlayerFile.GetString("Career2PlayerFirstName"));
		Assert.Equal("Sen", CastList.inst.thePlayer.tla);
	}
}
