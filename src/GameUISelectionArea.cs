using UnityEngine;

/// <summary>
/// Shows the name of the selected unit; hidden while nothing is selected.
/// </summary>
public class GameUISelectionArea : MonoBehaviour
{
	public UILabel LblUnitName;

	public void LoadUnitSelection(UnitController selection)
	{
		if (selection == null)
		{
			gameObject.SetActive(false);
			return;
		}

		LblUnitName.text = UnitData.GetUnitName(selection.UnitData.UnitID);
		gameObject.SetActive(true);
	}
}
