using UnityEngine;

/// <summary>
/// One player's side of the score area: name, points and the defensive lore shield.
/// </summary>
public class GameUIVictoryPlayer : MonoBehaviour
{
	public UILabel LblPlayerName;
	public UILabel LblPoints;
	public TweenScale TweenPoints;
	public GameUILoreShieldSprite LoreShield;

	private PlayerController _model;
	private int _points;

	public PlayerController Model
	{
		get { return _model; }
	}

	public void LoadPlayer(PlayerController player, int score)
	{
		_model = player;
		LblPlayerName.text = player.Data.PlayerName;

		_points = score;
		LblPoints.text = score.ToString();
		LoreShield.Hide();
	}

	/// <summary>
	/// A changed value is shown with a pulse of the points label.
	/// </summary>
	public void SetPoints(int newPoints)
	{
		if (newPoints == _points)
		{
			return;
		}

		_points = newPoints;
		LblPoints.text = newPoints.ToString();
		AnimatePoints();
	}

	public void ShowLore()
	{
		LoreShield.Show();
	}

	public void HideLore()
	{
		LoreShield.Hide();
	}

	private void AnimatePoints()
	{
		FENVIBEXTools.ResetPlayForward(TweenPoints);
	}
}
