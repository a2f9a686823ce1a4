/*
 * Fades a darkening sprite in and out by tweening its alpha, and deactivates the object once a
 * fade-out finishes. While locked, show and hide calls do nothing; the immediate hide ignores the
 * lock.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Класс используется для затемнения игрового поля (при просмотре описаний и т.д.)
/// </summary>
public class GameUIDarkeningLayer : MonoBehaviour
{
    public UISprite     BG;
    public TweenAlpha   tweenVisible;
    private bool        _locked;        // На время анимационных FX просмотра больших динам. каменей, мы запрещаем что либо делать с темным фоном

    public bool IsActive
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
    }

    public bool IsLocked
    {
        get
        {
            return _locked;
        }
        set
        {
            _locked = value;
        }
    }

    public void ShowDarkening()
    {
        if (IsLocked)
        {
            return;
        }

        gameObject.SetActive(true);

        StopAnimations();

        // Starts from the sprite's current alpha, so a show that interrupts a fade-out continues
        // from its present opacity up to 0.5.
        FENVIBEXTools.StartTween(tweenVisible, BG.color.a, 0.5f);
    }

    public void HideDarkening()
    {
        if (IsLocked)
        {
            return;
        }

        if (IsActive)
        {
            StopAnimations();
            StartCoroutine(CoroutineHide());
        }
    }

    public void HideDarkeningImmediate()
    {
        // Skips both the lock check and the fade.
        gameObject.SetActive(false);
    }

    private IEnumerator CoroutineHide()
    {
        FENVIBEXTools.StartTween(tweenVisible, BG.color.a, 0f);

        // Polls each frame until the tween component is disabled, and only then deactivates the
        // object.
        while (tweenVisible.enabled)
        {
            yield return null;
        }

        gameObject.SetActive(false);
    }

    private void StopAnimations()
    {
        tweenVisible.enabled = false;

        // Also cancels a pending CoroutineHide, so a show that follows a hide is not deactivated
        // later.
        StopAllCoroutines();
    }
}
