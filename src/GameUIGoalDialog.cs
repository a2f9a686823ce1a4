/*
 * Shows the goal text in a scaled pop-up and registers it as the UI manager's active dialog.
 * Hiding plays the scale tween backwards and then deactivates the object. _isHiding marks that
 * reverse play, so IsVisible reads false and a second hide is ignored.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Pop-up with the mission goal, opened from a player area's goal button.
/// </summary>
public class GameUIGoalDialog : MonoBehaviour, IGameDialog
{
	public UILabel LblGoal;
	public TweenScale TweenVisible;

	private bool _isHiding;

	public bool IsVisible
	{
		get { return gameObject.activeInHierarchy && !_isHiding; }
	}

	public void Show(string goal)
	{
		_isHiding = false;
		gameObject.SetActive(true);
		// Stops a hide still running so it cannot deactivate the dialog just shown.
		StopAllCoroutines();

		LblGoal.text = goal;
		TweenVisible.PlayForward();

		GameUIManager.Instance.ActiveDialog = this;
	}

	public void Hide()
	{
		if (GameUIManager.Instance.ActiveDialog == (IGameDialog)this)
		{
			GameUIManager.Instance.ActiveDialog = null;
		}
		HideDialog();
	}

	public void HideDialog()
	{
		if (!gameObject.activeInHierarchy || _isHiding)
		{
			return;
		}

		_isHiding = true;
		StartCoroutine(CoroutineHide());
	}

	private IEnumerator CoroutineHide()
	{
		yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenVisible));

		gameObject.SetActive(false);
		_isHiding = false;
	}
}
