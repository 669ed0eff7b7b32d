// Stand-in for the StoreKit plug-in's product record (iOS in-app purchase): what a product list
// request answers.
public class StoreKitProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string formattedPrice;

	public override string ToString()
	{
		return "<StoreKitProduct> ID: " + productIdentifier + ", title: " + title + ", price: " + price + ", formattedPrice: " + formattedPrice;
	}
}
