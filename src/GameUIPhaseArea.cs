/*
 * Drives the HUD's phase strip and its advance-phase button. LoadPhase and SetPhaseProgress light
 * the icon for the current phase and swap the button texture. When progress reaches 1, the button
 * glows and shows the graphic for the step it will advance to. Taps are passed on as PhaseTapped,
 * and the skip warning panel raises SkipConfirmed or SkipCancelled. While _advanceButtonLocked is
 * set, taps and texture changes are ignored, and holding the button speeds up non-networked games
 * instead.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameUIPhaseArea : MonoBehaviour
{
	/// <summary>
	/// These are resource paths for the advance button texture; SetAdvanceButtonGraphic also
	/// compares against kAdvanceDisabled to turn the button's collider off.
	/// </summary>
	public const string kAdvanceStart = "PhaseAdvance/PhaseAdvance_Start";
	public const string kAdvanceDisabled = "PhaseAdvance/PhaseAdvance_Disabled";
	public const string kAdvanceLore = "PhaseAdvance/PhaseAdvance_Lore";
	public const string kAdvanceCommand = "PhaseAdvance/PhaseAdvance_Command";
	public const string kAdvanceMovement = "PhaseAdvance/PhaseAdvance_Movement";
	public const string kAdvanceCombat = "PhaseAdvance/PhaseAdvance_Combat";
	public const string kAdvanceUthuk = "PhaseAdvance/PhaseAdvance_Uthuk";
	public const string kAdvanceDaqan = "PhaseAdvance/PhaseAdvance_Daqan";
	public const string kAdvanceBandit = "PhaseAdvance/PhaseAdvance_Bandit";
    public GameUIPhaseIcon PhaseLore;
	public GameUIPhaseIcon PhaseCommand;
	public GameUIPhaseIcon PhaseMovement;
	public GameUIPhaseIcon PhaseAttack;
    public UITexture TexturePhaseNext;

	public TweenScale TweenSkipWarning;
	public UILabel LabelSkipWarning;
	public TweenPosition TweenVisible;
	public TweenPosition TweenVisiblePhases;
	public GameObject ParentPhases;

	public UITexture _textureGlowFG;
	public ParticleSystem _AdvancePhaseFX;
    /// <summary>
    /// Each event starts with an empty delegate, so it can be invoked without checking for
    /// subscribers.
    /// </summary>
    public event Action PhaseTapped = delegate { };
    public event Action SkipConfirmed = delegate { };
    public event Action SkipCancelled = delegate { };

	/// <summary>
	/// While true, taps are not forwarded, SetAdvanceButtonGraphic and ShowPlayerAdvanceButton
	/// leave the texture as it is, and press-and-hold starts fast play.
	/// </summary>
	private bool _advanceButtonLocked;

    /// <summary>
    /// The reference is kept after the coroutine finishes, so releasing the button still lets
    /// StopPlayFast restore Time.timeScale.
    /// </summary>
    private IEnumerator _coroutinePlayFast;

    public bool AdvanceGraphicLocked
	{
		get { return _advanceButtonLocked; }
		set { _advanceButtonLocked = value; }
	}

    private void OnDestroy()
    {
        PhaseTapped = null;

        if (TexturePhaseNext != null)
        {
            // This pairs with the ResourceWrapperLoad call in SetAdvanceButtonGraphic.
            UITextureResourceWrapper.ResourceWrapperUnload(TexturePhaseNext);
        }
    }

    public void OnPhaseAdvanceTapped()
    {
		if(!_advanceButtonLocked)
		{
			AudioController.Play(SoundHookID.UI_Advance_Button_Tap);
        	PhaseTapped();
		}
    }

    public void OnPhasePressed()
    {
        // Holding the locked button in a local game starts a timer coroutine;
        // CoroutineWaitAndPlayFast sets the delay and speed.
        if (_advanceButtonLocked && GameController.Instance != null && !GameController.Instance.IsNetworkedGame)
        {
            _coroutinePlayFast = CoroutineWaitAndPlayFast();
            StartCoroutine(_coroutinePlayFast);
        }
    }

    public void OnPhaseReleased()
    {
        StopPlayFast();
    }

    public void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }

    #region Transition Animation
    public void Show()
    {
        gameObject.SetActive(true);
        TweenVisible.PlayForward();
        PersistentGameObject.EnsureTweenCompletion(TweenVisible);
    }

    public void Hide()
    {
        // StartCoroutine fails on an inactive object, so an area that is already hidden is left as
        // it is.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(CoroutineHideView());
        }
    }

    public void ShowIcons()
    {
        ParentPhases.gameObject.SetActive(true);
        TweenVisiblePhases.PlayForward();
        PersistentGameObject.EnsureTweenCompletion(TweenVisiblePhases);
    }

    /// <summary>
    /// The button is shown first, then the icons and graphic are set for the new phase, and any
    /// glow left from the previous phase's completion is cleared.
    /// </summary>
    public void LoadPhase(PhaseBase curPhase)
    {
		SetAdvanceButtonVisible(true);
        UpdateActivePhase(curPhase);
		SetAdvancePhaseGlowActive(false);
    }

	public void SetAdvancePhaseGlowActive(bool glowActive)
	{
        // The light-up sound plays only when the effect goes from off to on, so repeated calls
        // with true, such as progress updates that stay at 1, play it once.
        if (glowActive && !_AdvancePhaseFX.gameObject.activeSelf)
        {
            AudioController.Play(SoundHookID.UI_Advance_Button_LightUp);
        }
		_textureGlowFG.gameObject.SetActive(glowActive);
		_AdvancePhaseFX.gameObject.SetActive(glowActive);
	}

	public void SetAdvanceButtonVisible(bool isVisible)
	{
        TexturePhaseNext.gameObject.SetActive(isVisible);
	}

	public void SetAdvanceButtonGraphic(string textureResourceName)
	{
		if(_advanceButtonLocked)
		{
			return;
		}

        UITextureResourceWrapper.ResourceWrapperLoad(TexturePhaseNext, textureResourceName);
        // The collider follows the graphic: only kAdvanceDisabled makes the button untappable, and
        // any other name leaves it enabled.
        TexturePhaseNext.GetComponent<Collider>().enabled = textureResourceName != kAdvanceDisabled;
	}

	public void SetPhaseProgress(PhaseBase curPhase, float perProgress)
	{
		// Approximately counts values within float rounding of 1 as complete. At completion the
		// button shows the phase it leads to: Lore shows Command, Command shows Movement, Move
		// shows Combat, and Attack or Mobility show the next player's faction graphic.
		if(Mathf.Approximately(perProgress, 1.0f))
		{
			SetAdvancePhaseGlowActive(true);
			if(curPhase is PhaseLore)
			{
				SetAdvanceButtonGraphic(kAdvanceCommand);
			}
			else if(curPhase is PhaseCommand)
			{
				SetAdvanceButtonGraphic(kAdvanceMovement);
			}
			else if(curPhase is PhaseAttack || curPhase is PhaseMobility)
			{
				ShowPlayerAdvanceButton(GameController.Instance.GetNextPlayer());
			}
			else if(curPhase is PhaseMove)
			{
				SetAdvanceButtonGraphic(kAdvanceCombat);
			}
		}
		else if(_textureGlowFG.gameObject.activeInHierarchy || _AdvancePhaseFX.gameObject.activeInHierarchy)
		{
            SetAdvancePhaseGlowActive(false);
			UpdateActivePhase(curPhase);
		}
	}

    public void ShowSkipWarning(string warningText)
    {
        // This darkens the rest of the UI behind the warning; CoroutineHideSkipWarning lifts the
        // darkening again.
        GameUIManager.Instance.DarkeningAllUI.ShowDarkening();
        TweenSkipWarning.gameObject.SetActive(true);
        TweenSkipWarning.PlayForward();
		LabelSkipWarning.text = warningText;
    }

    public void HideSkipWarning()
    {
        StartCoroutine(CoroutineHideSkipWarning());
    }

    public void OnSkipConfirmed()
    {
        AudioController.Play(SoundHookID.UI_Button);
        SkipConfirmed();
    }

    public void OnSkipCancelled()
    {
        AudioController.Play(SoundHookID.UI_Button);
        SkipCancelled();
    }

    #region Internal
    #region Coroutines
    private IEnumerator CoroutineHideSkipWarning()
    {
        GameUIManager.Instance.DarkeningAllUI.HideDarkening();
        // The coroutine waits for the reverse tween to end before deactivating, so the panel
        // animates out.
        yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenSkipWarning));
        TweenSkipWarning.gameObject.SetActive(false);
    }
    #endregion

	public void SetPhaseIconsVisible (bool isVisible)
	{
		ParentPhases.SetActive (isVisible);
	}

	public void ShowPlayerAdvanceButton(PlayerController nextPlayer)
	{
		if(_advanceButtonLocked)
		{
			return;
		}

		SetAdvanceButtonGraphic(GetPhaseIconForPlayer(nextPlayer));
	}

	#endregion
    #endregion

	#region Internal
	/// <summary>
	/// The player's faction is mapped to an advance button texture; factions without a case return
	/// string.Empty.
	/// </summary>
	public static string GetPhaseIconForPlayer(PlayerController player)
	{
		switch(player.Data.Faction)
		{
			case Faction.Daqan:
				return kAdvanceDaqan;
			case Faction.Uthuk:
				return kAdvanceUthuk;
			case Faction.Bandit:
				return kAdvanceBandit;
		}

		return string.Empty;
	}

	private void UpdateActivePhase(PhaseBase curPhase)
	{
        // All four indicators are switched off first, so that one stays lit for a matched phase
        // and none for an unmatched phase. Attack and Mobility share the PhaseAttack icon.
        PhaseLore.SetPhaseIndicatorActive(false);
        PhaseCommand.SetPhaseIndicatorActive(false);
        PhaseMovement.SetPhaseIndicatorActive(false);
        PhaseAttack.SetPhaseIndicatorActive(false);

		if(curPhase is PhaseLore)
		{
			PhaseLore.SetPhaseIndicatorActive(true);
			SetAdvanceButtonGraphic(kAdvanceLore);
		}
		else if(curPhase is PhaseCommand)
		{
			PhaseCommand.SetPhaseIndicatorActive(true);
			SetAdvanceButtonGraphic(kAdvanceCommand);
		}
		else if(curPhase is PhaseAttack || curPhase is PhaseMobility)
		{
			PhaseAttack.SetPhaseIndicatorActive(true);
			SetAdvanceButtonGraphic(kAdvanceCombat);
		}
		else if(curPhase is PhaseMove)
		{
            PhaseMovement.SetPhaseIndicatorActive(true);
			SetAdvanceButtonGraphic(kAdvanceMovement);
		}
	}

	#endregion

	#region Internal

	#region Coroutines

	private IEnumerator CoroutineHideView()
	{
		// Hiding plays back the visibility tween that Show played forward.
		yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenVisible));
		gameObject.SetActive(false);
	}

    void StopPlayFast()
    {
        // Null means no fast play was started, so timeScale is left alone. Otherwise the speed is
        // reset to normal, even if the coroutine has already raised it.
        if (_coroutinePlayFast != null)
        {
            StopCoroutine(_coroutinePlayFast);
            _coroutinePlayFast = null;
            Time.timeScale = 1.0f;
        }
    }

	#endregion

    private IEnumerator CoroutineWaitAndPlayFast()
    {
        // The networked state is checked again, then the coroutine waits half a second of game
        // time before tripling Time.timeScale. If the button is released sooner, StopPlayFast
        // stops it before the speed changes.
        if (GameController.Instance != null && !GameController.Instance.IsNetworkedGame)
        {
            float timeStart = Time.time;
            while (Time.time - timeStart < 0.5f)
            {
                yield return null;
            }
            Time.timeScale = 3.0f;
        }
    }

	#endregion
}
