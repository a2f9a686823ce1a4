/*
 * Notification for a played command card. ShowCard makes it visible, restores the hide fade, loads
 * the card view and a boss picture from the current player's win condition, and starts a
 * five-second timer. When the timer ends, the card fades out and Done is called.
 */
using UnityEngine;
using System.Collections;
using HighlightingSystem;

public class GameUINotificationCommand : GameUINotificationBase
{
    public TweenScale TweenVisible;
    public TweenAlpha TweenHide;

    public GameUICommandCardView CommandView;
    public UITexture             TextureBoss;

    private bool _isHiding;

    public void ShowCard( CommandCardBase cardToShow, Faction playingFaction )
    {
        Show();

        TweenHide.value = 1.0f;
        _isHiding = false;

        FENVIBEXTools.ResetPlayForward( TweenVisible );
        CommandView.LoadCommandCard( cardToShow, true );

        LoadBossTexture();

        AudioController.Play( SoundHookID.UI_PaperSlide );

        // The timer is started by name so it can be stopped by name; each new card restarts the
        // full five seconds.
        StopCoroutine( "CoroutineWaitPeriodAndHide" );
        StartCoroutine( "CoroutineWaitPeriodAndHide" );
    }


    public void HideCard()
    {
        // Blocks a second fade while one runs; ShowCard clears the flag.
        if(_isHiding)
        {
            return;
        }

        StartCoroutine( CoroutineAnimateHide() );
    }

    public override float GetNotificationHeight()
    {
        // 240 with the boss picture active, 220 without; the notification area stacks notes by
        // this value.
        return TextureBoss.gameObject.activeInHierarchy ? 240 : 220;
    }

    public IEnumerator CoroutineWaitPeriodAndHide()
    {
        yield return new WaitForSeconds( 5.0f );

        StartCoroutine( CoroutineAnimateHide() );
    }

    private void LoadBossTexture()
    {
        WinConditionBase winCondition = GameController.Instance.CurrentMission.GetWinConditionForPlayerID( GameController.Instance.CurrentPlayer.Data.ID );

        // A null or empty name unloads and hides the boss picture; otherwise the texture loads
        // from "Commands/" plus the name.
        if(winCondition.BossActivationTexture == null || winCondition.BossActivationTexture == string.Empty)
        {
            UITextureResourceWrapper.ResourceWrapperUnload( TextureBoss );
            TextureBoss.gameObject.SetActive( false );
        }
        else
        {
            TextureBoss.gameObject.SetActive( true );
            UITextureResourceWrapper.ResourceWrapperLoad( TextureBoss, "Commands/" + winCondition.BossActivationTexture );
        }
    }

    private IEnumerator CoroutineAnimateHide()
    {
        _isHiding = true;
        TweenHide.ResetToBeginning();

        yield return StartCoroutine( FENVIBEXTools.CoroutinePlayForward( TweenHide ) );

        Done();
    }
}
