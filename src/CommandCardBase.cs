/// <summary>
/// Title is looked up again on each get from the card's id.
/// </summary>
public class CommandCardBase
{
	private string _id;

	public string Title
	{
		get { return Localization.Get("Command_" + _id + "_Title"); }
	}
}
