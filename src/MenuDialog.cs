using System.Collections;
using UnityEngine;

/// <summary>
/// The base of the menu dialogs: a darkening behind, a scale tween on the dialog and its main picture.
/// </summary>
public class MenuDialog : MonoBehaviour
{
	public TweenAlpha TweenDarkening;
	public TweenScale TweenScale;
	public UITexture TextureMain;

	protected MenuStore.StoreItemID _idToLoad;

	public virtual void HideDialog()
	{
		if (!gameObject.activeInHierarchy)
			return;

		if (TweenDarkening != null) { TweenDarkening.PlayReverse(); }
		if (TweenScale != null) { TweenScale.PlayReverse(); }

		StartCoroutine(CoroutineHideDialog());
	}

	private IEnumerator CoroutineHideDialog()
	{
		while ((TweenDarkening != null && TweenDarkening.enabled) || (TweenScale != null && TweenScale.enabled))
		{
			yield return null;
		}

		if (TextureMain != null)
			UITextureResourceWrapper.ResourceWrapperUnload(TextureMain);

		gameObject.SetActive(false);
	}
}
