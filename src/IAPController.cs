/// <summary>
/// Whether the expansion is unlocked in this run. Set only when the store reports the expansion
/// bought: a completed purchase (MenuDialogExpansion) or the store's inventory listing it (IAPManager).
/// </summary>
public static class IAPController
{
	public static bool UnlockedDLC1;
}
