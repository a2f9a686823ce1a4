/*
 * Replaces a unit's death animation with a crumble: on Death it spawns an effect, keeps the
 * animator on and plays the Death state, and its crumble handlers swap the whole skinned mesh for
 * a set of pieces and then stop the animator. Going from Death back to Idle restores the whole
 * mesh.
 */
using UnityEngine;

public class RuneGolemSingleAnimController : UnitSingleAnimController {
    public SkinnedMeshRenderer WholeRuneGolem;
    public GameObject PiecesParent;

    private bool _isCrumbling;


    protected override void Initialize() {
        base.Initialize();
        // Pieces stay hidden until a crumble begins, so only the whole mesh shows.
        PiecesParent.SetActive(false);
    }

    public override void PlayAnimation(UnitAnimationState animToPlay) {
        if (!gameObject.activeInHierarchy) return;

        // The check reads _currentState before the base class moves it to Idle, so the whole mesh
        // and the animator are only restored when leaving Death.
        if (_currentState == UnitAnimationState.Death && animToPlay == UnitAnimationState.Idle) {
            PiecesParent.SetActive(false);
            WholeRuneGolem.gameObject.SetActive(true);
            _isCrumbling = false;
            _animator.enabled = true;
        }

        if (animToPlay == UnitAnimationState.Death) {
            PlayCrumbleDeath();
        } else {
            base.PlayAnimation(animToPlay);
        }
    }

    private void PlayCrumbleDeath() {
        _isCrumbling = true;
        SetIdleState(false);
        EffectFactory.Create(EffectType.RuneGolemDeath, PiecesParent.transform.position);
        _animator.enabled = true;
        PlayAnimationMecanim(UnitAnimationState.Death);
    }

    private void OnCrumbleStart() {
        WholeRuneGolem.gameObject.SetActive(false);
        PiecesParent.SetActive(true);
    }

    private void OnCrumbleFinished() {
        // Freezes the pieces in their last pose, but only while a crumble is still under way. A
        // return to Idle clears the flag, so a late call then leaves the animator running.
        if (_isCrumbling) _animator.enabled = false;
    }
}
