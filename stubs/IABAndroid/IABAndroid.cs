// Stand-in for the Android in-app billing plug-in. It never reports a purchase; the desktop
// platform this build runs on never calls it.
public static class IABAndroid
{
	public static void init(string publicKey) { }
	public static void startCheckBillingAvailableRequest() { }
	public static void restoreTransactions() { }
	public static void purchaseProduct(string productId) { }
	public static void stopBillingService() { }
}
