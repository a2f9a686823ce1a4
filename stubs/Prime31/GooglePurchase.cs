// Stand-in for the Prime31 Google Play billing plug-in: a purchase of a product.
public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }

	public string productId;
	public GooglePurchaseState purchaseState;
}
