using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-app store: product information, purchases and their record. A platform subclass talks to
/// the platform's billing service; a pack counts as bought only when that service reports it in
/// this run.
/// </summary>
public abstract class IAPManager : MonoBehaviour
{
	public enum IAPPackID
	{
		None,
		Locust
	}

	public class IAPResult
	{
		public bool isSuccess;
		public string errorResult;

		public IAPResult(bool isSuccess, string errorResult)
		{
			this.isSuccess = isSuccess;
			this.errorResult = errorResult;
		}
	}

	public class IAPProductInfo
	{
		public IAPPackID id;
		public string title;
		public string price;

		public IAPProductInfo(IAPPackID id, string title, string price)
		{
			this.id = id;
			this.title = title;
			this.price = price;
		}
	}

	private static IAPManager _instance;

	public static IAPManager Instance
	{
		get { return _instance; }
	}

	public event Action<IAPResult> purchasingComplete = delegate {};
	public event Action<IAPResult, List<IAPProductInfo>> productInfoReceived = delegate {};

	protected List<IAPProductInfo> _infoProducts = new List<IAPProductInfo>();
	protected IAPResult _currentProcessingResult = new IAPResult(true, string.Empty);
	protected HashSet<IAPPackID> _purchasedPacks = new HashSet<IAPPackID>();

	private bool _isPurchaseCompleted;
	private bool _isProductInfoCompleted;

	protected abstract void PlatformSpecificStartup();
	protected abstract void PlatformSpecificShutdown();
	protected abstract IEnumerator CoroutinePlatformSpecificPurchase(IAPPackID toPurchaseID);
	protected abstract IEnumerator CoroutinePlatformSpecificRestore();
	protected abstract IEnumerator CoroutinePlatformSpecificProductInfoRetrieval(List<IAPPackID> packsToRetrieve);

	protected virtual void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(this);
			return;
		}
		_instance = this;

		LoadPurchasedReceipts();
	}

	protected virtual void Start()
	{
		PlatformSpecificStartup();
	}

	protected virtual void OnDestroy()
	{
		if (_instance != this)
			return;

		PlatformSpecificShutdown();
		_instance = null;
	}

	public void GetAllProductInformation()
	{
		StartCoroutine(CoroutineGetAllProductInformation());
	}

	public void PurchaseIAPPack(IAPPackID toPurchaseID)
	{
		StartCoroutine(CoroutinePurchase(toPurchaseID));
	}

	public bool WasIAPPackPurchased(IAPPackID packID)
	{
		return _purchasedPacks.Contains(packID);
	}

	private IEnumerator CoroutineGetAllProductInformation()
	{
		_currentProcessingResult = new IAPResult(true, string.Empty);
		_isProductInfoCompleted = false;

		yield return StartCoroutine(CoroutinePlatformSpecificProductInfoRetrieval(GetAllPackIDs()));

		// A request that the platform left unanswered (no store, a timeout) is answered here.
		if (!_isProductInfoCompleted)
		{
			if (_currentProcessingResult.isSuccess)
				_currentProcessingResult = new IAPResult(false, Localization.Get("UI_MenuStore_Status_UnableToConnectToStore"));
			CompleteProductInfoRetrieval();
		}
	}

	private IEnumerator CoroutinePurchase(IAPPackID toPurchaseID)
	{
		// A purchase fails unless the platform reports it done.
		_currentProcessingResult = new IAPResult(false, Localization.Get("UI_MenuStore_Status_PurchaseFailed"));
		_isPurchaseCompleted = false;

		yield return StartCoroutine(CoroutinePlatformSpecificPurchase(toPurchaseID));

		if (!_isPurchaseCompleted)
			CompletePurchase(toPurchaseID);
	}

	/// <summary>
	/// A platform that keeps its own record of bought packs loads it here.
	/// </summary>
	protected virtual void LoadPurchasedReceipts()
	{
	}

	protected List<IAPPackID> GetAllPackIDs()
	{
		List<IAPPackID> packIDs = new List<IAPPackID>();
		foreach (IAPPackID packID in Enum.GetValues(typeof(IAPPackID)))
		{
			if (packID != IAPPackID.None)
				packIDs.Add(packID);
		}
		return packIDs;
	}

	/// <summary>
	/// Called by the platform code only when its billing service reports the pack bought.
	/// </summary>
	protected void SetExpansionPurchased(IAPPackID packID)
	{
		if (packID == IAPPackID.None)
			return;

		_purchasedPacks.Add(packID);

		if (packID == IAPPackID.Locust)
			IAPController.UnlockedDLC1 = true;
	}

	protected void SetExpansionNotPurchased(IAPPackID packID)
	{
		if (packID == IAPPackID.None)
			return;

		_purchasedPacks.Remove(packID);

		if (packID == IAPPackID.Locust)
			IAPController.UnlockedDLC1 = false;
	}

	/// <summary>
	/// Forgets this run's record of bought packs, before the platform is asked again.
	/// </summary>
	protected void ClearPurchases()
	{
		_purchasedPacks.Clear();
	}

	protected void CompletePurchase(IAPPackID purchasedID)
	{
		_isPurchaseCompleted = true;

		IAPResult result = _currentProcessingResult;
		if (result.isSuccess && !WasIAPPackPurchased(purchasedID))
			result = new IAPResult(false, Localization.Get("UI_MenuStore_Status_PurchaseFailed"));

		purchasingComplete(result);
	}

	protected void CompleteRestore()
	{
		DebugBehaviour.Log("Restored purchases: " + string.Join(", ", _purchasedPacks));
	}

	protected void CompleteProductInfoRetrieval()
	{
		_isProductInfoCompleted = true;
		productInfoReceived(_currentProcessingResult, new List<IAPProductInfo>(_infoProducts));
	}
}
