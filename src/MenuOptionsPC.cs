/*
 * Fills a resolution popup from Screen.resolutions, storing each entry's text in items and its
 * Resolution in itemData at the same index. OnEnable preselects the saved size and reads the saved
 * fullscreen flag, which ToggleFullscreen then flips and shows by sprite name. ApplyVideoSettings
 * maps the selected text back to its Resolution, applies it with the flag and saves all three
 * values to PlayerPrefs.
 */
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
	/// These keys are read in OnEnable and written in ApplyVideoSettings, so applied values are
	/// preselected next time.
	/// </summary>
	const string kKeyScreenWidth = "Screenmanager Resolution Width"; 
	const string kKeyScreenHeight = "Screenmanager Resolution Height"; 
	const string kKeyFullscreen = "Screenmanager Is Fullscreen mode";

	
	void OnEnable ()
	{
		LoadSupportedResolutions();
		
		int width = PlayerPrefs.GetInt(kKeyScreenWidth, Screen.width);
		int height = PlayerPrefs.GetInt(kKeyScreenHeight, Screen.height);
		// When several entries share the same size, for example at different refresh rates, the
		// last one wins; if none matches, the popup keeps its current value.
		foreach(Resolution res in Screen.resolutions)
		{
			if(res.width == width && res.height == height)
			{
				ListResolutions.value = res.ToString();
			}
		}
		
		// When no preference is stored, the current Screen.fullScreen state is used.
		_isFullscreen = PlayerPrefs.GetInt(kKeyFullscreen, Screen.fullScreen? 1: 0) == 1;
		SpriteFullscreenToggle.spriteName = _isFullscreen? "ButtonConfirm":"ButtonCancel";
	}
	
	public void ToggleFullscreen()
	{
		// Only the flag and the sprite change here; the screen changes on ApplyVideoSettings.
		_isFullscreen = !_isFullscreen;
		
		SpriteFullscreenToggle.spriteName = _isFullscreen? "ButtonConfirm":"ButtonCancel";
		
	}
	
	public void ApplyVideoSettings()
	{
		// Works because LoadSupportedResolutions adds each text and its Resolution in the same
		// loop, so the indices match.
		Resolution res = (Resolution)ListResolutions.itemData[ListResolutions.items.IndexOf(ListResolutions.value)];
		Screen.SetResolution(res.width, res.height, _isFullscreen);
		
		PlayerPrefs.SetInt(kKeyScreenWidth, res.width);
		PlayerPrefs.SetInt(kKeyScreenHeight, res.height);
		PlayerPrefs.SetInt(kKeyFullscreen, _isFullscreen? 1: 0);
		PlayerPrefs.Save();
	}

	
	void LoadSupportedResolutions()
	{
		Resolution[] resolutions = Screen.resolutions;
		List<string> resolutionList = new List<string>();
		List<object> resolutionData = new List<object>();
		
		foreach(Resolution res in resolutions)
		{
			resolutionList.Add(res.ToString());
			resolutionData.Add(res); 
		}
		
		ListResolutions.items = resolutionList;
		ListResolutions.itemData = resolutionData;
	}
	
	void LoadSupportedAA()
	{
	}
}
