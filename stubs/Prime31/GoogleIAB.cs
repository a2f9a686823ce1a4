// Stand-in for the Prime31 Google Play billing plug-in: the store, which never takes payment; it answers at once through GoogleIABManager.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GoogleIAB
{
	const string kCatalogueFile = "Prime31/GooglePlayCatalogue.txt";
	const int kResultItemUnavailable = 4;
	const int kResultError = 6;

	static readonly HashSet<string> _recordedPurchases = new HashSet<string>();
	static bool _bound;

	public static void init(string publicKey)
	{
		// The publicKey is ignored, and billing counts as supported only if the catalogue file
		// exists; the real plug-in binds Google Play's billing service and answers later through
		// GoogleIABManager.
		_bound = LoadCatalogue() != null;
		if (_bound)
			GoogleIABManager.RaiseBillingSupported();
		else
			GoogleIABManager.RaiseBillingNotSupported("Billing service unavailable");
	}

	public static void unbindService() { _bound = false; }

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> catalogue = _bound ? LoadCatalogue() : null;
		if (catalogue == null)
		{
			GoogleIABManager.RaiseQueryInventoryFailed("Billing service not bound");
			return;
		}
		List<string> wanted = new List<string>(skus ?? new string[0]);
		List<GoogleSkuInfo> found = catalogue.FindAll(sku => wanted.Contains(sku.productId));
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (GoogleSkuInfo sku in found)
		{
			// Only purchases recorded by RecordPurchaseForTest count as owned, whereas the real
			// store reports the account's own purchases.
			if (_recordedPurchases.Contains(sku.productId))
				purchases.Add(new GooglePurchase { productId = sku.productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		}
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, found);
	}

	public static void purchaseProduct(string productId)
	{
		List<GoogleSkuInfo> catalogue = _bound ? LoadCatalogue() : null;
		if (catalogue == null || !catalogue.Exists(sku => sku.productId == productId))
			GoogleIABManager.RaisePurchaseFailed("Item unavailable: " + productId, kResultItemUnavailable);
		else if (_recordedPurchases.Contains(productId))
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		else
			GoogleIABManager.RaisePurchaseFailed("Payment is not taken by this store", kResultError);
	}

	// Stand-in only: a test records a purchase of the product; nothing in the program calls this.
	public static void RecordPurchaseForTest(string productId) { _recordedPurchases.Add(productId); }

	// Stand-in only: forgets the recorded purchases.
	public static void ResetForTest() { _recordedPurchases.Clear(); _bound = false; }

	// Lines "product id | title | price | description"; null when the file is missing.
	static List<GoogleSkuInfo> LoadCatalogue()
	{
		string path = Path.Combine(AppContext.BaseDirectory, kCatalogueFile);
		if (!File.Exists(path))
		{
			Debug.LogError("GoogleIAB: no catalogue at " + path);
			return null;
		}
		List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
		foreach (string line in File.ReadAllLines(path))
		{
			string[] fields = line.Split('|');
			if (line.TrimStart().StartsWith("#") || fields.Length < 4)
				continue;
			skus.Add(new GoogleSkuInfo { productId = fields[0].Trim(), title = fields[1].Trim(), price = fields[2].Trim(), description = fields[3].Trim() });
		}
		return skus;
	}
}
