/*
 * Switches its object off once its ParticleSystem stops playing. A coroutine, started on each
 * enable, checks for this once per frame.
 */
using UnityEngine;
using System.Collections;

public class DeactivateParticleWhenDone : MonoBehaviour {
	
	ParticleSystem Particles;
	
	void Awake() 
	{ 
		// This is cached in Awake so OnEnable can skip the wait when there is no ParticleSystem.
		Particles = GetComponent<ParticleSystem>();
	}
	void OnEnable() 
	{ 
		if (Particles != null)
		{
			StartCoroutine(CoroutineWaitForParticlesDone());
		}
	}
	
	IEnumerator CoroutineWaitForParticlesDone() 
	{
		while(Particles.isPlaying)
		{
			yield return null;
		}
		
		this.gameObject.SetActive(false);
	}
}
