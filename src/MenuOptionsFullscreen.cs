/*
 * Sets the toggle to the current Screen.fullScreen state in Start and relays each toggle value
 * change through FullscreenChanged.
 */
using UnityEngine;

public class MenuOptionsFullscreen : MonoBehaviour {

	[SerializeField] UIToggle ToggleFullscreen;
	
	public delegate void FullscreenChangedDelegate(bool isFullscreen);
	public event FullscreenChangedDelegate FullscreenChanged;
	
	void Start()
	{
		ToggleFullscreen.value = Screen.fullScreen;
	}
	
	public void OnFullscreenValueChanged()
	{
		if(FullscreenChanged != null)
		{
			FullscreenChanged(ToggleFullscreen.value);
		}
	}
}
