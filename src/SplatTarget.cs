/*
 * Places a pooled splat object at every point where a particle from this object's particle system
 * hits something. A coroutine hides each splat one second later and returns it to a queue for
 * reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplatTarget : MonoBehaviour {
	public GameObject bloodSplat;
	public Queue<GameObject> splatPool = new Queue<GameObject>();

	/// <summary>
	/// Starts with room for 16 events and only grows when the particle system reports more. It
	/// never shrinks.
	/// </summary>
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];

	void OnParticleCollision(GameObject other) {
		int count = particleSystem.safeCollisionEventSize;
		if (collisionEvents.Length < count) {
			collisionEvents = new ParticleSystem.CollisionEvent[count];
		}

		// Only the first safeLength entries are filled for this collision.
		int safeLength = particleSystem.GetCollisionEvents(other, collisionEvents);
		for (int i=0; i<safeLength; i++) {
			GameObject targetSplat = GetSplat();
			targetSplat.transform.position = collisionEvents[i].intersection;
			StartCoroutine(CoroutineSplatLogic(targetSplat));
		}
	}

	private IEnumerator CoroutineSplatLogic(GameObject targetSplat) {
		yield return new WaitForSeconds(1f);
		ReturnSplat(targetSplat);
	}


	private GameObject GetSplat() {
		GameObject ret = null;

		// For example, three hits within one second with an empty pool create three splats, and
		// later hits reuse them.
		if (splatPool.Count == 0) {
			ret = Instantiate(bloodSplat) as GameObject;
			// move it to be our child
			ret.transform.parent = transform;
		} else {
			ret = splatPool.Dequeue();
		}

		ret.SetActive(true);

		return ret;
	}
	private void ReturnSplat(GameObject retItem) {
		retItem.SetActive(false);
		splatPool.Enqueue(retItem);
	}

}
