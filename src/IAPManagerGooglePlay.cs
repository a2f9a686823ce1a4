/*
 * Connects the shared store flow to Google Play in-app billing. Startup subscribes handlers to the
 * GoogleIABManager events and starts initialization; shutdown unsubscribes them and unbinds the
 * service. Each coroutine sends a GoogleIAB request, sets a wait flag, and polls until the
 * matching handler clears that flag or more than 30 seconds of real time pass. Initialization
 * waits for the billing answer and then runs a restore, which queries the inventory, and the
 * inventory handler rebuilds product info and purchased state. Purchase and product-info retrieval
 * first re-run initialization when billing is not yet known to be supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class IAPManagerGooglePlay : IAPManager
{
	/// <summary>
	/// Google Play product ID for the Locust pack. The two conversion methods map only this ID, so
	/// any other pack gets an empty ID and any other product maps back to IAPPackID.None.
	/// </summary>
	private const String kLocustExpansion_GooglePlay = "app052";
	private const String kAndroidPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// Set only by the billing handlers and by CoroutineInitialize. Purchase and retrieval check it
	/// to decide whether to initialize again.
	/// </summary>
	private Boolean _isAndroidBillingSupported = false;
	/// <summary>
	/// Each wait flag is set before a request and cleared by the matching success or failure
	/// handler, or on timeout. The coroutine polling it stops once it turns false.
	/// </summary>
	private Boolean _waitBillingSupported = false;
	private Boolean _waitInformation = false;
	private Boolean _waitPurchase = false;

	////////////////////////////////////////////////////////////////////////////////
	//Override Functions////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	protected override void PlatformSpecificStartup()
	{
		//Register the Event Handlers
		GoogleIABManager.billingSupportedEvent += BillingSupportedHandler;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedHandler;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededHandler;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedHandler;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededHandler;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedHandler;
		// The handlers are registered before initialization starts, so the billing answer that
		// follows GoogleIAB.init reaches BillingSupportedHandler or BillingNotSupportedHandler.
		StartCoroutine(CoroutineInitialize());
	}

	protected override void PlatformSpecificShutdown()
	{
		//Unregister the Event Handlers
		GoogleIABManager.billingSupportedEvent -= BillingSupportedHandler;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedHandler;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededHandler;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedHandler;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededHandler;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedHandler;

		GoogleIAB.unbindService();
	}

	protected override IEnumerator CoroutinePlatformSpecificPurchase(IAPPackID toPurchaseID)
	{
		Debug.Log("Invoking Google Play purchase.");
		float startupTime = Time.realtimeSinceStartup;
		bool didTimeout = false;
		// If billing is not known to be supported, initialization is tried once more. A second
		// failure sets an unable-to-connect result and completes the purchase without contacting
		// the store.
		if (!_isAndroidBillingSupported)
		{
			yield return StartCoroutine(CoroutineInitialize());
			if (!_isAndroidBillingSupported)
			{
				_currentProcessingResult = new IAPResult(false,
				Localization.Get("UI_MenuStore_Status_UnableToConnectToStore"));
				CompletePurchase(toPurchaseID);
				yield break;
			}
		}
		_waitPurchase = true;
		GoogleIAB.purchaseProduct(ConvertIAPPackIDToAndroidProductID(toPurchaseID));
		startupTime = Time.realtimeSinceStartup;
		didTimeout = false;
		// Polls every 0.1 seconds until PurchaseSucceededHandler or PurchaseFailedHandler clears
		// _waitPurchase, or until more than 30 seconds of realtimeSinceStartup have passed.
		while (_waitPurchase && !didTimeout)
		{
			didTimeout = ((Time.realtimeSinceStartup - startupTime) > 30f);
			yield return new WaitForSeconds(0.1f);
		}

		// On timeout the result becomes a purchase-timeout message and the wait flag is reset.
		if (didTimeout)
		{
			_currentProcessingResult = new IAPResult(false,
			Localization.Get("UI_MenuStore_Status_PurchaseTimeout"));
			_waitPurchase = false;
			yield break;
		}
		// A failure may mean the pack is already owned. Purchased state is cleared, the full
		// inventory is queried again, and if that query marks this pack purchased, the result is
		// replaced with a success before completing.
		if (!_currentProcessingResult.isSuccess)
		{
			ClearPurchases();
			yield return StartCoroutine(CoroutinePlatformSpecificProductInfoRetrieval(GetAllPackIDs()));
			if (WasIAPPackPurchased(toPurchaseID))
			{
				_currentProcessingResult = new IAPResult(true, String.Empty);
			}
		}
		CompletePurchase(toPurchaseID);
	}

	protected override IEnumerator CoroutinePlatformSpecificRestore()
	{
		yield return StartCoroutine(CoroutinePlatformSpecificProductInfoRetrieval(GetAllPackIDs()));
		CompleteRestore();
	}

	protected override IEnumerator CoroutinePlatformSpecificProductInfoRetrieval(List<IAPPackID> packsToRetrieve)
	{
		if (!_isAndroidBillingSupported)
		{
			yield return StartCoroutine(CoroutineInitialize());
		}

		// The error is written into the existing result object instead of replacing it, so
		// _currentProcessingResult must already be non-null here.
		if (!_isAndroidBillingSupported)
		{
			_currentProcessingResult.isSuccess = false;
			_currentProcessingResult.errorResult =
			Localization.Get("UI_MenuStore_Status_UnableToConnectToStore");
			yield break;
		}

		_waitInformation = true;
		// Each pack is mapped to its Google Play ID, and a pack with no mapping adds an empty
		// string to the query.
		IEnumerable<String> productIds = packsToRetrieve.Select(packID => ConvertIAPPackIDToAndroidProductID(packID));
		GoogleIAB.queryInventory(productIds.ToArray());
		float startupTime = Time.realtimeSinceStartup;
		bool didTimeout = false;
		// Checks once per frame. Only QueryInventorySucceededHandler or
		// QueryInventoryFailedHandler clears the flag, and CompleteProductInfoRetrieval is reached
		// only through the success handler.
		while (_waitInformation && !didTimeout)
		{
			didTimeout = ((Time.realtimeSinceStartup - startupTime) > 30f);
			yield return null;
		}
		if (didTimeout)
		{
			_waitInformation = false;
			yield break;
		}
	}

	////////////////////////////////////////////////////////////////////////////////
	//Internal Event Handlers///////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	private void BillingSupportedHandler()
	{
		// Clearing _waitBillingSupported releases the polling loop in CoroutineInitialize, which
		// then runs a restore. This handler also starts its own inventory query.
		_isAndroidBillingSupported = true;
		_waitBillingSupported = false;
		StartCoroutine(CoroutinePlatformSpecificProductInfoRetrieval(GetAllPackIDs()));
	}

	private void BillingNotSupportedHandler(String error)
	{
		_isAndroidBillingSupported = false;
		_waitBillingSupported = false;
	}

	private void QueryInventorySucceededHandler(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		foreach (GoogleSkuInfo curGoogleSku in skus)
		{
			Debug.Log("Query Returned: " + curGoogleSku);
			// Any existing entry with the same pack ID is dropped before the new one is added, so
			// repeated queries keep one info entry per pack.
			_infoProducts.RemoveAll(toRemove => toRemove.id == ConvertAndroidProductIDToIAPPackID(curGoogleSku.productId));
			String trimmedTitle = TrimGooglePlayProductTitle(curGoogleSku.title);
			var curInfo = new IAPProductInfo(ConvertAndroidProductIDToIAPPackID(curGoogleSku.productId), trimmedTitle, curGoogleSku.price);
			_infoProducts.Add(curInfo);
		}

		foreach (GooglePurchase purchase in purchases)
		{
			// Any purchase state other than Purchased marks the pack as not purchased.
			if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				SetExpansionPurchased(ConvertAndroidProductIDToIAPPackID(purchase.productId));
			}
			else
			{
				SetExpansionNotPurchased(ConvertAndroidProductIDToIAPPackID(purchase.productId));
			}
		}

		// Clearing the flag ends the polling loop in
		// CoroutinePlatformSpecificProductInfoRetrieval.
		_waitInformation = false;
		CompleteProductInfoRetrieval();
	}

	private void QueryInventoryFailedHandler(String error)
	{
		// Only releases the waiting coroutine. Product info and purchase state stay unchanged, and
		// completion is not reported.
		_waitInformation = false;
	}

	private void PurchaseSucceededHandler(GooglePurchase purchase)
	{
		_waitPurchase = false;
		// The product Google returns is marked purchased at once, mapped through the same ID
		// conversion as the inventory.
		SetExpansionPurchased(ConvertAndroidProductIDToIAPPackID(purchase.productId));
	}

	private void PurchaseFailedHandler(String error, Int32 failCode)
	{
		Debug.Log(String.Format("Purchase Failed: {0} Code: {1}", error, failCode));
		// The error and code are only logged, not stored. Clearing the flag releases the purchase
		// loop.
		_waitPurchase = false;
	}

	////////////////////////////////////////////////////////////////////////////////
	//Internal Functions////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////////////////
	private IEnumerator CoroutineInitialize()
	{
		_waitBillingSupported = true;
		float startupTime = Time.realtimeSinceStartup;
		bool didTimeout = false;
		// Reset before init, so only a fresh BillingSupportedHandler call can set it true.
		_isAndroidBillingSupported = false;
		GoogleIAB.init(kAndroidPublicKey);
		while (_waitBillingSupported && !didTimeout)
		{
			didTimeout = ((Time.realtimeSinceStartup - startupTime) > 30f);
			yield return null;
		}
		// A timeout leaves billing unsupported and skips the restore.
		if (didTimeout)
		{
			_isAndroidBillingSupported = false;
			_waitBillingSupported = false;
			yield break;
		}
		// Once a billing answer has arrived, the restore coroutine is run to completion.
		yield return StartCoroutine(CoroutinePlatformSpecificRestore());
	}

	private static String ConvertIAPPackIDToAndroidProductID(IAPPackID toConvert)
	{
		switch (toConvert)
		{
			case IAPPackID.Locust:
				return kLocustExpansion_GooglePlay;
			default:
				return String.Empty;
		}
	}

	private static IAPPackID ConvertAndroidProductIDToIAPPackID(String androidProductID)
	{
		if (androidProductID == kLocustExpansion_GooglePlay)
		{
			return IAPPackID.Locust;
		}
		return IAPPackID.None;
	}

	private static String TrimGooglePlayProductTitle(String googlePlayProductTitle)
	{
		// Strips the fixed parenthesized name in the pattern from store titles, together with the
		// whitespace on either side. A title without it passes through unchanged.
		return Regex.Replace(googlePlayProductTitle, @"\s*[(]Elder Sign: Omens[)]\s*", String.Empty);
	}
}
