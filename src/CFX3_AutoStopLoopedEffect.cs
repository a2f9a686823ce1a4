/*
 * Counts down effectDuration seconds from each enable, then stops the particle system along with
 * its children and disables any CFX3_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour {
	public float effectDuration = 2.5f;
	
	private float _timeLeft;
	void OnEnable() {
		_timeLeft = effectDuration;
	}
	void Update() {
		
		// Once the timer drops to zero or below it is never decremented again, so the stop runs
		// only once per enable.
		if( _timeLeft > 0 ) {
			_timeLeft-= Time.deltaTime;
			
			if( _timeLeft <= 0 ) {
				particleSystem.Stop(true);
	            CFX3_Demo_Translate script = gameObject.GetComponent<CFX3_Demo_Translate>();
	            if (script != null)
	            {
	                script.enabled = false;
	            }
			}
		}
	}
}
