/*
 * One mission row. LoadModel stores the mission id and shows its title, white when unlocked and
 * grey when locked. Clicks on unlocked rows raise Clicked and play a sound. SetSelected reparents
 * the menu's shared selection sprite onto this row and anchors it to the title.
 */
using UnityEngine;

public class MenuPickMissionListItem : MonoBehaviour {

	/// <summary>
	/// Starts as an empty delegate, so OnClick can invoke it without a null check.
	/// </summary>
	public System.Action<MenuPickMissionListItem> Clicked = delegate {};
	
	public UILabel LblName;
	
	public static readonly Color kColorUnlocked = Color.white;
	public static readonly Color kColorLocked = new Color(0.37f, 0.37f, 0.37f, 1.0f);
	
	
	private bool _isUnlocked;
	
	private Mission.TypeID _model;
	public Mission.TypeID Model
	{
		get { return _model; }
	}
	

	public void LoadModel(Mission.TypeID toLoadID, bool isUnlocked)
	{
		_model = toLoadID;
		_isUnlocked = isUnlocked;
		LblName.text = Mission.GetMissionTitle(_model);
		LblName.color = isUnlocked? kColorUnlocked: kColorLocked;
	}
	
	public void SetSelected(UISprite spriteSelection)
	{
		// Reparenting then resetting localScale keeps the sprite at unit scale under its new row.
		spriteSelection.transform.parent = transform;
		spriteSelection.transform.localScale = Vector3.one;
		
		spriteSelection.SetAnchor(LblName.gameObject);
		spriteSelection.ResetAndUpdateAnchors();
	}
	
	void OnClick()
	{
		if(!_isUnlocked)
		{
			return;
		}
		
		Clicked( this );
		AudioController.Play(SoundHookID.UI_MainMenu_Button);
	}
}
