/*
 * Shows the two players' scores with a goal label between them, plus a details panel and a
 * slide-in score area that can be hidden. Player panels are matched to players by their Model.
 * While shown, the details panel registers itself as GameUIManager's active dialog. The score area
 * uses _isHiding together with OnTweenScoresDone, so it deactivates only after its reverse tween
 * ends.
 */
using System.Collections;
using UnityEngine;

public class GameUIScoreArea : MonoBehaviour, IGameDialog
{
    public enum GoalType
    {
        Round,
        VP
    }


    public GameUIVictoryPlayer Player1;
    public GameUIVictoryPlayer Player2;
    public UILabel LblGoalType;
    public UILabel LblGoalQty;
    public TweenPosition TweenShowScore;
    public bool AllowInput;
    public UILabel LblDetails;
    public TweenPosition TweenDetails;

    bool _isHiding;

    public bool IsVisible
    {
        get { return TweenDetails.gameObject.activeInHierarchy; }
    }

    public void LoadArea(PlayerController p1, int p1Score, PlayerController p2, int p2Score, GoalType midAreaType, int midAreaValue)
    {
        Player1.LoadPlayer(p1, p1Score);
        Player2.LoadPlayer(p2, p2Score);

        switch (midAreaType)
        {
            case GoalType.Round:
                LblGoalType.text = Localization.Get("UI_ScoreArea_TypeRound");
                break;
            case GoalType.VP:
                LblGoalType.text = Localization.Get("UI_ScoreArea_TypeVP");
                break;
        }

        // Negative values blank the quantity label: for example, -1 clears it, while 5 shows "5".
        LblGoalQty.text = (midAreaValue >= 0) ? midAreaValue.ToString() : null;
    }

    public void ShowDefensiveLoreForPlayer(PlayerController player)
    {
        // Any player who is not Player1's model is treated as Player2.
        if (Player1.Model == player)
        {
            Player1.ShowLore();
        }
        else
        {
            Player2.ShowLore();
        }
    }

    public void HideDefensiveLoreForPlayer(PlayerController player)
    {
        if (Player1.Model == player)
        {
            Player1.HideLore();
        }
        else
        {
            Player2.HideLore();
        }
    }

    public void AnimatePointsForPlayer(PlayerController player, int newPointValue)
    {
        GameUIVictoryPlayer victoryUi = GetVictoryUIForPlayer(player);
        // Unlike the lore methods, this ignores a player who matches neither panel.
        if (victoryUi == null)
        {
            return;
        }

        victoryUi.SetPoints(newPointValue);
    }

    #region Score Details
    public void OnScoreboardTapped()
    {
        // Taps do nothing while global input is disabled or AllowInput is false.
        if (!InteractionManager.Instance.GetInputEnabled() || !AllowInput)
        {
            return;
        }

        if (TweenDetails.gameObject.activeInHierarchy)
        {
            HideScoreDetails();
        }
        else
        {
            ShowScoreDetails(null);
        }
    }

    public void ShowScoreDetails(string questGoal)
    {
        GameUIManager.Instance.ActiveDialog = this;
        TweenDetails.gameObject.SetActive(true);
        // Null or empty text keeps the previous details, which is what a tap passes.
        if (!string.IsNullOrEmpty(questGoal))
        {
            LblDetails.text = questGoal;
        }
        TweenDetails.PlayForward();
    }

    public void HideScoreDetails()
    {
        // The active dialog is cleared here; HideDialog on its own only animates and leaves
        // ActiveDialog unchanged.
        GameUIManager.Instance.ActiveDialog = null;
        HideDialog();
    }

    public void HideDialog()
    {
        StartCoroutine(CoroutineHideDetails());
    }

    IEnumerator CoroutineHideDetails()
    {
        yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenDetails));
        TweenDetails.gameObject.SetActive(false);
    }
    #endregion Score Details

    #region Hide Areas
    public void ShowScoreArea()
    {
        _isHiding = false;
        TweenShowScore.gameObject.SetActive(true);
        UpdateMainGameObject();
        TweenShowScore.PlayForward();
    }

    public void HideScoreArea()
    {
        // The call is ignored when the area is already hidden or already hiding, so repeated calls
        // do not restart the reverse tween.
        if (!gameObject.activeInHierarchy || _isHiding)
        {
            return;
        }

        _isHiding = true;
        TweenShowScore.PlayReverse();
    }

    public void OnTweenScoresDone()
    {
        // This acts only on a pending hide; calling ShowScoreArea during the hide clears
        // _isHiding, so the area stays visible.
        if (_isHiding)
        {
            TweenShowScore.gameObject.SetActive(false);
            UpdateMainGameObject();
            _isHiding = false;
        }
    }

    private void UpdateMainGameObject()
    {
        // The main object follows the tween object's own active flag.
        gameObject.SetActive(TweenShowScore.gameObject.activeSelf);
    }

    #endregion Hide Areas

    GameUIVictoryPlayer GetVictoryUIForPlayer(PlayerController playerToFind)
    {
        if (Player1.Model == playerToFind)
        {
            return Player1;
        }
        else if (Player2.Model == playerToFind)
        {
            return Player2;
        }

        return null;
    }

}
