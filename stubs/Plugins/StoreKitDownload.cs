// Stand-in for the StoreKit plug-in's hosted-content download record (iOS in-app purchase). No
// product here has downloads, so the stand-in never reports one.
public class StoreKitDownload
{
	public string contentIdentifier;
	public string transactionIdentifier;

	public override string ToString()
	{
		return "<StoreKitDownload> contentIdentifier: " + contentIdentifier + ", transactionIdentifier: " + transactionIdentifier;
	}
}
