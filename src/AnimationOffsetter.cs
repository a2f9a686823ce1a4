/*
 * Each time the object is enabled, restarts the Animator's current layer-0 state at a random
 * point.
 */
using UnityEngine;


public class AnimationOffsetter : MonoBehaviour {
    public float animDurationLength = 0.0f;
    
    // Use this for initialization
    void OnEnable()
    {
        Animator anim = this.gameObject.GetComponent<Animator>();
        AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
        // The third argument is normalized time, so with the default 0 the state always restarts
        // from its beginning.
        anim.Play(state.nameHash,0,Random.Range(0.0f,animDurationLength));
    }
}
