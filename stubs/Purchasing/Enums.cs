// Stand-in for Unity IAP's ProductType, PurchaseProcessingResult, PurchaseFailureReason and InitializationFailureReason (package not available here).
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }
}
