/*
 * Plays the first campaign mission's tutorial step by step, checking the advisor text after each
 * tap, and checks that a tap off the step's target changes nothing. StartTutorial begins a new
 * campaign, loads the map of its current mission and waits for the tutorial phase. Advisor returns
 * the dialogue text, or null when the person dialog is hidden, so a hidden dialog fails the text
 * checks.
 */
using UnityEngine;
using Xunit;
using static TestGame;

public class TutorialTests
{
	/// <summary>A new campaign's first mission, loaded as the campaign map loads it.</summary>
	private static PhaseTutorial StartTutorial()
	{
		Start();
		Step("Demo_Start.OnNewCampaign");
		Mission.TypeID first = PersistentGameObject.Instance.GetComponent<CampaignData>().CurrentMissionID;
		PersistentGameObject.Instance.ActiveMission = first;
		LevelLoader.Instance.LoadMap(new Mission(first).MapScene);
		WaitForPhase<PhaseTutorial>();
		return (PhaseTutorial)GameController.Instance.CurrentPhase;
	}

	/// <summary>
	/// Returns null rather than stale text when the dialog is not active in the hierarchy.
	/// </summary>
	private static string Advisor() => Shows("PersonDialog") ? Find<GameUIPersonDialog>().LblDialogue.text : null;

	[Fact]
	public void TheTutorialPlaysThroughEveryStepAndLeadsToTheCampaignMap()
	{
		StartTutorial();
		Assert.Equal(Localization.Get("Tutorial_Step_1"), Advisor());
		Step("GameUIPhaseArea.OnPhaseAdvanceTapped");
		Assert.Equal(Localization.Get("Tutorial_Step_2"), Advisor());
		// Units and hexes are tapped by sending OnClick to the named object.
		Named("Unit_0").SendMessage("OnClick");
		Assert.Same(Named("Unit_0"), GameController.Instance.SelectedObject);
		Assert.Equal(Localization.Get("Tutorial_Step_3"), Advisor());
		Named("Hex_1_1").SendMessage("OnClick");
		Assert.Equal(Localization.Get("Tutorial_Step_4"), Advisor());
		Step("GameUIPhaseArea.OnPhaseAdvanceTapped");

		// Finishing the last step should load the campaign map, record the tutorial as completed
		// in the slot file and mark the result a success.
		Assert.True(FrameDriver.RunUntil(() => Application.loadedLevelName == LevelLoader.kSceneCampaign, 2000));
		Assert.Contains(Mission.GetResourceName(Mission.TypeID.TutorialBasic), SavedCompletedMissions());
		Assert.Equal(Mission.Result.Success, PersistentGameObject.Instance.GetComponent<CampaignData>().CurrentMissionResult);
	}

	[Fact]
	public void ATapOnAnythingButTheStepsTargetIsRefused()
	{
		StartTutorial();
		// At step 1 the unit is not the target, so this tap must neither select it nor move the
		// advisor on.
		Named("Unit_0").SendMessage("OnClick");
		Assert.False(InteractionManager.CanInteractWith(Named("Hex_1_1")));
		Assert.Null(GameController.Instance.SelectedObject);
		Assert.Equal(Localization.Get("Tutorial_Step_1"), Advisor());
	}
}
