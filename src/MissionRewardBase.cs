using System.Xml.Linq;

/// <summary>
/// A reward from a mission's data (<Reward type="..." show="true|false" .../>), given through
/// GameUnlocks when the mission is won.
/// </summary>
public abstract class MissionRewardBase
{
	private bool _showReward;

	protected MissionRewardBase(XElement xmlReward)
	{
		_showReward = ((bool?)xmlReward.Attribute("show") ?? true);
	}

	public bool ShowReward
	{
		get { return _showReward; }
	}

	public abstract string Description { get; }

	public abstract string IconResource { get; }

	public abstract void Trigger();
}
