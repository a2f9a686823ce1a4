/*
 * Shows one player's faction icon, name label and scoreboard in the HUD, sliding in and out with a
 * position tween. LoadPlayer must run first: it stores the player as Model and fills the icon,
 * scoreboard and name, while Show and Hide only animate. Tapping the goal button toggles the
 * shared goal dialog for the current mission.
 */
using UnityEngine;
using System.Collections;

public class GameUIPlayerArea : MonoBehaviour
{
    //controls the display of the faction information
        //Just an icon showing which force it is (small)
    public UITexture TexturePlayerIcon;
    public TweenPosition TweenVisible;
    public GameUIScoreboard Scoreboard;
	public GameUILoreShieldSprite DefensiveLore;
	public UILabel LabelPlayerName;

	protected PlayerController _model;

	public PlayerController Model
	{
		get
		{
			return _model;
		}
	}
    private void OnDestroy()
    {
        if (TexturePlayerIcon != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TexturePlayerIcon);
        }
    }
	#region Dialog Animation Overrides

    /// <summary>
    /// The method is virtual, so subclasses may override it. The scoreboard comes from the current
    /// mission's win condition for this player's ID.
    /// </summary>
    public virtual void LoadPlayer(PlayerController playerToLoad, bool loadFull, bool showPlayerName = false)
	{
		_model = playerToLoad;

		// Load player icon
		LoadImageForFaction(playerToLoad.Data.Faction, loadFull);

		// Load player scoreboard
		LoadScoreboardForWinCondition(GameController.Instance.CurrentMission.GetWinConditionForPlayerID(playerToLoad.Data.ID));

		SetPlayerName(playerToLoad, loadFull, showPlayerName);
	}

	public void HideImmediate()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Makes the dialog visible again to the player.
	/// </summary>
    public void Show()
    {
		gameObject.SetActive(true);
        StartCoroutine(CoroutineAnimateShow());
    }

	/// <summary>
	/// Hides the current dialog from the player.
	/// </summary>
    public void Hide()
    {
        // Coroutines cannot start on an inactive object, so hiding an area that is already hidden
        // does nothing.
        if (gameObject.activeInHierarchy == true)
        {
            StartCoroutine(CoroutineAnimateHide());
        }
    }
	#endregion

	#region Button Handling
	public void OnGoalTapped()
	{
		GameUIGoalDialog goalDialog = GameUIManager.Instance.GoalDialog;
        if (goalDialog.IsVisible) {
			goalDialog.Hide ();
		} else {
			goalDialog.Show (Mission.GetMissionGoal(GameController.Instance.CurrentMission.MissionID));
		}
	}
	#endregion

	#region Scoreboard Setup
	public void LoadScoreboardForWinCondition(WinConditionBase playerWinCondition)
	{
		//set up the win condition components
		if(Scoreboard == null)
        {
			return;
		}

		Scoreboard.Initialize(playerWinCondition);
	}
	#endregion


	#region Animation Coroutines
	/// <summary>
	/// The scoreboard animates in only after the slide-in tween has finished.
	/// </summary>
	private IEnumerator CoroutineAnimateShow()
	{
		yield return StartCoroutine(FENVIBEXTools.CoroutinePlayForward(TweenVisible));
		PersistentGameObject.EnsureTweenCompletion(TweenVisible);
		if (Scoreboard != null)
			yield return StartCoroutine(Scoreboard.CoroutineShowScoreboard());
	}

	private IEnumerator CoroutineAnimateHide()
	{
		yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenVisible));
		PersistentGameObject.EnsureTweenCompletion(TweenVisible);
		if (Scoreboard != null)
			yield return StartCoroutine(Scoreboard.CoroutineHideScoreboard());
		// The object is deactivated last, after both hide animations have run.
		gameObject.SetActive(false);
	}
	#endregion

	protected void LoadImageForFaction(Faction playerFaction, bool loadFull)
	{
        // loadFull picks the Enemy_ image and otherwise the Player_ one, and the faction enum name
        // completes the path. For example, Daqan without loadFull gives "Scoreboard/Player_Daqan".
        UITextureResourceWrapper.ResourceWrapperLoad(TexturePlayerIcon, loadFull ? "Scoreboard/Enemy_" + playerFaction : "Scoreboard/Player_" + playerFaction);
	}

	protected void SetPlayerName(PlayerController player, bool loadFull, bool showPlayerName)
	{
		// The name is shown only for non-AI players, and only when showPlayerName or loadFull is
		// set; the text is filled in either way.
		LabelPlayerName.gameObject.SetActive((!player.IsAI) && (showPlayerName || loadFull));
		LabelPlayerName.text = player.Data.PlayerName;
	}
}
