using UnityEngine;

public class UnitController : MonoBehaviour
{
	public const string kTag = "Unit";

	[SerializeField]
	private UnitData _unitData = new UnitData();

	[SerializeField]
	private HexController _currentHex;

	public UnitData UnitData
	{
		get { return _unitData; }
	}

	/// <summary>
	/// Setting it moves the unit onto the hex: the old hex is emptied and the new one holds this unit.
	/// </summary>
	public HexController CurrentHex
	{
		get { return _currentHex; }
		set
		{
			if (_currentHex != null && _currentHex.Data.CurrentUnit == this)
				_currentHex.Data.CurrentUnit = null;

			_currentHex = value;

			if (_currentHex != null)
			{
				_currentHex.Data.CurrentUnit = this;
				transform.position = _currentHex.transform.position;
			}
		}
	}

	private void Awake()
	{
		UnitManager.RegisterUnit(this);
	}

	private void OnDestroy()
	{
		if (_currentHex != null && _currentHex.Data.CurrentUnit == this)
			_currentHex.Data.CurrentUnit = null;
	}

	public void SetUnitSelected(bool isSelected)
	{
	}
}
