using UnityEngine;

/// <summary>
/// A player action that takes over board input for a while. It lives on the GameController's object
/// (GameController.IsUtilityRunning looks there) and pauses the current phase until it ends.
/// </summary>
public abstract class UtilityBase : MonoBehaviour
{
	protected string _instructions = string.Empty;

	/// <summary>
	/// Starts the utility with the text shown to the player while it runs.
	/// </summary>
	public void StartUtility(string instructions)
	{
		_instructions = instructions;
		BeginUtility();
	}

	protected virtual void BeginUtility()
	{
		RegisterEventHandlers();
		GameController.Instance.OnUtilityBegin(this);
	}

	public virtual void EndUtility()
	{
		UnRegisterEventHandlers();
		Destroy(this);

		if (GameController.Instance != null)
			GameController.Instance.SendMessage("OnUtilitiesDone");
	}

	private void OnDestroy()
	{
		UnRegisterEventHandlers();
	}

	protected virtual void RegisterEventHandlers()
	{
		UnRegisterEventHandlers();

		InteractionManager manager = InteractionManager.Instance;
		manager.SelectedNothing += OnSelectedNothing;
		manager.SelectedHex += OnSelectedHex;
		manager.SelectedUnit += OnSelectedUnit;
	}

	protected virtual void UnRegisterEventHandlers()
	{
		InteractionManager manager = InteractionManager.Instance;
		if (manager == null)
			return;

		manager.SelectedNothing -= OnSelectedNothing;
		manager.SelectedHex -= OnSelectedHex;
		manager.SelectedUnit -= OnSelectedUnit;
	}

	protected virtual void OnSelectedNothing()
	{
	}

	protected abstract void OnSelectedHex(HexController hexSelected);

	protected abstract void OnSelectedUnit(UnitController unitSelected);
}
