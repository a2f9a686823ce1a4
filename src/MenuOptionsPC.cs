using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MenuOptionsPC is an option menu allowing user to set video preferences via dropdown lists.
/// </summary>
public class MenuOptionsPC : MonoBehaviour {

	public UIPopupList ListResolutions;
	public UIPopupList ListAA;
	
	public UISprite SpriteFullscreenToggle;
	
	private bool _isFullscreen;
	/// <summary>
	/// These keys match the names Unity itself uses in PlayerPrefs for the saved screen settings.
	/// </summary>
	const string kKeyScreenWidth = "Screenmanager Resolution Width"; 
	const string kKeyScreenHeight = "Screenmanager Resolution Height"; 
	const string kKeyFullscreen = "Screenmanager Is Fullscreen mode";

	
	void OnEnable ()
	{
		
	}
	
	public void ToggleFullscreen()
	{
		_isFullscreen = !_isFullscreen;
		
		// The confirm sprite means fullscreen and the cancel sprite means windowed.
		SpriteFullscreenToggle.spriteName = _isFullscreen? "ButtonConfirm":"ButtonCancel";
		
	}
	
	public void ApplyVideoSettings()
	{
	}

	
	void LoadSupportedResolutions()
	{
		Resolution[] resolutions = Screen.resolutions;
		List<string> resolutionList = new List<string>();
		List<object> resolutionData = new List<object>();
		
		foreach(Resolution res in resolutions)
		{
			resolutionList.Add(res.ToString());
			// itemData lines up with items by index, so each label keeps its Resolution struct for
			// later lookup.
			resolutionData.Add(res); 
		}
		
		ListResolutions.items = resolutionList;
		ListResolutions.itemData = resolutionData;
	}
	
	void LoadSupportedAA()
	{
	}
}
