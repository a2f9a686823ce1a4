/*
 * Runs the store dialog for one expansion pack. ShowDialog records the pack and store item,
 * subscribes to IAPManager's purchase and product-info events, shows the waiting indicator, loads
 * the store image and requests product information. When information for the matching pack
 * arrives, ShowContent fills in the price, swaps the buy button for the bought label if the pack
 * was already purchased, and reloads the image. BuyExpansion starts a purchase, and a successful
 * result sets the unlock flag, raises Purchased and refreshes the content the same way. HideDialog
 * unsubscribes and resets the pack id, so handlers stop firing until the next ShowDialog.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// On initialization, sub-class is expected to request price from IAPManager and update button accordingly.
/// </summary>
public class MenuDialogExpansion : MenuDialog 
{

	public GameUIColorButton	ButtonBuyExpansion;
	public UILabel				LabelBoughtExpansion;
	public Animator				WaitingIndicator;

	public UILabel				SteamText;

	//------------------------------------------------------------

	private IAPManager.IAPPackID	_iapPackID;

	//------------------------------------------------------------
	
	public event DialogDonePurchasingDelegate Purchased;
	/// <summary>
	/// Purchased fires only after a successful purchase, carrying this dialog and the pack id that
	/// was current when the result arrived.
	/// </summary>
	public delegate void DialogDonePurchasingDelegate(MenuDialogExpansion dialog, IAPManager.IAPPackID packID);

	public void ShowDialog( MenuStore.StoreItemID idToLoad, IAPManager.IAPPackID iapPackId )
	{
		_iapPackID = iapPackId;
		_idToLoad	= idToLoad;
		
		// Register unsubscribes before subscribing, so calling ShowDialog again does not attach
		// the handlers twice.
		Register();
		WaitingIndicator.gameObject.SetActive( true );
		WaitingIndicator.applyRootMotion = true;
		SteamText.gameObject.SetActive( false );
		
		gameObject.SetActive(true);
		
		if( TextureMain != null )
		{									
			// For a store item X the path is "Store/X-large", or "Store/X-large-postpurchase" once
			// UnlockedDLC1 is set; ShowContent later reloads it based on IAPManager's purchase
			// record instead.
			UITextureResourceWrapper.ResourceWrapperLoad( TextureMain, string.Format("Store/{0}-large{1}", _idToLoad, IAPController.UnlockedDLC1?"-postpurchase":string.Empty));
			
		}
		
		if( TweenDarkening != null ){ TweenDarkening.PlayForward(); }
		if(this.TweenScale != null) { this.TweenScale.PlayForward(); }
		// The answer comes back through OnProductInfoReceived, which is what hides the waiting
		// indicator again.
		IAPManager.Instance.GetAllProductInformation();
	}
	
	public override void HideDialog ()
	{
		Unregister();
		
		
		// With the id at None, BuyExpansion matches no case until ShowDialog sets a pack again.
		_iapPackID = IAPManager.IAPPackID.None;		
		base.HideDialog ();
	}	

	// Button Message
	public void BuyExpansion()
	{
		// Only the Locust pack starts a purchase; any other id does nothing and leaves the
		// indicator untouched.
		switch (_iapPackID)
		{
		case IAPManager.IAPPackID.Locust:
            {
                WaitingIndicator.gameObject.SetActive(true);
                WaitingIndicator.applyRootMotion = true;
                DebugBehaviour.Log("Purchasing IAP pack ...");
                IAPManager.Instance.PurchaseIAPPack(IAPManager.IAPPackID.Locust);
            }
			break;
		}
	}

    void UnlockContent()
    {
        switch (_iapPackID)
        {
            case IAPManager.IAPPackID.Locust:
                {
                    // This flag is what ShowDialog checks when choosing the post-purchase image.
                    IAPController.UnlockedDLC1 = true;
                    break;
                }
        }

    }

	void OnPurchasingComplete ( IAPManager.IAPResult result )
	{
		// A null result is treated the same as a failed purchase.
		if ( result != null && result.isSuccess )
		{
			DebugBehaviour.Log("Purchased SUCCESS !");
			AudioController.Play(SoundHookID.Ability_Catalyst_Daqan);
            UnlockContent();
			
			// Listeners are notified before the refresh; ShowContent gets a null price, so the
			// button falls back to the plain purchase text.
			if( Purchased != null ) { Purchased(this, _iapPackID); }
			ShowContent(_iapPackID, null);
		}
		else
		{
			DebugBehaviour.LogWarning("ERROR Could not purchase !");
		}
		// The indicator is hidden on both success and failure.
		WaitingIndicator.gameObject.SetActive( false );
		WaitingIndicator.applyRootMotion = false;
	}

    void OnProductInfoReceived(IAPManager.IAPResult result, List<IAPManager.IAPProductInfo> infos)
	{
		// Only the first entry whose id matches the current pack is used; if none matches, the
		// indicator stays visible and the button keeps its old text.
		if ( result != null && result.isSuccess && infos.Count > 0 )
		{
			for ( int i=0; i<infos.Count; i++)
			{
				if ( infos[i] != null && infos[i].id == _iapPackID  )
				{
					ShowContent( infos[i].id, infos[i].price );
					break;
				}
			}
		}

	}
	
	
	void ShowContent( IAPManager.IAPPackID packID , string price)
	{
		// would prefer to check on receiving purchasing result, since it's more accurate, but
		// purchasing result doesn' tell whether it's bought or not.
		bool wasPurchased = IAPManager.Instance.WasIAPPackPurchased(packID);
		
		WaitingIndicator.gameObject.SetActive( false );
		WaitingIndicator.applyRootMotion = false;
		
		if (LabelBoughtExpansion != null)
		{
			LabelBoughtExpansion.gameObject.SetActive( wasPurchased );
		}
		if (ButtonBuyExpansion != null)
		{
			// A null or empty price gives the plain purchase text; otherwise the price is passed
			// to string.Format with the localized template.
			if (!string.IsNullOrEmpty(price))
			{
				ButtonBuyExpansion.LblButton.text = string.Format(Localization.Get("UI_MenuStore_PurchasePrice"), price);
			}
			else
			{
				ButtonBuyExpansion.LblButton.text = Localization.Get("UI_MenuStore_Purchase");
			}
			// The buy button and the bought label are always shown in opposite states.
			ButtonBuyExpansion.gameObject.SetActive( !wasPurchased );
		}
		
		if (this.TextureMain != null)
		{			
			UITextureResourceWrapper.ResourceWrapperLoad(TextureMain, string.Format("Store/{0}-large{1}", _idToLoad, (wasPurchased)?"-postpurchase":string.Empty));			
		}
	}

    #region Event Registration
    void Register()
    {
        // Removing a handler that was never added does nothing in C#, so this keeps at most one
        // subscription of each.
        Unregister();
        IAPManager.Instance.purchasingComplete += OnPurchasingComplete;
        IAPManager.Instance.productInfoReceived += OnProductInfoReceived;
    }

    void Unregister()
    {
        IAPManager.Instance.purchasingComplete -= OnPurchasingComplete;
        IAPManager.Instance.productInfoReceived -= OnProductInfoReceived;
    }
    #endregion
}
