/*
 * Applies a banner texture and tint to up to two assigned materials and clears them again when
 * this object is destroyed; after each change, a UnitEnterSwitcher on this object or a parent is
 * told to set up its materials.
 */
using UnityEngine;

public class SkirmishStronghold : MonoBehaviour {
	public Material MatBanner;
	public Material MatBannerTrans;

	/// <summary>
	/// Clearing the texture and resetting the tint to white keeps the runtime banner from staying
	/// on the referenced materials once this object is gone.
	/// </summary>
	void OnDestroy() {
		if (MatBanner != null) {
			MatBanner.mainTexture = null;
			MatBanner.SetColor("_TintColor", Color.white);
		}
		if (MatBannerTrans != null) {
			MatBannerTrans.mainTexture = null;
			MatBannerTrans.SetColor("_TintColor", Color.white);
		}
	}

	public void SetStrongholdTextureColoring(Texture2D texBanner, Color colTint) {
		if (MatBanner != null) {
			MatBanner.mainTexture = texBanner;
			MatBanner.SetColor("_TintColor", colTint);
		}
		if (MatBannerTrans != null) {
			MatBannerTrans.mainTexture = texBanner;
			MatBannerTrans.SetColor("_TintColor", colTint);
		}
		// if we have an enter switcher make sure to update
		UnitEnterSwitcher switcher = NGUITools.FindInParents<UnitEnterSwitcher>(gameObject);
		// This runs last so the switcher sees both materials already updated.
		if (switcher != null) {
			switcher.SetupMaterials();
		}
	}


}
