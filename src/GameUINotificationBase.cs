/*
 * Shows or hides the notification's GameObject, then invokes the matching Start or End callback
 * with itself.
 */
using UnityEngine;

public class GameUINotificationBase : MonoBehaviour
{
	/// <summary>
	/// Both callbacks default to no-op delegates, so Show and Done can invoke them without null
	/// checks.
	/// </summary>
	public System.Action<GameUINotificationBase> Start = new System.Action<GameUINotificationBase>((a) => {});
	public System.Action<GameUINotificationBase> End = new System.Action<GameUINotificationBase>((a) => {});
	public virtual float GetNotificationHeight()
	{
		return 80f;
	}
	public void Show()
	{
		base.gameObject.SetActive(true);
		Start(this);
	}
	public void Done()
	{
		base.gameObject.SetActive(false);
		End(this);
	}
}
