/// <summary>
/// A dialog that GameUIManager hides on Escape while IsVisible is true.
/// </summary>
public interface IGameDialog
{
	bool IsVisible { get; }
	void HideDialog();
}
