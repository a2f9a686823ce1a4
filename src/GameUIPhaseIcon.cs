/*
 * Switches a phase icon between lit and dimmed sprites; when lit, it also shows startup particles
 * and plays a sound.
 */
using UnityEngine;

public class GameUIPhaseIcon : MonoBehaviour {
	public UISprite PhaseIcon;
	public ParticleSystem PhaseStartupParticles;

	public void SetPhaseIndicatorActive(bool isActive)
	{
		// Stripping "_Off" first stops the suffix from stacking: "X_Off" becomes "X", and then
		// "X_Off" again when inactive.
		string sprite = PhaseIcon.spriteName.Replace("_Off", string.Empty);

		if (!isActive) {
			sprite += "_Off";
			PhaseStartupParticles.gameObject.SetActive (false);
		} else {
			PhaseStartupParticles.gameObject.SetActive (true);
			AudioController.Play (SoundHookID.UI_Phase_Icon_LightUp);
		}

		PhaseIcon.spriteName = sprite;
	}
}
