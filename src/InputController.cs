/*
 * Loads eight key bindings and two on/off options from PlayerPrefs into public fields, and writes
 * them back when Save is called. Awake registers the first component as the shared instance,
 * removes any later duplicate, then runs Initialize; OnDestroy clears the reference. Other code
 * reads or changes the fields directly, and those changes are stored only when Save runs.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    /// <summary>
    /// Initialize and Save must use these same names, or saved values are not found on the next
    /// load.
    /// </summary>
    private const string kZoomInKey = "InputKey_ZoomIn";
    private const string kZoomOutKey = "InputKey_ZoomOut";
    private const string kPanLeftKey = "InputKey_PanLeft";
    private const string kPanRightKey = "InputKey_PanRight";
    private const string kPanUpKey = "InputKey_PanUp";
    private const string kPanDownKey = "InputKey_PanDown";
    private const string kRotateLeftKey = "InputKey_RotateLeft";
    private const string kRotateRightKey = "InputKey_RotateRight";
    private const string kMouseZoomEnabled = "InputBool_MouseZoomEnabled";
    private const string kEdgeDetectionEnabled = "InputBool_EdgeDetectionEnabled";

    private static InputController _instance;
    public static InputController Instance { get { return _instance; } }

    private bool _hasInitialized = false;

    public bool HasInitialized { get { return _hasInitialized; } }


    public bool IsMouseZoomEnabled;
    public bool IsEdgeDetectionEnabled;

    public KeyCode ZoomInKey;
    public KeyCode ZoomOutKey;
    public KeyCode PanLeftKey;
    public KeyCode PanRightKey;
    public KeyCode PanUpKey;
    public KeyCode PanDownKey;
    public KeyCode RotateLeftKey;
    public KeyCode RotateRightKey;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            // Destroy(this) removes only the duplicate component, not its GameObject, and the
            // return skips Initialize for it.
            Destroy(this);
            return;
        }
        _instance = this;

        Initialize();
    }
	
    public void Initialize()
    {
        // Without this guard a second call would overwrite field changes made since loading with
        // the stored values.
        if (_hasInitialized) return;

        // mouse zoom pref
        int mouseZoomEnabled = PlayerPrefs.GetInt(kMouseZoomEnabled, 1);
        if (mouseZoomEnabled == 1) IsMouseZoomEnabled = true;
        else IsMouseZoomEnabled = false;

        // edge detection pref
        int edgeDetectionEnabled = PlayerPrefs.GetInt(kEdgeDetectionEnabled, 1);
        if (edgeDetectionEnabled == 1) IsEdgeDetectionEnabled = true;
        else IsEdgeDetectionEnabled = false;

        // keys
        ZoomInKey = (KeyCode)PlayerPrefs.GetInt(kZoomInKey, (int)KeyCode.Z);
        ZoomOutKey = (KeyCode)PlayerPrefs.GetInt(kZoomOutKey, (int)KeyCode.X);
        PanLeftKey = (KeyCode)PlayerPrefs.GetInt(kPanLeftKey, (int)KeyCode.A);
        PanRightKey = (KeyCode)PlayerPrefs.GetInt(kPanRightKey, (int)KeyCode.D);
        PanUpKey = (KeyCode)PlayerPrefs.GetInt(kPanUpKey, (int)KeyCode.W);
        PanDownKey = (KeyCode)PlayerPrefs.GetInt(kPanDownKey, (int)KeyCode.S);
        RotateLeftKey = (KeyCode)PlayerPrefs.GetInt(kRotateLeftKey, (int)KeyCode.Q);
        RotateRightKey = (KeyCode)PlayerPrefs.GetInt(kRotateRightKey, (int)KeyCode.E);

        _hasInitialized = true;
    }

    public void Save()
    {
        int b_mouseZoomEnabled;
        if (IsMouseZoomEnabled) b_mouseZoomEnabled = 1;
        else b_mouseZoomEnabled = 0;

        int b_edgeDetectionEnabled;
        if (IsEdgeDetectionEnabled) b_edgeDetectionEnabled = 1;
        else b_edgeDetectionEnabled = 0;

        // bool prefs
        PlayerPrefs.SetInt(kEdgeDetectionEnabled, b_edgeDetectionEnabled);
        PlayerPrefs.SetInt(kMouseZoomEnabled, b_mouseZoomEnabled);

        // keys
        PlayerPrefs.SetInt(kZoomInKey, (int)ZoomInKey);
        PlayerPrefs.SetInt(kZoomOutKey, (int)ZoomOutKey);
        PlayerPrefs.SetInt(kPanLeftKey, (int)PanLeftKey);
        PlayerPrefs.SetInt(kPanRightKey, (int)PanRightKey);
        PlayerPrefs.SetInt(kPanUpKey, (int)PanUpKey);
        PlayerPrefs.SetInt(kPanDownKey, (int)PanDownKey);
        PlayerPrefs.SetInt(kRotateLeftKey, (int)RotateLeftKey);
        PlayerPrefs.SetInt(kRotateRightKey, (int)RotateRightKey);
    }

    void OnDestroy()
    {
        // The check keeps the registered instance in place when a duplicate is destroyed.
        if (_instance == this)
            _instance = null;
    }
}
