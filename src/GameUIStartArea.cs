using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manages the display of UI elements during the gameplay start area.
/// </summary>
[AddComponentMenu("_Project/GameUI/StartArea")]
public class GameUIStartArea : MonoBehaviour
{
    /// <summary>
    /// The label containing the name of the location.
    /// </summary>
    public UILabel LabelLocationName;

    /// <summary>
    /// The tween used to fade the name of the location in/out.
    /// </summary>
    public TweenAlpha TweenName;

    /// <summary>
    /// The game object used to capture user input.
    /// </summary>
    public GameObject InteractionArea;

    /// <summary>
    /// The empty default handler lets UserTapped() run with no subscribers.
    /// </summary>
    public event System.Action UserTapped = () => { };

    /// <summary>
    /// Sets the interaction global based on the passed in parameter.
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    public void SetGlobalInteraction(bool isActive)
    {
        InteractionArea.gameObject.SetActive(isActive);
    }

    public void OnUserInteraction()
    {
        UserTapped();
    }

    /// <summary>
    /// Shows the location name for a set amount of time.
    /// </summary>
    public void ShowLocationName(string locName)
    {
        LabelLocationName.text = locName;
        
        StopCoroutine("CoroutineHideName");
        // Started by name so HideLocationName can stop it with StopCoroutine(string).
        StartCoroutine("CoroutineShowName");
    }

    public void HideLocationName()
    {
        // Stops the pending automatic hide so it does not run a second hide after a manual one.
        StopCoroutine("CoroutineShowName");
        StartCoroutine("CoroutineHideName");
        
        
    }

    IEnumerator CoroutineShowName()
    {
        TweenName.gameObject.SetActive(true);
        TweenName.PlayForward();

        // The name stays up for 3 seconds from the start of the fade-in.
        yield return new WaitForSeconds(3f);

        HideLocationName();

        
    }

    IEnumerator CoroutineHideName()
    {
        yield return StartCoroutine(FENVIBEXTools.CoroutinePlayReverse(TweenName));
        // The object is deactivated only after the reverse fade has finished.
        TweenName.gameObject.SetActive(false);
    }
}
