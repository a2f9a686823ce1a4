/*
 * Swaps the shared material on child mesh renderers when an object tagged as a unit enters or
 * leaves the trigger. The coroutine fades the occupied material's alpha toward a target value,
 * then either switches back to the empty material or restores the occupied alpha.
 */
using UnityEngine;
using System.Collections;

public class ToggleMaterialUnitEnter : MonoBehaviour {
	private const float kAnimDur = 0.3f;
	public Material MaterialEmpty;
	public Material MaterialOccupied;
	public float OccupiedAlpha;

	private MeshRenderer[] _renderers;

	private void Awake() {
		// This edits the material asset itself, so every renderer using it gets this alpha.
		MaterialOccupied.SetFloat("_AlphaVal", OccupiedAlpha);
		_renderers = GetComponentsInChildren<MeshRenderer>(true);
	}

	public void SetMaterial(Material newMat) {
		foreach (MeshRenderer r in _renderers) {
			// Disabled renderers keep their current material.
			if (r.enabled && r.sharedMaterial != newMat) {
				r.sharedMaterial = newMat;
			}
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (other.CompareTag(UnitController.kTag)) {
			SetMaterial(MaterialOccupied);
		}
	}
	private void OnTriggerExit(Collider other) {
		if (other.CompareTag(UnitController.kTag)) {
			SetMaterial(MaterialEmpty);
		}
	}

	protected IEnumerator CoroutineTransitionAlphaTo(float finalVal) {
		SetMaterial(MaterialOccupied);

		float startAlpha = MaterialOccupied.GetFloat("_AlphaVal");
		float animStart = Time.time;
		float per = 0f;
		while (per < 1f) {
			// For example, fading from 0.4 to 1 gives 0.7 at 0.15 s.
			per = (Time.time - animStart) / kAnimDur;
			MaterialOccupied.SetFloat("_AlphaVal", startAlpha + ((finalVal-startAlpha)*per));
			yield return null;
		}

		// A target of about 1 counts as fully faded, so the empty material comes back.
		if (finalVal >= .99f) {
			SetMaterial(MaterialEmpty);
		} else {
			MaterialOccupied.SetFloat("_AlphaVal", OccupiedAlpha);
		}
	}
}
