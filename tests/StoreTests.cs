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
		Start();
		OpenExpansionDialog();
		Step("MenuDialogExpansion.BuyExpansion");
		Assert.False(IAPController.UnlockedDLC1);
		Assert.False(IAPManager.Instance.WasIAPPackPurchased(IAPManager.IAPPackID.Locust));
		Assert.True(Shows("ButtonBuyExpansion"));
		Assert.False(Shows("LblBoughtExpansion"));
	}

	[Fact]
	public void PurchaseRecordedByTheStoreShowsOwned()
	{
		Start();
		GoogleIAB.RecordPurchaseForTest("app052");
		OpenExpansionDialog();
		Assert.True(IAPManager.Instance.WasIAPPackPurchased(IAPManager.IAPPackID.Locust));
		Assert.True(IAPController.UnlockedDLC1);
		Assert.True(Shows("LblBoughtExpansion"));
		Assert.False(Shows("ButtonBuyExpansion"));
	}
}
