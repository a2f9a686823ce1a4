/*
 * Options screen with an audio/video panel and a camera-controls panel, switched by two buttons.
 * Volume sliders write straight into the AudioController singleton, and AudioController.Save runs
 * both on Apply and whenever the menu is disabled. Fullscreen toggle changes go straight to
 * Screen.fullScreen. Opening the camera panel loads key bindings into InputMenu one frame later.
 */
using UnityEngine;
using System.Collections;

public class MenuOptions : MonoBehaviour {

	public MenuInputControls InputMenu;
	
	//slider volume controls
	public UISlider SliderMusic;
	public UISlider SliderSFx;
	
	[SerializeField]MenuOptionsFullscreen	OptionFullscreen		= null;
	[SerializeField]GameObject				OptionScreenResolutionParent = null;
	
	[SerializeField]MenuDropdownResolution	ResolutionDropdown		= null;	
	public UILabel 							LabelCurResolution;

	
	//button list
	[SerializeField]UIWidget ButtonsParent;
	
	[SerializeField]UIPanel PanelAudioVideo;
	
	[SerializeField]UIPanel PanelCameraControls;

	// singleton ref to audio controller
	private AudioController _audio;
		
	private static Resolution	s_curResolution;	
	private static bool			s_isFullscreen;
	
	void Awake()
	{
		if(OptionFullscreen != null)
		{
			OptionFullscreen.FullscreenChanged += OnFullscreenChanged;
		}

		if(OptionScreenResolutionParent != null)
		{
			// The resolution chooser starts hidden, and the audio/video panel is opened by
			// default.
			OptionScreenResolutionParent.SetActive(false);	
		}
		
		if (ButtonsParent != null)
		{ ButtonsParent.gameObject.SetActive (false); }
		
		ShowAudioVideo ();
	}

    void OnEnable()
    {
        _audio = AudioController.Instance;
        // Without an AudioController the sliders and resolution label are left as they are, and
        // the volume handlers also do nothing because _audio stays null.
        if (_audio == null)
        {
            return;
        }
        LabelCurResolution.text = Screen.width + " x " + Screen.height;

        SliderMusic.value = _audio.MusicVolume;
        SliderSFx.value = _audio.SFxVolume;
    }

    void OnDisable()
    {
        // Saving on disable means closing the menu keeps volume changes even without pressing
        // Apply.
        SaveOptions();
    }

    //invoked by the OnClicked event via the editor.
    public void OnApplyChanges()
    {
        SaveOptions();
    }
	
	//apply new sfx volume settings
	public void OnSFxVolumeChanged()
	{
        if (_audio != null)
        {
            _audio.SFxVolume = SliderSFx.value;
        }
	}
	
	//apply new music volume settings
	public void OnMusicVolumeChanged()
	{
        if (_audio != null)
        {
            _audio.MusicVolume = SliderMusic.value;
        }
	}

	void OnFullscreenChanged(bool isFullscreen)
	{
		// Takes effect through Unity's screen settings; this class stores no fullscreen preference
		// of its own.
		Screen.fullScreen = isFullscreen;
	}

	//saving all the changes made to PC options
	void SaveOptions()
	{
		AudioController.Save();
	}
		
	public void SetFullScreen()
	{
		Screen.fullScreen = true;
	}
	
	public void SetWindowed()
	{
		Screen.fullScreen = false;
	}
	
	public void ShowResolutionDropdown()
	{
		ResolutionDropdown.gameObject.SetActive(true);
	}
	
	public void HideResolutionDropdown()
	{
		ResolutionDropdown.Hide();
	}
	
	//button toggle for PC
	public void OnAudioVideoClicked()
	{
		ShowAudioVideo();
	}
	
	//button toggle for PC
	public void OnCameraControlsClicked()
	{
		ShowCameraControls();
	}	
	
	private void ShowAudioVideo()
	{		
		if (PanelCameraControls != null)
		{ PanelCameraControls.gameObject.SetActive (false); }
		
		if (PanelAudioVideo != null)
		{ PanelAudioVideo.gameObject.SetActive (true); }
		
		// The label is refreshed from the live window size each time the panel opens.
		LabelCurResolution.text = Screen.width + " x " + Screen.height;
	}
	
	private void ShowCameraControls()
	{		
		if (PanelCameraControls != null)
		{PanelCameraControls.gameObject.SetActive (true);}
		
		if (PanelAudioVideo != null)
		{PanelAudioVideo.gameObject.SetActive (false);}
		
		if(InputMenu != null)
		{
			// The coroutine belongs to this component, so disabling the object before the next
			// frame stops it and LoadKeys does not run.
			StartCoroutine(CoroutineInitializeInputControls());
		}
	}
	
	private IEnumerator CoroutineInitializeInputControls()
	{
		//wait for 1 frame for keyboardcontroller to load in key bindings
		yield return null;

		InputMenu.LoadKeys();
	}
}
