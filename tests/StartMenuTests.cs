/*
 * Covers the start scene: its panels and version label, starting a new campaign and resuming it
 * from a saved slot, and starting a single mission. It also checks that a second click during
 * loading is ignored, that the campaign and cutscene buttons load their scenes, and that freeing
 * memory resets state. Each test begins with Start, which deletes the data folder, so a slot saved
 * in one test never reaches the next.
 */
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class StartMenuTests
{
	[Fact]
	public void StartSceneShowsMainPanelAndVersion()
	{
		Start();
		Assert.Equal(Scenes.kStart, Application.loadedLevelName);
		Assert.True(Shows("PanelMain"));
		Assert.False(Shows("PanelPick"));
		Assert.Equal("v1.0(1)", Named("LblVersion").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NewCampaignSavesSlotThenResumeReadsItBack()
	{
		Start();
		// The data folder was just cleared and holds no slot, so Resume starts disabled.
		Assert.False(Find<Demo_Start>().ButtonResume.isEnabled);
		Step("Demo_Start.OnNewCampaign");
		Assert.Equal(LevelLoader.kSceneCutscene, Application.loadedLevelName);
		CampaignData data = PersistentGameObject.Instance.GetComponent<CampaignData>();
		data.AddCompletedMission(Mission.TypeID.Campaign1);
		data.CurrentMissionID = Mission.TypeID.Campaign2A;
		data.Save("Slot1");
		// Destroying the component means the resume step has to read the campaign back from the
		// slot file rather than reuse the one in memory.
		UnityEngine.Object.DestroyImmediate(data);
		// An army unit as a campaign saves it.
		string path = CampaignData.GetSlotPathForSlotName("Slot1");
		// The edited element is kept, so the final comparison checks the whole file, the added
		// unit included.
		XElement saved = XElement.Load(path);
		saved.Element("Army").Add(new XElement("Unit", new XAttribute("type", UnitType.Daqan_Spearmen), new XAttribute("qty", 2)));
		saved.Save(path);

		Application.LoadLevel(Scenes.kStart);
		FrameDriver.Run(5);
		Assert.True(Find<Demo_Start>().ButtonResume.isEnabled);
		Step("Demo_Start.OnResumeCampaign");

		Assert.Equal(LevelLoader.kSceneCampaign, Application.loadedLevelName);
		data = PersistentGameObject.Instance.GetComponent<CampaignData>();
		Assert.Equal(Mission.TypeID.Campaign2A, data.CurrentMissionID);
		// Saved again, the campaign read back writes the same slot.
		File.Delete(path);
		// Save with no slot name must write the slot the campaign was resumed from, because the
		// file was just deleted and is reloaded for comparison.
		data.Save();
		Assert.Equal(saved.ToString(), XElement.Load(path).ToString());
	}

	[Fact]
	public void SingleMissionDropsCampaignAndStartsMatchInItsMap()
	{
		Start();
		// A campaign component is added first, to check that a single mission still does not count
		// as a campaign game.
		PersistentGameObject.Instance.gameObject.AddComponent<CampaignData>();
		Step("Demo_Start.OnMission2A");
		WaitForPhase<PhaseDeployment>();
		Assert.Equal(new Mission(Mission.TypeID.Campaign2A).MapScene, Application.loadedLevelName);
		Assert.Equal(Mission.TypeID.Campaign2A, GameController.Instance.CurrentMission.MissionID);
		Assert.False(GameController.Instance.IsCampaignGame);
	}

	[Fact]
	public void SecondClickWhileLoadingIsIgnored()
	{
		Start();
		Demo_Start menu = Find<Demo_Start>();
		menu.OnMission2A();
		// The second call runs before any frame, while the first load is pending, so ActiveMission
		// must keep the first mission.
		menu.OnMission2B();
		Assert.Equal(Mission.TypeID.Campaign2A, PersistentGameObject.Instance.ActiveMission);
	}

	[Fact]
	public void PickAndMainPanelsSwitch()
	{
		Start();
		Step("Demo_Start.ShowPickPanel");
		Assert.True(Shows("PanelPick"));
		Assert.False(Shows("PanelMain"));
		Step("Demo_Start.ShowMainPanel");
		Assert.True(Shows("PanelMain"));
	}

	[Fact]
	public void CampaignAndCutsceneButtonsLoadTheirScenes()
	{
		Start();
		Step("Demo_Start.OnCampaignClick");
		Assert.Equal(LevelLoader.kSceneCampaign, Application.loadedLevelName);
		// The start scene is reloaded between the two buttons, with five frames to settle.
		Application.LoadLevel(Scenes.kStart);
		FrameDriver.Run(5);
		Step("Demo_Start.OnCutsceneClick");
		Assert.Equal(LevelLoader.kSceneCutscene, Application.loadedLevelName);
	}

	[Fact]
	public void CleanMemoryAllDropsPersistentObjectAndMenu()
	{
		Start();
		PersistentGameObject.Instance.ActiveMission = Mission.TypeID.Campaign5;
		Step("Demo_Start.CleanMemoryAll");
		Assert.Null(Find<Demo_Start>());
		// After the clean, the persistent object must no longer hold Campaign5 as its active
		// mission.
		Assert.NotEqual(Mission.TypeID.Campaign5, PersistentGameObject.Instance.ActiveMission);
	}
}
