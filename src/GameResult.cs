public class GameResult
{
	public enum GameOverID
	{
		GameOver_WinCondition,
		GameOver_Tie,
		GameOver_Timeout,
		GameOver_Opponent_Left,
		GameOver_Opponent_Disconnected
	}

	public enum ResultType
	{
		Victory,
		Defeat,
		Tie
	}

	private int _winningPlayerId;
	private GameOverID _result;

	public GameResult(int winningPlayerId, GameOverID result)
	{
		_winningPlayerId = winningPlayerId;
		_result = result;
	}

	public int WinningPlayerID
	{
		get { return _winningPlayerId; }
	}

	public GameOverID Result
	{
		get { return _result; }
	}

	/// <summary>
	/// A met win condition has a text for its mission ("Mission_<id>_Result_<type>"); the other
	/// endings share one text a result type ("UI_Result_<GameOverID>_<type>").
	/// </summary>
	public string GetMissionResultDescription(ResultType resultType, Mission.TypeID missionId)
	{
		if (_result == GameOverID.GameOver_WinCondition)
			return Localization.Get("Mission_" + Mission.GetResourceName(missionId) + "_Result_" + resultType);

		return Localization.Get("UI_Result_" + _result + "_" + resultType);
	}
}
