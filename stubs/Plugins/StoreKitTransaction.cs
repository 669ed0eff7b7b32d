// Stand-in for the StoreKit plug-in's transaction record (iOS in-app purchase): what a successful
// purchase answers. Here only a test's StoreKitBinding.TestPayNext makes one.
public class StoreKitTransaction
{
	public string productIdentifier;
	public string transactionIdentifier;
	public string base64EncodedTransactionReceipt;
	public int quantity;

	public override string ToString()
	{
		return "<StoreKitTransaction> ID: " + productIdentifier + ", quantity: " + quantity + ", transactionIdentifier: " + transactionIdentifier;
	}
}
