/*
 * Shows a store entry's small button texture for a store item id, hides the entry for the default
 * id, and passes clicks to a replaceable callback.
 */
using UnityEngine;

using System;



public class MenuStoreItem : MonoBehaviour
{
	public UITexture TexSmallButton;



	private MenuStore.StoreItemID _model;
	public MenuStore.StoreItemID Model { get { return this._model; } }

	private IAPManager.IAPProductInfo _productInfo;
	public IAPManager.IAPProductInfo ProductInfo
	{
		get { return this._productInfo; }
		set { this._productInfo = value; }
	}



	private void OnDestroy ()
	{
		this.Clicked = null;
	}



	public void LoadStoreItem (MenuStore.StoreItemID id)
	{
		// The default id hides the entry and returns early, leaving the previous model and texture
		// in place.
		if (id == default(MenuStore.StoreItemID)) {
			this.gameObject.SetActive(false);
			return;
		}
		else {
			this.gameObject.SetActive(true);
		}

		this._model = id;
		UITextureResourceWrapper.ResourceWrapperLoad(this.TexSmallButton, string.Format("Store/{0}-small", id));
	}

	public void Unload ()
	{
		if (this.TexSmallButton != null)
			UITextureResourceWrapper.ResourceWrapperUnload(this.TexSmallButton);
	}



	/// <summary>
	/// Starts as an empty handler, so OnClick can call it before any listener is assigned.
	/// </summary>
	public Action<MenuStoreItem> Clicked = a => {};
	private void OnClick ()
	{
		this.Clicked(this);
	}
}
