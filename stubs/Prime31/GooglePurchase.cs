// Stand-in for the Prime31 Google Play billing plug-in: a purchase of a product.
public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;

	public override string ToString() { return productId + " " + purchaseState; }
}
