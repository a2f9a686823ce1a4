using TNet;

/// <summary>
/// The NetworkLobbyPlayer is a model class
/// used to contain information about a player, so that
/// the Lobby can display it.
/// </summary>

public class NetworkLobbyPlayer
{
	#region Private Members
	/// <summary>
	/// The player counts as computer-controlled whenever _player is null; there is no separate flag
	/// for it.
	/// </summary>
	private bool _isReady;	// determines if player is Ready in lobby
	private Faction _faction;
	private Player _player;
	private GameUnlocks.UnlockPacket _unlocks;
	#endregion

	#region Constructor
	/// <summary>
	/// Instantiates a new instance of a NetworkLobbyPlayer
	/// </summary>
	/// <param name="player">Player.</param>
	/// <param name="faction">Faction.</param>
	/// <param name="unlocks">Unlocks.</param>
	public NetworkLobbyPlayer(Player player, Faction faction, GameUnlocks.UnlockPacket unlocks)
	{
		_player = player;
		_faction = faction;
        _unlocks = unlocks;
	}

    /// <summary>
    /// Instantiates a new instance of a NetworkLobbyPlayer without unlocks
    /// </summary>
    /// <param name="player"></param>
    /// <param name="faction"></param>
    public NetworkLobbyPlayer(Player player, Faction faction)
    {
        // Unlocks keep their default value here, so callers should not assume a packet exists.
        _player = player;
        _faction = faction;
    }
	#endregion

	#region Properties

    /// <summary>
    /// A null player shows as "CPU" rather than a network name.
    /// </summary>
    public string PlayerName
    {
        get { return _player != null ? _player.name : "CPU"; }
    }

    /// <summary>
    /// Computer-controlled entries report -1, which is never a connected player's id.
    /// </summary>
    public int NetId
    {
        get { return _player != null ? _player.id : -1; }
    }

    public bool IsAI
    {
        get { return _player == null; }
    }

	/// <summary>
	/// Gets or sets the player.
	/// </summary>
	/// <value>The player.</value>
	public Player Player
	{
		get { return _player; }
		// Setting this to null turns the entry into a computer-controlled one, and assigning a
		// player turns it back.
		set { _player = value; }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="NetworkLobbyPlayer"/> is ready.
	/// </summary>
	/// <value><c>true</c> if is ready; otherwise, <c>false</c>.</value>
	public bool IsReady
	{
		get { return _isReady; }
		set { _isReady = value; }
	}

	/// <summary>
	/// Gets or sets the faction.
	/// </summary>
	/// <value>The faction.</value>
	public Faction Faction
	{
		get { return _faction; }
		set { _faction = value; }
	}

    /// <summary>
    /// Gets or sets the unlock packet.
    /// </summary>
    /// <value>The unlock packet.</value>
    public GameUnlocks.UnlockPacket Unlocks
    {
        get { return _unlocks; }
        set { _unlocks = value; }
    }
	#endregion
}
