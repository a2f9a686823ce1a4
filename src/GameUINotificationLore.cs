/*
 * Notification for a lore card. Show fills the faction background, the phase icon, the lower-cased
 * title and a description chosen for the local player or the enemy, then fades in and by default
 * hides itself after four seconds. Hide plays the fade in reverse and then calls Done, and
 * _isHiding blocks repeated hides.
 */
using System;
using UnityEngine;
using System.Collections;

public class GameUINotificationLore : GameUINotificationBase
{
    public TweenAlpha   TweenVisible;

    public UITexture    TexBG;
    public UITexture    TexLorePic;
    public UISprite     SpritePhase;
    public UILabel      LblNotificationText;
    public UILabel      LblLoreTitle;
    public UILabel      LblLoreDescription;

    private bool        _isHiding;

    void OnDestroy()
    {
        if(TexLorePic != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload( TexLorePic );
        }

        if(TexBG != null)
        {
            UITextureResourceWrapper.ResourceWrapperUnload( TexBG );
        }
    }
    public override float GetNotificationHeight()
    {
        // Fixed height used by the notification area when stacking.
        return 220.0f;
    }

    public void Show( LoreCardBase loreCard, string notification, bool isLocalPlayer, Faction bgFaction, bool autoDismiss = true )
    {
        Show();
        // Cancels a pending auto-dismiss or hide from an earlier card, so the new card gets its
        // full four seconds.
        StopAllCoroutines();
        _isHiding = false;
        TweenVisible.PlayForward();
        LblNotificationText.text    = notification;

        GameUILoreDialog.LoadLoreBGTexture( TexBG, bgFaction );
        
        SpritePhase.spriteName      = loreCard.PhaseSpriteIcon;
        // The local player sees the player description; anyone else sees the enemy description.
        LblLoreDescription.text     = isLocalPlayer ? LoreCardBase.GetPlayerLoreDescription( loreCard.ID ) : LoreCardBase.GetEnemyLoreDescription( loreCard.ID );
        UITextureResourceWrapper.ResourceWrapperLoad( TexLorePic, LoreCardBase.GetLoreMediumImageResourcePath( loreCard.ID ) );
        LblLoreTitle.text = LoreCardBase.GetLoreName( loreCard.ID ).ToLower();

        if(autoDismiss)
        {
            StartCoroutine( CoroutineAutoDismissDialog( 4 ) );
        }
    }

    public void Hide()
    {
        // Also skipped when inactive, since Unity cannot start a coroutine on an inactive object.
        if(_isHiding || !gameObject.activeInHierarchy)
        {
            return;
        }

        _isHiding = true;
        StartCoroutine( CoroutineHideDialog() );
    }

    private IEnumerator CoroutineAutoDismissDialog( float dur )
    {
        yield return new WaitForSeconds( dur );

        Hide();
    }

    private IEnumerator CoroutineHideDialog()
    {
        yield return StartCoroutine( FENVIBEXTools.CoroutinePlayReverse( TweenVisible ) );

        Done();
    }
}
