/*
 * Runs a single match as a scene-wide singleton. Awake registers the instance and mutes audio, and
 * Start launches a loading coroutine that builds the mission, the board, the armies and the AI
 * before moving to the first phase. Phases are components added to this GameObject one at a time
 * through TransitionToPhase, and turns pass between players through EndTurn, GetNextPlayer and
 * SetActivePlayerID, which raise the turn events. Game-ending paths such as mission checks,
 * timeouts and network loss go through CoroutineEndGame, which the _gameOver flag guards. Leaving
 * the scene runs CoroutineShutdownGame on PersistentGameObject before the next level loads.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
	private const string kTag = "GameController";
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, but only while it still points at this object.
	/// </summary>
	private static GameController _instance;	
	
	[SerializeField]
	private PlayerController[] players;
	
	[SerializeField]
	private PlayerController _curPlayer;
	
	[SerializeField]
	private GameObject _selectedObject;
	
	public Transform UnitsParentTransform;

    private CommandCardBase _playedCommandCard;

	/// <summary>
	/// Stays -1 until CoroutineStartNewGame sets it to 0 after activating the first player;
	/// RoundCount still reads 0 then, because C# integer division truncates -1/2 to 0.
	/// </summary>
	[SerializeField]
	private int _turnCount = -1;
	
	[SerializeField]
	private UtilityBase _currentUtility;
	
	[SerializeField]
	private TextAsset _saveGameFile;
	
	[SerializeField]
	private TextAsset _saveGameUnits;
	
	private PhaseBase _curPhase;
	
	private Mission _currentMission;

	private bool _gameOver = false;
	private bool _wasAudioEnabled;

	/// <summary>
	/// Seconds allowed between heartbeat resets before Update treats the opponent as disconnected.
	/// </summary>
	private const float kNetworkTimeoutLimit = 50.0f;
	/// <summary>
	/// Time.time of the most recent StartHeartbeatTimer or ResetHeartbeat call.
	/// </summary>
	private float _lastPingTime;
	private bool _isNetworkedGame = false;
	private bool _isHeartbeatRunning = false;

	public static GameController Instance
	{
		get { return _instance; }
	}
	
	public PhaseBase CurrentPhase
	{
		get { return _curPhase; }
	}
	
	public GameObject SelectedObject
	{
		get { return _selectedObject; }
	}
	
	public bool IsCustomGame
	{
		get { return (PersistentGameObject.Instance.CustomMissionXML != null); }
	}

	public bool IsCampaignGame
	{
		get { return PersistentGameObject.Instance.HasComponent<CampaignData>(); }
	}

	public bool IsNetworkedGame
	{
		get { return _isNetworkedGame; }
	}

	public UnitController SelectedUnit
	{
		get { return (_selectedObject == null) ? null : _selectedObject.GetComponent<UnitController>(); }
	}
	
	public int GetPlayerCount
	{
		get { return players.Length; }
	}
	
	public PlayerController CurrentPlayer
	{
		get { return _curPlayer; }
	}

	public PlayerController LocalPlayer
	{
		get
		{
			// Only slots 0 and 1 are read, so players must hold at least two entries; if both are
			// AI, players[1] is returned.
			if (players[0].IsAI || players[1].IsAI) // If a player is an AI, return the non-AI player
				return (players[0].IsAI ? players[1] : players[0]);

			// With no AI player, only a CustomMission can identify the local player; a plain
			// Mission gives null.
			CustomMission customMission = (_currentMission as CustomMission);
			if (customMission == null)
				return null;

			// Pass-and-play shares one device, so whoever holds the turn counts as local;
			// otherwise the network player id is mapped to a slot index in players.
			return (customMission.IsPassAndPlay 
				? _curPlayer
				: players[customMission.GetPlayerIdFromNetId(NetworkController.PlayerId)]);
		}
	}
	
	public bool IsCurrentPlayerLocalPlayer
	{
		get { return (CurrentPlayer == LocalPlayer); }
	}
	
	public bool AIvsAI
	{
		get { return players[0].IsAI && players[1].IsAI; }
	}
	
	public CommandCardBase PlayedCommandCard
	{
		get { return _playedCommandCard; }
		set { _playedCommandCard = value; }
	}

	//
	// The current turn of the game.  For anything when it matters which player we're talking about,
	// use the 'RoundCount'.
	//
	public int TurnCount
	{
		get { return _turnCount; }
		set { _turnCount = value; }
	}

	//
	// The current *round* of the game.  Each round, both players get to perform one turn.  Anything
	// where the current player is important to the code should use 'TurnCount'
	//
	public int RoundCount
	{
		// Turns 0 and 1 are round 0, and turns 4 and 5 are round 2.
		get { return (_turnCount / 2); }
	}
	
	public bool IsUtilityRunning
	{
		// Looks for a UtilityBase component on this GameObject; the serialized _currentUtility
		// field plays no part in this check.
		get { return (gameObject.GetComponent<UtilityBase>() != null); }
	}
	
	public bool IsGameOver
	{
		get { return _gameOver; }
		set { _gameOver = value; }
	}
	
	public Mission CurrentMission
	{
		get { return _currentMission; }
	}
	
	/// <summary>
	/// Each event starts with an empty delegate so it can be raised without a null check; OnDestroy
	/// later sets them to null.
	/// </summary>
	public event Action Saving = delegate {};
	public event Action<PhaseBase> PhaseBegan = delegate{};
	public event Action<PhaseBase> PhaseEnded = delegate{};
	
	public event Action<PlayerController> PlayerTurnBegin = delegate {};
	public event Action<PlayerController> PlayerTurnEnd = delegate {};
	
	private void Awake()
	{
		// Stores the audio setting so CoroutineStartNewGame can restore it once loading ends;
		// until then audio stays disabled.
		_wasAudioEnabled = AudioController.Instance.EnableAudio;
		AudioController.PlayMusic();
		AudioController.Instance.EnableAudio = false;

        // Adds 5% to the loading bar; another 5% follows mission initialization, and the bar is
        // then forced to 1.0.
        PersistentGameObject.Instance.LoadingPercent += 0.05f;
		
		// A duplicate still runs the audio and loading-bar steps above before it destroys itself.
		if (_instance != null && _instance != this)
		{
			DebugBehaviour.Log("Duplicate GameController Detected destroying self");
			Destroy(this.gameObject);
			return; // singleton should die if copy created
		}
		
		_instance = this;
	}
	
	private void Start()
	{
		if (NetworkController.IsNetGameConnected)
		{
			_isNetworkedGame = true;
			// Sets the screen timeout to -1 for the length of a networked game; OnDestroy puts
			// back -2, which its comment marks as the default.
			NetworkController.ScreenTimeout = -1;
		}

		DebugBehaviour.Log("Game seed: " + PersistentGameObject.Instance.SeedValue);

        // Removing the handler before adding it keeps it from being attached twice.
        GameUIManager.Instance.MenuTapped -= ShowInGameMenu;
		GameUIManager.Instance.MenuTapped += ShowInGameMenu;
		
		StartCoroutine(CoroutineStartNewGame());
	}
	
	private void OnDestroy()
	{
        NetworkController.ScreenTimeout = -2; // Default Timeout

		if (_currentMission != null)
		{
			_currentMission.Cleanup();
		}
		
		// Clearing the events releases every subscriber; raising one after this point would throw,
		// because the empty default delegate is gone.
		Saving = null;
		PhaseBegan = null;
		PhaseEnded = null;
		PlayerTurnBegin = null;
		PlayerTurnEnd = null;
		
		// The identity check keeps a destroyed duplicate from unregistering the live instance.
		if (_instance == this)
        	_instance = null;
	}
	
	public void StartHeartbeatTimer()
	{
		// In local games this does nothing; in networked games it starts the clock that Update
		// checks and starts the heartbeat messages.
		if (_isNetworkedGame)
		{
			_isHeartbeatRunning = true;
			_lastPingTime = Time.time;
			NetworkMessageController.StartHeartbeat();
			
		}
	}
	
	private void Update()
	{
		// Example: with the last ping at 100s, the game ends once Time.time passes 150s; the check
		// stops once _gameOver is set.
		if (_isNetworkedGame && _isHeartbeatRunning && !_gameOver)
		{
			// Check heartbeat
			float lastPingInterval = Time.time - _lastPingTime;
			if (lastPingInterval > kNetworkTimeoutLimit)
			{
				DebugBehaviour.Log("Heartbeat not received in time.");
				OnNetworkDisconnect();
			}
		}

		// The Menu key toggles the in-game menu, but only while input is enabled.
		if (InteractionManager.Instance.GetInputEnabled() == true && Input.GetKeyDown(KeyCode.Menu))
		{
			if (GameUIManager.Instance.InGameMenu.gameObject.activeInHierarchy == true)
			{
				GameUIManager.Instance.InGameMenu.HideDialog();
			}
			else
			{
				GameUIManager.Instance.ShowInGameMenu();
			}
		}
	}

	/// <summary>
	/// Loading order matters: the mission object exists before the board is initialized, campaign
	/// armies are set up before InitializeMission adds units, unit types are initialized after
	/// that, and the first phase starts last.
	/// </summary>
	private IEnumerator CoroutineStartNewGame()
	{
		// Just in case the game was somehow started without the Loading screen. Which is the case in
		// editor game runs.
		if (TransitionController.Instance.Visible == false)
		{
			TransitionController.Instance.ShowTransition(TransitionController.TransitionType.LoadingTexture, 0.01f);
			yield return new WaitForSeconds(0.01f);
		}

		// Initialize effects
		yield return StartCoroutine(EffectFactory.CoroutinePrewarmEffects());

		AudioController.PreloadAudioClip(SoundHookID.UI_Player_TurnBanner);
		yield return null; // next frame
		
		if (PersistentGameObject.Instance.CustomMissionXML != null)
		{
			// Uses the same CustomMissionXML test as IsCustomGame.
			_currentMission = new CustomMission(PersistentGameObject.Instance.CustomMissionXML);
		}
		else
		{
			_currentMission = new Mission(PersistentGameObject.Instance.ActiveMission);
		}
	
		// We need to wait a few frames because other behaviors are waiting to prewarm effects
		HexBoard.InitializeBoard();
		yield return new WaitForSeconds(0.1f);

		CampaignData curCampaignData = PersistentGameObject.Instance.gameObject.GetComponent<CampaignData>();
		if (curCampaignData != null)
		{
			// Only human players receive campaign armies; AI players are skipped.
			for (int i = 0; i < players.Length; ++i)
			{
				if (players[i].IsAI == true)
					continue;

				curCampaignData.InitializePlayerArmy(players[i]);
			}
		}
			
		// Custom missions may add units
		yield return StartCoroutine(_currentMission.InitializeMission(players[0], players[1], HexBoard.Instance));
		PersistentGameObject.Instance.LoadingPercent += 0.05f;
		yield return null; // next frame
		
		yield return StartCoroutine(UnitManager.CoroutineInitializeUsedUnitTypes());

		// Ensure AI has been initialized.
		if (players[0].IsAI == true || players[1].IsAI == true)
		{
			AIBaseLogic.InitializeAI();
		}

		if (NetworkGameTimer.SupportsTimer() == true)
		{
			// For a plain mission without AI, LocalPlayer is null here, and GetEnemyToPlayer
			// returns null for a null player.
			GameUIManager.Instance.TimerArea.Initialize(LocalPlayer, GetEnemyToPlayer(LocalPlayer));
		}
		
		// Activates the player whose Data.ID is 0, not slot 0, and raises PlayerTurnBegin before
		// _turnCount becomes 0.
		SetActivePlayerID(0);

		yield return null; // next frame
		_turnCount = 0;
		
		// Instantly update loading bar if we're actually ready but the bar hasn't
		// reached it's target update yet for a prettier transition.
		while (!_currentMission.IsInitialized)
		{
			yield return null;
		}

		PersistentGameObject.Instance.LoadingPercent = 1.0f;

		if (NetworkController.IsNetGameConnected)
		{
			LoadPlayerAreas();
		}

		// Holds for two seconds before restoring audio and entering the first phase.
		yield return new WaitForSeconds(2.0f);
		
		AudioController.Instance.EnableAudio = _wasAudioEnabled;
		
		// The basic tutorial starts in PhaseTutorial; every other mission starts in
		// PhaseDeployment.
		if (_currentMission.MissionID == Mission.TypeID.TutorialBasic)
		{
			TransitionToPhase<PhaseTutorial>();
		}
		else
		{
			TransitionToPhase<PhaseDeployment>();
		}
	}

	public PlayerController GetEnemyToPlayer(PlayerController player)
	{
		// Gives null for a null player, a null array, or when no other non-null player has a
		// different Data.ID; otherwise returns the first such player.
		if (player == null || players == null)
			return null;

		PlayerController result = null;
		for (int i = 0; i < players.Length; ++i)
		{
			result = players[i];
			if (result != null && result.Data.ID != player.Data.ID)
				return result;
		}

		return null;			
	}
	
	public void RestartLevel()
	{
		// Starts on PersistentGameObject rather than on this component, so the coroutine is not
		// bound to this object while the scene is torn down and replaced.
		PersistentGameObject.Instance.StartCoroutine(CoroutineRestartLevel());
	}
	
	private IEnumerator CoroutineRestartLevel()
	{
		// Waits for the shutdown to finish, then reloads the current scene by name.
		yield return (PersistentGameObject.Instance.StartCoroutine(CoroutineShutdownGame()));
		LevelLoader.Instance.LoadMap(Application.loadedLevelName);
	}

	public void ReturnToMap()
	{
		PersistentGameObject.Instance.StartCoroutine(CoroutineReturnToMap());
	}

	private IEnumerator CoroutineReturnToMap()
	{
		yield return (PersistentGameObject.Instance.StartCoroutine(CoroutineShutdownGame()));
		CampaignData campaignData = PersistentGameObject.Instance.gameObject.GetComponent<CampaignData>();
		if (campaignData != null)
		{
			// Leaving a campaign mission early is recorded as a failure before the campaign loads;
			// outside a campaign this goes to the main menu path.
			campaignData.CurrentMissionResult = Mission.Result.Failure;
			LevelLoader.Instance.LoadCampaign();
		}
		else
		{
			ReturnToMainMenu();
		}
	}

	public void ReturnToMainMenu()
	{
		PersistentGameObject.Instance.StartCoroutine(CoroutineReturnToMainMenu());
	}

    public void ResetCurrentTimer()
    {
        // Resets the opponent's timer, not the local player's, and returns quietly when timers are
        // unsupported or when there is no mission, opponent or timer.
        if (NetworkGameTimer.SupportsTimer() == false || _currentMission == null)
            return;

        PlayerController enemy = GetEnemyToPlayer(LocalPlayer);
        if (enemy != null)
        {
            NetworkGameTimer timer = NetworkGameTimer.GetTimerForPlayer(enemy.Data.ID);
            if (timer != null)
            {
                timer.ResetTimer();
            }
        }
    }

	private IEnumerator CoroutineReturnToMainMenu()
	{
		yield return (PersistentGameObject.Instance.StartCoroutine(CoroutineShutdownGame()));
		NetworkController.Disconnect();
		
		// The checks run in this order, so a custom mission opens Multiplayer even when campaign
		// data is present; next come campaign, expansion campaign missions, and then ReplayMission
		// for anything else.
		if (PersistentGameObject.Instance.CustomMissionXML != null)
		{
			MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.Multiplayer;
		}
		else if (IsCampaignGame == true)
		{
			MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.Intro;
		}
		else if (Mission.IsExpansion1CampaignMission(PersistentGameObject.Instance.ActiveMission) == true)
		{
			MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.UthukMission;
		}
		else
		{
			MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.ReplayMission;
		}

		LevelLoader.Instance.LoadMainMenu();
	}

	private IEnumerator CoroutineShutdownGame()
	{
		if (_curPhase != null)
		{
			// Stops only the current phase's own coroutines; coroutines running on
			// PersistentGameObject continue.
			_curPhase.StopAllCoroutines();
			yield return null; // need to wait a frame for destruction
		}

		AudioController.StopAmbient();
		AIBaseLogic.ShutdownAI();
		AStarManager.Shutdown();
		LOSManager.Shutdown();
		// Calls OnGameShutdown on every component of this GameObject and its children; the 0.15s
		// wait gives them time before the level changes.
		BroadcastMessage("OnGameShutdown");
		yield return new WaitForSeconds(0.15f);
	}
	
	public void CheckGameOver()
	{
		if (CurrentMission == null)
		{
			return;
		}
		
		GameResult result;
		// result is read only when IsGameOver returns true; repeated calls are absorbed by the
		// guard in CoroutineEndGame.
		if (CurrentMission.IsGameOver(out result))
		{
			StartCoroutine(CoroutineEndGame(result));
		}
	}
	
	public IEnumerator CoroutineEndGame(GameResult result)
	{
		// Makes ending the game happen once: a disconnect, a timeout and a mission check may all
		// arrive, and only the first proceeds.
		if (_gameOver)
		{
			yield break;
		}
		
		_gameOver = true;
        NetworkGameTimer.StopAllTimers();
		
		// Keep a reference to the mission so that after we shut down we still have 
		// it for the result dialog.
		Mission toLoad = CurrentMission;

		if (toLoad.MissionID == Mission.TypeID.Campaign8B ||
			toLoad.MissionID == Mission.TypeID.Campaign12A ||
			toLoad.MissionID == Mission.TypeID.Campaign12B)
		{
			yield return new WaitForSeconds(3.0f); // Delay to show victory/defeat sprites.
		}

		if (CurrentPhase != null)
		{
			// Restores the normal time scale before the phase is told the game is over and torn
			// down.
			Time.timeScale = 1.0f;
			
			// Send game over message to clients.
			CurrentPhase.SendGameOver(result);

			// Ensure correct cleanup occurs.
			CurrentPhase.EndPhase();
			GameObject.Destroy(CurrentPhase);
			// Stops every coroutine on PersistentGameObject, including phase transitions started
			// through TransitionToPhase.
			PersistentGameObject.Instance.StopAllCoroutines();

			_curPhase = null;
		}
		
		// Rewards trigger only when the winner is the local player; a winner id of -1 from
		// TimeoutGame matches no player.
		PlayerController winningPlayer = GetPlayerForID(result.WinningPlayerID);
		if (winningPlayer != null && winningPlayer.IsLocalPlayer == true)
		{
			// Reward this player for winning their game.
			if (CurrentMission != null)
				CurrentMission.TriggerRewards(); // Show rewards for unlocking things.
		}
			
		if (GameUIManager.Instance != null)
		{
			GameUIManager.Instance.TimerArea.SetVisibility(false);
			// Pass-and-play is read from toLoad, the mission captured before the phase teardown.
			GameUIManager.Instance.DialogResult.ShowResult(CurrentMission, result, toLoad.IsPassAndPlay);
		}
	}
	
	public void GameConfirmed()
	{
		PersistentGameObject.Instance.StartCoroutine(CoroutineGameConfirmed());
	}
	
	private IEnumerator CoroutineGameConfirmed()
	{
		// Campaign games record the success, save, and then load a cutscene or the campaign; other
		// games pick a title-screen menu. This object is destroyed at the end, while the coroutine
		// keeps running on PersistentGameObject.
		yield return (PersistentGameObject.Instance.StartCoroutine(CoroutineShutdownGame()));

		CampaignData campaignData = PersistentGameObject.Instance.gameObject.GetComponent<CampaignData>();
		if (campaignData != null)
		{
			// If the player successfully completed a campaign mission, progress them to the next spot.
			DebugBehaviour.Log("GameConfirmed: Game Success");

			campaignData.AddCompletedMission(_currentMission.MissionID);
			campaignData.CurrentMissionResult = Mission.Result.Success;
			campaignData.Save();
			
			// The cutscene check uses campaignData.CurrentMissionID rather than
			// _currentMission.MissionID.
			if (CutsceneController.NeedsCutsceneAfterMissionCompletion(campaignData.CurrentMissionID) == true)
				LevelLoader.Instance.LoadCutscene();
			else
				LevelLoader.Instance.LoadCampaign();
		}
		else
		{
			if (PersistentGameObject.Instance.CustomMissionXML != null)
				MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.Multiplayer;
			else
				MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.ReplayMission;

			LevelLoader.Instance.LoadMainMenu();
		}
		
		Destroy(this.gameObject);
	}
	
	public void TutorialCompleted()
	{
		PersistentGameObject.Instance.StartCoroutine(CoroutineTutorialComplete());
	}
	
	private IEnumerator CoroutineTutorialComplete()
	{
		yield return (PersistentGameObject.Instance.StartCoroutine(CoroutineShutdownGame()));

		CampaignData campaignData = PersistentGameObject.Instance.gameObject.GetComponent<CampaignData>();
		if (campaignData != null)
		{
			// If the player successfully completed the tutorial.
            _currentMission.TriggerRewards(); // Show rewards for unlocking things.

			campaignData.AddCompletedMission(_currentMission.MissionID);
			campaignData.CurrentMissionResult = Mission.Result.Success;
			campaignData.Save();

            // Fades to black over 0.5s and waits 0.6s, so the fade finishes before the next load.
            TransitionController.Instance.ShowTransition(TransitionController.TransitionType.Black, 0.5f);
            yield return new WaitForSeconds(0.6f);

			LevelLoader.Instance.LoadCampaignAfterTutorial();
		}
		else
		{
			MainMenuController.StartingMenu = MainMenuController.TitleScreenMenu.ReplayMission;
			LevelLoader.Instance.LoadMainMenu();
		}
		
		Destroy(this.gameObject);
	}

	public bool SelectUnit(UnitController newSelection)
	{
		// The previous unit's flag and hex are cleared before the new unit's hex is selected;
		// passing null just clears the selection. The result is true on every path.
		if (SelectedUnit != null)
		{
			SelectedUnit.SetUnitSelected(false);
			
			HexBoard.UnselectHex();
			HexBoard.ClearHighlights();
		}
		
		if (newSelection != null)
		{
			_selectedObject = newSelection.gameObject;

			HexBoard.SelectHex(newSelection.CurrentHex);
		}
		else
		{
			_selectedObject = null;
			HexBoard.UnselectHex();
		}
		
		GameUIManager.Instance.SelectionArea.LoadUnitSelection(newSelection);

		return true;
	}
    
	public void DeselectCurrentUnit(bool clearHighlights)
	{
		// Only the object is null-checked; the next line expects it to carry a UnitController.
		if (SelectedObject == null)
		{
			return;
		}
		
		SelectedUnit.SetUnitSelected(false);

		HexBoard.UnselectHex();
		// Passing false leaves the board highlights visible while the selection is dropped.
		if (clearHighlights)
			HexBoard.ClearHighlights();
		
		if (GameUIManager.Instance != null)
			GameUIManager.Instance.SelectionArea.LoadUnitSelection(null);
		
		_selectedObject = null;
	}
	
	private void OnNetworkDisconnect()
	{
		ConsoleNGUI.Log("OnNetworkDisconnect");
		
		if (_gameOver)
			return;
		
		// A lost connection awards the game to the local player with the opponent-disconnected
		// reason; heartbeat timeouts and failed connects both lead here.
		PersistentGameObject.Instance.StartCoroutine(CoroutineEndGame(new GameResult(LocalPlayer.Data.ID, GameResult.GameOverID.GameOver_Opponent_Disconnected)));
	}
	
	private void OnNetworkConnect(bool success, string msg)
	{
		if (!success)
		{
			DebugBehaviour.Log("Network Error: NetworkConnect false");
			OnNetworkDisconnect();
		}
	}
	
	private void OnNetworkPlayerLeave(TNet.Player leavePlayer)
	{		
		if (_gameOver)
			return;
		
		// An opponent leaving awards the game to the local player with the opponent-left reason.
		PersistentGameObject.Instance.StartCoroutine(CoroutineEndGame(new GameResult(LocalPlayer.Data.ID, GameResult.GameOverID.GameOver_Opponent_Left)));
	}
	
	public void UpdateScoreboard()
	{		
		// Only the first two players are scored.
		GameUIManager.Instance.UpdateScoreForPlayer(players[0]);
		GameUIManager.Instance.UpdateScoreForPlayer(players[1]);
	}
	
	public void TransitionToPhase<T>() where T : PhaseBase
	{
		if (_gameOver)
		{
			return;
		}
		
		// Ignored once the game is over; running on PersistentGameObject keeps the coroutine out
		// of reach of _curPhase.StopAllCoroutines.
		PersistentGameObject.Instance.StartCoroutine(CoroutineTransitionToPhase<T>());
	}

	private IEnumerator CoroutineTransitionToPhase<T>() where T : PhaseBase
	{
		// An end-turn phase first finishes its own wait and purges dead unit objects; then the old
		// phase is ended, PhaseEnded is raised and the component is destroyed.
		if (_curPhase != null)
		{
			if (_curPhase is PhaseEndTurn)
			{
				PhaseEndTurn endTurnPhase = (PhaseEndTurn)_curPhase;
				yield return (StartCoroutine(endTurnPhase.CoroutineWaitForEndTurn()));
				UnitManager.CleanupDeadUnitObjects();
				yield return new WaitForEndOfFrame();
			}
			
			_curPhase.EndPhase();
            PhaseEnded(_curPhase);
            GameObject.Destroy(_curPhase);
		}

		yield return new WaitForEndOfFrame();
		// Between phases, unused assets are unloaded and a garbage collection is forced, with
		// frame ends around both steps.
		yield return Resources.UnloadUnusedAssets();
		GC.Collect();
		yield return new WaitForEndOfFrame();

		// Until _curPhase is assigned below, CurrentPhase still refers to the destroyed old phase.
		T newPhase = gameObject.AddComponent<T>();
		yield return new WaitForEndOfFrame();

		_curPhase = newPhase;
		_curPhase.BeginPhase();

        PhaseBegan(_curPhase);

		yield return new WaitForEndOfFrame();
	}
	
	public PlayerController GetPlayerForID(int idToFind)
	{
		// Matches on Data.ID, not on array index, and returns null when no player matches.
		for(int i = 0; i < players.Length; i++)
		{
			if(players[i].Data.ID == idToFind)
			{
				return players[i];
			}
		}
		
		return null;
	}
	
	public void DestroyMonoBehaviour(MonoBehaviour toDestroy)
	{
		Destroy(toDestroy);
	}
	
	public PlayerController GetNextPlayer()
	{
		// Example with two players: current at index 1 gives id 2, which wraps to 0. If the
		// current player is not in the array, id stays 0 and the first player is returned.
		int id = 0;
		for(int i = 0; i < players.Length; i++)
		{
			if(players[i] == _curPlayer)
			{
				id = i + 1;
				break;
			}
		}
		
		if(id >= players.Length)
		{
			id = 0;	
		}
		
		return players[id];
	}
	
	public void SetActivePlayerID(int newPlayerID)
	{
		// newPlayerID is a Data.ID and must be one that GetPlayerForID can find, since BeginTurn
		// is called on the result.
		_curPlayer = GetPlayerForID(newPlayerID);
		_curPlayer.BeginTurn();
        PlayerTurnBegin(_curPlayer);
	}
	
	public void EndTurn()
	{
		// The outgoing player's end event fires before the switch; input is disabled when the next
		// player is AI; TurnCount is not changed here.
		PlayerTurnEnd(_curPlayer);
		PlayerController nextPlayer = GetNextPlayer();

		InteractionManager.Instance.SetInputEnabled(!nextPlayer.IsAI);
		SetActivePlayerID(nextPlayer.Data.ID);
		
		UpdateScoreboard();
	}
	
	private void ShowInGameMenu()
	{
		GameUIManager.Instance.ShowInGameMenu();
	}
		
	private void OnUtilitiesDone()
	{
		// Resumes the phase that OnUtilityBegin paused.
		CurrentPhase.ResumePhase();
	}
	
	public void OnUtilityBegin(UtilityBase utility)
	{
		CurrentPhase.PausePhase();
	}

	public void LoadPlayerAreas()
	{
		// Walks Data.IDs 0 and 1, so both of those ids must belong to players.
		for (int i = 0; i < 2; ++ i)
		{
			PlayerController player = GetPlayerForID(i);
			if (player.IsLocalPlayer == true)
			{
				GameUIManager.Instance.LoreArea.LoadPlayer(player);
				GameUIManager.Instance.PlayerArea.LoadPlayer(
                    player, 
                    _currentMission.IsPassAndPlay,
                    NetworkController.IsNetGameConnected);	// ASSUMPTION: The player that's owned by the current player must be the local player.
			}
			else
			{
				GameUIManager.Instance.EnemyArea.LoadPlayer(player, true, false);
			}
		}
	}

	public void TimeoutGame(int playerIdTimeout)
	{
		if (_gameOver)
			return;

		// The winner is the opponent of the player who timed out, or -1 if either player cannot be
		// found.
		int winnerId = -1;
		PlayerController playerThatTimedOut = GetPlayerForID(playerIdTimeout);
		if (playerThatTimedOut != null)
		{
			PlayerController winningPlayer = GetEnemyToPlayer(playerThatTimedOut);
			if (winningPlayer != null)
			{
				winnerId = winningPlayer.Data.ID;
			}
		}

		// This player timed out, so the enemy won.
		GameResult result = new GameResult(winnerId, GameResult.GameOverID.GameOver_Timeout);


		StartCoroutine(CoroutineEndGame(result));
	}

	public void ResetHeartbeat()
	{
		// Moves the timeout deadline to kNetworkTimeoutLimit seconds from now.
		_lastPingTime = Time.time;
	}
}
