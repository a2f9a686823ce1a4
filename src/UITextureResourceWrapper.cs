/*
 * Loading first unloads the widget's previous texture. The coroutine form loads at once and then
 * waits one frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a texture from Resources onto a UITexture, and releases it again.
/// </summary>
public static class UITextureResourceWrapper
{
	public static void ResourceWrapperLoad(UITexture texture, string resourcePath)
	{
		if (texture == null)
			return;

		ResourceWrapperUnload(texture);
		// If nothing is found at the path, Resources.Load gives null and the widget is left
		// without a texture.
		texture.mainTexture = Resources.Load<Texture2D>(resourcePath);
	}

	public static IEnumerator CoroutineResourceWrapperLoad(UITexture texture, string resourcePath)
	{
		ResourceWrapperLoad(texture, resourcePath);
		yield return null;
	}

	public static void ResourceWrapperUnload(UITexture texture)
	{
		if (texture == null || texture.mainTexture == null)
			return;

		Texture loaded = texture.mainTexture;
		texture.mainTexture = null;
		Resources.UnloadAsset(loaded);
	}
}
