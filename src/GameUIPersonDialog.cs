/*
 * Advisor speech bubble. Show loads a portrait from a path built from the person type and faction,
 * sets the text and fades in; Hide fades out and then deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class GameUIPersonDialog : MonoBehaviour
{
    public TweenAlpha   TweenVisible;
    public UITexture    TexPerson;
    public UILabel      LblDialogue;

    // -------------------
    // Public Methods
    // -------------------

    public void Show(string personType, string speech, Faction faction)
    {
        // Show leader picture
        UITextureResourceWrapper.ResourceWrapperLoad( TexPerson, string.Format( @"Campaign/Advisors/{0}_{1}", personType, faction ) );
        gameObject.SetActive(true);

        LblDialogue.text = speech;

        // Stops a pending hide so it cannot deactivate the bubble just shown.
        StopAllCoroutines();
        FENVIBEXTools.ResetPlayForward( TweenVisible );
    }

    public void Hide()
    {
        // Skipped when inactive, since a coroutine cannot start on an inactive object.
        if(gameObject.activeInHierarchy)
        {
            StartCoroutine( CoroutineHide() );
        }
    }

    private IEnumerator CoroutineHide()
    {
        yield return StartCoroutine( FENVIBEXTools.CoroutinePlayReverse( TweenVisible ) );

        gameObject.SetActive( false );
    }
}
