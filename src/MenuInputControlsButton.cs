using UnityEngine;

public class MenuInputControlsButton : MonoBehaviour {

	//save button, enabled when a key is changed
	public UIButton SaveButton;
	//current key assignment from the inputcontroller
	public KeyCode	MyKey;
	//cached key assignment, not yet saved.
	public KeyCode PendingKey;
	
	public UILabel LabelKey;
	
	//when listening, the next entered key will be assigned
	private bool _isListening;

	//call when initializing controls
	public void InitializeKey(KeyCode startingKey)
	{
		// Both keys start equal, so nothing is pending until the player presses a new key.
		MyKey = PendingKey = startingKey;
		
		LabelKey.text = MyKey.ToString();
	}

	//enable listening on click
	public void OnClick()
	{
		_isListening = true;
		
		LabelKey.text = "Press key..";
		
		// Only one button listens at a time: any other listening button is stopped and its label
		// shows its pending key again.
		MenuInputControlsButton[] buttons = FindObjectsOfType<MenuInputControlsButton>();
		
		foreach(MenuInputControlsButton button in buttons)
		{
			if(button._isListening && button != this)
			{
				button.StopListening();
				
				button.InitializeKey(button.PendingKey);
			}
		}
	}
	
	public void ResetToDefault(KeyCode defaultKey)
	{
		// A reset counts as a change, so Save becomes available even if the key was already the
		// default.
		SaveButton.isEnabled = true;
		
		MyKey = PendingKey = defaultKey;
		
		LabelKey.text = MyKey.ToString();
	}
	
	//save the pending key as the new control key
	public KeyCode SaveKey()
	{
		MyKey = PendingKey;
		
		LabelKey.text = MyKey.ToString();		
		
		return MyKey;
	}

	//call after saving new control key
	private void RemoveDuplicateKeys()
	{
		MenuInputControlsButton[] buttons = FindObjectsOfType<MenuInputControlsButton>();
		
		for(int i = 0; i < buttons.Length; i++)
		{
			if(buttons[i] == this)
			{
				continue;
			}
			
			if(buttons[i].PendingKey == PendingKey)
			{
				buttons[i].PendingKey = 0;
				
				buttons[i].LabelKey.text = "None";
			}
		}
	}
	
	private void StopListening()
	{
		RemoveDuplicateKeys();
		
		_isListening = false;
	}

	//monitor key press and save key when listening
	void OnGUI()
	{
		if(_isListening)
		{
			if(Event.current == null)
			{
				return;
			}
			
			Event e = Event.current;
			
			// The first key event of any kind is taken, so Escape or Return are bound too instead
			// of cancelling.
			if(e.isKey)
			{
				SaveButton.isEnabled = true;
				
				PendingKey = e.keyCode;
				
				// Concatenating with an empty string turns the KeyCode into its name, for example
				// "Space".
				LabelKey.text = string.Empty + e.keyCode;
				
				StopListening();
			}
		}
	}
}
