using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class EffectBase : MonoBehaviour
{
    protected static string kPrefabResourcePath = string.Empty;

    [HideInInspector]
    public Faction MyFaction;
    public EffectDestructionType DestructionMode;
    public virtual void OnDestroy()
    {
        // Fires once at destruction; clearing Done afterwards drops every handler's reference.
        Done(this);
        Done = null;
    }

    /// <summary>
    /// Event that fires when the effect has decided it is done.
    /// </summary>
    protected event System.Action<EffectBase> Done = delegate {};

    #region implementation::monobehaviour

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CoroutineDisplayEffect());
    }

    #endregion

    #region virtuals

    protected virtual IEnumerator CoroutineDisplayEffect()
    {
        if (DestructionMode.DestroyMode == EffectDestructionType.DestroyType.None)
            // persist!
            yield break;

        // Any mode other than None and Duration skips the wait and destroys at once.
        if (DestructionMode.DestroyMode == EffectDestructionType.DestroyType.Duration)
            // Basic common shared functionality. First implementation does a delay
            yield return new WaitForSeconds(DestructionMode.Seconds);

        // now close it all down.
        Destroy(gameObject);
    }

    #endregion

    #region statics

    public static IEnumerator CoroutineWaitForEffectCompletion(EffectBase effectToWaitOn)
    {
        var isDone = false;
        // Done fires only from OnDestroy, so call this before the effect is destroyed; otherwise
        // the loop never ends.
        effectToWaitOn.Done += obj => isDone = true;
        while (!isDone)
            yield return null;
    }

    #endregion
}
