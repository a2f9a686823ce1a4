using UnityEngine;

/// <summary>
/// Holds the camera key rebinding buttons and their settings toggles; _inputController and
/// _cameraController are assigned nowhere in this class.
/// </summary>
public class MenuInputControls : MonoBehaviour {

	public MenuInputControlsButton ZoomInButton;
	public MenuInputControlsButton ZoomOutButton;
	public MenuInputControlsButton PanUpButton;
	public MenuInputControlsButton PanDownButton;
	public MenuInputControlsButton PanLeftButton;
	public MenuInputControlsButton PanRightButton;
	public MenuInputControlsButton RotateLeftButton;
	public MenuInputControlsButton RotateRightButton;
	
	public UIToggle ZoomToggle;
	public UIToggle EdgeDetectionToggle;
	
	public UIButton SaveButton;
	
	public UISprite SpriteSaveDialogue;
	public TweenAlpha TweenSaveDialogue;
	
	private InputController _inputController;
	private CameraController _cameraController;
	
	public static string kTag = "MenuInputController";
}
