/*
 * Fills the store screen's entries each time the screen is enabled and unloads them when it is
 * disabled. A click plays the button sound and opens the expansion dialog with the item and the
 * purchase pack that matches it.
 */
using UnityEngine;

/// <summary>
/// The store screen: one entry per store item; clicking an entry opens the item's purchase dialog.
/// </summary>
public class MenuStore : MonoBehaviour
{
	public enum StoreItemID
	{
		None,
		Locust
	}

	/// <summary>
	/// Entry i shows kStoreItems[i], and entries past this array's length show None; with three
	/// entries, for example, the second and third show None.
	/// </summary>
	private static readonly StoreItemID[] kStoreItems = { StoreItemID.Locust };

	public MenuStoreItem[] StoreItems;
	public MenuDialogExpansion DialogExpansion;

	private void OnEnable()
	{
		for (int i = 0; i < StoreItems.Length; i++)
		{
			// Removing the handler before adding it keeps a single subscription when the screen is
			// enabled again.
			StoreItems[i].Clicked -= HandleStoreItemClicked;
			StoreItems[i].Clicked += HandleStoreItemClicked;
			StoreItems[i].LoadStoreItem(i < kStoreItems.Length ? kStoreItems[i] : StoreItemID.None);
		}
	}

	private void OnDisable()
	{
		foreach (MenuStoreItem item in StoreItems)
		{
			if (item != null)
				item.Unload();
		}
	}

	private void HandleStoreItemClicked(MenuStoreItem item)
	{
		AudioController.Play(SoundHookID.UI_Button);
		DialogExpansion.ShowDialog(item.Model, GetPackForStoreItem(item.Model));
	}

	private static IAPManager.IAPPackID GetPackForStoreItem(StoreItemID itemId)
	{
		switch (itemId)
		{
			case StoreItemID.Locust:
				return IAPManager.IAPPackID.Locust;
			default:
				return IAPManager.IAPPackID.None;
		}
	}
}
