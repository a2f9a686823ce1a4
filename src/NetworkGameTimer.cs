using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's turn countdown in a net game. It runs during its player's turns once a phase is
/// up, and at zero the match ends as a timeout for that player.
/// </summary>
public class NetworkGameTimer : MonoBehaviour
{
	public const float kTurnSeconds = 120.0f;

	private static readonly List<NetworkGameTimer> _timers = new List<NetworkGameTimer>();

	private int _playerId = -1;
	private float _secondsRemaining = kTurnSeconds;
	private bool _isRunning;
	private GameController _gameController;

	public event Action<float> Tick = delegate {};

	public static bool SupportsTimer()
	{
		return NetworkController.IsNetGameConnected;
	}

	public static NetworkGameTimer GetTimerForPlayer(int playerId)
	{
		return _timers.Find(timer => timer._playerId == playerId);
	}

	public static void StopAllTimers()
	{
		foreach (NetworkGameTimer timer in _timers)
		{
			timer._isRunning = false;
		}
	}

	public void Initialize(int playerId)
	{
		_playerId = playerId;
		if (!_timers.Contains(this))
			_timers.Add(this);

		UnregisterTurnBegin();
		_gameController = GameController.Instance;
		if (_gameController != null)
			_gameController.PlayerTurnBegin += OnPlayerTurnBegin;

		ResetTimer();
	}

	public void ResetTimer()
	{
		_secondsRemaining = kTurnSeconds;
		Tick(_secondsRemaining);
	}

	private void OnDestroy()
	{
		UnregisterTurnBegin();
		_timers.Remove(this);
		Tick = null;
	}

	private void UnregisterTurnBegin()
	{
		// GameController.OnDestroy nulls its events; removing from a null event is harmless.
		if (_gameController != null)
			_gameController.PlayerTurnBegin -= OnPlayerTurnBegin;
		_gameController = null;
	}

	private void OnPlayerTurnBegin(PlayerController player)
	{
		_isRunning = (player != null && player.Data.ID == _playerId);
		if (_isRunning)
			ResetTimer();
		else
			Tick(_secondsRemaining);
	}

	private void Update()
	{
		GameController gc = GameController.Instance;
		if (!_isRunning || gc == null || gc.IsGameOver || gc.CurrentPhase == null)
			return;

		_secondsRemaining = Mathf.Max(0.0f, _secondsRemaining - Time.deltaTime);
		Tick(_secondsRemaining);

		if (_secondsRemaining <= 0.0f)
		{
			_isRunning = false;
			gc.TimeoutGame(_playerId);
		}
	}
}
