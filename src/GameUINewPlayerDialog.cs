/*
 * Turn banner for the player whose turn starts. It tints both side backgrounds with the player's
 * colour, writes the name and a description, loads the faction sigil, slides in, and plays a
 * one-shot or a looping clip. ShowNewPlayer activates the object and runs the coroutine; callers
 * can instead yield on CoroutineShowNewPlayer. HideDialog stops a looping clip, fades out and
 * deactivates the object two seconds later, and _isHiding keeps a second hide from starting
 * meanwhile. CoroutineWaitForInput holds a caller until OnSkipDialog is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;

public class GameUINewPlayerDialog : MonoBehaviour
{
    private const string kClipDefault  = @"TurnBannerDialog";
    private const string kClipLoop     = @"TurnBannerDialogLoop";
    private const string kNewTurnKey   = "UI_Dialog_NewPlayer_Turn";

    public UIPanel          PanelBannerDialog;
    public UILabel          LblRace;
    public UILabel          LblTurn;
    public UITexture        TextureSigil;
    public UITexture        TextureLeftBG;
    public UITexture        TextureRightBG;
    public TweenAlpha       TweenVisible;
    public TweenPosition    TweenSlideIn;
    public Animation        DialogAnimation;

    private bool            _isHiding;
    private bool            _isWaitingForInput;

    void OnDestroy()
    {
        if(TextureSigil != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TextureSigil);
        }
        if (TextureLeftBG != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TextureLeftBG);
        }
        if (TextureRightBG != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload(TextureRightBG);
        }
    }

    public void ShowNewPlayer( PlayerController player, bool loop )
    {
        ShowNewPlayer(player, loop, Localization.Get(kNewTurnKey));
    }
    public void ShowNewPlayer(PlayerController player, bool loop, string descriptionText)
    {
        gameObject.SetActive( true );
        StartCoroutine( CoroutineShowNewPlayer( player, loop, descriptionText ) );
    }

    public IEnumerator CoroutineShowNewPlayer( PlayerController player, bool loop )
    {
        return CoroutineShowNewPlayer(player, loop, Localization.Get(kNewTurnKey));
    }
    public IEnumerator CoroutineShowNewPlayer( PlayerController player, bool loop, string descriptionText ) 
    {
        // Stopping by name works because HideDialog starts the hide by name. Without this, a
        // pending hide would deactivate the new banner.
        StopCoroutine( "CoroutineHideDialog" );
        _isHiding = false;

        Color playerColor = player.Data.TintColor;

        TextureLeftBG.color = playerColor;
        TextureRightBG.color  = playerColor;

        FENVIBEXTools.ResetPlayForward( TweenVisible );

        // The slide starts off to the right by 1.3 panel widths; a 1000-wide panel starts at x
        // 1300.
        TweenSlideIn.from = new Vector3( PanelBannerDialog.width * 1.3f, 0.0f, 0.0f );
        TweenSlideIn.ResetToBeginning();

        AudioController.Play( SoundHookID.UI_Player_TurnBanner );
        
        yield return new WaitForEndOfFrame();

        if(GameController.Instance.IsCustomGame)
        {
            // Custom games show the name in possessive form, so a player named Red shows as
            // "Red's".
            LblRace.text = string.Format("{0}'s", player.Data.PlayerName);
        }
        else
        {
            LblRace.text = player.Data.PlayerName;
        }
        LblTurn.text = descriptionText;

        yield return new WaitForEndOfFrame();

        // The slide-in starts only after the sigil texture has loaded.
        yield return StartCoroutine( UITextureResourceWrapper.CoroutineResourceWrapperLoad( TextureSigil, player.Data.FactionIcon ) );

        FENVIBEXTools.ResetPlayForward( TweenSlideIn );

        if(loop)
        {
            DialogAnimation.Play( kClipLoop );
        }
        else
        {
            DialogAnimation.Play( kClipDefault );
        }
    }

    public void HideDialog()
    {
        // Ignored when the banner is already inactive or already hiding.
        if(gameObject.activeInHierarchy == false || _isHiding)
        {
            return;
        }

        _isHiding = true;
        StartCoroutine( "CoroutineHideDialog" );
    }

    public IEnumerator CoroutineWaitForInput()
    {
        // Polls every 0.1 s, so the caller resumes up to 0.1 s after OnSkipDialog.
        _isWaitingForInput = true;
        while(_isWaitingForInput)
        {
            yield return new WaitForSeconds( 0.1f );
        }
    }

    public void OnSkipDialog()
    {
        _isWaitingForInput = false;
    }

    private IEnumerator CoroutineHideDialog()
    {
        // Only the looping clip is stopped and faded; a one-shot clip keeps playing through the
        // two-second wait.
        if(DialogAnimation.IsPlaying( kClipLoop ))
        {
            DialogAnimation.Stop();
            FENVIBEXTools.ResetPlayReverse( TweenVisible );
        }
        
        yield return new WaitForSeconds( 2.0f );

        gameObject.SetActive( false );

        _isHiding = false;
    }
}
