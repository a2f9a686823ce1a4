using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Runs the tutorial mission instead of the turn loop. Its steps come from the mission's data
/// (Tutorial/Step: person, faction, text, target Advance|Unit|Hex). Each step shows the
/// advisor with its text and waits for the player to use the step's target; anything else is refused.
/// After the last step the tutorial is completed.
/// </summary>
public class PhaseTutorial : PhaseBase
{
	public const string kTargetAdvance = "Advance";
	public const string kTargetUnit = "Unit";
	public const string kTargetHex = "Hex";
	private const string kDefaultPerson = "Advisor";

	private List<XElement> _steps = new List<XElement>();
	private int _stepIndex;

	protected override bool MovesOnByItself
	{
		get { return true; }
	}

	public override void BeginPhase()
	{
		base.BeginPhase();

		XElement missionXml = Mission.LoadMissionXML(_game.CurrentMission.MissionID);
		if (missionXml != null)
		{
			_steps.AddRange(missionXml.Descendants("Step"));
		}

		InteractionManager manager = InteractionManager.Instance;
		manager.SetInputEnabled(true);
		manager.SelectedNothing += OnSelectedNothing;
		manager.SelectedHex += OnSelectedHex;
		manager.SelectedUnit += OnSelectedUnit;

		_stepIndex = 0;
		ShowStep();
	}

	public override void EndPhase()
	{
		base.EndPhase();

		InteractionManager manager = InteractionManager.Instance;
		if (manager != null)
		{
			manager.SelectedNothing -= OnSelectedNothing;
			manager.SelectedHex -= OnSelectedHex;
			manager.SelectedUnit -= OnSelectedUnit;
		}

		if (GameUIManager.Instance != null)
		{
			GameUIManager.Instance.PersonDialog.Hide();
		}
	}

	/// <summary>
	/// True only for the current step's target: the advance button (the phase area or a child of it),
	/// or a unit or hex.
	/// </summary>
	public bool CanInteractWithObject(GameObject obj)
	{
		if (obj == null || _stepIndex >= _steps.Count)
		{
			return false;
		}

		XElement step = _steps[_stepIndex];
		string target = (string)step.Attribute("target");

		if (target == kTargetAdvance)
		{
			return (_phaseArea != null && IsSelfOrChild(obj.transform, _phaseArea.transform));
		}

		string tag = (target == kTargetUnit) ? UnitController.kTag : (target == kTargetHex) ? HexData.kTag : null;
		return (tag != null && obj.CompareTag(tag));
	}

	protected override void LoadPhaseArea()
	{
		_phaseArea.AdvanceGraphicLocked = false;
		_phaseArea.LoadPhase(this);
		_phaseArea.SetAdvanceButtonGraphic(GameUIPhaseArea.kAdvanceStart);
	}

	protected override void OnPhaseTapped()
	{
		if (IsPaused || _phaseArea == null)
		{
			return;
		}

		TryStepTarget(_phaseArea.gameObject);
	}

	protected override void TransitionToNextPhase()
	{
		_game.TutorialCompleted();
	}

	private void OnSelectedNothing()
	{
		TryStepTarget(null);
	}

	private void OnSelectedHex(HexController hex)
	{
		TryStepTarget(hex != null ? hex.gameObject : null);
	}

	private void OnSelectedUnit(UnitController unit)
	{
		if (unit != null && TryStepTarget(unit.gameObject))
		{
			_game.SelectUnit(unit);
		}
	}

	private bool TryStepTarget(GameObject obj)
	{
		if (IsPaused || !CanInteractWithObject(obj))
		{
			DebugBehaviour.Log("Tutorial: refused " + (obj != null ? obj.name : "nothing") + " at step " + (_stepIndex + 1));
			return false;
		}

		++_stepIndex;
		ShowStep();
		return true;
	}

	private void ShowStep()
	{
		if (_stepIndex >= _steps.Count)
		{
			GameUIManager.Instance.PersonDialog.Hide();
			MoveOn();
			return;
		}

		XElement step = _steps[_stepIndex];
		string person = (string)step.Attribute("person") ?? kDefaultPerson;
		string factionName = (string)step.Attribute("faction");
		Faction faction = (factionName != null)
			? (Faction)Enum.Parse(typeof(Faction), factionName)
			: _game.CurrentPlayer.Data.Faction;

		GameUIManager.Instance.PersonDialog.Show(person, Localization.Get((string)step.Attribute("text")), faction);
	}

	private static bool IsSelfOrChild(Transform candidate, Transform parent)
	{
		for (Transform t = candidate; t != null; t = t.parent)
		{
			if (t == parent)
				return true;
		}
		return false;
	}
}
