/*
 * Plain text notification. It re-anchors its label, waits one frame, then fades, scales and slides
 * in, and calls Done when the slide ends. Its stacking height is the label height plus the slide
 * distance.
 */
using UnityEngine;
using System.Collections;


public class GameUINotificationText : GameUINotificationBase
{
    public UILabel       LblNotificationText;
    public TweenPosition TweenVisiblePos;
    public TweenAlpha    TweenVisibleAlpha;
    public TweenScale    TweenVisibleScale;

    public override float GetNotificationHeight()
    {
        // Example: a label 40 high sliding from y 0 to y 30 gives 70.
        return LblNotificationText.height + Mathf.Abs( TweenVisiblePos.to.y - TweenVisiblePos.from.y );
    }

    public void ShowText( string notification )
    {
        Show();
        LblNotificationText.text = notification;

        // A repeated ShowText restarts the animation from the beginning.
        StopAllCoroutines();
        StartCoroutine( CoroutineShowText() );
    }

    private IEnumerator CoroutineShowText()
    {
        if(!gameObject.activeInHierarchy)
        { yield break; }

        LblNotificationText.UpdateAnchors();
        yield return null;

        FENVIBEXTools.ResetPlayForward( TweenVisibleAlpha );
        FENVIBEXTools.ResetPlayForward( TweenVisibleScale );
        TweenVisiblePos.ResetToBeginning();

        yield return StartCoroutine( FENVIBEXTools.CoroutinePlayForward( TweenVisiblePos ) );

        Done();
    }
}
