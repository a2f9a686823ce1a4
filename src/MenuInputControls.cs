/*
 * Connects InputController's eight camera key bindings to their rebinding buttons. LoadKeys caches
 * InputController.Instance and shows each current key; SaveKeys writes every button's pending key
 * back into that cached controller and persists it, so LoadKeys must run first. ResetKeys only
 * changes the buttons.
 */
using UnityEngine;

/// <summary>
/// Holds the camera key rebinding buttons and their settings toggles; _cameraController is
/// assigned nowhere in this class.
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

	//show the input controller's keys on the buttons
	public void LoadKeys()
	{
		// SaveKeys writes through this cached field, so it is null there if LoadKeys has not run.
		_inputController = InputController.Instance;

		ZoomInButton.InitializeKey(_inputController.ZoomInKey);
		ZoomOutButton.InitializeKey(_inputController.ZoomOutKey);
		PanUpButton.InitializeKey(_inputController.PanUpKey);
		PanDownButton.InitializeKey(_inputController.PanDownKey);
		PanLeftButton.InitializeKey(_inputController.PanLeftKey);
		PanRightButton.InitializeKey(_inputController.PanRightKey);
		RotateLeftButton.InitializeKey(_inputController.RotateLeftKey);
		RotateRightButton.InitializeKey(_inputController.RotateRightKey);
	}

	//invoked by the save button
	public void SaveKeys()
	{
		// SaveKey also commits each button's pending key to its shown key before returning it.
		_inputController.ZoomInKey = ZoomInButton.SaveKey();
		_inputController.ZoomOutKey = ZoomOutButton.SaveKey();
		_inputController.PanUpKey = PanUpButton.SaveKey();
		_inputController.PanDownKey = PanDownButton.SaveKey();
		_inputController.PanLeftKey = PanLeftButton.SaveKey();
		_inputController.PanRightKey = PanRightButton.SaveKey();
		_inputController.RotateLeftKey = RotateLeftButton.SaveKey();
		_inputController.RotateRightKey = RotateRightButton.SaveKey();

		// The controller stores its bindings first, then PlayerPrefs.Save flushes them to disk.
		_inputController.Save();
		PlayerPrefs.Save();

		// The save button stays disabled until a button records a new key or is reset, both of
		// which enable it again.
		SaveButton.isEnabled = false;
	}

	//invoked by the reset button; the keys are kept only once saved
	public void ResetKeys()
	{
		// Defaults are Z/X for zoom, W/S/A/D for panning and Q/E for rotation.
		ZoomInButton.ResetToDefault(KeyCode.Z);
		ZoomOutButton.ResetToDefault(KeyCode.X);
		PanUpButton.ResetToDefault(KeyCode.W);
		PanDownButton.ResetToDefault(KeyCode.S);
		PanLeftButton.ResetToDefault(KeyCode.A);
		PanRightButton.ResetToDefault(KeyCode.D);
		RotateLeftButton.ResetToDefault(KeyCode.Q);
		RotateRightButton.ResetToDefault(KeyCode.E);
	}
}
