/*
 * Tests the board's input layer on the loaded OnMission2A map: clicks, drags and presses sent as
 * messages to named hexes and units must raise the matching InteractionManager events, or none
 * while input is off. The selection utilities are then driven through the same clicks. StartSelect
 * attaches a utility to the GameController, offers it candidates with a count of two and collects
 * what it confirms. The tests check the highlights, the paused phase, refused non-candidates,
 * deselection and how the manager tracks its interactables.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestGame;

public class BoardInputTests
{
	/// <summary>
	/// Finds the object by name through TestGame and sends it OnClick as NGUI would.
	/// </summary>
	private static void Click(string name) => Named(name).SendMessage("OnClick");

	/// <summary>NGUI's fall-through object: untagged, it takes the clicks and drops that hit nothing else.</summary>
	private static void AddGround() => new GameObject("Ground").AddComponent<Interactable>();

	private static UnitController Unit(string name) => Named(name).GetComponent<UnitController>();

	private static HexController Hex(string name) => Named(name).GetComponent<HexController>();

	/// <summary>
	/// Adds the utility to the GameController's object, offers the candidates with a count of two
	/// and starts it with a prompt that the notification label shows. On Confirm the handler copies
	/// the picked items and ends the utility itself.
	/// </summary>
	private static T StartSelect<T, TItem>(HashSet<TItem> candidates, List<TItem> confirmed) where T : UtilitySelectBase<TItem> where TItem : MonoBehaviour
	{
		T utility = GameController.Instance.gameObject.AddComponent<T>();
		utility.Initialize(candidates, 2);
		utility.Confirm += items => { confirmed.AddRange(items); utility.EndUtility(); };
		utility.StartUtility("Pick two");
		return utility;
	}

	[Fact]
	public void ClickOnAHexAUnitOrNothingRaisesItsEventAndNoneWhileInputIsOff()
	{
		StartMission("OnMission2A");
		InteractionManager input = InteractionManager.Instance;
		List<string> raised = new List<string>();
		input.SelectedHex += hex => raised.Add(hex.name);
		input.SelectedUnit += unit => raised.Add(unit.name);
		input.SelectedNothing += () => raised.Add("nothing");
		AddGround();

		Click("Hex_1_1");
		Click("Unit_0");
		Click("Ground");
		// With input off, the two clicks below raise nothing, so only the three earlier events are
		// recorded.
		input.SetInputEnabled(false);
		Click("Hex_1_1");
		Click("Unit_1");
		Assert.Equal(new[] { "Hex_1_1", "Unit_0", "nothing" }, raised);
	}

	[Fact]
	public void DraggingAUnitDropsItOnAHexOrAUnitAndOnNothingCancels()
	{
		StartMission("OnMission2A");
		InteractionManager input = InteractionManager.Instance;
		input.SetDragAndDropEnabled(true);
		List<string> raised = new List<string>();
		input.DropPotentialUnitOnHex += (unit, hex) => raised.Add("over " + hex.name);
		input.DropUnitOnHex += (unit, hex) => raised.Add(unit.name + " on " + hex.name);
		input.DropUnitOnUnit += (unit, other) => raised.Add(unit.name + " on " + other.name);
		input.DropCancelled += unit => raised.Add(unit.name + " cancelled");
		AddGround();
		GameObject dragged = Named("Unit_0");

		// Each pass drags Unit_0 onto one target. The drag switches off the dragged unit's
		// collider so the drop reaches the target, and the drop switches it back on. Only the hex
		// gets OnDragOver, which is why "over Hex_1_1" comes first.
		foreach (string target in new[] { "Hex_1_1", "Unit_1", "Ground" })
		{
			// A drop target takes the drop only while its own drag and drop is on.
			Named(target).GetComponent<Interactable>().DragAndDrop = true;
			dragged.SendMessage("OnDrag");
			Assert.False(dragged.GetComponent<Collider>().enabled);
			if (target == "Hex_1_1")
				Named(target).SendMessage("OnDragOver", dragged);
			Named(target).SendMessage("OnDrop", dragged);
			Assert.True(dragged.GetComponent<Collider>().enabled);
		}
		// A drop on the untagged ground raises DropCancelled and not a drop event.
		Assert.Equal(new[] { "over Hex_1_1", "Unit_0 on Hex_1_1", "Unit_0 on Unit_1", "Unit_0 cancelled" }, raised);
	}

	[Fact]
	public void HoldingAUnitRaisesTapHoldStartAndEndAndDropsTheClick()
	{
		StartMission("OnMission2A");
		InteractionManager input = InteractionManager.Instance;
		List<string> raised = new List<string>();
		input.TapHoldUnitStart += unit => raised.Add("hold " + unit.name);
		input.TapHoldUnitEnd += unit => raised.Add("end " + unit.name);
		input.SelectedUnit += unit => raised.Add("click " + unit.name);
		GameObject held = Named("Unit_0");

		// Holding for 10 frames (0.5 s) counts as a tap-hold; the click after the release raises
		// no SelectedUnit.
		held.SendMessage("OnPress", true);
		FrameDriver.Run(10);
		held.SendMessage("OnPress", false);
		Click("Unit_0");
		Assert.Equal(new[] { "hold Unit_0", "end Unit_0" }, raised);
	}

	[Fact]
	public void ADisabledOrDestroyedUnitLeavesTheManager()
	{
		StartMission("OnMission2A");
		// Reads the manager's private interactables list by reflection, to count what it tracks.
		System.Collections.IList managed = (System.Collections.IList)typeof(InteractionManager)
			.GetField("interactables", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(InteractionManager.Instance);
		int count = managed.Count;
		GameObject unit = Named("Unit_0");
		unit.SetActive(false);
		unit.SetActive(true);
		// Switching a unit off and on leaves the count unchanged, but destroying a unit removes it
		// by the next frame.
		Assert.Equal(count, managed.Count);
		Object.Destroy(Named("Unit_1"));
		FrameDriver.Step();
		Assert.Equal(count - 1, managed.Count);
	}

	[Fact]
	public void SelectTwoUnitsPausesThePhaseAndConfirmsBothAfterTwoClicksEach()
	{
		GameController game = StartMission("OnMission2A");
		List<UnitController> confirmed = new List<UnitController>();
		StartSelect<UtilitySelectUnit, UnitController>(new HashSet<UnitController> { Unit("Unit_0"), Unit("Unit_1") }, confirmed);

		Assert.True(Shows("TextNotification"));
		Assert.Equal("Pick two", Named("TextNotification").GetComponent<UILabel>().text);
		// The running utility pauses the phase, and the advance tap leaves the mission in
		// PhaseDeployment.
		Assert.True(game.CurrentPhase.IsPaused);
		Step("GameUIPhaseArea.OnPhaseAdvanceTapped");
		Assert.IsType<PhaseDeployment>(game.CurrentPhase);
		// Candidate units show as Selectable on Hex_0_1 and Hex_2_1, while Hex_1_1 stays None.
		Assert.Equal(HexBoard.HexHighlightType.Selectable, Hex("Hex_0_1").Highlight);
		Assert.Equal(HexBoard.HexHighlightType.Selectable, Hex("Hex_2_1").Highlight);
		Assert.Equal(HexBoard.HexHighlightType.None, Hex("Hex_1_1").Highlight);

		// Each pick needs two clicks: two on Unit_0 pick it, but one on Unit_1 is not enough, and
		// the click on Hex_2_1 completes the second pick.
		Click("Unit_0");
		Click("Unit_0");
		Click("Unit_1");
		Assert.Empty(confirmed);
		Click("Hex_2_1");
		Assert.Equal(new[] { Unit("Unit_0"), Unit("Unit_1") }, confirmed);
		FrameDriver.Run(5);
		// Five frames after the confirm the utility has ended, so the phase can be advanced again
		// up to PhaseLore.
		Assert.False(game.IsUtilityRunning);
		TapUntilPhase<PhaseLore>();
	}

	[Fact]
	public void SelectTwoHexesHighlightsAndConfirmsHexes()
	{
		StartMission("OnMission2A");
		List<HexController> confirmed = new List<HexController>();
		StartSelect<UtilitySelectHex, HexController>(new HashSet<HexController> { Hex("Hex_0_0"), Hex("Hex_0_1") }, confirmed);
		Assert.Equal(HexBoard.HexHighlightType.Selectable, Hex("Hex_0_0").Highlight);
		Assert.Equal(HexBoard.HexHighlightType.None, Hex("Hex_1_1").Highlight);

		Click("Hex_0_0");
		Click("Hex_0_0");
		// A hex picked with two clicks turns Disabled; the unit click in between does not disturb
		// the count toward the second hex.
		Assert.Equal(HexBoard.HexHighlightType.Disabled, Hex("Hex_0_0").Highlight);
		Click("Unit_0");
		Click("Hex_0_1");
		Assert.Equal(new[] { Hex("Hex_0_0"), Hex("Hex_0_1") }, confirmed);
	}

	/// <summary>DeselectItem is for subclasses; this one lets the test call it.</summary>
	private class SelectHexWithDeselect : UtilitySelectHex
	{
		public void Deselect(HexController hex) => DeselectItem(hex);
	}

	[Fact]
	public void ANonCandidateIsRefusedAndADeselectedItemCanBePickedAgain()
	{
		StartMission("OnMission2A");
		List<HexController> confirmed = new List<HexController>();
		SelectHexWithDeselect select = StartSelect<SelectHexWithDeselect, HexController>(new HashSet<HexController> { Hex("Hex_0_0"), Hex("Hex_1_1") }, confirmed);

		// Hex_2_2 is not a candidate, so two clicks pick nothing, although the hex is still shown
		// as Disabled.
		Click("Hex_2_2");
		Click("Hex_2_2");
		Assert.Empty(select.SelectedItems);
		Assert.Equal(HexBoard.HexHighlightType.Disabled, Hex("Hex_2_2").Highlight);

		Click("Hex_0_0");
		Click("Hex_0_0");
		// DeselectItem removes the pick, and two further clicks pick the same hex again.
		select.Deselect(Hex("Hex_0_0"));
		Assert.Empty(select.SelectedItems);
		Click("Hex_0_0");
		Click("Hex_0_0");
		Assert.Equal(new[] { Hex("Hex_0_0") }, select.SelectedItems);
	}
}
