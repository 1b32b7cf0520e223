/// <summary>
/// Answer of the desktop purchase simulator; the default, Failed, keeps the purchase unpaid.
/// </summary>
public enum PurchaseResponse {Failed, Succeeded, Cancelled}
