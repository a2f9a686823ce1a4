// Stand-in for the Prime31 Google Play billing plug-in: a product of the store.
public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
	public string description;

	public override string ToString() { return productId + ": " + title + ", " + price; }
}
