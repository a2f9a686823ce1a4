/*
 * In-game pause menu. ShowDialog activates the object, darkens the rest of the UI, slides the
 * panel in, fills the button list, and sets the volume sliders and goal labels from the audio and
 * game controllers. Each button is bound to a content panel, and clicking it hides the panel held
 * in _prevView and shows its own, so one panel is visible at a time. isMenuAnimating stays true
 * while the show or hide tween runs, and Update ignores Escape during that time. HideDialog plays
 * the tween in reverse, saves audio settings, destroys any spawned input-controls view and
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUIMenu : MonoBehaviour
{
    public TweenPosition TweenVisible;
    /// <summary>
    /// Set at the start of both show and hide, and cleared only when that tween coroutine finishes.
    /// </summary>
    public bool          isMenuAnimating;

    /// <summary>
    /// Filled from index 0 by LoadMenu, which loads up to four buttons (goal, an optional quit,
    /// options, help); any entries beyond the used count are deactivated.
    /// </summary>
    public GameUIMenuButton[] MenuButtons;
    public UITexture         TextureBG;

    public GameObject ParentGoal;
    public UILabel    LblGoalTitle;
    public UILabel    LblGoalDescription;

    public GameObject ParentOptions;
    public UISlider   SliderSFx;
    public UISlider   SliderMusic;

    public GameObject ParentQuitCampaignGame;
    public GameObject ParentQuitSkirmishGame;
    public GameObject ParentQuitTutorial;
    public GameObject ParentQuitMultiplayer;
    public GameObject MenuInputControls_Prefab;

    public GameObject ParentHelp;

    /// <summary>
    /// Panel currently shown, kept so the next selection can hide it.
    /// </summary>
    private GameObject _prevView;
    /// <summary>
    /// Live instance of MenuInputControls_Prefab; it is destroyed when a panel is selected or the
    /// menu finishes hiding.
    /// </summary>
    private GameObject _menuInputControls;

    private GameController _gc;
    private AudioController _audio;
    
    void OnDestroy()
    {
        if(TextureBG != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload( TextureBG );
        }
    }

    public void ShowDialog()
    {
        isMenuAnimating = true;
        AudioController.Play( SoundHookID.UI_MenuSlideIn );

        // Get this show
        gameObject.SetActive(true);
        GameUIManager.Instance.DarkeningAllUI.ShowDarkening();

        // Must be set before LoadMenu and the goal labels below, which read CurrentMission from
        // it.
        _gc       = GameController.Instance;
        
        // The tween coroutine runs alongside the rest of this method; isMenuAnimating stays true
        // until it completes.
        StartCoroutine( CoroutineShowTween() );

        LoadMenu();

        // Assigned before the sliders are set, because SFxVolumeChanged and MusicVolumeChanged
        // write through _audio.
        _audio                        = AudioController.Instance;
        SliderSFx.value               = _audio.SFxVolume;
        SliderMusic.value             = _audio.MusicVolume;
        
        LblGoalTitle.text = Mission.GetMissionTitle( _gc.CurrentMission.MissionID );
        LblGoalDescription.text = Mission.GetMissionGoal( _gc.CurrentMission.MissionID );

        // MenuButtons[0] is always the goal button because LoadMenu loads it first, so the menu
        // opens on the goal panel with that button highlighted.
        OnMenuButtonClicked( ParentGoal, MenuButtons[ 0 ] );
    }

    private IEnumerator CoroutineShowTween()
    {
        yield return StartCoroutine( FENVIBEXTools.CoroutinePlayForward( TweenVisible ) );

        isMenuAnimating = false;
    }

    void Update()
    {
        // Escape closes the menu only when no show or hide tween is running and the help overlay
        // is not visible.
        if(false == isMenuAnimating && false == HelpController.IsVisible && Input.GetKeyDown(KeyCode.Escape))
        {
            HideDialog();
        }
    }

    public void HideDialog()
    {
        StartCoroutine( CoroutineHideDialog() );
    }

    public void RestartMission()
    {
        _gc.RestartLevel();
    }

    public void GoToMap()
    {
        _gc.ReturnToMap();
    }

    public void GoToMainMenu()
    {
        _gc.ReturnToMainMenu();
    }

    public void SkipTutorial()
    {
        _gc.TutorialCompleted();
    }

    /// <summary>
    /// Copies the slider value straight into the audio controller; CoroutineHideDialog persists it
    /// with AudioController.Save.
    /// </summary>
    public void SFxVolumeChanged()
    {
        _audio.SFxVolume = SliderSFx.value;
    }

    public void MusicVolumeChanged()
    {
        _audio.MusicVolume = SliderMusic.value;
    }
    
    public void ShowHelpGuide()
    {
        LevelLoader.Instance.LoadHelpGuide();
    }
    /// <summary>
    /// Loads the buttons in order: goal, at most one quit entry chosen by context, then options and
    /// help. For example, a campaign tutorial uses four buttons (goal, End Tutorial, options,
    /// help), while the MapRoom scene has no quit entry, so three are used and index 3 onward is
    /// hidden.
    /// </summary>
    private void LoadMenu()
    {
        int buttonIndex = 0;

        MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_MissionObjective" ), ParentGoal, OnMenuButtonClicked );
        // Order of checks: the map scene first, then campaign data, which wins over a network
        // connection; skirmish is the fallback.
        if(Application.loadedLevelName == "MapRoom")
        {
            // no need to load a quit mission buttton
        }
        else if(null != PersistentGameObject.Instance.GetComponent<CampaignData>())
        {
            // load campaign level quit button
            if(_gc.CurrentMission.MissionID == MissionID.T0_Tutorial) // tutorial quit flow
            {
                MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_EndTutorial" ), ParentQuitTutorial, OnMenuButtonClicked );
            }
            else
            {
                MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_QuitMission" ), ParentQuitCampaignGame, OnMenuButtonClicked );
            }
        }
        else if(NetworkController.IsConnected)
        {
            MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_QuitMission" ), ParentQuitMultiplayer, OnMenuButtonClicked );
        }
        else
        {
            // load skirmish quit button
            MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_QuitMission" ), ParentQuitSkirmishGame, OnMenuButtonClicked );
        }
        MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_Options" ), ParentOptions, OnMenuButtonClicked );
        MenuButtons[ buttonIndex++ ].LoadButton( Localization.Get( "UI_GameMenu_Button_Help" ), ParentHelp, OnMenuButtonClicked );

        //  Disable any other buttons
        TurnOffButtonFromIndex( buttonIndex );
    }

    /// <summary>
    /// Deactivates buttons from index to the end of the array; an index equal to Length does
    /// nothing.
    /// </summary>
    private void TurnOffButtonFromIndex( int index )
    {
        for(int i = index; i < MenuButtons.Length; i++)
        {
            MenuButtons[ i ].gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Selection handler passed to every button. Reselecting the panel already shown hides it and
    /// then reactivates it, so it still ends visible.
    /// </summary>
    private void OnMenuButtonClicked( GameObject newParent, GameUIMenuButton button )
    {
        if(null != _menuInputControls)
        {
            Destroy(_menuInputControls);
        }
        SetButtonSelected( button );

        if(_prevView != null)
        {
            _prevView.SetActive( false );
        }

        newParent.SetActive( true );

        _prevView = newParent;
    }

    /// <summary>
    /// Highlights the button and hides the current panel, but leaves _prevView unchanged; an
    /// existing input-controls instance is kept, and a second one is not spawned.
    /// </summary>
    private void OnInputControlsClicked( GameObject newParent, GameUIMenuButton button )
    {
        SetButtonSelected(button);

        if(_prevView != null)
        {
            _prevView.SetActive(false);
        }
        if(null != _menuInputControls)
        {
            return;
        }

        StartCoroutine(CoroutineInstantiateInputControls());
    }

    private void SetButtonSelected( GameUIMenuButton buttonToSelect )
    {
        // Matches by reference, so exactly the passed button is marked active and every other one,
        // including deactivated buttons, is cleared.
        for(int i = 0; i < MenuButtons.Length; i++)
        {
            MenuButtons[ i ].SetButtonActive( buttonToSelect == MenuButtons[ i ] );
        }
    }
    private IEnumerator CoroutineInstantiateInputControls()
    {
        // Parented under the menu at zero local position and unit scale.
        _menuInputControls = Instantiate(MenuInputControls_Prefab) as GameObject;
        _menuInputControls.gameObject.transform.parent        = gameObject.transform;
        _menuInputControls.gameObject.transform.localPosition = Vector3.zero;
        _menuInputControls.gameObject.transform.localScale    = Vector3.one;

        // Waits one frame before reaching into the new instance's MenuInputControls component.
        yield return null;

        _menuInputControls.GetComponent<MenuInputControls>().SaveButton.isEnabled = false;
    }

    private IEnumerator CoroutineHideDialog()
    {
        isMenuAnimating = true;
        AudioController.Play( SoundHookID.UI_MenuSlideOut );
        // Slider changes made while the menu was open are persisted here.
        AudioController.Save();

        GameUIManager.Instance.DarkeningAllUI.HideDarkening();

        // Deactivation waits for the reverse tween, because deactivating this object earlier would
        // stop this coroutine.
        yield return StartCoroutine( FENVIBEXTools.CoroutinePlayReverse( TweenVisible ) );

        if(null != _menuInputControls)
        {
            Destroy(_menuInputControls);
        }
        isMenuAnimating = false;

        // Disable self
        gameObject.SetActive( false );
    }
}
