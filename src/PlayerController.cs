/*
 * Component for one player that holds its data, its AI flag and its army of unit counts. BeginTurn
 * resets the player's NetworkGameTimer when timers are supported. AddArmyUnit adds to an existing
 * entry of the same type rather than adding a second one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	[SerializeField]
	private PlayerData _data = new PlayerData();

	[SerializeField]
	private bool _isAI;

	[SerializeField]
	private List<PlayerArmyUnit> _army = new List<PlayerArmyUnit>();

	public PlayerData Data
	{
		get { return _data; }
	}

	public bool IsAI
	{
		get { return _isAI; }
		set { _isAI = value; }
	}

	public bool IsLocalPlayer
	{
		get { return (GameController.Instance != null && GameController.Instance.LocalPlayer == this); }
	}

	public NetworkGameTimer Timer
	{
		// Looked up on every read, so it is null when the object has no NetworkGameTimer.
		get { return GetComponent<NetworkGameTimer>(); }
	}

	public void BeginTurn()
	{
		if (NetworkGameTimer.SupportsTimer())
		{
			NetworkGameTimer timer = Timer;
			if (timer != null)
				timer.ResetTimer();
		}
	}

	public void ClearArmy()
	{
		_army.Clear();
	}

	public void AddArmyUnit(UnitType type, int qty)
	{
		PlayerArmyUnit existing = _army.Find(unit => unit.Type == type);
		// Adding 3 Daqan_Spearmen and then 2 more leaves one entry of 5.
		if (existing != null)
			existing.Qty += qty;
		else
			_army.Add(new PlayerArmyUnit(type, qty));
	}
}
