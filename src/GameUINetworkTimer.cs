/*
 * Shows two turn countdowns in a networked game: the right label for the local player's timer and
 * the left for the opponent's, each updated from that timer's Tick event. Outside a net game,
 * Awake disables the object; inside one, both labels start hidden. Initialize must be called with
 * the two players to hook the timers and the game-controller events. Both labels appear when the
 * deployment phase begins. After deployment ends, only the label of the player whose turn it is
 * stays visible, switching at each turn start.
 */
using HighlightingSystem;
using UnityEngine;

public class GameUINetworkTimer : MonoBehaviour
{
    [SerializeField]
    private UILabel _labelSecondsRemainingLeft;
    [SerializeField]
    private UILabel _labelSecondsRemainingRight;

    private NetworkGameTimer _timerLocal;
    private NetworkGameTimer _timerRemote;

    #region Unity events
    private void Awake()
    {
        if(!NetworkController.IsNetGameConnected)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // Labels stay hidden until deployment begins or a turn starts.
            _labelSecondsRemainingLeft.gameObject.SetActive(false);
            _labelSecondsRemainingRight.gameObject.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        Unregister();
    }
    #endregion

    public void Initialize(PlayerController localPlayer, PlayerController opponent)
    {
        if(localPlayer != null)
        {
            // A null player leaves its timer unhooked, so its label is never updated.
            _timerLocal  = localPlayer.Timer;
        }
        if(opponent != null)
        {
            _timerRemote = opponent.Timer;
        }
        Register();
    }

    public void SetVisibility(bool isVisible)
    {
        if(_labelSecondsRemainingLeft != null)
        {
            _labelSecondsRemainingLeft.gameObject.SetActive(isVisible);
        }
        if(_labelSecondsRemainingRight != null)
        {
            _labelSecondsRemainingRight.gameObject.SetActive(isVisible);
        }
    }

    #region Private methods
    private void Register()
    {
        // Unsubscribing first means a repeated Initialize does not attach each handler twice.
        Unregister();
        if(GameController.Instance != null)
        {
            GameController.Instance.PlayerTurnBegin += OnPlayerTurnBegin;
            GameController.Instance.PhaseBegan      += OnPhaseBegin;
            GameController.Instance.PhaseEnded      += OnPhaseEnded;
        }
        if(_timerLocal != null)
        {
            _timerLocal.Tick += OnTickLocal;
        }
        if(_timerRemote != null)
        {
            _timerRemote.Tick += OnTickRemote;
        }
    }
    /// <summary>
    /// Removing a handler that was never added has no effect, so OnDestroy can call this even if
    /// Initialize never ran.
    /// </summary>
    private void Unregister()
    {
        if(GameController.Instance != null)
        {
            GameController.Instance.PlayerTurnBegin -= OnPlayerTurnBegin;
            GameController.Instance.PhaseBegan      -= OnPhaseBegin;
            GameController.Instance.PhaseEnded      -= OnPhaseEnded;
        }
        if (_timerLocal != null)
        {
            _timerLocal.Tick -= OnTickLocal;
        }
        if (_timerRemote != null)
        {
            _timerRemote.Tick -= OnTickRemote;
        }
    }

    private void OnTickLocal(float playerTimeRemaining)
    {
        // The cast truncates, so 19.9 seconds remaining shows as 00:19.
        SetTimerText(_labelSecondsRemainingRight, (int)playerTimeRemaining);
    }
    private void OnTickRemote(float remoteTimeRemaining)
    {
        SetTimerText(_labelSecondsRemainingLeft, (int)remoteTimeRemaining);
    }

    private static void SetTimerText(UILabel label, int secondsRemaining)
    {
        // Formats minutes:seconds with two digits each, so 125 gives 02:05. The colour turns red
        // below 20, so 20 stays white and 19 is red.
        string timerText   = string.Format("{0:D2}:{1:D2}", secondsRemaining / 60, secondsRemaining % 60);
        Color textColor    = (secondsRemaining >= 20) ? Color.white : Color.red;

        SetTimerText(label, timerText, textColor);
    }

    private void OnPlayerTurnBegin(PlayerController newPlayer)
    {
        if (newPlayer == null)
        {
            DebugBehaviour.LogWarning("New Player is null");
            return;
        }
        ToggleTimers(newPlayer);
    }
    private void ToggleTimers(PlayerController newPlayer)
    {
        // The local player is the one whose area is GameUIManager's main PlayerArea; its timer
        // shows on the right.
        var playerArea = GameUIManager.Instance.GetPlayerAreaForPlayer(newPlayer);
        bool isLocal   = (playerArea == GameUIManager.Instance.PlayerArea);

        _labelSecondsRemainingRight.gameObject.SetActive(isLocal);
        _labelSecondsRemainingLeft.gameObject.SetActive(!isLocal);
    }
    private void OnPhaseBegin(PhaseBase newPhase)
    {
        if(newPhase == null)
        {
            return;
        }
        if(newPhase is PhaseDeployment)
        {
            _labelSecondsRemainingLeft.gameObject.SetActive(true);
            _labelSecondsRemainingRight.gameObject.SetActive(true);

            // Detaches after the first deployment phase begins, so later phases never re-show both
            // labels.
            GameController.Instance.PhaseBegan -= OnPhaseBegin;
        }
    }
    private void OnPhaseEnded(PhaseBase oldPhase)
    {
        if (oldPhase == null)
        {
            return;
        }
        if (oldPhase is PhaseDeployment)
        {
            ToggleTimers(GameController.Instance.CurrentPlayer);
            // Picks the label for whoever holds the turn once deployment ends, then detaches;
            // after that, OnPlayerTurnBegin alone switches labels.
            GameController.Instance.PhaseEnded -= OnPhaseEnded;
        }
    }

    /// <summary>
    /// Writes the text and colour; a null label is skipped.
    /// </summary>
    private static void SetTimerText(UILabel labelToUpdate, string formattedTimerText, Color color)
    {
        if(labelToUpdate != null)
        {
            labelToUpdate.text = formattedTimerText;
            labelToUpdate.color = color;
        }
    }
    #endregion
}
