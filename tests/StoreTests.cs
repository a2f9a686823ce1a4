/*
 * Opens the expansion dialog from the main menu store and checks three things: its price label,
 * that a purchase request leaves everything locked, and that a purchase recorded with the billing
 * library beforehand shows as owned. OpenExpansionDialog loads the main menu, opens the store and
 * taps the store item, then returns the dialog it finds.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

public class StoreTests
{
	private static MenuDialogExpansion OpenExpansionDialog()
	{
		Application.LoadLevel(LevelLoader.kSceneMainMenu);
		FrameDriver.Run(5);
		Step("MainMenuController.ShowStore");
		Step("MenuStoreItem.OnClick");
		return Find<MenuDialogExpansion>();
	}

	[Fact]
	public void StoreDialogShowsTheCataloguePrice()
	{
		Start();
		MenuDialogExpansion dialog = OpenExpansionDialog();
		Assert.True(Shows("DialogExpansion"));
		Assert.Equal(string.Format(Localization.Get("UI_MenuStore_PurchasePrice"), "$4.99"), dialog.ButtonBuyExpansion.LblButton.text);
		Assert.False(Shows("WaitingIndicator"));
	}

	[Fact]
	public void BuyingIsRefusedAndNothingUnlocks()
	{
		// A saved setting is no purchase: only the billing service says what is bought.
		Start();
		Directory.CreateDirectory(kDataPath);
		File.WriteAllText(Path.Combine(kDataPath, "PlayerPrefs.json"), "{\"IAP_Purchased_Locust\":\"i:1\"}");
		// The program is started again after the file is written, so the saved setting is in place
		// when it reads its preferences.
		Host.Start();
		OpenExpansionDialog();
		Assert.True(Shows("ButtonBuyExpansion"));
		Step("MenuDialogExpansion.BuyExpansion");
		Assert.False(IAPController.UnlockedDLC1);
		Assert.False(IAPManager.Instance.WasIAPPackPurchased(IAPManager.IAPPackID.Locust));
		Assert.True(Shows("ButtonBuyExpansion"));
		Assert.False(Shows("LblBoughtExpansion"));

		Step("MainMenuController.ShowUthukMissions");
		// Every mission list item must still show the locked colour.
		Assert.All(Object.FindObjectsOfType<MenuPickMissionListItem>(), item => Assert.Equal(MenuPickMissionListItem.kColorLocked, item.LblName.color));
	}

	[Fact]
	public void PurchaseRecordedByTheStoreShowsOwned()
	{
		Start();
		// Recorded before the dialog opens, so the purchase is already known when the store state
		// is read.
		GoogleIAB.RecordPurchaseForTest("app052");
		OpenExpansionDialog();
		Assert.True(IAPManager.Instance.WasIAPPackPurchased(IAPManager.IAPPackID.Locust));
		Assert.True(IAPController.UnlockedDLC1);
		Assert.True(Shows("LblBoughtExpansion"));
		Assert.False(Shows("ButtonBuyExpansion"));
	}
}
