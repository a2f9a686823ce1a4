using System;
using System.Xml.Linq;

/// <summary>
/// One player's win condition from the mission data: Round (the player wins once that many rounds
/// have passed) or VP (the player wins on reaching that score).
/// </summary>
public class WinConditionBase
{
	private PlayerController _player;
	private GameUIScoreArea.GoalType _type;
	private int _value;
	private GameUIScoreboard.ScoreboardData _scoreboardData;
	private string _bossActivationTexture;

	public WinConditionBase(XElement xmlWinCondition, PlayerController player)
	{
		_player = player;
		_type = (GameUIScoreArea.GoalType)Enum.Parse(typeof(GameUIScoreArea.GoalType), (string)xmlWinCondition.Attribute("type"));
		_value = (int)xmlWinCondition.Attribute("value");
		_scoreboardData = new GameUIScoreboard.ScoreboardData(xmlWinCondition);
		_scoreboardData.NumPips = _value;
		_bossActivationTexture = (string)xmlWinCondition.Element("BossActivationTexture");
	}

	public PlayerController Player
	{
		get { return _player; }
	}

	public GameUIScoreArea.GoalType GoalType
	{
		get { return _type; }
	}

	public int Value
	{
		get { return _value; }
	}

	public GameUIScoreboard.ScoreboardData ScoreboardData
	{
		get { return _scoreboardData; }
	}

	public string BossActivationTexture
	{
		get { return _bossActivationTexture; }
	}

	public bool IsMet()
	{
		switch (_type)
		{
			case GameUIScoreArea.GoalType.Round:
				return GameController.Instance != null && GameController.Instance.RoundCount >= _value;
			case GameUIScoreArea.GoalType.VP:
				return _player.Data.Score >= _value;
			default:
				return false;
		}
	}
}
